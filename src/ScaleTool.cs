/*
 * Tweens localScale toward targetScale using inspector timing, on a clock independent of
 * Time.timeScale so it keeps moving while the game is paused. isRandom gives an endless loop after
 * a random 1 to 3 second start delay, isLoop an endless loop after dalayTime, and otherwise a
 * single tween runs. Scale02 chains single tweens, each after a fresh random delay, by calling
 * itself on completion.
 */
using UnityEngine;

public class ScaleTool : MonoBehaviour
{
    private Transform mTransform;
    public Vector3 targetScale= new Vector3(1.05f,0.95f,1f);
    public Holoville.HOTween.EaseType easeType;
    public Holoville.HOTween.LoopType loopType = Holoville.HOTween.LoopType.Yoyo;
    public float durationTime = 0.8f;
    public float dalayTime = 0f;
    public bool isRandom = false;
    public bool isLoop=true;

    // Use this for initialization
    void Awake ()
    {
        // Cached in Awake so Start and Scale02 reuse it.
        mTransform = transform;
    }
	
    void Start()
    {
        // isRandom takes priority over isLoop.
        if (isRandom)
        {
            Holoville.HOTween.HOTween.To(mTransform, durationTime, new Holoville.HOTween.TweenParms()
        .Prop("localScale", targetScale).Loops(-1, loopType).Ease(easeType).Delay(Random.Range(1f,3f)).UpdateType(
                    Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate));
        }
        else if (isLoop)
        { 
           Holoville.HOTween.HOTween.To(mTransform, durationTime, new Holoville.HOTween.TweenParms()
        .Prop("localScale", targetScale).Loops(-1, loopType).Ease(easeType).Delay(dalayTime).UpdateType(
                    Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate));
        }
        else
        {
              Holoville.HOTween.HOTween.To(mTransform, durationTime, new Holoville.HOTween.TweenParms()
        .Prop("localScale", targetScale).Ease(easeType).Delay(dalayTime).UpdateType(
                    Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate));
        }
    }

    void Scale02()
    {
        Holoville.HOTween.HOTween.To(mTransform, durationTime, new Holoville.HOTween.TweenParms()
        .Prop("localScale", targetScale).Ease(easeType).Delay(
             Random.Range(1f, 3f)).UpdateType(
                    Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate).OnComplete(Scale02));
    }
}
