/*
 * Registers itself as the shared instance, and resets the manager's round data when it starts.
 */
using UnityEngine;

public class UI_Game : MonoBehaviour
{
    public static UI_Game instance;

    public Car carTarget;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MyGameManager.GetInstance().ResetGameData();
    }
}
