/*
 * Drives one gamepad screen through its helpers. The stick moves selection along the up/down map
 * one step per push, right on the list fires its event, and left steps the slider. Apply, Cancel
 * and a joystick-button shortcut press their buttons. It also checks conversation answers by pad
 * button, hint visibility by input type, and that unplugging the pad disables the screen and
 * switches to mouse input. Most helpers sit on one Screen object that stays inactive until fully
 * wired.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Button = UnityEngine.UI.Button;

public class J18GamepadNavigationTests : EngineTest
{
    static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Frame sets one axis and advances one frame; the axis keeps that value in later frames.
    /// </summary>
    static void Frame(string axis, float value)
    {
        Host.SetAxis(axis, value);
        Host.Step();
    }

    /// <summary>
    /// Map records one element with its up and down neighbours for the screen's navigation map.
    /// </summary>
    static ScreenController.SelectableMapItem Map(Selectable e, Selectable up = null, Selectable down = null)
    {
        return new ScreenController.SelectableMapItem { element = e, upNext = up, downNext = down };
    }

    [Fact]
    public void StickCancelApplyShortcutListAndSliderDriveTheScreen()
    {
        Host.SetJoystickNames("Pad");
        Make<Camera>("Cam").tag = "MainCamera";
        EventSystem es = Make<EventSystem>("ES");
        es.gameObject.AddComponent<StandaloneInputModule>();
        ControlHelper ch = es.gameObject.AddComponent<ControlHelper>();
        ch.settingsManager = KickStarter.settingsManager;
        ch.input = KickStarter.playerInput;
        Make<Player>("Player");
        Text said = Make<Text>("Said");
        Conversation talk = Make<Conversation>("Talk");
        foreach (string o in new[] { "opt0", "opt1" })
        {
            talk.options.Add(Make<ActionList>(o));
            talk.options[talk.options.Count - 1].actions.Add(new SetUIText { text = said, value = o });
        }
        UIScreen panel = Make<UIScreen>("Panel");
        ShowIfGamepad kbOnly = Make<ShowIfGamepad>("KbHint");
        kbOnly.showType = ShowControlType.Keyboard;
        UISelectionHelper helper = Make<UISelectionHelper>("Helper");
        GameObject s = new GameObject("Screen");
        s.SetActive(false);
        ScreenController sc = s.AddComponent<ScreenController>();
        Button a = Make<Button>("A"), b = Make<Button>("B"), back = Make<Button>("Back"), apply = Make<Button>("Apply");
        helper.firstElement = b;
        Cutscene hide = Make<Cutscene>("HidePanel");
        hide.actions.Add(new ObjectActivator { obj = panel.gameObject });
        back.onClick.AddListener(hide.Interact);
        apply.onClick.AddListener(panel.Open);
        GameObject popup = new GameObject("Popup");
        Button close = Make<Button>("Close");
        close.onClick.AddListener(() => popup.SetActive(false));
        s.AddComponent<JoystickBack>().btn = close;
        SelectableList list = Make<SelectableList>("List");
        list.controller = sc;
        // Pushing right on the list calls Interact on the hide cutscene's GameObject by method
        // name.
        list.onRightSelect = new CustomEventTriger { gameObject = hide.gameObject, methodName = "Interact" };
        SelectableSlider sl = Make<SelectableSlider>("SliderSel");
        sl.slider = Make<Slider>("Slider");
        sl.slider.value = 0.5f;
        // a goes down to the list; the list goes up to a and down to the slider; the slider goes
        // up to the list. b has no neighbours and is reached only through the shortcut.
        sc.map = new[] { Map(a, null, list), Map(b), Map(list, a, sl), Map(sl, list) };
        sc.defaultItem = a;
        sc.backBtn = back;
        sc.selectSound = AudioClip.Create("tick", 10, 1, 100, false);
        s.AddComponent<ApplyBtnCall>().applybtn = apply;
        JoystickBtnSelector jb = s.AddComponent<JoystickBtnSelector>();
        jb.controller = sc;
        jb.button = "joystick button 3";
        jb.element = b;
        s.AddComponent<ShowIfGamepad>().showType = ShowControlType.Gamepad;
        s.SetActive(true);
        Host.Step();
        Assert.Equal(a.gameObject, es.currentSelectedGameObject);
        // Activating the screen selects the default item a and plays the select sound.
        Assert.Equal(0.9f, AudioSource.playedAtPoint[0].volume);
        Assert.Equal(0f, kbOnly.GetComponent<CanvasGroup>().alpha);

        // The stick is held down for two frames but moves only once, from a to the list, not on to
        // the slider.
        Frame("Vertical", -0.8f);
        Frame("Vertical", -1f);
        Assert.Equal(list.gameObject, es.currentSelectedGameObject);
        Frame("Horizontal", 0.8f);
        Assert.False(panel.gameObject.activeSelf);
        // Both axes go back to 0 before the next push, because a held stick does not move the
        // selection again.
        Frame("Horizontal", 0f);
        Frame("Vertical", 0f);
        Frame("Vertical", -0.8f);
        Assert.Equal(sl.gameObject, es.currentSelectedGameObject);
        Frame("Vertical", 0f);
        // Left on the slider lowers it by one step, from 0.5 to 0.4, and keeps it selected.
        Frame("Horizontal", -1f);
        Assert.Equal(0.4f, sl.slider.value, 4);
        Assert.Equal(sl.gameObject, es.currentSelectedGameObject);

        // In the same frame, Apply opens the panel and joystick button 3 jumps selection to b.
        Host.SetButton("Apply", true);
        Host.SetKey(KeyCode.JoystickButton3, true);
        Host.Step();
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(b.gameObject, es.currentSelectedGameObject);
        // Cancel presses both the back button, which hides the panel, and the JoystickBack close
        // button, which hides the popup.
        Host.SetButton("Cancel", true);
        Host.Step();
        Assert.False(panel.gameObject.activeSelf || popup.activeSelf);
        Assert.Equal(InputMethod.KeyboardOrController, ch.settingsManager.inputMethod);
        ch.input.activeConversation = talk;
        // Joystick button 1 picks the second conversation option.
        Host.SetKey(KeyCode.JoystickButton1, true);
        Host.Step();
        Assert.Equal("opt1", said.text);
        Assert.False(Cursor.visible);

        // An empty joystick name list counts as no pad connected.
        Host.SetJoystickNames("");
        Host.Step();
        Assert.False(sc.enabled);
        Assert.Equal(InputMethod.MouseAndKeyboard, ch.settingsManager.inputMethod);
        Assert.Equal(1f, kbOnly.GetComponent<CanvasGroup>().alpha);
        Host.SetJoystickNames("Pad");
        // Toggling the helper off and on reselects its firstElement b.
        helper.gameObject.SetActive(false);
        helper.gameObject.SetActive(true);
        Assert.Equal(b.gameObject, es.currentSelectedGameObject);
        Assert.Empty(Host.Errors);
    }
}
