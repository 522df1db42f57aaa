/*
 * Drives the GamePlay and Sandbox scenes through text commands and checks their visible results.
 * The results include placing items, the photo, look-around, pause, viewport aspect, and touch
 * dragging. Each test first writes the selected floor, room and coins to PlayerPrefs, then loads
 * the scene. After that it clicks, drags or waits, and compares object positions, saved values and
 * log lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Session
{
    // Records whether the light is on as the camera that it sits on renders.
    class LightProbe : MonoBehaviour
    {
        /// <summary>
        /// Set by the test right after adding the component.
        /// </summary>
        public Light light;
        public bool? litWhileRendering;
        /// <summary>
        /// Unity calls OnPreCull on a camera's own GameObject before that camera culls, so this
        /// captures the light's state during that camera's render.
        /// </summary>
        void OnPreCull() => litWhileRendering = light.enabled;
    }

    /// <summary>
    /// The 0.1 s wait lets the loaded scene start before a test inspects it.
    /// </summary>
    void LoadRoom(int floor, int room)
    {
        Save(("FloorSelected", floor), ("RoomSelected", room), ("Coins", 1000));
        Play("load GamePlay", "wait 0.1");
    }

    [Fact]
    public void TheSelectedRoomShowsWithItsUIMessageAndCameraAngle()
    {
        LoadRoom(2, 3);
        // The test expects floor 2, room 3 to show the room and UI objects numbered 6.
        var room = Find("Room6").GetComponent<RoomManager>();
        Assert.NotNull(Find("RoomUI6"));
        Assert.Equal(room.LevelMessage, Find("Character").GetComponent<Text>().text);
        Near(room.CameraAngle.transform.position, Camera.main.transform.position);
        Assert.Same(GameManager.instance.RAC, Camera.main.GetComponent<Animator>().runtimeAnimatorController);
    }

    [Fact]
    public void PlacingBothItemsThenThePhoto()
    {
        LoadRoom(1, 1);
        var light = Find("Light").GetComponent<Light>();
        Play("click Design");
        var home = Find("Icon2").transform.position;
        // Dropping the icon on the floor is rejected, so Next stays hidden.
        var log = Drag("Icon2", ScreenPoint("Floor"));
        Assert.Contains("Plays PopUpFailure", log);
        Assert.Null(Find("Next"));

        log = Drag("Icon2", ScreenPoint("Box"));
        Assert.Contains("Plays PopUpSuccessful", log);
        Assert.NotNull(Find("Next"));
        Near(Find("Box").transform.position, Find("Item2").transform.position);
        Assert.Null(Find("Item1"));
        // After a successful drop, the icon goes back to where it started and the placed item
        // appears at the box.
        Near(home, Find("Icon2").transform.position);

        Play("click Next");
        Drag("Icon1", ScreenPoint("Box"));
        Assert.NotNull(Find("Item1"));
        // Putting the probe on the screenshot camera records the light at the moment the photo is
        // rendered.
        var probe = GameManager.instance.ScreenShotCamera.AddComponent<LightProbe>();
        probe.light = light;
        Play("click Next", "wait 0.2");
        // The light is off during the photo render and on again afterwards.
        Assert.Equal((false, true), (probe.litWhileRendering, light.enabled));
        Play("wait 2.3");
        // After 2.5 s in total, the reward has raised coins from 1000 to 2000. The text shows the
        // same value, and one interstitial has been shown.
        Assert.Equal((2000, "2000", 1), (Saved("Coins"), Find("CoinsText").GetComponent<Text>().text, ConsoliAds.Instance.interstitialsShown));
        Assert.NotNull(Find("OriginalScreenOverlay"));
    }

    [Fact]
    public void LookAroundZoomsAndHidesNextUntilItsWaitEnds()
    {
        LoadRoom(1, 1);
        Play("click Design", "click LookAround", "send LookAround TurnOffRootMotion");
        var animator = Camera.main.GetComponent<Animator>();
        // While zooming, root motion is off and Next is hidden. The 3 s wait below brings Next
        // back.
        Assert.Equal((true, false, null), (animator.triggers.Contains("ZoomIn"), animator.applyRootMotion, Find("Next")));
        Play("wait 3");
        Assert.Equal((null, true), (Find("LookAround"), Find("Next") != null));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndRestartOrMenuLeave()
    {
        LoadRoom(1, 1);
        // The two sends advance past both placements. Pausing then sets timeScale to 0, so the
        // reward is still 1000 even after 5 s.
        Play("send GameManager NextItemPlacement", "send GameManager NextItemPlacement", "click Pause", "wait 5");
        var music = GameManager.instance.MusicPlayer;
        Assert.Equal((0f, true, 1000, 1), (Time.timeScale, music.mute, Saved("Coins"), ConsoliAds.Instance.interstitialsShown));
        // Resuming restores timeScale 1, and the reward lands within the next 2.5 s.
        Play("click Resume", "wait 2.5");
        Assert.Equal((1f, false, 2000, null), (Time.timeScale, music.mute, Saved("Coins"), Find("PauseScreen")));

        Play("click Pause", "click Restart", "wait 0.1");
        Assert.Equal(("GamePlay", 1f, null), (Host.Scene, Time.timeScale, Find("PauseScreen")));
        Play("click Pause", "click Menu");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void TheAspectSetterPillarboxesWideScreensAndLetterboxesNarrowOnes()
    {
        (Screen.width, Screen.height) = (1920, 1080);
        LoadRoom(1, 1);
        var rect = Camera.main.rect;
        // At 1920x1080, a viewport width of 0.9 gives 1728/1080 = 1.6, centred with 0.05 on each
        // side.
        Near(new Vector3(0.05f, 0, 0.9f), new Vector3(rect.x, rect.y, rect.width));
        Assert.Equal(1, rect.height);
        (Screen.width, Screen.height) = (1024, 768);
        LoadRoom(1, 1);
        rect = Camera.main.rect;
        // At 1024x768, a height of 5/6 gives 1024/640 = 1.6, centred with 1/12 above and below.
        Near(new Vector3(0, 1 / 12f, 1), new Vector3(rect.x, rect.y, rect.width));
        Assert.Equal(5 / 6f, rect.height, 5);
    }

    [Fact]
    public void SandboxDragsSpawnsAndMagnifies()
    {
        Play("load Sandbox");
        var ball = Find("Ball").transform;
        // Grabbing off-centre checks that the ball keeps the grab offset, so it moves by exactly
        // the drag delta.
        var grab = ScreenPoint("Ball") + new Vector3(7, -5, 0);
        var from = Camera.main.WorldToScreenPoint(ball.position);
        Play("touch " + Point(grab), "move " + Point(grab + new Vector3(100, 50, 0)), "release");
        var to = Camera.main.WorldToScreenPoint(ball.position);
        Near(from + new Vector3(100, 50, 0), to);

        Drag("Ball", ScreenPoint("Magnifier"));
        Near(new Vector3(3, 3, 3), ball.localScale);

        // With the touch manager disabled, the cube still follows a drag, so its movement does not
        // depend on that object.
        Find("TouchManager").SetActive(false);
        var cube = Find("Cube").transform;
        from = Camera.main.WorldToScreenPoint(cube.position);
        Play("touch " + Point(from), "move " + Point(from + new Vector3(-60, 80, 0)), "release");
        Near(from + new Vector3(-60, 80, 0), Camera.main.WorldToScreenPoint(cube.position));

        // The spawned copy appears at the pointer at a tenth of unit scale. After MoveItemA, it
        // follows later pointer moves.
        Play("move 100 200", "click PointItemA");
        var item = Find("ItemA(Clone)").transform;
        Near(new Vector3(100, 200, 0), item.position);
        Near(new Vector3(0.1f, 0.1f, 0.1f), item.localScale);
        Play("click MoveItemA", "move 300 400");
        Near(new Vector3(300, 400, 0), item.position);
    }
}
