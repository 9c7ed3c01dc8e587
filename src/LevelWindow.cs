/*
 * Slides the level window sideways by tweening its position: Show moves it to x 4.53 over 0.4 s
 * after a 0.3 s delay, and Hide moves it to x 8.3 over 0.3 s.
 */
using UnityEngine;

public class LevelWindow : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show()
    {
        Holoville.HOTween.HOTween.To(transform, 0.4f, new Holoville.HOTween.TweenParms().Prop(
            "position", new Vector3(4.53f,0, -15f)).Delay(0.3f));
    }

    public void Hide()
    {
        Holoville.HOTween.HOTween.To(transform, 0.3f, new Holoville.HOTween.TweenParms().Prop(
            "position", new Vector3(8.3f, 0, -15f)));
    }
}
