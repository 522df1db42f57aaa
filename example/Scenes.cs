// The scenes that the scripts load, built in code as Unity would load them from scene files: just
// the objects and inspector values that the scripts look up or bind. Blank objects, no art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Host.Load while scripts are not yet woken, so fields set here are in
/// place before Awake; Make, Hidden and At return their object so calls can nest.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Rooms on each of the six floors, 16 in all; RoomSelection and GamePlay both walk it, so room
    /// buttons Room1 to Room16 line up with rooms Room1 to Room16.
    /// </summary>
    static readonly int[] RoomsPerFloor = { 3, 3, 2, 3, 3, 2 };

    /// <summary>
    /// Must run before the first Host.Load; the names are looked up ignoring case.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Splash"] = Splash;
        Host.Scenes["MainMenu"] = MainMenu;
        Host.Scenes["FloorSelection"] = FloorSelection;
        Host.Scenes["RoomSelection"] = RoomSelection;
        Host.Scenes["GamePlay"] = GamePlay;
        Host.Scenes["Sandbox"] = Sandbox;
    }

    static void Splash()
    {
        var splash = Make("Splash", null, typeof(SplashLoader), typeof(PlayerPreferenceManager)).GetComponent<SplashLoader>();
        splash.NextScene = "MainMenu";
        splash.SecondsBeforeLoadingNextScene = 2;
    }

    static void MainMenu()
    {
        var menu = Make("MainMenu", null, typeof(MainMenu), typeof(AudioSource)).GetComponent<MainMenu>();
        // Hidden objects are set inactive while building, so no OnDisable is sent for them.
        menu.LoadingDailog = Hidden(Make("LoadingDialog", null));
        menu.SFXPlayer = menu.GetComponent<AudioSource>();
        menu.ClickSound = Clip("Click");
        // These buttons are not kept in fields; the menu's methods are only bound as click
        // actions.
        Button("Play", null, menu.PlayButton);
        Button("RemoveAds", null, menu.RemoveAdsButton);
        Button("MoreGames", null, menu.MoreGamesButton);
        Button("RateUs", null, menu.RateUsButton);
    }

    static void FloorSelection()
    {
        MainCamera(-20).AddComponent<Animator>();
        var floors = Make("FloorSelection", null, typeof(FloorSelection), typeof(AudioSource)).GetComponent<FloorSelection>();
        // One AudioSource serves the selection screen and, below, every block's emerger.
        var audio = floors.SFXPlayer = floors.GetComponent<AudioSource>();
        floors.ClickSound = Clip("Click");
        floors.Coins = Text("Coins", null);
        floors.HelpButton = Button("Help", null, floors.HelpButtonFunc);
        floors.BackButton = Button("Back", null, floors.BackButtonFunc);
        Button("UnlockAll", null, floors.UnlockAllButton);
        floors.HelpBox = Hidden(Make("HelpBox", null));
        Button("OkayHelp", floors.HelpBox, floors.OkayHelpButton);
        floors.TutorialCharacter = Hidden(Make("TutorialCharacter", null));
        floors.TutorialText = Text("TutorialText", floors.TutorialCharacter);
        Button("Next", floors.TutorialCharacter, floors.NextTutorial);
        floors.TutorialTextMessages = new[] { "Tap the first block to build it.", "Tap a built block to go inside.", "Every room you decorate earns coins." };
        floors.LoadingDailog = Hidden(Make("LoadingScreen", null));

        // The blocks stand one on another, Block1 at the bottom.
        var blocks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Block i+1 stands at y = 3i - 7.5, from -7.5 for Block1 to 7.5 for Block6; being 2.5
            // tall, each box leaves a 0.5 gap to the next.
            var block = blocks[i] = At(Make("Block" + (i + 1), null, typeof(BuildingEmerger), typeof(Collider), typeof(MeshRenderer)), 0, 3 * i - 7.5f, 0);
            block.transform.localScale = new Vector3(4, 2.5f, 4);
            block.GetComponent<MeshRenderer>().enabled = false;
            // Stars is each block's first child and AppearParticles its second; BuildingStars
            // below reads child 0 and Block1's parts start at child 2.
            Make("Stars", block);
            Hidden(Make("AppearParticles", block));
            var emerger = block.GetComponent<BuildingEmerger>();
            // Block and floor-selection numbers are the same, 1 to 6.
            emerger.BlockNumber = emerger.FloorSelectionNumber = i + 1;
            emerger.AudioPlayer = audio;
            emerger.EmergeSound = Clip("Emerge");
            emerger.BuildingEnterSound = Clip("BuildingEnter");
            emerger.LoadingScreen = floors.LoadingDailog;
            emerger.CoinText = floors.Coins;
            emerger.FSManager = floors;
        }
        // Part2 to Part5 become Block1's children 2 to 5, after Stars and AppearParticles.
        for (int i = 2; i <= 5; i++) Make("Part" + i, blocks[0], typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
        var renderers = blocks.Select(b => b.GetComponent<MeshRenderer>()).ToArray();
        // Block1's own renderer first, then those of Part2 to Part5: five renderers.
        floors.BlockAMeshes = Enumerable.Range(2, 4).Select(i => blocks[0].transform.GetChild(i).GetComponent<MeshRenderer>()).Prepend(renderers[0]).ToArray();
        floors.BlockB = renderers[1];
        floors.BlockC = renderers[2];
        floors.BlockD = renderers[3];
        floors.BlockE = renderers[4];
        floors.BlockF = renderers[5];
        floors.BuildingStars = blocks.Select(b => b.transform.GetChild(0).gameObject).ToArray();
        // Block1 stays active while Block2 to Block6 start hidden; ToArray runs Hidden on each at
        // once.
        floors.BuildingBlocks = blocks.Skip(1).Select(Hidden).ToArray();
    }

    static void RoomSelection()
    {
        var rooms = Make("RoomSelection", null, typeof(RoomSelection), typeof(AudioSource)).GetComponent<RoomSelection>();
        rooms.AudioPlayer = rooms.GetComponent<AudioSource>();
        rooms.ClickSound = Clip("Click");
        rooms.Floors = Make("Floors", null);
        var buttons = new List<Button>();
        for (int f = 0; f < 6; f++)
        {
            // Every floor of buttons starts hidden.
            var floor = Hidden(Make("Floor" + (f + 1), rooms.Floors));
            for (int r = 1; r <= RoomsPerFloor[f]; r++)
            {
                // The loop variable r is one variable across iterations, so each click action
                // captures its own copy: Room4, the first button of Floor2, selects room 1, since
                // rooms count from 1 on each floor while names count on across floors.
                int room = r;
                var button = Button("Room" + (buttons.Count + 1), floor, () => rooms.SelectRoom(room)).GetComponent<Button>();
                // Every room button starts out of use.
                button.interactable = false;
                buttons.Add(button);
            }
        }
        rooms.InterActiveButtons = buttons.ToArray();
        rooms.LeftButton = Button("Left", null, rooms.LeftSwipe);
        rooms.RightButton = Button("Right", null, rooms.RightSwipe);
        rooms.HelpIcon = Button("HelpIcon", null, rooms.HelpButtonFunc);
        Button("Back", null, rooms.BackButton);
        rooms.HelpMessage = Hidden(Make("HelpMessage", null));
        Button("Okay", rooms.HelpMessage, rooms.OkayHelpButton);
        rooms.TutorialCharacter = Hidden(Make("TutorialCharacter", null));
        Button("OkayTutorial", rooms.TutorialCharacter, rooms.OkayTutorial);
        rooms.LoadingScreen = Hidden(Make("LoadingScreen", null));
    }

    static void GamePlay()
    {
        MainCamera(-10).AddComponent<QualenexCameraAspectRatioSetter>();
        var light = Make("Light", null, typeof(Light)).GetComponent<Light>();
        var game = Make("GameManager", null, typeof(GameManager), typeof(AudioSource)).GetComponent<GameManager>();
        game.SFXManager = game.GetComponent<AudioSource>();
        game.MusicPlayer = Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
        game.PopUpSuccessful = Clip("PopUpSuccessful");
        game.PopUpFailure = Clip("PopUpFailure");
        game.ForwardAudio = Clip("Forward");
        game.NextAnimationAudio = Clip("NextAnimation");
        game.DesignButtonAudio = Clip("Design");
        game.CameraClickAudio = Clip("CameraClick");
        game.RAC = new RuntimeAnimatorController { name = "CameraAnimations" };
        // The screenshot camera starts hidden; the IgnoreLightning on it gets the scene's one
        // Light.
        game.ScreenShotCamera = Hidden(Make("ScreenShotCamera", null, typeof(Camera), typeof(IgnoreLightning)));
        game.ScreenShotCamera.GetComponent<IgnoreLightning>().Lights = new List<Light> { light };
        // RectTransform among the types makes the canvas a UI object.
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(AspectMaintainer));
        game.ScreenShooter = Hidden(Make("ScreenShooter", canvas, typeof(Animator)));
        game.OriginalScreenOverlay = Hidden(Make("OriginalScreenOverlay", canvas));
        game.CharacterText = Text("Character", canvas);
        game.Character = game.CharacterText.gameObject;
        game.PauseScreen = Hidden(Make("PauseScreen", canvas));
        Button("Resume", game.PauseScreen, game.Resume);
        Button("Restart", game.PauseScreen, game.Restart);
        Button("Menu", game.PauseScreen, game.Menu);
        game.DesignButton = Button("Design", canvas, game.DesignButtonClick);
        // Button returns the object, so Hidden can wrap it: Next starts hidden.
        game.NextButton = Hidden(Button("Next", canvas, game.NextItemPlacement));
        Button("Pause", canvas, game.Pause);
        game.LoadingScreen = Hidden(Make("LoadingScreen", canvas));
        game.CoinsText = Text("CoinsText", canvas);
        // One AppearParticles template, shared by every drop handler built below.
        var particles = Template("AppearParticles");

        // Floors and InterfaceManager hold their floors and rooms in the same order. Every room has
        // the same layout: its camera angle looks along z at two boxes, with a floor behind them.
        game.Floors = Make("Floors", null);
        game.InterfaceManager = Make("InterfaceManager", canvas);
        int number = 0;
        for (int f = 0; f < 6; f++)
        {
            // Each floor's rooms sit under a Rooms child of a hidden Floor object, so a room is
            // active in the hierarchy only once its floor and it are both active.
            var floorRooms = Make("Rooms", Hidden(Make("Floor" + (f + 1), game.Floors)));
            var floorUI = Hidden(Make("UIFloor" + (f + 1), game.InterfaceManager));
            for (int r = 0; r < RoomsPerFloor[f]; r++)
            {
                // number grows before use, naming rooms Room1 to Room16 across floors, with RoomUI
                // numbered alike.
                var room = Hidden(Make("Room" + ++number, floorRooms, typeof(RoomManager)));
                var roomUI = Hidden(Make("RoomUI" + number, floorUI));
                var manager = room.GetComponent<RoomManager>();
                // Two items, matching the two phases built below.
                manager.NumberOfItems = 2;
                manager.LevelMessage = "Room " + number + ": drag two pieces of furniture onto their places.";
                // Local positions: the angle sits 1 up and 6 toward -z from the room's origin,
                // looking along z at the boxes; nothing here moves a room, so every room shares
                // the scene origin.
                manager.CameraAngle = At(Make("CameraAngle", room), 0, 1, -6);
                manager.ShotLight = Hidden(Make("ShotLight", room, typeof(Light)));
                // A 20 by 20 box, 1 deep, centred at z 5: rays that miss the boxes can still land
                // on it.
                var floor = At(Make("Floor", room, typeof(Collider)), 0, 0, 5);
                floor.transform.localScale = new Vector3(20, 20, 1);
                manager.ItemPositions = new GameObject[2];
                manager.UIDraggers = new GameObject[2];
                for (int p = 0; p < 2; p++)
                {
                    var phase = manager.ItemPositions[p] = Hidden(Make("Phase" + (p + 1), room));
                    // Phase 1's box is at x -2 and phase 2's at x 2; both carry position index 1.
                    var box = At(Make("Box", phase, typeof(Collider), typeof(PositionIndex)), 4 * p - 2, 0, 0);
                    box.tag = "BoxPosition";
                    box.GetComponent<PositionIndex>().PositionalIndex = 1;
                    Make("Marker", box);
                    // The position is relative to RoomUI, whose parents are never moved here: a
                    // full-width strip centred 60 px up, covering the bottom 120 px, sized from
                    // the screen when the scene is built.
                    var panel = manager.UIDraggers[p] = Hidden(At(Make("UIDragger" + (p + 1), roomUI, typeof(RectTransform), typeof(ItemDropHandler)), Screen.width / 2f, 60, 0));
                    panel.tag = "ItemImage";
                    ((RectTransform)panel.transform).size = new Vector3(Screen.width, 120, 0);
                    var drop = panel.GetComponent<ItemDropHandler>();
                    // Both items belong to the phase and start hidden.
                    drop.Items = new[] { Hidden(Make("Item1", phase)), Hidden(Make("Item2", phase)) };
                    drop.ItemPositions = new[] { box };
                    drop.AppearParticles = particles;
                    for (int i = 1; i <= 2; i++)
                    {
                        // Icons sit 100 px either side of the strip's centre: on a 1280-wide
                        // screen, at 540 and 740 across, both 60 up, each 100 px square.
                        var icon = At(Make("Icon" + i, panel, typeof(RectTransform), typeof(ItemDragHandler)), 200 * i - 300, 0, 0);
                        ((RectTransform)icon.transform).size = new Vector3(100, 100, 0);
                        icon.GetComponent<ItemDragHandler>().Index = i;
                    }
                    // Only the first phase's strip gets a LookAround button, which also carries an
                    // AnimationPhaser.
                    if (p == 0) Button("LookAround", panel, () => game.PlayCameraAnimation("ZoomIn3")).AddComponent<AnimationPhaser>();
                }
            }
        }
    }

    static void Sandbox()
    {
        MainCamera(-10);
        Make("TouchManager", null, typeof(QualenexTouchManager));
        At(Make("Cube", null, typeof(Collider), typeof(ItemDrag)), -3, 0, 0);
        At(Make("Ball", null, typeof(Collider)), 3, 0, 0);
        // A trigger collider; the host sends OnTriggerEnter to it and to what it overlaps.
        At(Make("Magnifier", null, typeof(Collider), typeof(Magnifier)), 0, 3, 0).GetComponent<Collider>().isTrigger = true;
        var generator = Make("ItemGenerator", null, typeof(ItemGenerator)).GetComponent<ItemGenerator>();
        // The template stays under a hidden holder, so only its copies act.
        generator.ItemA = Template("ItemA");
        Button("PointItemA", null, generator.OnPointItemA);
        Button("MoveItemA", null, generator.ChangeItemPosition);
    }

    /// <summary>
    /// A new GameObject joins the scene's roots; SetParent takes it off them again, keeping its
    /// local position.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Sets the local position, so it is relative to any parent given to Make.
    /// </summary>
    static GameObject At(GameObject g, float x, float y, float z)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    // A template that Instantiate copies, kept under an inactive holder as a prefab would be.
    static GameObject Template(string name) => Make(name, Hidden(Make("Templates", null)));

    /// <summary>
    /// The tag makes this camera Camera.main, which Program's show and the host's pointer dispatch
    /// use.
    /// </summary>
    static GameObject MainCamera(float z)
    {
        var camera = At(Make("MainCamera", null, typeof(Camera)), 0, 0, z);
        camera.tag = "MainCamera";
        return camera;
    }

    /// <summary>
    /// The button's RectTransform keeps a zero size.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action click)
    {
        var button = Make(name, parent, typeof(RectTransform), typeof(Button));
        button.GetComponent<Button>().onClick = click;
        return button;
    }

    static Text Text(string name, GameObject parent) => Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// Clips only carry a name; a new one is made on each call.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
