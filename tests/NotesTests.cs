/*
 * Checks the in-game note prompt and reading text, which are drawn as immediate-mode GUI calls
 * listed in PlayerLoop.draws, and the pointer events logged by a generated menu button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NotesTests : GameTest
{
    [Fact]
    public void LoadedNoteIsReadInRangeAndHiddenOutOfRangeOrPaused()
    {
        Run("click Play", "move 10 1 9");
        // At 10 1 9 the player is in range of the loaded note, so only the read prompt is drawn.
        Assert.Equal(new[] { "Box (x:810, y:465, width:300, height:50): PRESS E TO READ." }, PlayerLoop.draws);

        Run("key E");
        Assert.Contains(PlayerLoop.draws, d => d.EndsWith("DATA HAS BEEN COPIED, YOU CAN PASTE IT TO YOUR NOTEBOOK."));
        Assert.Contains(PlayerLoop.draws, d => d.StartsWith("TextArea") && d.EndsWith(": The code of door A1 is 4321"));
        // Reading a note also puts its text into the system copy buffer.
        Assert.Equal("The code of door A1 is 4321", GUIUtility.systemCopyBuffer);

        Run("key Escape");
        // Pausing clears all note drawing.
        Assert.Empty(PlayerLoop.draws);

        // At z 20 the player is out of range and nothing is drawn; moving back to z 9 brings the
        // prompt back.
        Run("click CONTINUE", "move 10 1 20");
        Assert.Empty(PlayerLoop.draws);
        Run("move 10 1 9");
        Assert.Equal(new[] { "Box (x:810, y:465, width:300, height:50): PRESS E TO READ." }, PlayerLoop.draws);
    }

    [Fact]
    public void GeneratedMenuButtonLogsPointerEvents()
    {
        Run("click Options");
        // One click on a generated menu button logs enter, click and exit, in that order.
        Assert.Equal(new[] { "OnPointerEnter called.", "OnPointerClick called.", "OnPointerExit called." }, PlayerLoop.log);
    }
}
