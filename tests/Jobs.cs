using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the design, through the scenes that the start builds; then the error paths
// that the scripts check. The player starts at (0,1,0) facing +z; a frame is 0.02 s.
public class Jobs
{
    [Fact]
    public void StartShowsTheLoadingScreenThenGameSceneAfterTwoSeconds()
    {
        Load("MainMenu");
        Click("Start");
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        // Counting the frame that Click ran, 96 frames or 1.92 s pass on the loading screen here,
        // just short of two seconds; the next 0.2 s brings it to 2.12 s.
        Play(1.9f);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Play(0.2f);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OptionsPanelOpensAndClosesAndQuitEndsTheGame()
    {
        Load("MainMenu");
        Click("Options");
        Assert.True(Find("Options Menu").activeSelf && !Find("Main Menu").activeSelf);
        Click("Back");
        Assert.True(Find("Main Menu").activeSelf && !Find("Options Menu").activeSelf);
        Click("Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void MenuMusicPlaysInTheMainMenuOnly()
    {
        Load("MainMenu");
        AudioSource music = Get<AudioSource>("Music");
        Play(0.02f);
        Assert.True(music.isPlaying);
        Click("Start");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void VolumeIsSetSavedAndRestored()
    {
        Load("MainMenu");
        Click("Options");
        // The value goes through the slider's onValueChanged listeners, so the music volume must
        // follow at once, before any frame runs.
        Get<Slider>("Volume").value = 0.3f;
        Assert.Equal(0.3f, Get<AudioSource>("Music").volume);
        // The second Load is a fresh run, so the 0.3 read back afterwards has to come from what
        // was stored, not from the earlier slider.
        Load("MainMenu");
        Play(0.02f);
        Assert.Equal(0.3f, Get<Slider>("Volume").value);
        Assert.Equal(0.3f, Get<AudioSource>("Music").volume);
    }

    [Fact]
    public void PlayerWalksSprintsLooksJumpsAndBobs()
    {
        Load("GameScene");
        Transform player = Find("Player").transform;
        // At the roughly 5 units per second this range expects, 25 frames of W carry the player
        // from z 0 to about 2.5; sprinting below is expected to double that to about 10.
        Play(0.5f, KeyCode.W);
        Assert.InRange(player.position.z, 2.4f, 2.6f);
        Assert.NotEqual(0.6f, Find("Main Camera").transform.localPosition.y, 2);
        Play(0.5f, KeyCode.D, KeyCode.LeftShift);
        Assert.InRange(player.position.x, 4.9f, 5.1f);
        // A mouse move of 37.5 along x in one frame is expected to turn the player 180 degrees,
        // 4.8 degrees per unit; TurnAround relies on the same value.
        Host.SetMouse(37.5f, 0);
        Play(0.02f);
        Assert.InRange(player.eulerAngles.y, 179f, 181f);
        // Space is held for one frame only; 0.2 s later the player must be above 1.5, and a second
        // after that back at the start height of 1, compared to two decimals.
        Play(0.02f, KeyCode.Space);
        Play(0.2f);
        Assert.True(player.position.y > 1.5f);
        Play(1f);
        Assert.Equal(1f, player.position.y, 2);
    }

    [Fact]
    public void FootstepsPlayWhileWalkingAgainAfterAStop()
    {
        Load("GameScene");
        AudioSource steps = Get<AudioSource>("Player");
        Play(0.2f, KeyCode.D);
        // The 0.1 s stop must silence the steps, so the next walk shows that they start again
        // rather than staying off.
        Play(0.1f);
        Assert.False(steps.isPlaying);
        Play(0.2f, KeyCode.D);
        Assert.True(steps.isPlaying && steps.clip.name == "Walk");
        Play(0.2f, KeyCode.D, KeyCode.LeftShift);
        Assert.True(steps.isPlaying && steps.clip.name == "Run");
    }

    [Fact]
    public void WakeUpSharpensTheViewThenShowsALineForThreeSeconds()
    {
        Load("GameScene");
        Get<PostProcessVolume>("Post Process Volume").profile.TryGetSettings(out DepthOfField depthOfField);
        Text subtitle = Get<Text>("Subtitle");
        // With Load's frame, 1.02 s have passed here and the focus still holds at 0.1; at 4.12 s
        // it has risen past 9.5 with the line shown, and at 7.12 s the line is cleared.
        Play(1f);
        Assert.Equal(0.1f, depthOfField.focusDistance.value);
        Play(3.1f);
        Assert.True(depthOfField.focusDistance.value > 9.5f);
        Assert.Equal("What happened...? Where am I..?", subtitle.text);
        Play(3f);
        Assert.Equal("", subtitle.text);
    }

    [Fact]
    public void CameraLooksBehindAfterTheDelay()
    {
        Load("GameScene", true);
        Transform view = Find("Main Camera").transform;
        Play(1.9f);
        Assert.Equal(0f, view.eulerAngles.y);
        Play(1.3f);
        Assert.InRange(view.eulerAngles.y, 179f, 181f);
    }

    [Fact]
    public void PickedUpFlashlightIsLitInHandLampFlickersAndEnemyWakes()
    {
        Load("GameScene");
        Play(0.4f, KeyCode.W);
        Play(0.02f, KeyCode.E);
        Assert.Same(Find("Hand").transform, Find("Flashlight").transform.parent);
        Assert.True(Get<Light>("Flashlight").enabled);
        Light lamp = Get<Light>("Lamp");
        bool lampWasOn = false, lampWasOff = false;
        // Samples the lamp once a frame for one second; the flicker has to show it both lit and
        // dark at least once.
        for (int frame = 0; frame < 50; frame++)
        {
            Play(0.02f);
            lampWasOn |= lamp.enabled;
            lampWasOff |= !lamp.enabled;
        }
        Assert.True(lampWasOn && lampWasOff);
        Assert.False(Get<UnityEngine.AI.NavMeshAgent>("Enemy").enabled);
        // About 5.1 s after the pickup the flicker is over: the lamp stays dark with the Black
        // material, and the enemy's agent is on.
        Play(4.1f);
        Assert.False(lamp.enabled);
        Assert.Equal("Black", Get<Renderer>("Lamp").material.name);
        Assert.True(Get<UnityEngine.AI.NavMeshAgent>("Enemy").enabled);
    }

    [Fact]
    public void FKeyTogglesTheFlashlight()
    {
        Load("GameScene");
        Play(0.02f, KeyCode.F);
        Assert.True(Get<Light>("Flashlight").enabled);
        Play(0.02f, KeyCode.F);
        Assert.False(Get<Light>("Flashlight").enabled);
    }

    [Fact]
    public void EnemyChasesUnlessLookedAtAndStopsNearThePlayer()
    {
        WakeEnemyNearby();
        Transform enemy = Find("Enemy").transform;
        TurnAround();
        // Turned away, the enemy moves for 0.5 s into the checked z range; facing it again, the
        // same range after another 0.5 s shows it held still.
        Play(0.5f);
        Assert.InRange(enemy.position.z, 14.2f, 14.3f);
        TurnAround();
        Play(0.5f);
        Assert.InRange(enemy.position.z, 14.2f, 14.3f);
        TurnAround();
        // Turned away for 3 s, it is expected to stop between 1.9 and 2 units from the player
        // instead of reaching it.
        Play(3f);
        Assert.InRange(Vector3.Distance(enemy.position, Find("Player").transform.position), 1.9f, 2f);
    }

    [Fact]
    public void EnemyZoneGivesAJumpscareThenTheGameOverScreen()
    {
        WakeEnemyNearby();
        TurnAround();
        Play(1.6f);
        Assert.True(Get<Camera>("Jumpscare Camera").enabled && Get<Light>("Jumpscare Light").enabled);
        Assert.True(Get<AudioSource>("Jumpscare Audio").isPlaying);
        Assert.Contains("Jumpscare", Get<Animator>("Enemy").ToString());
        Play(4.1f);
        Assert.False(Get<Camera>("Jumpscare Camera").enabled);
        Assert.True(Find("Game Over").activeSelf && Cursor.visible);
    }

    [Fact]
    public void GameOverRetryReloadsTheSceneAndMainMenuLeavesIt()
    {
        Load("GameScene");
        Play(0.2f, KeyCode.D);
        // Retry is clicked while the Game Over panel is hidden; Find searches Host.objects, which
        // also holds inactive objects, as the panel checks in other tests show.
        Click("Retry");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // The 0.2 s of walking moved the player about one unit along x, so x back at 0 shows the
        // scene was loaded anew.
        Assert.Equal(0f, Find("Player").transform.position.x);
        Play(0.02f);
        Click("Main Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
    }

    [Fact]
    public void EscapePausesResumeGoesOnAndQuitLeavesForTheMenu()
    {
        Load("GameScene");
        Play(0.02f, KeyCode.Escape);
        Assert.True(Find("Pause Menu").activeSelf && Time.timeScale == 0 && Cursor.visible);
        Click("Resume");
        Assert.True(!Find("Pause Menu").activeSelf && Time.timeScale == 1);
        Play(0.02f, KeyCode.Escape);
        Click("Quit");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MKeyTogglesTheMap()
    {
        Load("GameScene");
        Play(0.02f, KeyCode.M);
        Assert.True(Find("Map").activeSelf);
        Play(0.02f, KeyCode.M);
        Assert.False(Find("Map").activeSelf);
    }

    [Fact]
    public void DialogueBoxShowsALineAndHides()
    {
        Load("GameScene");
        DialogueManager dialogue = Get<DialogueManager>("Dialogue Text");
        dialogue.StartDialogue("Hello?");
        Assert.True(Find("Dialogue Box").activeSelf);
        Assert.Equal("Hello?", Get<Text>("Dialogue Text").text);
        dialogue.EndDialogue();
        Assert.False(Find("Dialogue Box").activeSelf);
    }

    [Fact]
    public void EAtTheDoorShowsTheEscapedScreenThenTheMenu()
    {
        Load("GameScene");
        // 1.5 s of S is about 7.5 units backward at walking speed, which this test expects to
        // bring the player near enough to the door for its prompt.
        Play(1.5f, KeyCode.S);
        Assert.True(Find("Escape Message").activeSelf);
        Play(0.02f, KeyCode.E);
        Assert.True(Find("Escaped").activeSelf && Time.timeScale == 0);
        Click("Back To Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PortcullisDropsWhenThePlayerComesNear()
    {
        Load("GameScene");
        Play(1.2f, KeyCode.A);
        Play(2.5f);
        Assert.Equal(2f, Find("Portcullis").transform.position.y);
    }

    [Fact]
    public void WallAppearsAndBlocksOnceThePlayerEntersItsTrigger()
    {
        Load("GameScene");
        // Three seconds at about 5 units per second would reach x 15, so a position near 11.3
        // shows the wall stopping the player once it appeared.
        Play(3f, KeyCode.D);
        Assert.True(Get<Renderer>("Wall").enabled);
        Assert.InRange(Find("Player").transform.position.x, 11.2f, 11.4f);
    }

    [Fact]
    public void RatRunsToItsEndSpotAndDisappears()
    {
        Load("GameScene");
        // At 2.52 s the rat is near x 0; at 5.12 s it has reached its end spot near x -5 and been
        // deactivated, keeping that position.
        Play(2.5f);
        Assert.InRange(Find("Rat").transform.position.x, -0.1f, 0.1f);
        Play(2.6f);
        Assert.False(Find("Rat").activeSelf);
        Assert.InRange(Find("Rat").transform.position.x, -5f, -4.9f);
    }

    [Fact]
    public void JoystickMovesThePlayer()
    {
        Load("GameScene", true);
        // A handle held 50 units right for one second is expected to move the player about 5
        // units, the same speed as walking with D.
        Get<RectTransform>("Joystick Handle").anchoredPosition = new Vector2(50, 0);
        Play(1f);
        Assert.InRange(Find("Player").transform.position.x, 4.9f, 5.1f);
    }

    [Fact]
    public void TouchDragTurnsTheCamera()
    {
        Load("GameScene", true);
        Host.SetTouch(100, 0);
        Play(0.02f);
        Assert.InRange(Find("Main Camera").transform.eulerAngles.y, 9.9f, 10.1f);
    }

    [Fact]
    public void FlashlightButtonTogglesTheFlashlight()
    {
        Load("GameScene", true);
        Play(0.02f);
        Click("Flashlight Button");
        Assert.True(Get<Light>("Flashlight").enabled);
        Click("Flashlight Button");
        Assert.False(Get<Light>("Flashlight").enabled);
    }

    [Fact]
    public void DoorButtonNearTheDoorShowsTheEscapedScreenThenTheMenu()
    {
        Load("GameScene", true);
        Get<RectTransform>("Joystick Handle").anchoredPosition = new Vector2(0, -50);
        Play(1.6f);
        Click("Open Door");
        Assert.True(Find("Escaped").activeSelf);
        Click("Back To Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MissingVolumeOrSceneNameIsLoggedAndChangesNothing()
    {
        Load("GameScene");
        Get<WakeUpSequence>("Post Process Volume").postProcessVolume = null;
        Get<Text>("Subtitle").text = "unchanged";
        // Five seconds run past the roughly 4 s at which the wake-up line appears when the volume
        // is set, so the unchanged text shows the sequence stopped.
        Assert.Contains("ERROR: PostProcessVolume is not assigned!", Logged(() => Play(5f)));
        Assert.Equal("unchanged", Get<Text>("Subtitle").text);
        Load("LoadingScreen");
        Get<LoadingScreenController>("Loading").targetSceneName = "";
        // 2.5 s is past the two-second switch, so staying on the loading screen shows that the
        // empty name stopped the load.
        Assert.Contains("ERROR: Scene name is empty", Logged(() => Play(2.5f)));
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ENotLookingAtTheFlashlightOrFarFromTheDoorDoesNothing()
    {
        Load("GameScene");
        Play(0.4f, KeyCode.W);
        // The player stands where the pickup test presses E; only a vertical mouse move tips the
        // view away from the flashlight, and the door is far off.
        Host.SetMouse(0, -20);
        Play(0.02f);
        Play(0.02f, KeyCode.E);
        Assert.Null(Find("Flashlight").transform.parent);
        Assert.False(Get<Light>("Flashlight").enabled || Find("Escaped").activeSelf);
    }

    [Fact]
    public void DoorButtonFarFromTheDoorShowsNothing()
    {
        Load("GameScene", true);
        Play(0.02f);
        Get<MobileDoorInteraction>("Door").InteractWithDoor();
        Assert.False(Find("Escaped").activeSelf);
    }

    // A fresh run of the start's scenes with that scene loaded.
    static void Load(string scene, bool mobile = false)
    {
        // Host.Reset comes before Scenes.Register, and one Host.Step follows the load, so every
        // test's clock is already 0.02 s in when it begins.
        Host.Reset();
        Scenes.Register(mobile);
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    // Holds the keys for that many seconds of frames, then lets go of all input.
    static void Play(float seconds, params KeyCode[] keys)
    {
        Host.SetKeys(keys);
        // Frames are seconds / 0.02 rounded to the nearest whole number, a half rounding to even:
        // 1.9 gives 95 frames, and 0.01 gives 0.5, which rounds to no frame at all.
        for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
        {
            Host.Step();
        }
        Host.Release();
    }

    static void Click(string button)
    {
        // Listeners run at once, outside any frame; the frame after gives effects that wait for a
        // frame a chance to show before the caller asserts.
        Get<Button>(button).onClick.Invoke();
        Play(0.02f);
    }

    // Walks to 8 units from the enemy, still facing it, and wakes it.
    static void WakeEnemyNearby()
    {
        Load("GameScene");
        // At about 5 units per second this leaves the player about 1.5 units along x and 8 along
        // z; ActivateEnemy is then called directly rather than through the lamp sequence of the
        // pickup test.
        Play(0.3f, KeyCode.D);
        Play(1.6f, KeyCode.W);
        Get<EnemyAI>("Enemy").ActivateEnemy();
    }

    static void TurnAround()
    {
        Host.SetMouse(37.5f, 0);
        Play(0.02f);
    }

    static string Logged(Action play)
    {
        // Console output goes to a StringWriter only while play runs, so everything written to the
        // console in that time comes back as one string.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        play();
        Console.SetOut(console);
        return log.ToString();
    }

    /// <summary>
    /// First throws when no object has that name; with duplicate names the earliest in Host.objects
    /// wins.
    /// </summary>
    static GameObject Find(string name) => Host.objects.First(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
}
