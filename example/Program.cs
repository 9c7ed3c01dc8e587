// The start: plays a round of the level given (first saved as the player's progress) and prints what
// each step shows. Usage: dotnet run --project example -- LEVEL
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The level comes from the first argument, or 1 when there is none; int.Parse throws on
        // text that is not a whole number.
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        // Saved before the level select scene is built, so the buttons read this progress when
        // they wake.
        PlayerPrefs.SetInt(MyGameManager.levelStr, level);
        MyGameManager.GetInstance().GotoLevelSelectScene();
        // Build creates the level select objects now, so the first frame of Run already has them.
        Scenes.Build();
        Scenes.Run(1f);
        // Covers the row of five that holds the level: level 7 gives 7 - 6 % 5 = 6, so buttons 6
        // to 10; level 5 gives buttons 1 to 5.
        for (int n = level - (level - 1) % 5; n < level - (level - 1) % 5 + 5; n++)
        {
            Level button = GameObject.Find("Level" + n.ToString("D2")).GetComponent<Level>();
            // A star or lock counts as shown when its scale is not zero.
            Console.WriteLine(button.name + ": label " + button.levelIndexText.text
                + ", stars " + button.stars.Count(s => s.transform.localScale != Vector3.zero)
                + (button.lockSp.transform.localScale != Vector3.zero ? ", locked" : ", open"));
        }
        for (int i = 1; i <= 3; i++)
        {
            Console.WriteLine("Select0" + i + ": " + GameObject.Find("Select0" + i).GetComponent<tk2dSprite>().color);
        }
        Console.WriteLine("level window at " + GameObject.Find("LevelWindow").transform.position);

        // Clicking the chosen button starts the move to Loading; Until then waits for each scene
        // by its name.
        GameObject.Find("Level" + level.ToString("D2")).GetComponent<tk2dUIItem>().SimulateClick();
        Until("Loading");
        Scenes.Run(1.5f);
        Console.WriteLine("loading car at x " + GameObject.Find("LoadingCar").transform.localPosition.x.ToString("F2"));
        Until("LevelTest");
        Scenes.Run(0.1f);
        Console.WriteLine("clock " + GameObject.Find("TimeText").GetComponent<EasyFontTextMesh>().Text);

        GameObject views = GameObject.Find("ChangeViewBtns");
        for (int b = 1; b <= 6; b++)
        {
            // Buttons 1 to 5 set follow-camera views. Button 6 leaves the follow camera inactive,
            // and the tag search sees only active objects, so it gives null.
            views.SendMessage("PressBtn0" + b);
            Scenes.Run(0.1f);
            GameObject follow = GameObject.FindGameObjectWithTag("ChangeCamera");
            Console.WriteLine("view " + b + ": " + (follow == null ? "cabin camera" : "follow camera at " + follow.transform.position));
        }
        Scenes.Run(3f);
        Console.WriteLine("clock " + GameObject.Find("TimeText").GetComponent<EasyFontTextMesh>().Text
            + ", wheel button turned to " + GameObject.Find("RotateWheel").transform.eulerAngles
            + ", scaled button at " + GameObject.Find("ScaleTool").transform.localScale);

        GameObject car = GameObject.Find("Car");
        GameObject obstacle = GameObject.Find("Obstacle");
        // No physics runs, so the crash is staged by moving the car onto the obstacle and calling
        // OnCollisionEnter directly.
        car.transform.position = obstacle.transform.position;
        obstacle.SendMessage("OnCollisionEnter", new Collision(car));
        Console.WriteLine("crash: lost " + MyGameManager.GetInstance().isLose + ", sounds "
            + string.Join(" ", AudioController.played.Select(p => p.id)) + ", " + GameObject.Find("UI_Lose(Clone)")?.name);
    }

    private static void Until(string scene)
    {
        // Waits at most 50 frames, 5 s. If the scene never loads, the caller goes on regardless.
        for (int i = 0; i < 50 && Application.loadedLevelName != scene; i++)
        {
            Scenes.Run(0.1f);
        }
    }
}
