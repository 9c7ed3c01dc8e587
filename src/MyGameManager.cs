/*
 * Holds global game state in a lazily created singleton that is not a MonoBehaviour, so the object
 * lives in a static field across scene loads. Scripts read and write its win, lose, pause and
 * touch flags during a round, curLevel and the car pictures on level select, and loadingSceneName,
 * which the loading methods set before opening the Loading scene. ResetGameData clears round state
 * between rounds, and the button handlers forward to store, social and more-games helpers.
 */
using UnityEngine;

public class MyGameManager
{

    public const string levelStr = "level";
    public const string levelGainStarStr = "levelGainStar";
    public const string removeAdsStr = "removeAdsStr";

    public bool isWin;
    public bool isLose;
    public bool isPause;

    public int curLevelGainStarNum = 0;

    public bool SliderTouchIsActive = true;

    public bool IsBgmOn = true;
    public bool IsSoundOn = true;

    public bool touchMove = false;

    public int curLevel = 1;

    public bool isPC = true;

    public string loadingSceneName = string.Empty;

    public GameObject[] fiveCars;

    public int curFiveCarIndex;

    private MyGameManager()
    {

    }

    private static MyGameManager single=null;

    /// <summary>
    /// Created on the first call; every later call returns the same object.
    /// </summary>
    public static MyGameManager GetInstance()
    {
        if (single == null)
        {
            single = new MyGameManager();
        }
        return single;
    }   

    public void PressMoreGamesBtn()
    {
        Debug.Log("PressMoreGamesBtn");
        MoreGameButton.OpenMoreGames(false,string.Empty);
    }

    public void PressRemoveAdsBtn()
    {
        Debug.Log("PressRemoveAdsBtn");
        // The purchase flow starts only while the removeAdsStr key has never been saved;
        // RemoveAdBilling writes it on a successful purchase.
        if (!PlayerPrefs.HasKey(removeAdsStr))
        {
            // Reaches the billing component by message, so one must be in the scene; it destroys
            // itself once ads are removed.
            Object.FindObjectOfType<RemoveAdBilling>().gameObject.SendMessage("Click");
        }
    }

    public void PressFbBtn()
    {
        Debug.Log("PressFbBtn");
        FaceBookButton.OpenFacebook();
    }
    public void PressTtBtn()
    {
        Debug.Log("PressTtBtn");
        TwitterButton.OpenTwitter();
    }

    void Shared(string target)
    {

        string gameName = "3D Car Parking Simulator Game";

        string shareText = "3D Car Parking Simulator Game";
        if (target == "twi")
        {
            shareText ="I'm about the play the new free mobile game called 3D Car Parking Simulator. It looks and plays amazing!http://link.example/parking";
        }
        else if (target == "facebook.katana")
        {
            shareText = "Awesome I am about to play this free game called 3D Car Parking Simulator on my mobile device! It looks and plays amazing! Join me now!http://link.example/parking";
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://photos.example/parking-share");
        }
    }

    public void ReSetGameData()
    {
        // Only restores touch input; ResetGameData clears the full round state.
        single.SliderTouchIsActive = true;
    }

    public void GotoHelpScene()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Help");
    }

    public void GotoLevelSelectScene()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");
    }

    public void GotoConverScene()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Conver");
    }
    

    public void GotoGameScene()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelTest");
    }

    /// <summary>
    /// loadingSceneName is set before the switch so it is in place when Loading starts; this route
    /// goes through the scene manager, the later ones through Application.LoadLevel.
    /// </summary>
    public void GotoLoadingScene()
    {
        loadingSceneName = "LevelTest";
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Loading");
    }

    public void GotoLoadingGameScene()
    {
        loadingSceneName = "LevelTest";
        Application.LoadLevel("Loading");
    }

    public void GotoLoadingConver()
    {
        loadingSceneName = "Conver";
        Application.LoadLevel("Loading");
    }

    public void GotoLoadingLevelSelect()
    {
        loadingSceneName = "LevelSelect";
        Application.LoadLevel("Loading");
    }
    

    /// <summary>
    /// Clears per-round state only; level, sound settings and car picture index are kept.
    /// </summary>
    public void ResetGameData()
    {
        isLose = false;
        isPause = false;
        isWin = false;
        SliderTouchIsActive = true;
        curLevelGainStarNum = 0;
        touchMove = false;
    }

}
