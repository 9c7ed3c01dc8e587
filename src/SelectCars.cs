/*
 * Swaps the car picture on the level select screen. Once isMove is set from outside, the next
 * Update clears it and, if the current level lies in another group of five, fades the old picture
 * out and the new one in.
 */
using UnityEngine;

public class SelectCars : MonoBehaviour
{
    public static SelectCars instance;

    /// <summary>
    /// The SelectNN car pictures, one per five levels
    /// </summary>
    public Select[] selects;

    public bool isMove;

    private int curSelectIndex;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (isMove)
        {
            isMove = false;
            // Five levels per picture: level 12 gives (12 - 1) / 5 = 2, the third picture.
            int index = (MyGameManager.GetInstance().curLevel - 1) / 5;
            if (index != curSelectIndex)
            {
                selects[curSelectIndex].FadeOut();
                selects[index].FadeIn();
                curSelectIndex = index;
            }
        }
    }
}
