/*
 * Drives the splash, main menu, floor selection and room selection scenes through text commands.
 * Each test checks which scene is active, the saved PlayerPrefs values, and what the buttons
 * print. The first test starts through Program.Main with screen size arguments and a console
 * script. The others seed a save, load a scene, and click, touch or wait. The interstitial counter
 * is not reset within a test, so later asserts compare against the total so far.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void TheSplashWritesTheDefaultsOnceAndLoadsTheMainMenuAfterItsDelay()
    {
        // Program.Main reads its commands from the console, so this script of one wait runs during
        // the call.
        Console.SetIn(new StringReader("wait 1.9"));
        // The two arguments become the screen width and height.
        Program.Main(new[] { "800", "600" });
        Assert.Equal(("Splash", 800, 600), (Host.Scene, Screen.width, Screen.height));
        Assert.Equal((1, 4000, 1, 1, 0), (Saved("FirstTimeStart"), Saved("Coins"), Saved("FloorSelected"), Saved("RoomSelected"), Saved("TutorialA")));
        // No menu appears at 1.9 s, but one does by 2.1 s, so the splash delay falls between the
        // two.
        Play("wait 0.2");
        Assert.Equal("MainMenu", Host.Scene);

        Save(("Coins", 123), ("TutorialA", 1));
        // A second pass through the splash keeps the existing coins and tutorial flag instead of
        // writing the defaults again.
        Play("load Splash", "wait 2.2");
        Assert.Equal(("MainMenu", 123, 1), (Host.Scene, Saved("Coins"), Saved("TutorialA")));
    }

    [Fact]
    public void TheMainMenuButtons()
    {
        Save(("Coins", 4000));
        Play("load MainMenu", "wait 0.1");
        var log = Play("click MoreGames", "click RateUs", "click RemoveAds");
        Assert.Contains("Opens http://play.google.com/store/apps/developer?id=Example+Studio", log);
        Assert.Contains("Opens https://play.google.com/store/apps/details?id=com.example.tower.design.construction", log);
        // The purchase reports that it was not paid, so neither RemoveAds nor coins change.
        Assert.Contains("not paid", log);
        Assert.Equal((0, 4000), (Saved("RemoveAds"), Saved("Coins")));

        Play("click Play");
        Assert.Equal(("FloorSelection", 1), (Host.Scene, ConsoliAds.Instance.interstitialsShown));

        Save(("RemoveAds", 1));
        Play("load MainMenu", "click Play");
        // With RemoveAds set, Play loads the next scene without showing another interstitial, so
        // the count stays at 1.
        Assert.Equal(("FloorSelection", 1), (Host.Scene, ConsoliAds.Instance.interstitialsShown));
    }

    [Fact]
    public void FloorSelectionTutorialHelpUnlockAllAndBack()
    {
        Save(("Coins", 4000));
        Play("load FloorSelection", "wait 0.1");
        var messages = Find("FloorSelection").GetComponent<FloorSelection>().TutorialTextMessages;
        // After two Next clicks, the tutorial shows its second message.
        Play("click Next", "click Next");
        Assert.Equal(messages[1], Find("TutorialText").GetComponent<Text>().text);
        Play("click Next", "click Next");
        Assert.Null(Find("TutorialCharacter"));

        Play("click Help");
        Assert.Equal((null, true), (Find("Help"), Find("HelpBox") != null));
        Play("click OkayHelp");
        Assert.Equal((true, null), (Find("Help") != null, Find("HelpBox")));

        // UnlockAll also reports no payment and leaves coins and unlocked floors unchanged.
        Assert.Contains("not paid", Play("click UnlockAll"));
        Assert.Equal((4000, 0), (Saved("Coins"), Saved("FloorsUnlocked")));

        Play("load FloorSelection", "wait 0.1");
        // Reloading the scene keeps the tutorial hidden.
        Assert.Null(Find("TutorialCharacter"));
        Play("click Back", "wait 0.1");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void ASaveShowsItsBuiltBlocksAndOffersTheNext()
    {
        // With two floors unlocked, blocks 1 and 2 are shown as built and block 3 as the next
        // offer.
        Save(("FloorsUnlocked", 2), ("Coins", 3000), ("TutorialA", 1));
        Play("load FloorSelection", "wait 0.1");
        foreach (var name in new[] { "Block1", "Block2" })
        {
            Assert.True(Find(name).GetComponent<MeshRenderer>().enabled);
            // On built blocks, child 0 is inactive. On the offered block it is active, as checked
            // below.
            Assert.False(Find(name).transform.GetChild(0).gameObject.activeSelf);
        }
        Assert.True(Find("Block1").transform.GetChild(5).GetComponent<MeshRenderer>().enabled);
        Assert.False(Find("Block3").GetComponent<MeshRenderer>().enabled);
        Assert.True(Find("Block3").transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(Find("Block4"));
    }

    [Fact]
    public void TheFirstTouchBuysABlockAndTheSecondEntersIt()
    {
        Save(("Coins", 4000), ("TutorialA", 1));
        Play("load FloorSelection", "wait 0.1");
        var block = Point(ScreenPoint("Block1"));
        var log = Play("touch " + block, "release");
        Assert.Contains("Plays Emerge", log);
        // Buying the first block costs 3000 of the 4000 coins, and the coin text updates to match.
        Assert.Equal((1000, 1, "1000"), (Saved("Coins"), Saved("FloorsUnlocked"), Find("Coins").GetComponent<Text>().text));
        Assert.True(Find("Block1").GetComponent<MeshRenderer>().enabled);
        Assert.Null(Find("Block2"));

        // A second touch on an owned block starts the camera's enter animation and then changes
        // scene.
        Play("touch " + block, "release", "wait 1.2");
        Assert.Contains("EnterBuilding", Camera.main.GetComponent<Animator>().triggers);
        // At 1.2 s the scene has not changed yet. FloorSelected is stored as the block's index, 0,
        // and later reads as floor 1.
        Assert.Equal(("FloorSelection", 0), (Host.Scene, Saved("FloorSelected")));
        Play("wait 0.2");
        Assert.Equal(("RoomSelection", 1, 1000), (Host.Scene, Saved("FloorSelected"), Saved("Coins")));
    }

    [Fact]
    public void RoomSelectionShowsTheUnlockedRoomsFloorByFloor()
    {
        Save(("FloorsUnlocked", 1), ("FloorSelected", 1));
        Play("load RoomSelection");
        // The first visit shows the tutorial and hides the floor panel until the tutorial is
        // dismissed.
        Assert.Equal((null, true), (Find("Floors"), Find("TutorialCharacter") != null));
        Play("click OkayTutorial");
        Assert.True(Find("Room3").GetComponent<Button>().interactable);
        // The first floor has no Left arrow.
        Assert.Null(Find("Left"));

        Play("click Right");
        Assert.Equal((2, true), (Saved("FloorSelected"), Find("Left") != null));
        // Only one floor is unlocked, so floor 2's rooms do not respond to clicks and the scene
        // stays put.
        Assert.Contains("Room4 is not interactable", Play("click Room4"));
        Assert.Equal(("RoomSelection", 0), (Host.Scene, Saved("RoomSelected")));

        Play("click Right", "click Right", "click Right", "click Right");
        // Floor 6 is the last one, and its Right arrow is hidden.
        Assert.Equal((6, null), (Saved("FloorSelected"), Find("Right")));
        Play("click HelpIcon");
        Assert.Equal((null, true), (Find("HelpIcon"), Find("HelpMessage") != null));
        Play("click Okay");
        Assert.Equal((true, null), (Find("HelpIcon") != null, Find("HelpMessage")));

        Play("load RoomSelection");
        // On reload the tutorial is skipped and the saved floor 6 is kept, so Right stays hidden.
        Assert.Equal((true, null, null), (Find("Floors") != null, Find("TutorialCharacter"), Find("Right")));
        Play("click Back", "wait 0.1");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void SelectingARoomStoresItAndLoadsGamePlay()
    {
        Save(("FloorsUnlocked", 2), ("FloorSelected", 2), ("TutorialB", 1));
        Play("load RoomSelection", "click Room5", "wait 0.1");
        // Room5 on floor 2 is stored as room 2, which matches Room6 standing for floor 2, room 3
        // in the gameplay tests.
        Assert.Equal(("GamePlay", 2, 1), (Host.Scene, Saved("RoomSelected"), ConsoliAds.Instance.interstitialsShown));
    }
}
