/*
 * Checks ErrorScreen in both modes. Raw text is shown with <br> turned into a newline and the
 * attached sound playing. Localized mode reads a text file named by the key, and when that file is
 * missing it stays closed and logs the path it tried.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25ErrorScreenTests : EngineTest
{
    ErrorScreen Screen(bool localized)
    {
        GameObject g = new GameObject("Error");
        g.SetActive(false);
        // 44100 samples at 44100 Hz make a one-second clip, which is long enough to still be
        // playing when it is checked.
        g.AddComponent<AudioSource>().clip = AudioClip.Create("beep", 44100, 1, 44100, false);
        g.AddComponent<AC.Sound>();
        ErrorScreen screen = g.AddComponent<ErrorScreen>();
        screen.lblMessage = new GameObject("Message").AddComponent<Text>();
        screen.useLocalizedText = localized;
        return screen;
    }

    [Fact]
    public void RawTextOpensTheScreenWithItsSound()
    {
        ErrorScreen screen = Screen(false);
        screen.ShowError("No<br>signal");
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal("No\nsignal", screen.lblMessage.text);
        Assert.True(screen.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LocalizedTextComesFromResourcesOrStaysClosed()
    {
        // Localized keys are looked up under InetrcomTexts/en, with the key as the file name.
        Directory.CreateDirectory(Path.Combine(folder, "InetrcomTexts", "en"));
        File.WriteAllText(Path.Combine(folder, "InetrcomTexts", "en", "down.txt"), "Line down");
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        ErrorScreen screen = Screen(true);
        screen.ShowError("missing");
        Assert.False(screen.gameObject.activeSelf);
        Assert.Contains("Error: No text ap path: InetrcomTexts/en/missing", Debug.messages);
        screen.ShowError("down");
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal("Line down", screen.lblMessage.text);
    }
}
