/*
 * Treats this object as an obstacle: any collision plays a hit sound, and a hit from a car-tagged
 * object or one named "Carrier" ends the round as a loss, unless it was already won or lost.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour {

    public AudioSource hitSound;
    private void OnCollisionEnter(Collision collision)
    {
        MySoundManager.GetInstance().PlaySound("carHit");
        if (collision.gameObject.tag == "Car" || collision.gameObject.name == "Carrier")
        {

            Debug.Log("lose");
            // The guard keeps repeated contacts from spawning more than one lose screen.
            if (!MyGameManager.GetInstance().isLose && !MyGameManager.GetInstance().isWin)
            {
                MySoundManager.GetInstance().PlaySound("lose");
                MySoundManager.GetInstance().StopBgm();
                MyGameManager.GetInstance().isLose = true;
                MyGameManager.GetInstance().SliderTouchIsActive = false;
                Instantiate(Resources.Load("UI_Lose"));

            }


        }
    }
}
