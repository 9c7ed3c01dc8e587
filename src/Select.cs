/*
 * Drives a car-group item on the selection screen. Start reads the group number from the last two
 * characters of the name and shows the item in full colour when the saved level has passed the
 * group's first level, dimmed otherwise. If the item holds fiveCars it publishes them to
 * MyGameManager and hides all but the saved choice. FadeIn and FadeOut tween that chosen car, or
 * the item's own sprite when there are none.
 */
using UnityEngine;

public class Select : MonoBehaviour {

    private int carIndex;

    private Color oldColor;

    public GameObject[] fiveCars;

    int fiveCarsCount;

    GameObject curFiveCar;
	// Use this for initialization
	void Start () {
        carIndex =int.Parse(gameObject.name.Substring(gameObject.name.Length-2));
        // Group n opens once the saved level exceeds 5 * (n - 1): group 3 needs more than 10, and
        // group 1 is open from the start.
        if (PlayerPrefs.GetInt("level", 0) > 5 * (carIndex-1))
        {
            oldColor = Color.white;
            this.gameObject.GetComponentInChildren<tk2dSprite>().color = Color.white;
        }  
        else
        {
            oldColor = new Color(0.23f, 0.23f, 0.23f, 0.65f);
            this.gameObject.GetComponentInChildren<tk2dSprite>().color = oldColor;
        }

        InitFiveCars();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Starts from transparent and tweens to full colour over one second; without cars the item's
    /// own tint, dimmed or not, is restored.
    /// </summary>
    public void FadeIn()
    {
        if (fiveCarsCount > 0)
        {
            curFiveCar.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
            Holoville.HOTween.HOTween.To(curFiveCar.GetComponent<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
         .Prop("color", Color.white));
        }
        else
        {
            this.gameObject.GetComponentInChildren<tk2dSprite>().color = new Color(oldColor.r, oldColor.g, oldColor.b, 0f);
            Holoville.HOTween.HOTween.To(this.gameObject.GetComponentInChildren<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
            .Prop("color", oldColor));
        }
      
    }

    public void FadeOut()
    {
        if (fiveCarsCount > 0)
        {
            Holoville.HOTween.HOTween.To(curFiveCar.GetComponent<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
          .Prop("color", new Color(1, 1, 1, 0)));
        }
        else
        {
            Holoville.HOTween.HOTween.To(this.gameObject.GetComponentInChildren<tk2dSprite>(), 1f, new Holoville.HOTween.TweenParms()
            .Prop("color", new Color(oldColor.r, oldColor.g, oldColor.b, 0f)));
        }      
    }

    void InitFiveCars()
    {
        fiveCarsCount = fiveCars.Length;
        if (fiveCarsCount <= 0)
        {
            return;
        }

        MyGameManager.GetInstance().fiveCars = fiveCars;
        // The first time, the first picture is chosen; saved values are 1-based.
        if (!PlayerPrefs.HasKey("fiveCar"))
        {
            PlayerPrefs.SetInt("fiveCar", 1);
        }
        int index = PlayerPrefs.GetInt("fiveCar", 1);
        for (int i = 0; i < fiveCarsCount; i++)
        {
            // Every picture except the saved one becomes transparent; index must lie between 1 and
            // the array length for the lookup below.
            if (i!=index-1)
            {
                fiveCars[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            }
        }
        curFiveCar = fiveCars[index - 1];
        MyGameManager.GetInstance().curFiveCarIndex = index;
    }
}
