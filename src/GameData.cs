/*
 * Static helpers over the MyGameManager singleton. currentLevel reads and writes its curLevel, and
 * InstantiateLoading clones the Loading resource. WaitAndLoadLevel, run as a coroutine, waits the
 * given seconds and then asks the manager for the game scene.
 */
using UnityEngine;
using System.Collections;

public class GameData
{
    public static bool isDebugVersioin = false;

    /// <summary>
    /// The level being played, kept by MyGameManager as curLevel
    /// </summary>
    public static int currentLevel
    {
        get { return MyGameManager.GetInstance().curLevel; }
        set { MyGameManager.GetInstance().curLevel = value; }
    }

    public static void InstantiateLoading()
    {
        Object.Instantiate(Resources.Load("Loading"));
    }

    public static IEnumerator WaitAndLoadLevel(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        MyGameManager.GetInstance().GotoGameScene();
    }
}
