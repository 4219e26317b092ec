/*
 * Exercises saving and continuing through a loading scene. Scenes registers three scenes and seeds
 * a global variable, a local variable and an inventory stack. The first test saves them, changes
 * them, and expects Continue on the menu to restore the globals at once and the rest after a timed
 * pass through AsyncLoading. The second expects Continue to be hidden and loading to do nothing
 * once every save is removed.
 */
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J21SaveFileTests : EngineTest
{
    UnityEngine.UI.Button continueBtn;
    Cutscene load;

    void Scenes()
    {
        Host.Reset("Lab");
        // The Lab scene builds its LocalVariables entry with id 0 left at its default value, so
        // the 7 read back after loading can only come from the save.
        Host.RegisterScene("Lab", () => new GameObject("GameEngine").AddComponent<LocalVariables>().localVars.Add(new GVar { id = 0 }));
        Host.RegisterScene("AsyncLoading", () => new GameObject("Loader").AddComponent<AsyncLoader>());
        Host.RegisterScene("Menu", () =>
        {
            GameObject menu = new GameObject("Menu");
            // The menu stays inactive while its fields are wired, so the helper and the cutscene
            // already hold their references when they wake on SetActive(true).
            menu.SetActive(false);
            continueBtn = new GameObject("Continue").AddComponent<UnityEngine.UI.Button>();
            menu.AddComponent<ContinueBtnHelper>().btn = continueBtn;
            load = menu.AddComponent<Cutscene>();
            load.actions.Add(new LoadAction());
            continueBtn.onClick.AddListener(load.Interact);
            menu.SetActive(true);
        });
        KickStarter.variablesManager.vars.Add(new GVar { id = 1, label = "Power", val = 3, textVal = "on" });
        KickStarter.localVariables.localVars.Add(new GVar { id = 0, val = 7 });
        KickStarter.runtimeInventory.Add(5, 2, false);
    }

    [Fact]
    public void SavedGameComesBackThroughTheLoadingScene()
    {
        Scenes();
        new GameObject("Debug").AddComponent<TestSave>();
        Host.SetKey(KeyCode.Space, true);
        Host.Step();
        Assert.True(File.Exists(Path.Combine(folder, "tue1.save")));
        GVar power = KickStarter.variablesManager.GetVariable(1);
        power.SetValue(0);
        power.SetStringValue("off");
        KickStarter.runtimeInventory.localItems.Clear();
        SceneManager.LoadScene("Menu");
        Host.Step();
        Assert.True(continueBtn.gameObject.activeSelf);

        // A zero time scale here means the load has to advance even while time-scaled updates are
        // paused.
        KickStarter.playerInput.SetTimeScale(0f); // loaded while paused, as MenuStarter leaves it
        continueBtn.onClick.Invoke();
        Assert.Equal(3, power.val);
        Assert.Equal("on", power.textVal);
        Host.Step();
        Assert.Equal("AsyncLoading", SceneManager.GetActiveScene().name);
        // The load is expected to take between 1.9 and 2.2 seconds: the scene is still
        // AsyncLoading after 1.9 seconds and back in Lab after a further 0.3.
        Host.Run(1.9f);
        Assert.Equal("AsyncLoading", SceneManager.GetActiveScene().name);
        Host.Run(0.3f);
        Assert.Equal("Lab", SceneManager.GetActiveScene().name);
        Assert.Equal(7, KickStarter.localVariables.localVars[0].val);
        Assert.Equal(2, KickStarter.runtimeInventory.localItems.Find(i => i.id == 5).count);
        Assert.Null(GameObject.Find("SceneWaiter"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithoutASaveContinueHidesAndLoadDoesNothing()
    {
        Scenes();
        Cutscene save = new GameObject("Autosave").AddComponent<Cutscene>();
        save.actions.Add(new SaveAction());
        save.Interact();
        Assert.True(SavingManager.HaveSaves);
        SavingManager.RemoveSaves();
        Assert.False(SavingManager.HaveSaves);
        SceneManager.LoadScene("Menu");
        Host.Step();
        Assert.False(continueBtn.gameObject.activeSelf);
        load.Interact();
        // 2.5 seconds outlasts the roughly two-second load that the first test waits for, so still
        // being on Menu means no load was started.
        Host.Run(2.5f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
