// Stand-in for the scene manager plug-in: loading a screen loads the scene of that name, with no transition.
using UnityEngine;

public class SMGameEnvironment
{
    public static readonly SMGameEnvironment Instance = new SMGameEnvironment();
    public SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager
{
    public void LoadScreen(string screenId)
    {
        Application.LoadLevel(screenId);
    }
}
