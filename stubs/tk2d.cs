// Stand-in for 2D Toolkit, a sprite renderer that is not rebuilt: the sprite, text, button and
// animator components that the scripts use, holding their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
    private static List<string> spriteNames = new List<string>();

    public Color color { get; set; } = Color.white;
    public int spriteId;

    // One id per sprite name.
    public int GetSpriteIdByName(string name)
    {
        if (!spriteNames.Contains(name))
        {
            spriteNames.Add(name);
        }
        return spriteNames.IndexOf(name);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    // A touch on the button: heard only while the item is enabled and its object active.
    public void SimulateClick()
    {
        if (enabled && gameObject.activeInHierarchy && OnClick != null)
        {
            OnClick();
        }
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string playingClip;

    public void Play(string name)
    {
        playingClip = name;
    }
}
