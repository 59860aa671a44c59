/*
 * xUnit tests that play the game scripts through the example host's scenes and commands. The
 * constructor runs before every test: it captures console output, resets PlayerPrefs, time scale,
 * the quit flag and the Constants statics, then boots into scene 0. Tests either send command
 * lines through Play or jump straight to a scene with Engine.Load. They then assert on active
 * states, component fields, PlayerPrefs and the captured log. Level and LevelAfterIntro load
 * Scene1 at a chosen level and run one frame, or that frame plus 12 seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the example host's own scenes and commands, each test from a fresh load.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own StringWriter log for
    /// searching.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // A test that pauses or reaches game over leaves timeScale at 0. The next test would then
        // run frames with zero deltaTime and a stopped clock.
        Time.timeScale = 1;
        Engine.quit = false;
        Constants.level = 1;
        Constants.totalKilled = 0;
        Constants.gunzoom = false;
        // Boot loads MainMenu but runs no frame, so no Start has run when a test begins.
        Program.Boot();
    }

    static void Play(string script)
    {
        // Each line goes through Program.Run, so commands are echoed into the captured output as
        // well.
        foreach (var line in script.Split('\n')) Program.Run(line);
    }

    static GameObject Named(string name) => Program.Named(name);

    static bool Active(string name) => Named(name).activeSelf;

    static string Text(string name) => Named(name).GetComponent<Text>().text;

    /// <summary>
    /// Quoted so the host's tokenizer keeps the name with spaces as one word.
    /// </summary>
    const string Player = "\"FPS Main 1 Camera\"";

    /// <summary>Scene1 with the given level, after its first frame.</summary>
    static void Level(int level)
    {
        Constants.level = level;
        // Index 2 is Scene1 in Boot's order. Loading it directly skips level selection, so
        // Constants.level is set beforehand.
        Engine.Load(2);
        // One 0.1 s frame, so every behaviour's Start and one Update have run.
        Play("wait 0.1");
    }

    static void LevelAfterIntro(int level)
    {
        Level(level);
        // 120 more frames. IntroHandsOverToThePlayer expects the handover done by 12 s: alarm by 3
        // s, objective shown by 5 s, gone by 12 s.
        Play("wait 12");
    }

    [Fact]
    public void MainMenuStoresFirstUnlockAndHandlesTheExitPopup()
    {
        // The first frame runs Start and Update together. The test expects unlock level 1 to be
        // stored and Escape to open the exit popup.
        Play("key Escape");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
        Assert.True(Active("ExitPopUp"));
        Play("call MainMenu MainMenu.No\ncall MainMenu MainMenu.MoreApps\ncall MainMenu MainMenu.RateUs");
        Assert.False(Active("ExitPopUp"));
        // Application.OpenURL only logs "OpenURL " plus the address, so these asserts search the
        // log.
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", output.ToString());
        Assert.Contains("OpenURL market://details", output.ToString());
        // LoadLevel only marks a pending load. The following frame performs it, which is why the
        // wait comes before loadedLevel is read.
        Play("call MainMenu MainMenu.Play\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Engine.Load(0);
        Play("call MainMenu MainMenu.Yes");
        // Application.Quit sets Engine.quit, the flag Main's loop checks.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MainMenuKeepsAStoredUnlock()
    {
        // Stored before the load, so MainMenu's Start sees 5 and the test expects it not to be
        // overwritten with 1.
        PlayerPrefs.SetInt(Constants.LastLevelUnLock, 5);
        Engine.Load(0);
        Play("wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
    }

    [Fact]
    public void LevelSelectionUnlocksChoosesAndLoads()
    {
        PlayerPrefs.SetInt(Constants.LastLevelUnLock, 3);
        Engine.Load(1);
        Play("wait 0.1");
        // With unlock 3, Lock1–Lock3 must be inactive and Lock4–Lock15 active.
        for (int i = 1; i <= 15; i++) Assert.Equal(i > 3, Active("Lock" + i));
        Assert.False(Active("LoadingScreen"));
        Play("call LevelSelection LevelSelection.LevelSelected 1\ncall LevelSelection LevelSelection.LevelSelected 2");
        Assert.Equal(2, Constants.level);
        // Choosing 1 then 2 must leave only Hover2 showing, so a new choice hides the previous
        // hover.
        Assert.Equal(new[] { "Hover2" }, Engine.objects.Where(o => o.name.StartsWith("Hover") && o.activeSelf).Select(o => o.name));
        Play("call LevelSelection LevelSelection.Play");
        // The loading screen shows at once, while the scene change waits for the next frame.
        Assert.True(Active("LoadingScreen"));
        Play("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Engine.Load(1);
        Play("wait 0.1\ncall LevelSelection LevelSelection.Back\nwait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Engine.Load(1);
        // No level is chosen this time. Constants.level, being static, still holds 2 through the
        // reload, and the test expects Scene1 again.
        Play("wait 0.1\ncall LevelSelection LevelSelection.Play\nwait 0.1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectionStopsAtTheLastButton()
    {
        // 16 is past the 15 buttons. The test expects every lock hidden, and it would also fail if
        // Start threw.
        PlayerPrefs.SetInt(Constants.LastLevelUnLock, 16);
        Engine.Load(1);
        Play("wait 0.1");
        Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("Lock") && o.activeSelf);
    }

    [Fact]
    public void LevelSetUpTakesTheLevelsValuesAndHidesTheRest()
    {
        Level(2);
        // Level 2 is expected to give the player 600 hit points and 5 enemies.
        Assert.Equal(600, Named("FPS Main 1 Camera").GetComponent<FPSPlayer>().hitPoints);
        Assert.Equal(5, Constants.numberOfEnemies);
        Assert.True(Active("PoliceCar2") && Active("LevelCamera2"));
        foreach (var name in new[] { "PoliceCar1", "LevelCamera3", "Level2", "Enemies2", "MinimapCamera", "FPS Main 1 Camera", "Crosshair(Clone)",
            "PauseDialogue", "GameOverDialogue", "GameCompleteDialogue", "ObjectiveDialogue", "d1", "d2",
            "CarControls", "Main Camera1", "CarInOutButton", "PlayerControls" })
            Assert.False(Active(name), name);
    }

    [Fact]
    public void IntroHandsOverToThePlayer()
    {
        Level(1);
        // The 0.1 s frame from Level plus 3 s, so the alarm must play within 3.1 s of loading.
        Play("wait 3");
        Assert.Contains("GameController plays Alarm", output.ToString());
        Play("wait 2");
        Assert.True(Active("ObjectiveDialogue"));
        Assert.Equal("Pick Guns From Police Station and go to bank by driving car!", Text("ObjectiveDialogueText"));
        Play("wait 7");
        Assert.False(Active("ObjectiveDialogue") || Active("Temporary Camera"));
        foreach (var name in new[] { "FPS Main 1 Camera", "PlayerControls", "Crosshair(Clone)", "Level1", "MinimapCamera", "PoliceCar1", "LevelCamera1", "Enemies1" })
            Assert.True(Active(name), name);
        var health = Named("HealthSlider").GetComponent<Slider>();
        // A tuple compare checks value and maxValue together: both 500 at level 1.
        Assert.Equal((500f, 500f), (health.value, health.maxValue));
    }

    [Theory]
    [InlineData(12, 1, 3)]
    [InlineData(13, 2, 4)]
    [InlineData(14, 3, 5)]
    [InlineData(15, 3, 6)]
    public void LateLevelsTakeTwoEnemyGroups(int level, int first, int second)
    {
        LevelAfterIntro(level);
        // Exactly these two enemy groups must be active, in creation order. For example, level 15
        // gives Enemies3 and Enemies6.
        Assert.Equal(new[] { "Enemies" + first, "Enemies" + second },
            Engine.objects.Where(o => o.name.StartsWith("Enemies") && o.activeSelf).Select(o => o.name));
    }

    [Fact]
    public void CarInAndOut()
    {
        LevelAfterIntro(1);
        // PlayScene gives Car no Collider, and Engine.Trigger reads one from the entering object.
        Named("Car").AddComponent<Collider>();
        Play("enter Car CarDoor");
        // Only the player entering the door shows the button; the car entering does not.
        Assert.False(Active("CarInOutButton"));
        Play($"enter {Player} CarDoor");
        Assert.True(Active("CarInOutButton"));
        Play($"exit {Player} CarDoor");
        Assert.False(Active("CarInOutButton"));

        Play("call GameController GameController.CarInOut");
        var car = Named("Car").transform;
        var view = Named("Main Camera1").GetComponent<VehicleCameraController>();
        Assert.True(Constants.carDrive && Active("CarControls") && Active("Main Camera1"));
        Assert.False(Active("FPS Main 1 Camera") || Active("PlayerControls") || Active("Crosshair(Clone)"));
        Assert.False(car.GetComponent<RigidbodyPause>().pause);
        // Child 3 of Car is CameraPosition and child 2 is CameraTarget, by PlayScene's order.
        Assert.Same(car.GetChild(3), view.targetFixedPosition);
        Assert.Same(car.GetChild(2), view.target);

        // Moving the player away first proves that leaving the car places it at PlayerPosition
        // (12, 0, 30), rather than leaving it where it was.
        Named("FPS Main 1 Camera").transform.position = new Vector3(1, 2, 3);
        Play("call GameController GameController.CarInOut");
        Assert.False(Constants.carDrive || Active("CarControls") || Active("Main Camera1") || Active("CarInOutButton"));
        Assert.True(car.GetComponent<RigidbodyPause>().pause && Active("FPS Main 1 Camera") && Active("Crosshair(Clone)") && Active("PlayerControls"));
        Assert.Equal("(12, 0, 30)", Named("FPS Main 1 Camera").transform.position.ToString());
    }

    [Fact]
    public void DrivingControlsSetTheCarInputs()
    {
        Level(1);
        var input = Named("Car").GetComponent<VehicleStandardInput>();
        // Each step presses the gear button, then the race button. Starting from neutral, the gear
        // is expected to cycle drive, neutral, reverse, neutral, drive. Forward input is 1 only in
        // drive and reverse input is 1 only in reverse.
        foreach (var (gear, forward, reverse) in new[] { ("GearDrive", 1f, 0f), ("GearNeutral", 0f, 0f), ("GearReverse", 0f, 1f), ("GearNeutral", 0f, 0f), ("GearDrive", 1f, 0f) })
        {
            Play("call GameController GameControl.GearPress\ncall GameController GameControl.RaceButtonPressed");
            // Where(Active) keeps the gear names whose objects are active, so exactly one must be.
            Assert.Equal(new[] { gear }, new[] { "GearNeutral", "GearDrive", "GearReverse" }.Where(Active));
            Assert.Equal((forward, reverse), (input.forwardInput, input.reverseInput));
        }
        Play("call GameController GameControl.RaceButtonReleased\ncall GameController GameControl.BreakButtonPressed");
        Assert.Equal((0f, 0f, 1f), (input.forwardInput, input.reverseInput, input.handbrakeInput));
        Play("call GameController GameControl.BreakButtonReleased\ncall GameController GameControl.LeftButtonPressed LeftButton");
        // A pressed button shrinks its object to 0.8 in x. The left button steers to -1, and
        // releasing the brake returns the handbrake to 0.
        Assert.Equal((0f, -1f, 0.8f), (input.handbrakeInput, input.steerInput, Named("LeftButton").transform.localScale.x));
        Play("call GameController GameControl.LeftButtonReleased LeftButton\ncall GameController GameControl.RightButtonPressed RightButton");
        Assert.Equal((1f, 1f, 0.8f), (Named("LeftButton").transform.localScale.x, input.steerInput, Named("RightButton").transform.localScale.x));
        Play("call GameController GameControl.RightButtonReleased RightButton");
        // Releasing steering sets steer back to 0 and the button's scale back to 1.
        Assert.Equal((0f, 1f), (input.steerInput, Named("RightButton").transform.localScale.x));
        Play("call GameController GameControl.CameraSwitchPressed RightButton");
        Assert.Equal(0.8f, Named("RightButton").transform.localScale.x);
        Play("call GameController GameControl.ButtonReleased RightButton");
        Assert.Equal(1f, Named("RightButton").transform.localScale.x);
    }

    [Fact]
    public void PauseAndResume()
    {
        Level(1);
        // Two pause paths are checked. GameController's ButtonPressed takes the button by name,
        // and GameControl's Pause/Resume handlers also press-scale the button to 0.8.
        Play("call GameController GameController.ButtonPressed Pause");
        Assert.True(Active("PauseDialogue") && Constants.gamePause);
        Assert.Equal(0, Time.timeScale);
        Play("call GameController GameController.ButtonPressed Resume");
        Assert.False(Active("PauseDialogue") || Constants.gamePause);
        Assert.Equal(1, Time.timeScale);
        Play("call GameController GameControl.PauseButtonClicked Pause");
        Assert.True(Active("PauseDialogue"));
        Assert.Equal((0f, 0.8f), (Time.timeScale, Named("Pause").transform.localScale.x));
        Play("call GameController GameControl.ResumeButtonClicked Resume");
        Assert.False(Active("PauseDialogue"));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("GameController.ButtonPressed next", 1)]
    [InlineData("GameController.ButtonPressed Home", 0)]
    [InlineData("GameController.ButtonPressed Restart", 2)]
    [InlineData("GameControl.RestartButtonClicked Restart", 2)]
    [InlineData("GameControl.MainMenuClicked Home", 0)]
    [InlineData("GameControl.NextLevelButtonClicked next", 2)]
    public void DialogButtonsRestartTimeAndLoad(string call, int scene)
    {
        Level(1);
        // Pausing first leaves timeScale at 0, so each button must restore it to 1 as well as
        // loading its scene.
        Play("call GameController GameController.ButtonPressed Pause");
        var old = Named("GameController");
        Play("call GameController " + call + "\nwait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(scene, Application.loadedLevel);
        // Engine.Load clears the object list, so the old controller's absence proves a reload
        // happened. For example, Restart reloads scene 2.
        Assert.DoesNotContain(old, Engine.objects);
    }

    [Fact]
    public void ObjectiveDialogPlayAnimatesAndMovesItsPieces()
    {
        Level(1);
        var panel = Named("MissionPanel").transform;
        // MissionPieces is child 8 of MissionPanel, by PlayScene's order.
        var pieces = panel.GetChild(8);
        Play("call GameController GameControl.ObjectiveDialogePlayPressed MissionPlay");
        Assert.True(Named("Badge").GetComponent<Animation>().isPlaying && Named("Stamp").GetComponent<Animation>().isPlaying);
        Play("wait 1");
        Assert.Same(panel, pieces.parent);
        Play("wait 0.1");
        // Between 1 s and 1.1 s after the press, the pieces move under Canvas and the panel hides.
        // The pieces stay visible because they no longer hang under the inactive panel.
        Assert.Same(panel.parent, pieces.parent);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(pieces.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ClockCountsDownRollsOverAndEndsTheGame()
    {
        Level(1);
        Assert.Equal("05 : 24", Text("TimerText"));
        // 17.5 s of frames are expected to take the clock from 05 : 24 to 05 : 07.
        Play("wait 17.5");
        Assert.Equal("05 : 07", Text("TimerText"));
        var clock = Named("TimerText").GetComponent<TimeerScript>();
        (clock.min, clock.sec) = (3, 1.05f);
        Play("wait 0.1");
        Assert.Equal("02 : 59", Text("TimerText"));
        (clock.min, clock.sec) = (0, 1.05f);
        Play("wait 0.1");
        // The same step with no minutes left must stop at 00 : 00 and set gameOver, and the dialog
        // must follow within 2 s.
        Assert.Equal("00 : 00", Text("TimerText"));
        Assert.True(Constants.gameOver);
        Play("wait 2");
        Assert.True(Active("GameOverDialogue"));
    }

    [Fact]
    public void KillCounterShowsKilledOfTotal()
    {
        Level(2);
        Constants.totalKilled = 3;
        Play("wait 0.1");
        // Shown as killed/enemy count; level 2 has 5 enemies, so 3 kills read "3/5".
        Assert.Equal("3/5", Text("KillText"));
    }

    [Fact]
    public void HealthFollowsThePlayerAndEndsTheGameOnce()
    {
        LevelAfterIntro(1);
        var player = Named("FPS Main 1 Camera").GetComponent<FPSPlayer>();
        player.hitPoints = 320;
        Play("wait 0.1");
        Assert.Equal(320, Named("HealthSlider").GetComponent<Slider>().value);
        player.hitPoints = 0;
        Play("wait 0.1");
        Assert.True(Constants.gameOver);
        Play("wait 1.9");
        // The dialog must wait the full 2 s: at 1.9 s after game over it is still hidden.
        Assert.False(Active("GameOverDialogue"));
        Play("wait 0.1");
        Assert.True(Active("GameOverDialogue"));
        Assert.Equal(0, Time.timeScale);
        // With timeScale 0, each frame's deltaTime is 0 and the clock stops. Update still runs 30
        // times with hitPoints at 0, and the single ShowChartboost line shows game over was
        // handled once.
        Play("wait 3");
        Assert.Single(Regex.Matches(output.ToString(), "ShowChartboost"));
    }

    [Fact]
    public void AmmoTextShowsTheWeaponsBullets()
    {
        LevelAfterIntro(1);
        Assert.Equal("12/60", Text("AmmoText"));
        Named("Pistol").GetComponent<WeaponBehavior>().bulletsLeft = 7;
        Play("wait 0.1");
        Assert.Equal("7/60", Text("AmmoText"));
        Play("call GameController GameController.CarInOut");
        Named("Pistol").GetComponent<WeaponBehavior>().bulletsLeft = 5;
        Play("wait 0.1");
        // While driving, the count is expected to stay at "7/60" even though the weapon now holds
        // 5.
        Assert.Equal("7/60", Text("AmmoText"));
    }

    [Fact]
    public void LevelCompleteShowsTheDialogAndKeepsTheHighestUnlock()
    {
        PlayerPrefs.SetInt(Constants.LastLevelUnLock, 7);
        Level(3);
        Play("call GameController GameController.GameComplete\nwait 1.9");
        Assert.False(Active("GameCompleteDialogue"));
        Play("wait 0.1");
        Assert.True(Active("GameCompleteDialogue") && Constants.gameComplete);
        Assert.Equal(0, Time.timeScale);
        // Completing level 3 with unlock 7 must not lower the stored unlock.
        Assert.Equal(7, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
        PlayerPrefs.SetInt(Constants.LastLevelUnLock, 3);
        // The first completion left timeScale 0. Without resetting it, the second run's waits
        // would not advance the clock.
        Time.timeScale = 1;
        Level(3);
        Play("call GameController GameController.GameComplete\nwait 2");
        // With unlock 3, completing level 3 is expected to raise it to 4.
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
    }

    [Fact]
    public void DragTurnsTheView()
    {
        LevelAfterIntro(1);
        var view = Named("FPS Camera");
        var look = view.GetComponent<SmoothRotationScript>();
        Play("touch 10 0");
        // A 10-pixel horizontal drag with one touch moves rotx by -1.8. A frame with two such
        // touches moves it by -3.6 more, reaching -5.4.
        Assert.Equal(-1.8f, look.rotx, 3);
        Assert.True(view.transform.localEulerAngles.y > 0);
        Play("touch 10 0 2");
        Assert.Equal(-5.4f, look.rotx, 3);
        Constants.gunzoom = true;
        Play("touch 10 0");
        // With gunzoom set, the same drag moves rotx by only -0.6.
        Assert.Equal(-6f, look.rotx, 3);
        Play("select Slider\ntouch 10 0");
        // With Slider selected, a one-touch drag leaves rotx at -6. A two-touch drag still moves
        // it by 2 × -0.6, to -7.2.
        Assert.Equal(-6f, look.rotx, 3);
        Play("touch 10 0 2");
        Assert.Equal(-7.2f, look.rotx, 3);
        for (int i = 0; i < 40; i++) Play("touch 0 -1000 2");
        // Forty frames of large downward drags must leave the x angle held between 49 and 50
        // degrees.
        Assert.InRange(view.transform.localEulerAngles.x, 49f, 50f);
        Play("touch 100 0 2\nwait 2");
        // After 2 s of frames without touches, the y angle must have eased to -rotx within two
        // decimals.
        Assert.Equal(-look.rotx, view.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void ParkingObjectiveShowsOnceForFourSeconds()
    {
        LevelAfterIntro(1);
        Play($"enter {Player} Parking");
        Assert.True(Active("ObjectiveDialogue"));
        Assert.StartsWith("Pick Guns as You need", Text("ObjectiveDialogueText"));
        Play("wait 3.9");
        Assert.True(Active("ObjectiveDialogue"));
        // The objective shows for 4 s: still visible at 3.9 s, gone at 4.0 s.
        Play("wait 0.1");
        Assert.False(Active("ObjectiveDialogue"));
        Play($"exit {Player} Parking\nenter {Player} Parking");
        // Leaving and entering the parking trigger again must not show the objective a second
        // time.
        Assert.False(Active("ObjectiveDialogue"));
    }
}
