/*
 * Checks ShowHint timing. A hint appears once its delay has passed, and a hint removed through
 * HintsController never appears. With ignoreSettings set, a hint is shown even when hints are
 * turned off.
 */
using AC;
using UnityEngine;
using Xunit;

public class J27HintTests : EngineTest
{
    [Fact]
    public void HintShowsAfterItsDelayUnlessRemoved()
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject hint = new GameObject("Hint"), other = new GameObject("Other");
        hint.SetActive(false);
        other.SetActive(false);
        Cutscene show = new GameObject("Show").AddComponent<Cutscene>();
        show.actions.Add(new ShowHint { hintObject = hint, time = 1f });
        show.actions.Add(new ShowHint { hintObject = other, time = 1f });
        show.Interact();
        HintsController.RemoveHint(other);
        Host.Run(0.6f);
        show.actions.RemoveAt(1);
        // Starting the cutscene again at 0.6 s restarts the one-second delay: the hint is still
        // hidden 0.8 s later and is shown 1.1 s later.
        show.Interact();
        Host.Run(0.8f);
        Assert.False(hint.activeSelf);
        Host.Run(0.3f);
        Assert.True(hint.activeSelf);
        Assert.False(other.activeSelf);
        GameSettings.current.showHints = false;
        new ShowHint { hintObject = other, ignoreSettings = true }.Run();
        Host.Step();
        Assert.True(other.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
