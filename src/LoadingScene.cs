using UnityEngine;
using System.Collections;

/// <summary>
/// The Loading scene's loader: loads the scene that MyGameManager.loadingSceneName names
/// </summary>
public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadTarget(2.0f));
    }

    IEnumerator LoadTarget(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Application.LoadLevel(MyGameManager.GetInstance().loadingSceneName);
    }
}
