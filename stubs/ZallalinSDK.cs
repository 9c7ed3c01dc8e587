// Stand-in for the publisher's SDK: its ad and billing services are not rebuilt. Billing answers
// unpaid, so nothing is bought, unless a test's own call to SetPaidForTest says otherwise; the
// cross-promotion and social buttons open their pages.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class ZallalinSDK
{
    private static ZallalinSDK instance = new ZallalinSDK();
    private bool paid;
    public string billedItem;
    public bool interstitialsOff;

    public static ZallalinSDK Instance()
    {
        return instance;
    }

    public void SetPaidForTest(bool paid)
    {
        this.paid = paid;
    }

    public void BillItem(ZallalinComponent component, string item)
    {
        billedItem = item;
        Debug.Log("billing asked for " + item + (paid ? ": bought" : ": not paid"));
        if (paid)
        {
            component.BuySucceeded();
        }
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialsOff = true;
    }
}

public class MoreGameButton
{
    public const string url = "https://games.example/more";

    public static void OpenMoreGames(bool isLandscape, string from)
    {
        Application.OpenURL(url);
    }
}

public class FaceBookButton
{
    public const string url = "https://facebook.example/page";

    public static void OpenFacebook()
    {
        Application.OpenURL(url);
    }
}

public class TwitterButton
{
    public const string url = "https://twitter.example/page";

    public static void OpenTwitter()
    {
        Application.OpenURL(url);
    }
}
