/*
 * Checks the load-games screen. An autosave and a manual save are listed as two rows, linked for
 * up and down navigation, with the newest one selected and previewed. Choosing a row by gamepad
 * and pressing Apply loads that save, and LoadGame restores the same state outside the screen.
 * With no save files found, the screen has no default item.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J22SaveSlotsTests : EngineTest
{
    [Fact]
    public void SlotsAreListedLinkedAndTheChosenOneLoads()
    {
        Host.Reset("Lab");
        GVar power = new GVar { id = 1, val = 3 };
        KickStarter.variablesManager.vars.Add(power);
        // The autosave holds val 3 and the F2 debug save below holds 4, so the value read after a
        // load shows which slot was loaded.
        SaveManager.Save();
        power.SetValue(4);
        new GameObject("Debug").AddComponent<SaveGameTest>();
        Host.SetKey(KeyCode.F2, true);
        Host.Step();

        Transform list = null;
        RawImage preview = null;
        ScreenController controller = null;
        Host.RegisterScene("Menu", () =>
        {
            new GameObject("Events").AddComponent<EventSystem>();
            GameObject row = Host.Prefab("Row");
            row.AddComponent<Text>();
            row.AddComponent<UnityEngine.UI.Button>();
            GameObject screen = new GameObject("LoadScreen");
            screen.SetActive(false);
            controller = screen.AddComponent<ScreenController>();
            LoadGamesScreen games = screen.AddComponent<LoadGamesScreen>();
            games.controller = controller;
            games.loadingItem = row.AddComponent<LoadingItem>();
            games.loadingGamesList = list = new GameObject("List").transform;
            games.preview = preview = new GameObject("Preview").AddComponent<RawImage>();
            preview.rectTransform.sizeDelta = new Vector2(100f, 200f);
            games.applyButton = new GameObject("Load").AddComponent<UnityEngine.UI.Button>();
            games.applyButton.onClick.AddListener(games.Load);
            screen.SetActive(true);
        });
        SceneManager.LoadScene("Menu");
        Host.Step();
        Host.Step();

        Assert.Equal(2, list.childCount);
        Selectable autosave = list.GetChild(0).GetComponent<Selectable>(), save1 = list.GetChild(1).GetComponent<Selectable>();
        Assert.StartsWith("Autosave", autosave.GetComponent<Text>().text);
        // Navigation wraps: the first row's up neighbour is the last row, and the last row's down
        // neighbour is the first.
        Assert.Same(save1, controller.map[0].upNext);
        Assert.Same(autosave, controller.map[1].downNext);
        Assert.Same(save1, controller.defaultItem);
        Assert.Equal(1, LoadGamesScreen.loadGameID);
        // The preview keeps its height of 200, and the expected width of 355.6 is 200 × 16 / 9
        // rounded to one decimal place.
        Assert.Equal(355.6f, preview.rectTransform.sizeDelta.x, 1);
        EventSystem.current.SetSelectedGameObject(null);
        Assert.Equal(-1, LoadGamesScreen.loadGameID);
        Assert.Null(preview.texture);

        Host.SetJoystickNames("Pad");
        // With a joystick name present, pushing Vertical down moves the selection from slot 1 to
        // the autosave in slot 0.
        Host.SetAxis("Vertical", -1f);
        Host.Step();
        Assert.Equal(0, LoadGamesScreen.loadGameID);
        Host.SetButton("Apply", true);
        Host.Step();
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
        Assert.Equal(3, power.val);
        power.SetValue(5);
        // LoadGame.Load is expected to restore the value at once, before any step runs.
        new GameObject("Continue").AddComponent<LoadGame>().Load();
        Assert.Equal(3, power.val);
        SceneManager.LoadScene("Menu");
        Host.Step();
        KickStarter.saveSystem.foundSaveFiles.Clear();
        controller.gameObject.SetActive(false);
        controller.gameObject.SetActive(true);
        Assert.Null(controller.defaultItem);
        Assert.Empty(Host.Errors);
    }
}
