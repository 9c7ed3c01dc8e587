/*
 * Drives one button on the level-select screen. Awake reads the level number from the end of the
 * object's name, Start shows earned stars and the lock from PlayerPrefs, and OnEnable hooks the
 * click handler only for unlocked levels. A click stores the level on MyGameManager, then either
 * cross-fades the car picture for levels 1 to 5 when it differs from the one shown and loads
 * afterwards, or goes straight to the loading scene.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public tk2dTextMesh levelIndexText;

    private string gameObjectNameStr;
    private int levelIndex;


    public GameObject[] stars;
    public GameObject lockSp;

    tk2dUIItem item;
    bool isHaveBtnEvent;
    void Awake()
    {
        gameObjectNameStr = gameObject.name;

        // Seven-character names end in a two-digit number and eight-character names in three
        // digits; any other length leaves levelIndex at 0.
        if (gameObjectNameStr.Length == 7)
        {
            levelIndex = int.Parse(gameObjectNameStr.Substring(gameObjectNameStr.Length - 2));
        }
        else if (gameObjectNameStr.Length == 8)
        {
            levelIndex = int.Parse(gameObjectNameStr.Substring(gameObjectNameStr.Length - 3));

        }
        levelIndexText.text = levelIndex.ToString();

        // Cached in Awake because OnEnable, which runs right after Awake, subscribes to this item.
        item = this.gameObject.GetComponent<tk2dUIItem>();
    }
	void Start () {
        ShowGainStar();

        ShowLockSp();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ShowGainStar()
    {
        // Saved star count from 0 to 3; a value outside that range matches no case and leaves all
        // three stars visible.
        int num = PlayerPrefs.GetInt("levelGainStar" + levelIndex, 0);


        switch (num)
        {
            case 0:
                stars[0].transform.localScale = Vector3.zero;
                stars[1].transform.localScale = Vector3.zero;
                stars[2].transform.localScale = Vector3.zero;
                break;
            case 1:
                stars[1].transform.localScale = Vector3.zero;
                stars[2].transform.localScale = Vector3.zero;
                break;
            case 2:
                stars[2].transform.localScale = Vector3.zero;
                break;
            case 3:
                break;
        }

    }

    void ShowLockSp()
    {
        // Level 1 is always open; any other level unlocks once the saved "level" value reaches its
        // index, so level 4 needs a saved value of 4 or more.
        if (levelIndex == 1)
        {
            lockSp.transform.localScale = Vector3.zero;
        }
        else
        {
            int levelValue = PlayerPrefs.GetInt("level", 0);
            if (levelValue >= levelIndex)
            {
                lockSp.transform.localScale = Vector3.zero;
            }
            else
            {
                lockSp.transform.localScale = Vector3.one;
            }

        }
    }


    void PressLevelBtn()
    {
        // Disabling the item stops a second click from starting the sequence again.
        item.enabled = false;
        MyGameManager.GetInstance().curLevel = levelIndex;
        GameObject.FindGameObjectWithTag("notTouch").transform.localScale = Vector3.one;
        SelectCars.instance.isMove = true;
        // Levels 1 to 5 each have their own picture in fiveCars; when the shown one differs, the
        // fade chain runs and the new choice is saved, and FadeIn's completion callback does the
        // scene load.
        if (levelIndex <= 5 && MyGameManager.GetInstance().curFiveCarIndex != MyGameManager.GetInstance().curLevel)
        {
            FadeOut();
            PlayerPrefs.SetInt("fiveCar",MyGameManager.GetInstance().curLevel);
        }
        else
        {
            MyGameManager.GetInstance().GotoLoadingScene();
        }
    }

    void GotoLoadingScene()
    {
        MyGameManager.GetInstance().GotoLoadingScene();
    }

    /// <summary>
    /// Fades the chosen level's picture to opaque over one second, then loads through the
    /// completion callback; index curLevel - 1 relies on fiveCars having been published by Select.
    /// </summary>
    void FadeIn()
    {
        Holoville.HOTween.HOTween.To(MyGameManager.GetInstance().fiveCars[MyGameManager.GetInstance().curLevel - 1].GetComponent<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
            .Prop("color", Color.white).OnComplete(GotoLoadingScene));
    }

    /// <summary>
    /// Fades the picture shown now to transparent and chains into FadeIn.
    /// </summary>
    void FadeOut()
    {
        Holoville.HOTween.HOTween.To(MyGameManager.GetInstance().fiveCars[MyGameManager.GetInstance().curFiveCarIndex - 1].GetComponent<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
          .Prop("color", new Color(1, 1, 1, 0)).OnComplete(FadeIn));
    }
    void OnEnable()
    {
        // Same unlock rule as ShowLockSp; isHaveBtnEvent records the subscription so OnDisable
        // removes only what was added.
        if (levelIndex == 1)
        {
            item.OnClick += this.PressLevelBtn;
            isHaveBtnEvent = true;
        }

        else
        {
            int levelValue = PlayerPrefs.GetInt("level", 0);
            if (levelValue >= levelIndex)
            {
                item.OnClick += this.PressLevelBtn;
                isHaveBtnEvent = true;
            }
        }       
    }


    void OnDisable()
    {
        if (isHaveBtnEvent)
        {
            item.OnClick -= this.PressLevelBtn;
        }
        
    }
}
