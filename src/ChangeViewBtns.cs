/*
 * Switches the car view between preset follow-camera angles and a first-person camera. Each
 * PressBtn handler writes angle and distance presets onto the shared SmoothFollow_C instance and
 * calls ActiveFirstCamere, which keeps one of the car's first-person camera and the tagged
 * ChangeCamera object active and the other inactive. Start must run before any handler, because it
 * caches the tagged object and begins in the follow-camera state.
 */
using UnityEngine;

public class ChangeViewBtns : MonoBehaviour {

    GameObject changeCamere;
	// Use this for initialization
	void Start ()
    {
        // Cached once here and used by ActiveFirstCamere; if no object carries the tag this is
        // null and the SetActive call below throws.
        changeCamere = GameObject.FindGameObjectWithTag("ChangeCamera");
        UI_Game.instance.carTarget.fistCamera.gameObject.SetActive(false);
        changeCamere.SetActive(true);
	}

    void PressBtn01()
    {
        SmoothFollow_C.instance.modify_y = 0;
        SmoothFollow_C.instance.modify_x = 80;
        ActiveFirstCamere(false);
        SmoothFollow_C.instance.modify_distance = 0;
    }

    void PressBtn02()
    {
        SmoothFollow_C.instance.modify_y = 0;
        SmoothFollow_C.instance.modify_x = 40;
        ActiveFirstCamere(false);
        SmoothFollow_C.instance.modify_distance = 1;
    }

    void PressBtn03()
    {
        SmoothFollow_C.instance.modify_y = 180;
        SmoothFollow_C.instance.modify_x = 10;
        ActiveFirstCamere(false);
        SmoothFollow_C.instance.modify_distance = 2;
    }

    void PressBtn04()
    {
        SmoothFollow_C.instance.modify_y = 90;
        SmoothFollow_C.instance.modify_x = 10;
        ActiveFirstCamere(false);
        SmoothFollow_C.instance.modify_distance = 2;
    }
    void PressBtn05()
    {
        SmoothFollow_C.instance.modify_y = -90;
        SmoothFollow_C.instance.modify_x = 10;
        ActiveFirstCamere(false);
        SmoothFollow_C.instance.modify_distance = 2;
    }

    void PressBtn06()
    {
        // Only swaps cameras, so the follow presets from the last pressed button stay on
        // SmoothFollow_C.
        ActiveFirstCamere(true);
    }

    /// <summary>
    /// true shows the first-person camera and hides the follow camera object; false does the
    /// reverse.
    /// </summary>
    void ActiveFirstCamere(bool flag)
    {
        UI_Game.instance.carTarget.fistCamera.gameObject.SetActive(flag);
        changeCamere.SetActive(!flag);
    }
}
