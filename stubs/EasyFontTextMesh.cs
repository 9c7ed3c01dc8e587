// Stand-in for EasyFont's text mesh, a text renderer that is not rebuilt: it holds the text shown.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text;
}
