/*
 * Checks the pop-up dialogs: the quit confirmation from the main menu, the door-control
 * notification present at start, and the mission-complete box shown when the player enters the
 * exit. Each dialog's texts come last in Host.UiTexts, and CLOSE removes a dialog without
 * quitting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopUpBoxTests : GameTest
{
    [Fact]
    public void MainMenuQuitOpensDialogThatClosesOrQuits()
    {
        Run("click Quit");
        // The quit dialog's question and its two buttons are the last three UI texts.
        Assert.Equal(new[] { "DO YOU REALLY WANT TO QUIT?", "[button] QUIT", "[button] CLOSE" }, Host.UiTexts().TakeLast(3));

        Run("click CLOSE");
        Assert.DoesNotContain("DO YOU REALLY WANT TO QUIT?", Host.UiTexts());
        // CLOSE only removes the dialog and must not request quitting.
        Assert.False(PlayerLoop.quitRequested);

        Run("click Quit", "click QUIT");
        Assert.True(PlayerLoop.quitRequested);
    }

    [Fact]
    public void DoorControlShowsSuccessNotificationThatCloses()
    {
        GameObject box = GameObject.Find("popUpBox");
        Color color = box.GetComponent<Image>().color;
        // The notification's background color is 20/255 red, full green, no blue and 205/255
        // alpha.
        Assert.Equal((20 / 255f, 1f, 0f, 205 / 255f), (color.r, color.g, color.b, color.a));
        // The box is the last child of Canvas, so the UI draws it above its siblings.
        Assert.Same(box.transform, GameObject.Find("Canvas").transform.Cast<Transform>().Last());
        Assert.Equal("[button] CLOSE", Host.UiTexts().Last());

        Run("click CLOSE");
        Assert.Null(GameObject.Find("popUpBox"));
        Assert.DoesNotContain("[button] CLOSE", Host.UiTexts());
    }

    [Fact]
    public void MissionCompleteQuitFreesCursorAndOpensDialog()
    {
        // The cursor is locked first so the test can see Quit free it.
        Screen.lockCursor = true;
        Run("enter Exit");
        Assert.Equal(new[] { "MISSION COMPLETE", "[button] Quit" }, Host.UiTexts().TakeLast(2));

        Run("click Quit");
        Assert.False(Screen.lockCursor);
        Assert.Contains("DO YOU REALLY WANT TO QUIT?", Host.UiTexts());
    }
}
