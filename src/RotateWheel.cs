/*
 * Spins the object endlessly about its local x axis, adding 180 degrees each second through a
 * linear, incrementally looping tween.
 */
using UnityEngine;

public class RotateWheel : MonoBehaviour
{

    public float speed = 1;

    // Use this for initialization
    void Start()
    {
        Holoville.HOTween.HOTween.To(transform, 1f, new Holoville.HOTween.TweenParms().Prop(
                    "localRotation", new Vector3(180,0,0)).Loops(-1, Holoville.HOTween.LoopType.Incremental).Ease(
                        Holoville.HOTween.EaseType.Linear));
    }
}
