/*
 * xUnit tests that run the game's scripts in scenes made by Scenes and frames made by Scenes.Run.
 * They check the car and its cameras, the round clock and crashes, the level buttons and car
 * pictures, the loading screen, sounds, remove-ads billing and link buttons. Time passes only in
 * 0.1 s frames, so every wait is a count of frames. A test that needs Start to have run opens its
 * scene with Open, which runs one frame. Some scripts are put on bare objects built by hand where
 * a test needs only that one script.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The managers, PlayerPrefs and the scene are shared: one test at a time, each from a known state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Both managers come from GetInstance and are shared by every test, so the constructor
    /// restores their state each time.
    /// </summary>
    private MyGameManager game = MyGameManager.GetInstance();
    private MySoundManager sound = MySoundManager.GetInstance();
    /// <summary>
    /// The colour expected on a car picture whose levels are still out of reach.
    /// </summary>
    private static readonly Color dark = new Color(0.23f, 0.23f, 0.23f, 0.65f);
    /// <summary>
    /// The scale a ScaleTool button reaches at the top of its pulse.
    /// </summary>
    private static readonly Vector3 scaled = new Vector3(1.05f, 0.95f, 1f);

    public GameTests()
    {
        // Loading the empty scene destroys whatever the last test left and resets the name Scenes
        // last built, so the next Load of a named scene builds afresh.
        Scenes.Load("");
        PlayerPrefs.DeleteAll();
        game.ResetGameData();
        game.curLevel = 1;
        game.IsBgmOn = game.IsSoundOn = true;
        GameData.isDebugVersioin = false;
        AudioController.played.Clear();
        // Leaves game music playing, so a test can see a lose stop it.
        sound.PlayBgm(MySoundManager.BgmType.GameBgm);
        ZallalinSDK.Instance().SetPaidForTest(false);
        ZallalinSDK.Instance().interstitialsOff = false;
    }

    private static void Open(string scene)
    {
        Scenes.Load(scene);
        // Runs one frame, so every script's Start has run before the test looks.
        Scenes.Run(0.1f);
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    private static void Hit(string name)
    {
        // Uses the named object when one is active, or else a new bare object of that name, and
        // delivers the collision by message because no physics runs.
        GameObject.Find("Obstacle").SendMessage("OnCollisionEnter", new Collision(GameObject.Find(name) ?? new GameObject(name)));
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // The squared distance must be below 1e-4, so each vector may be off by less than 0.01.
        Vector3 d = expected - actual;
        Assert.True(d.x * d.x + d.y * d.y + d.z * d.z < 1e-4f, expected + " expected, was " + actual);
    }

    private void AssertLostOnce()
    {
        // A lose is expected to turn slider touch off and stop the music.
        Assert.Equal((true, false, null), (game.isLose, game.SliderTouchIsActive, AudioController.music));
        Assert.Single(AudioController.played, p => p.id == "lose");
        Assert.NotNull(GameObject.Find("UI_Lose(Clone)"));
    }

    [Fact]
    public void CarHoldsItsHeadingUnlessSteering()
    {
        // Loads without running a frame, so the engine sound is checked as the car's Awake left
        // it, before Start.
        Scenes.Load("LevelTest");
        Car car = Find<Car>("Car");
        Assert.Equal((0f, 0.5f, true), (car.motoSound.volume, car.motoSound.pitch, car.motoSound.loop));
        Scenes.Run(0.1f);
        Assert.Equal(car.carBreakToque, car.nowCarBreakToque);
        Assert.Equal(car.targetMassCenter, car.GetComponent<Rigidbody>().centerOfMass);
        Vector3 v = new Vector3(1, 2, 3);
        // The car is yawed to 40 while no wheel steers. After a frame, only the yaw is expected to
        // be undone, back to the heading it held, 0.
        car.transform.localRotation = Quaternion.Euler(10, 40, 5);
        Scenes.Run(0.1f);
        // Rotations are compared by their effect on one vector, because q and -q turn it alike.
        Near(Quaternion.Euler(10, 0, 5) * v, car.transform.rotation * v);
        // Steering lets the heading change, so 40 becomes the held heading, and the later 70
        // without steering is brought back to 40.
        car.wfl.steerAngle = 20;
        car.transform.localRotation = Quaternion.Euler(0, 40, 0);
        Scenes.Run(0.1f);
        car.wfl.steerAngle = 0;
        car.transform.localRotation = Quaternion.Euler(0, 70, 0);
        Scenes.Run(0.1f);
        Near(Quaternion.Euler(0, 40, 0) * v, car.transform.rotation * v);
    }

    [Fact]
    public void ViewButtonsSetTheFollowCameraOrTheCabinCamera()
    {
        Open("LevelTest");
        Car car = Find<Car>("Car");
        // The car steers, so it keeps the 30 degree yaw that the follow camera must turn by.
        car.wfl.steerAngle = 5;
        car.transform.localRotation = Quaternion.Euler(0, 30, 0);
        GameObject cabin = car.fistCamera.gameObject;
        GameObject follow = GameObject.FindGameObjectWithTag("ChangeCamera");
        Assert.Equal((false, true), (cabin.activeSelf, follow.activeSelf));
        (float x, float y, float distance)[] views = { (80, 0, 0), (40, 0, 1), (10, 180, 2), (10, 90, 2), (10, -90, 2) };
        // Buttons 1 to 5 give pitch, added yaw and added distance. The car is at the origin, so
        // the camera sits at minus the turned forward vector times the full distance; button 2,
        // for example, pitches 40 and pulls back distance + 1.
        for (int i = 0; i < views.Length; i++)
        {
            GameObject.Find("ChangeViewBtns").SendMessage("PressBtn0" + (i + 1));
            Scenes.Run(0.1f);
            SmoothFollow_C camera = SmoothFollow_C.instance;
            Assert.Equal((views[i], false), ((camera.modify_x, camera.modify_y, camera.modify_distance), cabin.activeSelf));
            Near(Quaternion.Euler(views[i].x, 30 + views[i].y, 0) * Vector3.forward * -(camera.distance + views[i].distance), follow.transform.position);
        }
        // Button 6 switches at once, with no frame: the cabin camera comes on and the follow
        // camera goes off.
        GameObject.Find("ChangeViewBtns").SendMessage("PressBtn06");
        Assert.Equal((true, false), (cabin.activeSelf, follow.activeSelf));
    }

    [Fact]
    public void ClockCountsDownTheLevelsTimeThenLoses()
    {
        // Level 11 starts at 02:30. One second later it reads 02:29, and 151 more seconds, 152 in
        // all, run it down to 00:00 and a lose.
        game.curLevel = 11;
        Open("LevelTest");
        EasyFontTextMesh clock = Find<EasyFontTextMesh>("TimeText");
        Assert.Equal("02:30", clock.Text);
        Scenes.Run(1f);
        Assert.Equal(("02:29", false), (clock.Text, game.isLose));
        Scenes.Run(151f);
        Assert.Equal("00:00", clock.Text);
        AssertLostOnce();
    }

    [Fact]
    public void CrashLosesOnlyWithTheCarOrCarrierAndOnlyOnce()
    {
        Open("LevelTest");
        // A cone only plays carHit, and a car hit while isWin is set loses nothing.
        Hit("Cone");
        Assert.Equal(("carHit", false), (AudioController.played.Single().id, game.isLose));
        game.isWin = true;
        Hit("Car");
        Assert.False(game.isLose);
        game.isWin = false;
        Hit("Car");
        AssertLostOnce();
        game.ResetGameData();
        AudioController.played.Clear();
        // The carrier loses too. A later car hit, and 201 s of clock after it, must not add a
        // second lose sound.
        Hit("Carrier");
        Assert.True(game.isLose);
        Hit("Car");
        Scenes.Run(201f);
        AssertLostOnce();
    }

    [Fact]
    public void UnlockedLevelButtonStartsItsLevel()
    {
        // With progress 7, button 7 shows its number and no lock, and button 8 is locked.
        PlayerPrefs.SetInt("level", 7);
        Open("LevelSelect");
        Level button = Find<Level>("Level07");
        Assert.Equal(("7", Vector3.zero), (button.levelIndexText.text, button.lockSp.transform.localScale));
        Assert.Equal(Vector3.one, Find<Level>("Level08").lockSp.transform.localScale);
        GameObject notTouch = GameObject.FindGameObjectWithTag("notTouch");
        tk2dUIItem item = button.GetComponent<tk2dUIItem>();
        // The click disables the button, sets level 7, flags the car pictures to move, and goes to
        // Loading with LevelTest as its target.
        item.SimulateClick();
        Assert.Equal((false, 7, true), (item.enabled, game.curLevel, SelectCars.instance.isMove));
        Assert.Equal(Vector3.one, notTouch.transform.localScale);
        Assert.Equal(("Loading", "LevelTest"), (Application.loadedLevelName, game.loadingSceneName));
    }

    [Fact]
    public void LevelButtonsShowStarsAndLocksAndSwapTheFiveCar()
    {
        PlayerPrefs.SetInt("level", 4);
        for (int n = 1; n <= 4; n++)
        {
            // Stars for levels 1 to 4 are 0, 1, 2 and 3, read from the levelGainStarN keys.
            PlayerPrefs.SetInt("levelGainStar" + n, n - 1);
        }
        Open("LevelSelect");
        Assert.Equal("105", Find<Level>("Level105").levelIndexText.text);
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 1, 2, 3, 4 }.Select(n => Find<Level>("Level0" + n).stars.Count(s => s.transform.localScale != Vector3.zero)));
        // Level 5 lies past progress 4, so its click changes nothing.
        Find<tk2dUIItem>("Level05").SimulateClick();
        Assert.Equal(1, game.curLevel);
        // Level 3 saves its five-car choice. At 1 s the first five-car has faded out while the
        // scene is still LevelSelect; by 2 s the third shows fully and Loading has begun.
        Find<tk2dUIItem>("Level03").SimulateClick();
        Assert.Equal(3, PlayerPrefs.GetInt("fiveCar", 1));
        tk2dSprite[] cars = game.fiveCars.Select(c => c.GetComponent<tk2dSprite>()).ToArray();
        Scenes.Run(1f);
        Assert.Equal(("LevelSelect", 0f), (Application.loadedLevelName, cars[0].color.a));
        Scenes.Run(1f);
        Assert.Equal(("Loading", Color.white), (Application.loadedLevelName, cars[2].color));
    }

    [Fact]
    public void CarPicturesShowProgressAndFadeToTheChosenGroup()
    {
        // Progress 6 reaches levels 6 to 10, so Select02 is bright and Select03 dark; fiveCar 2
        // lights only the second five-car.
        PlayerPrefs.SetInt("level", 6);
        PlayerPrefs.SetInt("fiveCar", 2);
        Open("LevelSelect");
        tk2dSprite third = Find<tk2dSprite>("Select03");
        Assert.Equal((Color.white, dark), (Find<tk2dSprite>("Select02").color, third.color));
        Assert.Equal(new[] { 0f, 1f, 0f, 0f, 0f }, game.fiveCars.Select(c => c.GetComponent<tk2dSprite>().color.a));
        // Level 12 falls in group (12 - 1) / 5 = 2, so the next Update fades toward Select03,
        // whose alpha is partway after half a second.
        game.curLevel = 12;
        SelectCars.instance.isMove = true;
        Scenes.Run(0.5f);
        Assert.InRange(third.color.a, 0.1f, 0.6f);
        Scenes.Run(0.5f);
        Assert.Equal((0f, dark), (game.fiveCars[1].GetComponent<tk2dSprite>().color.a, third.color));
    }

    private static LevelButtonControl GradedButton(int n)
    {
        // The holder is built inactive so every field is set before LevelButtonControl wakes; n
        // goes into the button's name.
        GameObject g = new GameObject("LevelButtonControl");
        g.SetActive(false);
        LevelButtonControl control = g.AddComponent<LevelButtonControl>();
        control.button = new GameObject("Button_" + n).AddComponent<tk2dUIItem>();
        tk2dSprite[] sprites = Enumerable.Range(0, 4).Select(i => new GameObject("Sprite").AddComponent<tk2dSprite>()).ToArray();
        (control.lockLevel, control.star1, control.star2, control.star3) = (sprites[0], sprites[1], sprites[2], sprites[3]);
        g.SetActive(true);
        return control;
    }

    private static int LightStars(LevelButtonControl c)
    {
        // A star counts as lit when its sprite id is that of the LightStar sprite.
        return new[] { c.star1, c.star2, c.star3 }.Count(s => s.spriteId == s.GetSpriteIdByName("LightStar"));
    }

    [Fact]
    public void GradedButtonLoadsTheGameAfterTwoSeconds()
    {
        // Level 1 graded 2 lights two stars and leaves level 2 open.
        PlayerPrefs.SetInt("Level1", 2);
        Assert.Equal(2, LightStars(GradedButton(1)));
        LevelButtonControl second = GradedButton(2);
        Assert.False(second.lockLevel.renderer.enabled);
        second.button.SimulateClick();
        Assert.Equal(2, game.curLevel);
        Assert.NotNull(GameObject.Find("Loading(Clone)"));
        // The click spawns the Loading clone, and the game scene follows 2 s later: at 1.9 s the
        // name is still empty, and at 2.0 s it is LevelTest.
        Scenes.Run(1.9f);
        Assert.Equal("", Application.loadedLevelName);
        Scenes.Run(0.1f);
        Assert.Equal("LevelTest", Application.loadedLevelName);
    }

    [Fact]
    public void GradesSetStarsAndLocks()
    {
        // Grade n - 1 on levels 1 to 4 lights that many stars and leaves each level unlocked.
        for (int n = 1; n <= 4; n++)
        {
            PlayerPrefs.SetInt("Level" + n, n - 1);
            LevelButtonControl graded = GradedButton(n);
            Assert.Equal((n - 1, false), (LightStars(graded), graded.lockLevel.renderer.enabled));
        }
        // Level 5 follows a graded level and is open. Level 6 follows an ungraded one, so it is
        // locked and its click spawns nothing.
        Assert.True(GradedButton(5).button.enabled);
        LevelButtonControl locked = GradedButton(6);
        Assert.Equal((true, false), (locked.lockLevel.renderer.enabled, locked.button.enabled));
        locked.button.SimulateClick();
        Assert.Null(GameObject.Find("Loading(Clone)"));
        // In the debug version grades come from the DebugLevelN keys, and level 7 is expected to
        // be open.
        GameData.isDebugVersioin = true;
        PlayerPrefs.SetInt("DebugLevel8", 3);
        Assert.Equal(3, LightStars(GradedButton(8)));
        GradedButton(8).button.SimulateClick();
        GameObject.Destroy(GameObject.Find("Loading(Clone)"));
        Assert.Null(GameObject.Find("Loading(Clone)"));
        LevelButtonControl unlocked = GradedButton(7);
        Assert.Equal((false, true), (unlocked.lockLevel.renderer.enabled, unlocked.button.enabled));
    }

    [Fact]
    public void LoadingScreenAdvancesThenLoadsItsTarget()
    {
        // GotoLoadingScene sets LevelTest as the loading target, and Open then builds the Loading
        // scene.
        game.GotoLoadingScene();
        Open("Loading");
        Assert.Equal("Dot", Find<tk2dSpriteAnimator>("Dot").playingClip);
        Transform stripe = GameObject.Find("LoadingStripe").transform;
        Near(new Vector3(0.05f + 0.08225f, 1, 1), stripe.localScale);
        Assert.Equal(-1.18f + 0.101f, stripe.localPosition.x, 4);
        Transform car = GameObject.Find("LoadingCar").transform;
        // By 1.5 s the car has reached x 0.93 or more and then stays put. The scene stays Loading
        // until the frame at 2.0 s loads LevelTest.
        Scenes.Run(1.4f);
        float stop = car.localPosition.x;
        Assert.True(stop >= 0.93f);
        Scenes.Run(0.5f);
        Assert.Equal((stop, "Loading"), (car.localPosition.x, Application.loadedLevelName));
        Scenes.Run(0.1f);
        Assert.Equal("LevelTest", Application.loadedLevelName);
    }

    [Fact]
    public void LevelWindowSlidesInAndOut()
    {
        Scenes.Load("LevelSelect");
        Transform window = GameObject.Find("LevelWindow").transform;
        // The window holds at x 8.3 for 0.3 s and is at 4.53 by 0.7 s; Hide returns it to 8.3
        // within 0.3 s.
        Scenes.Run(0.3f);
        Near(new Vector3(8.3f, 0, -15f), window.position);
        Scenes.Run(0.4f);
        Near(new Vector3(4.53f, 0, -15f), window.position);
        window.GetComponent<LevelWindow>().Hide();
        Scenes.Run(0.3f);
        Near(new Vector3(8.3f, 0, -15f), window.position);
    }

    [Fact]
    public void GotoMethodsLoadTheirScenes()
    {
        (Action go, string scene, string target)[] cases =
        {
            (game.GotoHelpScene, "Help", ""), (game.GotoLevelSelectScene, "LevelSelect", ""),
            (game.GotoConverScene, "Conver", ""), (game.GotoGameScene, "LevelTest", ""),
            (game.GotoLoadingScene, "Loading", "LevelTest"), (game.GotoLoadingGameScene, "Loading", "LevelTest"),
            (game.GotoLoadingConver, "Loading", "Conver"), (game.GotoLoadingLevelSelect, "Loading", "LevelSelect"),
        };
        // Each Goto method must end the old objects and load its scene, and the loading ones must
        // also set the scene that follows.
        foreach ((Action go, string scene, string target) in cases)
        {
            game.loadingSceneName = "";
            new GameObject("Old");
            go();
            Assert.Equal((scene, target, null), (Application.loadedLevelName, game.loadingSceneName, GameObject.Find("Old")));
        }
    }

    [Fact]
    public void NewRoundStartsNotLostWithControlsOn()
    {
        // These flags are left from a previous round; the new round's first frame must reset them.
        game.isLose = game.isWin = true;
        game.SliderTouchIsActive = false;
        Open("LevelTest");
        Assert.Equal((false, false, true), (game.isLose, game.isWin, game.SliderTouchIsActive));
        game.SliderTouchIsActive = false;
        game.ReSetGameData();
        Assert.True(game.SliderTouchIsActive);
    }

    [Fact]
    public void SoundManagerPlaysMusicAndSoundsOnlyWhenOn()
    {
        // Menu music keeps the start time it is given, while game music starts from 0 whatever is
        // asked.
        sound.PlayBgm(MySoundManager.BgmType.MainmenuBgm, 12.5f);
        Assert.Equal(("mainmenuBgm", 12.5f), (AudioController.music, AudioController.musicStartTime));
        sound.PlayBgm(MySoundManager.BgmType.GameBgm, 3f);
        Assert.Equal(("gameBgm", 0f), (AudioController.music, AudioController.musicStartTime));
        sound.StopBgm();
        Assert.Null(AudioController.music);
        sound.PlayBgm(MySoundManager.BgmType.MainmenuBgm);
        Assert.Equal("mainmenuBgm", AudioController.music);
        // Each played sound records its id and the second argument, which is 0 when left out.
        sound.PlaySound(MySoundManager.fanYe);
        sound.PlaySound("carHit", 0.5f);
        Assert.Equal(new[] { ("fanYe", 0f), ("carHit", 0.5f) }, AudioController.played);
        sound.StopBgm();
        AudioController.played.Clear();
        // With music and sound off, no call plays anything.
        game.IsBgmOn = game.IsSoundOn = false;
        sound.PlayBgm(MySoundManager.BgmType.GameBgm);
        sound.PlayBgm(MySoundManager.BgmType.MainmenuBgm, 1f);
        sound.PlaySound("carHit");
        sound.PlaySound("carHit", 1f);
        Assert.Null(AudioController.music);
        Assert.Empty(AudioController.played);
    }

    [Fact]
    public void RemoveAdsIsBoughtOnlyThroughBilling()
    {
        new GameObject("RemoveAdsBtn").AddComponent<RemoveAdBilling>();
        Scenes.Run(0.1f);
        // Unpaid, the press only bills remove_ads and logs the analytics event; the pref, the ads
        // and the button stay as they were.
        game.PressRemoveAdsBtn();
        Assert.Equal(("remove_ads", "PressRemoveADsBtn//money/0"), (ZallalinSDK.Instance().billedItem, GoogleAnalyticsV4.getInstance().lastEvent));
        Assert.False(PlayerPrefs.HasKey(MyGameManager.removeAdsStr) || ZallalinSDK.Instance().interstitialsOff);
        Assert.NotNull(GameObject.Find("RemoveAdsBtn"));
        // Paid, ads go off, the pref is saved as 1 and the button is destroyed; a button made
        // later removes itself within one frame.
        ZallalinSDK.Instance().SetPaidForTest(true);
        game.PressRemoveAdsBtn();
        Assert.Equal((true, 1, null), (ZallalinSDK.Instance().interstitialsOff, PlayerPrefs.GetInt("removeAdsStr", 0), GameObject.Find("RemoveAdsBtn")));
        new GameObject("RemoveAdsBtn").AddComponent<RemoveAdBilling>();
        Scenes.Run(0.1f);
        Assert.Null(GameObject.Find("RemoveAdsBtn"));
    }

    [Fact]
    public void LinkButtonsOpenTheirPages()
    {
        game.PressMoreGamesBtn();
        Assert.Equal(MoreGameButton.url, Application.openedURL);
        game.PressFbBtn();
        Assert.Equal(FaceBookButton.url, Application.openedURL);
        game.PressTtBtn();
        Assert.Equal(TwitterButton.url, Application.openedURL);
    }

    [Fact]
    public void WheelTurnsForEverAndButtonScalesToAndFro()
    {
        Scenes.Load("LevelTest");
        Transform wheel = GameObject.Find("RotateWheel").transform;
        Transform button = GameObject.Find("ScaleTool").transform;
        // The wheel's forward axis points down at 0.5 s and up at 1.2 s. The scale button is at
        // its peak at 0.8 s and back to one at 1.6 s.
        Scenes.Run(0.5f);
        Near(new Vector3(0, -1, 0), wheel.localRotation * Vector3.forward);
        Scenes.Run(0.3f);
        Near(scaled, button.localScale);
        Scenes.Run(0.7f);
        Near(new Vector3(0, 1, 0), wheel.localRotation * Vector3.forward);
        Scenes.Run(0.1f);
        Near(Vector3.one, button.localScale);
    }

    [Fact]
    public void ScaleToolWaitsRandomlyOrScalesOnce()
    {
        ScaleTool random = new GameObject("Random").AddComponent<ScaleTool>();
        random.isRandom = true;
        ScaleTool once = new GameObject("Once").AddComponent<ScaleTool>();
        once.isLoop = false;
        once.dalayTime = 0.5f;
        bool moved = false;
        // Over 3.9 s the random tool must stay still for the first 9 frames yet move at least
        // once. The non-looping tool, delayed 0.5 s, must end held at its peak.
        for (int frame = 1; frame <= 39; frame++)
        {
            Scenes.Run(0.1f);
            Assert.True(frame > 9 || random.transform.localScale == Vector3.one);
            moved |= random.transform.localScale != Vector3.one;
        }
        Assert.True(moved);
        Near(scaled, once.transform.localScale);
    }
}
