/*
 * Animates the loading bar. Start plays the dot animation and places the stripe thin at the left;
 * each frame, until the car's local x reaches 0.93, the car moves right at 2 units per second
 * while the stripe moves at 1.01 and widens by 0.8225 per second, so the stripe grows behind the
 * car.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour
{

    public tk2dSprite car;
    public tk2dSprite LoadingStripe;
    public tk2dSpriteAnimator animation1;
    private float scaleX = 0.05f;
    // Use this for initialization
    void Start()
    {
        animation1.Play("Dot");
        LoadingStripe.transform.localScale = new Vector3(scaleX, 1, 1);
        LoadingStripe.transform.localPosition = new Vector3(-1.18f, LoadingStripe.transform.localPosition.y, LoadingStripe.transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (car.transform.localPosition.x < 0.93f)
        {
            car.transform.Translate(2 * Time.deltaTime, 0, 0);
            LoadingStripe.transform.Translate(1.01f * Time.deltaTime, 0, 0);
            scaleX += 0.8225f * Time.deltaTime;
            LoadingStripe.transform.localScale = new Vector3(scaleX, 1, 1);
        }

    }
}
