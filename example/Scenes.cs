// The host's part: Unity would load each scene from its file, and the scenes are not written, so this
// builds a scene's objects from the game's real classes when that scene loads, and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Name of the last scene built. It and the loaded name both start empty, so an empty scene
    /// builds nothing.
    /// </summary>
    private static string built = "";

    public static void Load(string scene)
    {
        // LoadLevel destroys every object first, and Build then makes the new scene at once, with
        // no frame between.
        Application.LoadLevel(scene);
        Build();
    }

    // Frames of 0.1 s; a scene that loads is built after the frame that loaded it.
    public static void Run(float seconds)
    {
        // Seconds round to whole frames with banker's rounding: 1.5 runs 15 frames, while 0.25
        // gives 2.5 and so runs 2.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Engine.RunFrame(0.1f);
            Build();
        }
    }

    public static void Build()
    {
        // Only a change of name builds. Loading the scene that is already built destroys its
        // objects without making new ones; loading "" first, as the tests do, avoids that.
        if (Application.loadedLevelName == built)
        {
            return;
        }
        built = Application.loadedLevelName;
        Debug.Log("scene " + built);
        // A scene without an entry here, such as Help or Conver, loads with no objects.
        new Dictionary<string, Action> { ["LevelSelect"] = LevelSelect, ["Loading"] = Loading, ["LevelTest"] = LevelTest }.GetValueOrDefault(built)?.Invoke();
    }

    // A root is built inactive: its scripts wake when it is activated, once their fields are set.
    private static GameObject Root(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// A child added under an inactive root wakes only when the root is activated, because
    /// activation walks the whole tree.
    /// </summary>
    private static GameObject Child(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    private static void LevelSelect()
    {
        // Created hidden at zero scale; the level select test expects a level click to scale it
        // back to one.
        GameObject notTouch = new GameObject("NotTouch") { tag = "notTouch" };
        notTouch.transform.localScale = Vector3.zero;
        // Builds buttons Level01 to Level105, each with its label, three stars and lock set before
        // it wakes.
        for (int n = 1; n <= 105; n++)
        {
            GameObject button = Root("Level" + n.ToString("D2"));
            button.AddComponent<tk2dUIItem>();
            Level level = button.AddComponent<Level>();
            level.levelIndexText = Child("Label", button).AddComponent<tk2dTextMesh>();
            level.stars = new[] { Child("Star1", button), Child("Star2", button), Child("Star3", button) };
            level.lockSp = Child("Lock", button);
            button.SetActive(true);
        }
        // One car picture per five levels: 105 / 5 = 21, so Select01 to Select21.
        Select[] selects = new Select[21];
        for (int i = 0; i < selects.Length; i++)
        {
            GameObject picture = Root("Select" + (i + 1).ToString("D2"));
            picture.AddComponent<tk2dSprite>();
            selects[i] = picture.AddComponent<Select>();
            // Only Select01 gets the five FiveCar sprites; every other picture has an empty array.
            selects[i].fiveCars = Enumerable.Range(1, i == 0 ? 5 : 0)
                .Select(c => Child("FiveCar" + c, picture).AddComponent<tk2dSprite>().gameObject).ToArray();
            picture.SetActive(true);
        }
        GameObject cars = Root("SelectCars");
        cars.AddComponent<SelectCars>().selects = selects;
        cars.SetActive(true);
        GameObject window = Root("LevelWindow");
        // Starts off to the right at x 8.3. Show, called once the window is active, slides it in;
        // the tests see it reach x 4.53.
        window.transform.position = new Vector3(8.3f, 0, -15f);
        window.AddComponent<LevelWindow>();
        window.SetActive(true);
        window.GetComponent<LevelWindow>().Show();
    }

    private static void Loading()
    {
        GameObject widget = Root("LoadingWidget");
        LoadingWidgetControl control = widget.AddComponent<LoadingWidgetControl>();
        control.car = Child("LoadingCar", widget).AddComponent<tk2dSprite>();
        control.car.transform.localPosition = new Vector3(-1.07f, 0, 0);
        control.LoadingStripe = Child("LoadingStripe", widget).AddComponent<tk2dSprite>();
        control.animation1 = Child("Dot", widget).AddComponent<tk2dSpriteAnimator>();
        widget.SetActive(true);
        // The loader object is created active, so its script wakes at once.
        new GameObject("Loader").AddComponent<LoadingScene>();
    }

    private static void LevelTest()
    {
        // The car stays inactive until its wheels, lights, sound, camera and mass centre are set,
        // so its scripts see them when they wake.
        GameObject carObject = Root("Car");
        carObject.tag = "Car";
        carObject.AddComponent<Rigidbody>();
        Car car = carObject.AddComponent<Car>();
        car.wfl = Child("WheelFL", carObject).AddComponent<WheelCollider>();
        car.wfr = Child("WheelFR", carObject).AddComponent<WheelCollider>();
        car.wbl = Child("WheelBL", carObject).AddComponent<WheelCollider>();
        car.wbr = Child("WheelBR", carObject).AddComponent<WheelCollider>();
        car.leftLight = Child("LeftLight", carObject).AddComponent<Light>();
        car.rightLight = Child("RightLight", carObject).AddComponent<Light>();
        car.motoSound = carObject.AddComponent<AudioSource>();
        car.fistCamera = Child("FirstCamera", carObject).AddComponent<Camera>();
        // The test reads this back as the Rigidbody's centerOfMass after the first frame.
        car.targetMassCenter = new Vector3(0, -0.5f, 0);
        carObject.SetActive(true);
        // UI_Game's Awake runs inside AddComponent, before carTarget is assigned. Its Start resets
        // the round data on the first frame.
        new GameObject("UI_Game").AddComponent<UI_Game>().carTarget = car;
        // Tagged ChangeCamera so tag searches find this follow camera, which trails the car's
        // transform.
        GameObject follow = new GameObject("MainCamera") { tag = "ChangeCamera" };
        follow.AddComponent<Camera>();
        follow.AddComponent<SmoothFollow_C>().target = carObject.transform;
        new GameObject("ChangeViewBtns").AddComponent<ChangeViewBtns>();
        // Inactive until its text mesh is set, like the other roots.
        GameObject clock = Root("GameTime");
        clock.AddComponent<GameTime>().timeText = Child("TimeText", clock).AddComponent<EasyFontTextMesh>();
        clock.SetActive(true);
        // The crash target, at z 8 ahead of the car; its JingtaiBody receives the OnCollisionEnter
        // messages.
        GameObject obstacle = new GameObject("Obstacle");
        obstacle.transform.position = new Vector3(0, 0, 8f);
        obstacle.AddComponent<JingtaiBody>();
        new GameObject("RotateWheel").AddComponent<RotateWheel>();
        new GameObject("ScaleTool").AddComponent<ScaleTool>();
    }
}
