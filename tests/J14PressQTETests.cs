/*
 * Runs a three-press QTE from an action list and checks that the bridge's cutscenes fire in order:
 * start, first press, trigger, done. Each press adds a third to the progress bar. A spawner of
 * type Trigger places its effect at its own position when the trigger point is reached.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J14PressQTETests : EngineTest
{
    Text log;
    BaseQTE qte;
    GameObject ui;

    ActionList Say(string what)
    {
        ActionList c = new GameObject(what).AddComponent<ActionList>();
        c.actions.Add(new SetUIText { text = log, value = what });
        return c;
    }

    void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        Host.Step();
        Host.SetKey(key, false);
    }

    QTEEffectSpawner Spawner(QTEEffectType type)
    {
        QTEEffectSpawner s = new GameObject("Spawner").AddComponent<QTEEffectSpawner>();
        s.transform.position = new Vector3(0, 1, 0);
        s.type = type;
        s.qte = qte;
        s.effect = Host.Prefab("Spark");
        return s;
    }

    ActionList Scene()
    {
        log = new GameObject("Log").AddComponent<Text>();
        qte = new GameObject("QTE").AddComponent<BaseQTE>();
        // targetWeight 3 means three presses fill the bar: 1/3 after the first, 1 after the third.
        qte.canBeFailed = true;
        qte.targetWeight = 3;
        qte.keyboardKey = KeyCode.Space;
        qte.gamepadKey = GamepadButtonMap.A;
        ui = new GameObject("UI");
        ui.SetActive(false);
        qte.uiGameObject = ui;
        qte.progress = new GameObject("Bar").AddComponent<Image>();
        qte.timerProgress = new GameObject("Timer").AddComponent<Image>();
        QTEToACBridge b = qte.gameObject.AddComponent<QTEToACBridge>();
        b.qte = qte;
        b.startInteraction = Say("start");
        b.firstPress = Say("first");
        b.trigger = Say("trigger");
        b.completeInteraction = Say("done");
        b.failedInteraction = Say("failed");
        ActionList run = Say("run");
        // The start action is put ahead of the run text, so the log reading run shows the list
        // kept going after starting the QTE.
        run.actions.Insert(0, new QTEStartAction { qte = qte });
        Host.Step();
        return run;
    }

    [Fact]
    public void PressesFillTheBarToCompleteAndSpawnTheTriggerEffect()
    {
        ActionList run = Scene();
        QTEEffectSpawner s = Spawner(QTEEffectType.Trigger);
        // This extra frame lets the new spawner initialise before the QTE starts.
        Host.Step();
        run.Interact();
        Assert.True(ui.activeSelf);
        Assert.Equal("run", log.text);
        Press(KeyCode.Space);
        Assert.Equal("first", log.text);
        Assert.Equal(1f / 3, qte.progress.fillAmount, 4);
        Assert.Equal(0.98f, qte.timerProgress.fillAmount, 4);
        // Pad button 0 counts as gamepad A, and this second press fires the trigger cutscene and
        // spawns exactly one effect.
        Press(KeyCode.JoystickButton0);
        Assert.Equal("trigger", log.text);
        Assert.Equal(1, s.transform.childCount);
        Assert.Equal(new Vector3(0, 1, 0), s.transform.GetChild(0).position);
        Press(KeyCode.Space);
        Assert.Equal("done", log.text);
        Assert.False(ui.activeSelf);
        Assert.Equal(1f, qte.progress.fillAmount);
        Assert.Empty(Host.Errors);
    }
}
