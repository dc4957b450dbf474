/*
 * Drives the main menu, options screen, game start, pause menu and notebook through Host commands,
 * then checks UI texts, scene objects, the log and the data files. Button labels appear in
 * Host.UiTexts with a "[button] " prefix, and "click" names a button by its label without that
 * prefix. Tests that edit a data file before the scene reads it call Host.Build again so the
 * edited copy is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuShowsTitleBetaLogoAndButtons()
    {
        // The first five UI texts are the title, the beta label and the three main buttons, in
        // that order.
        Assert.Equal(new[] { "THE HACKER", "BETA", "[button] Play", "[button] Options", "[button] Quit" }, Host.UiTexts().Take(5));
        RectTransform panel = GameObject.Find("Menu").GetComponent<RectTransform>();
        Assert.Equal(1920, panel.sizeDelta.x);
        Assert.Equal(1080, panel.sizeDelta.y);
        Assert.Contains(PlayerLoop.sceneObjects, o => o.GetComponent<RawImage>() != null && o.GetComponent<RawImage>().texture.name == "logo");

        // Escape and Q only act in game, so on the main menu they must leave the log empty.
        Run("key Escape", "key Q");
        Assert.Empty(PlayerLoop.log);
    }

    [Fact]
    public void OptionsStepWithinTheirRangesAndSaveInTheSameFormat()
    {
        WriteData("options.txt", "SOUNDS 100\nFX_SOUNDS 0\nRESOLUTION 4\n");
        Host.Build();
        Run("click Options");
        Assert.Equal(new[] { "OPTIONS", "SOUNDS", "[button] 100", "FX_SOUNDS", "[button] 0", "RESOLUTION", "[button] 1080", "[button] Save and quit" },
            Host.UiTexts().SkipWhile(t => t != "OPTIONS").Take(8));

        // Traced from the asserts: with the pointer at x 1500, SOUNDS stays at its top value 100,
        // FX_SOUNDS rises from 0 to 10 and RESOLUTION stays 1080; with the pointer at x 100,
        // SOUNDS falls to 90 and RESOLUTION from 1080 to 720.
        Run("mouse 1500 500", "click 100", "click 0", "click 1080", "mouse 100 500", "click 100", "click 1080");
        Assert.Contains("[button] 90", Host.UiTexts());
        Assert.Contains("[button] 10", Host.UiTexts());
        Assert.Contains("[button] 720", Host.UiTexts());
        // Log lines that start with a digit and hold a space are resolution changes; there are
        // two, one for each click on the resolution button, even though the first click left the
        // value at 1080.
        Assert.Equal(new[] { "1080 603", "720 405" }, PlayerLoop.log.Where(l => l.Contains(' ') && char.IsDigit(l[0])));

        Run("click Save and quit");
        // RESOLUTION is saved as an index, 3 for 720, as the input file stored 4 for 1080, not as
        // the pixel height shown on the button.
        Assert.Equal("SOUNDS 90\nFX_SOUNDS 10\nRESOLUTION 3\n", ReadData("options.txt"));
        Assert.DoesNotContain("OPTIONS", Host.UiTexts());
    }

    [Fact]
    public void PlayLoadsPlayerNotebookAndLevel()
    {
        // player.txt holds a name line, then a position and three rotation angles; the controller
        // is placed at the position 2 1 3.
        WriteData("player.txt", "Player 1\n2 1 3 0 0 0\n");
        Run("click Play");

        Assert.Equal(new Vector3(2, 1, 3), GameObject.Find("RigidBodyFPSController").transform.position);
        Assert.True(Crosshair().activeInHierarchy);
        // The last InputField in the scene is the notebook, filled from the default textBlock
        // data.
        Assert.Equal("Door ids and codes found so far:\nA1 - ?\n", PlayerLoop.sceneObjects.Select(o => o.GetComponent<InputField>()).Last(f => f != null).text);

        Transform level = GameObject.Find("GeneratedObjects").transform;
        // GeneratedObjects groups the loaded level by prefab name; each group's children are the
        // instances from gameData.txt.
        Assert.Equal(new[] { "Door", "Plane", "Crate" }, level.Cast<Transform>().Select(t => t.name));
        Transform door = level.FindChild("Door").Cast<Transform>().First();
        DoorOpen trigger = door.FindChild("Trigger").GetComponent<DoorOpen>();
        Assert.Equal(new Vector3(4, 0, 6), door.position);
        // The data line "4 0 6 0 90 0" gives the first door its position and its 90 degree yaw;
        // the tolerance of three decimals absorbs float error in the euler angles.
        Assert.Equal(90, door.eulerAngles.y, 3);
        Assert.Equal(new Vector3(1, 2, 1), door.localScale);
        Assert.True(trigger.Lock);
        Assert.Equal(("4321", "A1", 0.7f, "electric_door_opening_2"), (trigger.curPassword, trigger.DoorID, trigger.volume, trigger.soundOn.name));
        // Only the first door is locked; the second door's trigger starts unlocked.
        Assert.False(level.FindChild("Door").Cast<Transform>().Last().FindChild("Trigger").GetComponent<DoorOpen>().Lock);

        Assert.Equal("The code of door A1 is 4321", level.FindChild("Plane").Cast<Transform>().Single().GetComponent<Notes>().text);
        Transform[] props = level.FindChild("Crate").Cast<Transform>().ToArray();
        Assert.Equal(2, props.Length);
        // The second crate is at 4 0.5 -3; the first one's line in gameData.txt is "3 0.5 -3 0 0
        // 0", which the pause test edits.
        Assert.Equal(new Vector3(4, 0.5f, -3), props[1].position);
        Assert.Equal("Crate", props[0].GetComponent<MeshFilter>().mesh.name);
        Assert.Equal("defaultMat", props[0].GetComponent<MeshRenderer>().material.name);
        Assert.NotNull(props[0].GetComponent<Rigidbody>());
        Assert.True(props[0].GetComponent<MeshCollider>().convex);
    }

    [Fact]
    public void PauseContinuesOrSavesTheLevelAndLoadsItAgain()
    {
        // Nonzero x and z angles (20 and 10) on the first door check that saving writes back the
        // full rotation, not only the yaw.
        string level = ReadData("gameData.txt").Replace("4 0 6 0 90 0", "4 0 6 20 90 10");
        WriteData("gameData.txt", level);
        Host.Build();
        Run("click Play", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Screen.lockCursor);
        Assert.False(Crosshair().activeInHierarchy);
        Assert.Contains("[button] CONTINUE", Host.UiTexts());
        Assert.Contains("[button] SAVE AND QUIT", Host.UiTexts());

        Run("click CONTINUE");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Screen.lockCursor);
        Assert.True(Crosshair().activeInHierarchy);
        Assert.DoesNotContain("[button] CONTINUE", Host.UiTexts());

        // The first door is moved, the first crate turned and the player turned before saving, so
        // each change must show up in the written files.
        GameObject.Find("GeneratedObjects").transform.FindChild("Door").Cast<Transform>().First().position = new Vector3(5, 0, 7);
        GameObject.Find("GeneratedObjects").transform.FindChild("Crate").Cast<Transform>().First().eulerAngles = new Vector3(0, 45, 0);
        GameObject.Find("RigidBodyFPSController").transform.eulerAngles = new Vector3(0, 90, 0);
        Run("move 1 2 3", "key Escape", "click SAVE AND QUIT");
        Assert.Null(GameObject.Find("GeneratedObjects"));
        Assert.Contains("[button] Play", Host.UiTexts());
        Assert.Equal("Player 1\n1 2 3 0 90 0\n", ReadData("player.txt"));
        // Only the changed values may differ in the saved level: the door's position and the
        // crate's yaw; the 20 and 10 angles must survive unchanged.
        level = level.Replace("4 0 6 20 90", "5 0 7 20 90").Replace("3 0.5 -3 0 0 0", "3 0.5 -3 0 45 0");
        Assert.Equal(level, ReadData("gameData.txt"));

        // A second play and save with no changes must write identical files, so loading and saving
        // round-trip without drift.
        Run("click Play", "key Escape", "click SAVE AND QUIT");
        Assert.Equal(level, ReadData("gameData.txt"));
        Assert.Equal("Player 1\n1 2 3 0 90 0\n", ReadData("player.txt"));
    }

    [Fact]
    public void NotebookOpensTakesTextGrowsAndSaves()
    {
        Run("click Play", "key Q");
        GameObject notebook = GameObject.Find("InventoryMenu");
        Assert.NotNull(notebook);
        Assert.Equal(0, Time.timeScale);

        Run("type B2 - 0000");
        RectTransform block = PlayerLoop.sceneObjects.Last(o => o.GetComponent<InputField>() != null).GetComponent<RectTransform>();
        float height = block.sizeDelta.y;
        Run("key Return");
        // Return adds a line and the block grows by (1080 - 30) / 20, which integer division makes
        // 1050 / 20 = 52, not 52.5.
        Assert.Equal(height + (1080 - 30) / 20, block.sizeDelta.y);

        Run("key Escape");
        // Escape closes the notebook, writes its text with the typed line to textBlock.txt and
        // sets the time scale back to 1.
        Assert.Equal("Door ids and codes found so far:\nA1 - ?\nB2 - 0000\n", ReadData("textBlock.txt"));
        Assert.False(notebook.activeInHierarchy);
        Assert.Equal(1, Time.timeScale);
    }
}
