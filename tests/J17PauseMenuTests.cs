/*
 * Tests the pause menu end to end. The Menu button freezes time, shows the cursor, hides the HUD
 * and named objects, pauses music, disables AC and swaps input to the keyboard module, then shows
 * the blurred pause menu after a delay. Resume undoes each change and fades the blur out. The main
 * menu button passes through the AsyncLoading scene before switching to !MainMenu. Each loaded
 * scene needs its own MainCamera, so cam is reused by the scene registrations.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using X.UBlur;
using Xunit;

public class J17PauseMenuTests : EngineTest
{
    [Fact]
    public void MenuPausesEverythingThenResumesAndGoesToMainMenu()
    {
        Host.SetJoystickNames("Pad");
        System.Action cam = () => new GameObject("Cam") { tag = "MainCamera" }.AddComponent<Camera>();
        cam();
        Host.RegisterScene("AsyncLoading", () => { cam(); new GameObject("Loader").AddComponent<AsyncLoader>(); });
        Host.RegisterScene("!MainMenu", cam);
        GameObject g = new GameObject("Game");
        // Game stays inactive until MenuStarter is fully wired, so its setup sees every field.
        g.SetActive(false);
        MenuStarter ms = g.AddComponent<MenuStarter>();
        ms.pauseMenu = new GameObject("Pause");
        ms.pauseMenu.transform.SetParent(g.transform);
        ms.pauseMenu.SetActive(false);
        UnityEngine.UI.Button hide = new GameObject("Resume").AddComponent<UnityEngine.UI.Button>();
        hide.gameObject.AddComponent<HidePauseBtn>();
        hide.transform.SetParent(ms.pauseMenu.transform);
        UnityEngine.UI.Button main = new GameObject("Main").AddComponent<UnityEngine.UI.Button>();
        main.gameObject.AddComponent<MainMenuBtn>();
        main.transform.SetParent(ms.pauseMenu.transform);
        ms.blurCanvas = new GameObject("BlurCanvas");
        ms.blur = ms.blurCanvas.AddComponent<UBlur>();
        GameObject hud = new GameObject("Hud"), radio = new GameObject("Radio"), off = new GameObject("Off");
        off.SetActive(false);
        ms.toDisableOnMenu = new[] { hud, off };
        // Radio is listed only by name here, not by reference, and is still expected to be hidden
        // and restored.
        ms.objectsToOffNames = new[] { "Radio" };
        ms.menuScreens = new GameObject[0];
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        music.clip = AudioClip.Create("m", 1000, 1, 10, false);
        music.Play();
        JoystickInputModulesHelper jh = new GameObject("Modules").AddComponent<JoystickInputModulesHelper>();
        jh.joystickInput = jh.gameObject.AddComponent<StandaloneInputModule>();
        jh.kbInput = new GameObject("Kb").AddComponent<StandaloneInputModule>();
        // The cursor starts at Never so the test can see it switch to Always and back.
        KickStarter.cursorManager.cursorDisplay = CursorDisplay.Never;
        g.SetActive(true);
        Host.Step();
        Assert.True(jh.joystickInput.enabled);
        // With the AC state off, a Menu press must not pause the game.
        KickStarter.stateHandler.SetACState(false);
        Host.SetButton("Menu", true);
        Host.Step();
        Host.SetButton("Menu", false);
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
        KickStarter.stateHandler.SetACState(true);

        Host.SetButton("Menu", true);
        Host.Step();
        Host.SetButton("Menu", false);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorDisplay.Always, KickStarter.cursorManager.cursorDisplay);
        Assert.False(hud.activeSelf || radio.activeSelf || music.isPlaying || KickStarter.dialog.enabled);
        Assert.True(KickStarter.stateHandler.isACDisabled);
        Assert.True(ms.blurCanvas.activeSelf);
        Host.Step();
        Assert.True(jh.kbInput.enabled && !jh.joystickInput.enabled);
        Assert.False(ms.pauseMenu.activeSelf);
        // timeScale is 0 here, so the 0.2 s before the menu appears has to be counted in unscaled
        // time.
        Host.Run(0.2f);
        Assert.True(ms.pauseMenu.activeSelf);
        Assert.Equal(0.3f, ms.blur._blurIterations, 3);

        hide.OnSubmit(null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorDisplay.Never, KickStarter.cursorManager.cursorDisplay);
        Assert.True(hud.activeSelf && radio.activeSelf && music.isPlaying && KickStarter.dialog.enabled);
        // Off was inactive before pausing and stays inactive, so resuming restores each object's
        // earlier state instead of activating everything.
        Assert.False(off.activeSelf || ms.pauseMenu.activeSelf);
        Object.Destroy(music.gameObject);
        // AC, the blur canvas and the joystick module come back only after a further delay of up
        // to 0.22 s.
        Host.Run(0.22f);
        Assert.False(KickStarter.stateHandler.isACDisabled || ms.blurCanvas.activeSelf);
        Assert.Equal(0f, ms.blur._blurIterations, 3);
        Assert.True(jh.joystickInput.enabled);

        Host.SetButton("Menu", true);
        Host.Step();
        Host.SetButton("Menu", false);
        Host.Run(0.22f);
        Assert.True(ms.pauseMenu.activeSelf);
        main.OnSubmit(null);
        Host.Step();
        Assert.Equal("!MainMenu", AsyncLoader.loadingSceneName);
        Assert.Equal("AsyncLoading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The loader stays on AsyncLoading for between 1.9 s and 2.1 s before switching to the
        // requested scene.
        Host.Run(1.9f);
        Assert.Equal("AsyncLoading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("!MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
