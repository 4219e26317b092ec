/*
 * Tests the menu controller's screen stack. Each configured screen is copied under the menu
 * object, ShowItem pushes a screen, and Back or the back button pops it. Show and hide cutscenes
 * run for the screen that has them. NewGameDialog falls back to another screen when there are no
 * saves.
 */
using ActionList = AC.ActionList;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J16MenuScreensTests : EngineTest
{
    Text log;

    GameObject Screen(string name, out Button btn)
    {
        // Each screen is an inactive prefab with one child button; the controller works on copies,
        // so the test reaches them through GetItem.
        GameObject s = Host.Prefab(name);
        s.SetActive(false);
        btn = new GameObject(name + "Btn").AddComponent<Button>();
        btn.transform.SetParent(s.transform);
        return s;
    }

    ActionList Say(string what)
    {
        ActionList c = new GameObject(what).AddComponent<ActionList>();
        c.actions.Add(new SetUIText { text = log, value = what });
        return c;
    }

    [Fact]
    public void ShowPushesBackPopsAndNoSavesFallsBack()
    {
        log = new GameObject("Log").AddComponent<Text>();
        Button b;
        GameObject main = Screen("Main", out b);
        b.gameObject.AddComponent<ButtonMenuShow>().MenuItemName = "Options";
        GameObject newGame = Screen("NewGame", out b);
        newGame.AddComponent<NewGameDialog>().ScreenToShowIfNoSaves = "Options";
        GameObject options = Screen("Options", out b);
        b.gameObject.AddComponent<ButtonMenuBack>();
        GameObject m = new GameObject("Menu");
        // The menu stays inactive until its items are assigned, so its setup sees the full list.
        m.SetActive(false);
        MenuController menu = m.AddComponent<MenuController>();
        menu.defaultItem = "Main";
        menu.items = new[]
        {
            new MenuController.MenuItem { ItemName = "Main", Item = main },
            new MenuController.MenuItem { ItemName = "NewGame", Item = newGame },
            new MenuController.MenuItem { ItemName = "Options", Item = options, ShowCutscene = Say("shown"), HideCutscene = Say("hidden") },
        };
        m.SetActive(true);
        Host.Step();
        Assert.Equal(3, m.transform.childCount);
        GameObject mainCopy = menu.GetItem("Main"), optionsCopy = menu.GetItem("Options");
        Assert.Equal(m.transform, optionsCopy.transform.parent);
        Assert.True(mainCopy.activeSelf);
        Assert.False(optionsCopy.activeSelf);

        mainCopy.GetComponentInChildren<Button>().OnSubmit(null);
        Assert.False(mainCopy.activeSelf);
        Assert.True(optionsCopy.activeSelf);
        Assert.Equal("shown", log.text);
        // Showing Main twice and going back once returns to Options, so a repeated show does not
        // push a second entry.
        menu.ShowItem("Main");
        menu.ShowItem("Main");
        Assert.True(mainCopy.activeSelf);
        menu.Back();
        Assert.True(optionsCopy.activeSelf);
        Host.Step();
        optionsCopy.GetComponentInChildren<Button>().OnSubmit(null);
        Assert.True(mainCopy.activeSelf);
        Assert.False(optionsCopy.activeSelf);
        Assert.Equal("hidden", log.text);

        // With no saves, the NewGame copy stays hidden and Options is shown instead.
        menu.ShowItem("NewGame");
        Assert.False(menu.GetItem("NewGame").activeSelf);
        Assert.True(optionsCopy.activeSelf);
        // Deactivating the menu also hides the screen copy that was showing.
        m.SetActive(false);
        Assert.False(optionsCopy.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
