// The host's part of the start: builds the game's three scenes out of the real scripts, wired as the
// Unity scenes would be, and registers them in build order. y is up; the player faces +z.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register(bool mobile)
    {
        // The order of these calls sets the build indices: MainMenu 0, LoadingScreen 1, GameScene
        // 2. SceneManager.LoadScene(int) goes by these indices, and each builder runs only when
        // Host loads its scene.
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("LoadingScreen", LoadingScreen);
        // The lambda keeps the mobile choice, so every later load of GameScene gets the same
        // controls.
        Host.AddScene("GameScene", () => GameScene(mobile));
    }

    static void MainMenu()
    {
        // One looping source plays the menu music. The same source goes to MainMenuMusic and,
        // below, to the options' audioSource, so both act on one sound.
        AudioSource music = Make("Music").AddComponent<AudioSource>();
        music.loop = true;
        music.clip = new AudioClip { name = "Menu Theme" };
        music.gameObject.AddComponent<MainMenuMusic>().mainMenuMusic = music;

        GameObject menu = Make("Menu");
        MainMenuController controller = menu.AddComponent<MainMenuController>();
        SceneTransition transition = menu.AddComponent<SceneTransition>();
        OptionsMenuController options = menu.AddComponent<OptionsMenuController>();
        // The main menu UI is made active, while the options menu is a Panel and starts hidden. At
        // first only Start, Options and Quit are showing.
        controller.mainMenuUI = Make("Main Menu", menu);
        Button("Start", controller.mainMenuUI, transition.StartGame);
        Button("Options", controller.mainMenuUI, controller.OpenOptions);
        Button("Quit", controller.mainMenuUI, controller.QuitGame);
        controller.optionsMenuUI = Panel("Options Menu", menu);
        // The slider lives under the hidden options panel, so the click and slide commands find it
        // only once that panel is active.
        options.volumeSlider = Make("Volume", controller.optionsMenuUI).AddComponent<Slider>();
        options.audioSource = music;
        Button("Back", controller.optionsMenuUI, controller.BackToMainMenu);
    }

    static void LoadingScreen()
    {
        GameObject loading = Make("Loading");
        loading.AddComponent<LoadingScreenController>().targetSceneName = "GameScene";
        loading.AddComponent<Text>().text = "Loading...";
    }

    static void GameScene(bool mobile)
    {
        // Ground is centred at y -0.5 with height 1, so its top is at y 0. The player, centred at
        // y 1 with height 2, stands on it.
        GameObject ground = Make("Ground", null, 0, -0.5f, 0);
        ground.tag = "Ground";
        Box(ground, 100, 1, 100);

        GameObject player = Make("Player", null, 0, 1, 0);
        player.tag = "Player";
        Box(player, 1, 2, 1);
        player.AddComponent<Rigidbody>();
        AudioSource footsteps = player.AddComponent<AudioSource>();
        // Positions given to Make are relative to the parent. The camera sits 0.6 above the
        // player's centre, at world y 1.6, and the hand sits to the right, below and ahead of the
        // camera.
        GameObject view = Make("Main Camera", player, 0, 0.6f, 0);
        view.tag = "MainCamera";
        Camera mainCamera = view.AddComponent<Camera>();
        view.AddComponent<AudioListener>();
        view.AddComponent<CameraLookBehind>().playerCamera = view.transform;
        GameObject hand = Make("Hand", view, 0.3f, -0.3f, 0.5f);
        GameObject hud = Make("HUD");
        hud.AddComponent<Canvas>();

        GameObject flashlight = Make("Flashlight", null, 0, 1.6f, 5);
        Light torch = flashlight.AddComponent<Light>();
        torch.enabled = false;
        Box(flashlight, 0.3f, 0.3f, 0.3f);
        // There are two colliders: a small solid box, and a 6 by 4 by 6 trigger reaching from z 2
        // to z 8. The player, whose box reaches z 0.5, enters the trigger only after moving
        // forward.
        Box(flashlight, 6, 4, 6).isTrigger = true;
        FlashlightPickup pickup = flashlight.AddComponent<FlashlightPickup>();
        pickup.playerHand = hand.transform;
        pickup.flashlight = torch;
        pickup.pickupMessage = Label("Pickup Message", hud, "Press E to pick up").gameObject;

        GameObject lamp = Make("Lamp", null, 0, 3, 4);
        pickup.lampController = lamp.AddComponent<LampController>();
        pickup.lampController.lampLight = lamp.AddComponent<Light>();
        pickup.lampController.lampRenderer = lamp.AddComponent<MeshRenderer>();
        pickup.lampController.whiteMaterial = new Material { name = "White" };
        pickup.lampController.blackMaterial = new Material { name = "Black" };

        GameObject enemy = Make("Enemy", null, 0, 1, 16);
        Box(enemy, 1, 2, 1);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<NavMeshAgent>();
        Animator animator = enemy.AddComponent<Animator>();
        pickup.enemyAI = enemy.AddComponent<EnemyAI>();
        pickup.enemyAI.player = player.transform;
        GameObject zone = Make("Enemy Zone", enemy);
        // The zone has no offset, so its 5 by 2 by 5 trigger is centred on the enemy and follows
        // it as a child.
        Box(zone, 5, 2, 5).isTrigger = true;
        EnemyZoneTrigger jumpscare = zone.AddComponent<EnemyZoneTrigger>();
        jumpscare.player = player.transform;
        jumpscare.mainCamera = mainCamera;
        jumpscare.enemyAI = pickup.enemyAI;
        jumpscare.enemyAnimator = animator;
        // The jumpscare camera sits 1.5 units toward -z of the enemy, where the player starts, at
        // the same 0.6 height as the main camera.
        GameObject jumpscareView = Make("Jumpscare Camera", enemy, 0, 0.6f, -1.5f);
        jumpscare.jumpscareCamera = jumpscareView.AddComponent<Camera>();
        jumpscareView.AddComponent<AudioListener>();
        jumpscare.jumpscareAudioSource = Make("Jumpscare Audio", enemy).AddComponent<AudioSource>();
        jumpscare.jumpscareAudioSource.clip = new AudioClip { name = "Scream" };
        jumpscare.jumpscareSpotlight = Make("Jumpscare Light", enemy, 0, 2, -1).AddComponent<Light>();
        // The game over screen is a hidden Panel that carries its own GameOverMenu. While it is
        // hidden, that script gets no Start or Update, and the click command cannot reach its
        // Retry and Main Menu buttons.
        jumpscare.gameOverScreen = Panel("Game Over", hud);
        GameOverMenu gameOverMenu = jumpscare.gameOverScreen.AddComponent<GameOverMenu>();
        gameOverMenu.gameOverMenuUI = jumpscare.gameOverScreen;
        Button("Retry", jumpscare.gameOverScreen, gameOverMenu.RetryGame);
        Button("Main Menu", jumpscare.gameOverScreen, gameOverMenu.MainMenu);

        PortcullisDoor portcullis = Make("Portcullis Trigger", null, -10, 1, 0).AddComponent<PortcullisDoor>();
        portcullis.door = Make("Portcullis", null, -12, 6, 0).transform;
        portcullis.targetYPosition = 2;
        portcullis.player = player.transform;

        GameObject wallTrigger = Make("Wall Trigger", null, 10, 1, 0);
        WallController wallController = wallTrigger.AddComponent<WallController>();
        wallController.triggerArea = Box(wallTrigger, 2, 2, 2);
        wallController.triggerArea.isTrigger = true;
        wallController.wall = Make("Wall", null, 12, 1, 0);
        wallController.wall.AddComponent<MeshRenderer>();
        Box(wallController.wall, 0.5f, 2, 4);

        RatMovement rat = Make("Rat", null, 5, 0.2f, 8).AddComponent<RatMovement>();
        rat.startSpot = Make("Rat Start", null, 5, 0.2f, 8).transform;
        rat.endSpot = Make("Rat End", null, -5, 0.2f, 8).transform;

        GameObject volume = Make("Post Process Volume");
        PostProcessVolume postProcess = volume.AddComponent<PostProcessVolume>();
        postProcess.profile = new PostProcessProfile();
        postProcess.profile.AddSettings<DepthOfField>();
        WakeUpSequence wakeUp = volume.AddComponent<WakeUpSequence>();
        wakeUp.postProcessVolume = postProcess;
        wakeUp.dialogueText = Label("Subtitle", hud, "");

        GameObject dialogueBox = Panel("Dialogue Box", hud);
        Text dialogueText = Label("Dialogue Text", dialogueBox, "");
        // DialogueManager sits on the text, a child of the hidden dialogue box, so it gets no
        // Start or Update until the box is shown.
        DialogueManager dialogue = dialogueText.gameObject.AddComponent<DialogueManager>();
        dialogue.dialogueBox = dialogueBox;
        dialogue.dialogueText = dialogueText;
        hud.AddComponent<MapController>().mapUI = Panel("Map", hud);
        // The map and pause menus are hidden Panels, but their scripts sit on the active HUD, so
        // they still get Update while the panels are hidden.
        PauseMenu pauseMenu = hud.AddComponent<PauseMenu>();
        pauseMenu.pauseMenuUI = Panel("Pause Menu", hud);
        Button("Resume", pauseMenu.pauseMenuUI, pauseMenu.Resume);
        Button("Quit", pauseMenu.pauseMenuUI, pauseMenu.QuitGame);

        GameObject door = Make("Door", null, 0, 1, -10);
        GameObject escaped = Panel("Escaped", door);
        Canvas escapedCanvas = escaped.AddComponent<Canvas>();
        // The mobile build gets a joystick, touch look, a flashlight button and a door button.
        // Otherwise the player gets PlayerMovement, FlashlightController and DoorInteraction.
        // Either way, the Back To Menu button calls the door script that was chosen.
        if (mobile)
        {
            // Program's stick command finds the handle by this name.
            player.AddComponent<MobileJoystick>().joystickHandle = Make("Joystick Handle", hud).AddComponent<RectTransform>();
            view.AddComponent<MobileCameraController>();
            MobileFlashlight flashlightButton = Make("Flashlight Button", hud).AddComponent<MobileFlashlight>();
            flashlightButton.flashlight = torch;
            flashlightButton.flashlightButton = flashlightButton.gameObject.AddComponent<Button>();
            MobileDoorInteraction doorInteraction = door.AddComponent<MobileDoorInteraction>();
            doorInteraction.player = player.transform;
            doorInteraction.escapedCanvas = escapedCanvas;
            doorInteraction.interactionText = Label("Door Text", door, "Open the door");
            doorInteraction.interactionButton = Make("Open Door", door).AddComponent<Button>();
            Button("Back To Menu", escaped, doorInteraction.ReturnToMainMenu);
        }
        else
        {
            PlayerMovement movement = player.AddComponent<PlayerMovement>();
            movement.playerCamera = view.transform;
            movement.audioSource = footsteps;
            movement.walkClip = new AudioClip { name = "Walk" };
            movement.runClip = new AudioClip { name = "Run" };
            player.AddComponent<FlashlightController>().flashlight = torch;
            DoorInteraction doorInteraction = door.AddComponent<DoorInteraction>();
            doorInteraction.player = player.transform;
            doorInteraction.escapeMessageUI = Label("Escape Message", door, "Press E to escape").gameObject;
            doorInteraction.escapedCanvasUI = escaped;
            Button("Back To Menu", escaped, doorInteraction.ReturnToMainMenu);
        }
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        // new GameObject adds itself to Host.objects, so everything made here belongs to the scene
        // being built.
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        // SetParent keeps the world position, so the position is set after it to make x, y and z
        // relative to the parent.
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent);
        // Hidden panels hide their children as well, because activeInHierarchy checks every
        // parent.
        panel.SetActive(false);
        return panel;
    }

    static void Button(string name, GameObject parent, UnityAction onClick)
    {
        // The click command finds this object by name and invokes onClick, which calls the bound
        // method.
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static BoxCollider Box(GameObject owner, float x, float y, float z)
    {
        // Each call adds another BoxCollider, so one object can carry both a solid box and a
        // trigger. The collider is returned so callers can set isTrigger.
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }
}
