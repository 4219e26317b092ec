/*
 * Checks NoteView and the ShowNote action. A note key selects a text file under Notes/en. Showing
 * it activates the view and its canvas, fills in the text and the default background, sets
 * isACDisabled, pauses time and runs the show cutscene. Cancel reverses each of these steps and
 * runs the close cutscene.
 */
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J26NoteTests : EngineTest
{
    [Fact]
    public void NoteShowsWithACOffAndCancelRestores()
    {
        Directory.CreateDirectory(Path.Combine(folder, "Notes", "en"));
        File.WriteAllText(Path.Combine(folder, "Notes", "en", "letter.txt"), "Dear Nick");
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject g = new GameObject("Note");
        g.SetActive(false);
        NoteView view = g.AddComponent<NoteView>();
        view.background = g.AddComponent<RawImage>();
        view.textView = new GameObject("Text").AddComponent<Text>();
        view.canvas = g.AddComponent<Canvas>();
        view.canvas.enabled = false;
        view.defaultBackground = new Texture2D(4, 4);
        Text door = new GameObject("Door").AddComponent<Text>();
        view.closeCutscene = new GameObject("Closed").AddComponent<Cutscene>();
        view.closeCutscene.actions.Add(new SetUIText { text = door, value = "closed" });
        view.showCutscene = new GameObject("Shown").AddComponent<Cutscene>();
        view.showCutscene.actions.Add(new SetUIText { text = door, value = "shown" });
        g.SetActive(true);
        // Activating the view makes it hide itself again, so it starts closed until a note is
        // shown.
        Assert.False(g.activeSelf);
        Cutscene show = new GameObject("Show").AddComponent<Cutscene>();
        show.actions.Add(new ShowNote { note = "letter" });
        show.Interact();
        Host.Step();
        Assert.True(g.activeSelf && view.canvas.enabled);
        Assert.Equal("Dear Nick", view.textView.text);
        Assert.Same(view.defaultBackground, view.background.texture);
        Assert.True(KickStarter.stateHandler.isACDisabled);
        // A Time.timeScale of 0 stops time-scaled updates while the note is open; Cancel must set
        // it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("shown", door.text);
        Host.SetButton("Cancel", true);
        Host.Step();
        Assert.False(g.activeSelf);
        Assert.False(KickStarter.stateHandler.isACDisabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("closed", door.text);
        // Running the action directly with a key that has no file is expected to show the key
        // itself as the text.
        new ShowNote { note = "nothing" }.Run();
        Assert.Equal("nothing", view.textView.text);
        Assert.Empty(Host.Errors);
    }
}
