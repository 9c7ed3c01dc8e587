/*
 * Runs the per-level countdown. Start takes the time limit in seconds from gameTimes by the level
 * stored on MyGameManager, draws it as mm:ss, and schedules UpdateTimeText every second after a
 * one-second delay. Each tick removes one second and redraws, until a win or lose flag stops the
 * repeat; reaching zero raises the lose state and spawns the lose UI.
 */
using UnityEngine;

public class GameTime : MonoBehaviour {

    public EasyFontTextMesh timeText;
    private int gameTime =200;

    /// <summary>
    /// Seconds allowed per level, indexed by curLevel - 1, so level 1 reads the first entry.
    /// </summary>
    private int[] gameTimes = { 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 150, 140, 130, 120, 110, 100, 90, 90, 80, 80, 80, 75, 70, 70, 65, 60, 60, 58, 60, 60, 60, 75, 70, 60, 75, 80, 60, 60, 65, 60, 80, 80, 80, 75, 80, 60, 75, 65, 80, 75, 75, 75, 80, 65, 80, 75, 55, 65, 80, 50, 65, 65, 65, 70, 70, 70, 65, 75, 70, 70, 75,60, 70, 70, 65, 70, 75, 70, 75, 70, 75, 75, 75, 75, 75, 65, 75, 75, 75, 75 ,100 ,100 , 135, 160, 135,115, 125, 145, 150, 120, 100, 100, 100, 125, 88 };
	// Use this for initialization
	void Start () {
        gameTime = gameTimes[MyGameManager.GetInstance().curLevel-1];
        // Minutes and seconds are each padded to two digits, so 130 seconds shows as "02:10".
        timeText.Text = (gameTime / 60).ToString("D2") + ":" + (gameTime % 60).ToString("D2");
        InvokeRepeating("UpdateTimeText",1,1);
	}
	
    void UpdateTimeText()
    {
        // Cancelling once the round has ended stops further ticks and keeps a second lose screen
        // from appearing.
        if (MyGameManager.GetInstance().isLose || MyGameManager.GetInstance().isWin)
        {
            CancelInvoke("UpdateTimeText");
            return;
        }
        gameTime--;
        timeText.Text = (gameTime / 60).ToString("D2") + ":" + (gameTime % 60).ToString("D2");
        // Setting isLose here makes the next tick cancel the repeat, so this block runs only once.
        if (gameTime <= 0)
        {
            MySoundManager.GetInstance().PlaySound("lose");
            MySoundManager.GetInstance().StopBgm();
            MyGameManager.GetInstance().isLose = true;
            MyGameManager.GetInstance().SliderTouchIsActive = false;
            Instantiate(Resources.Load("UI_Lose"));
        }
    }
}
