/*
 * Tests that the door cut animation plays only while the stick points the requested way. During
 * the 0.5 s start delay the animator runs and no arrow shows. After the delay the animator stops
 * until the stick matches, and the arrow for that direction is shown. The CutterOff and
 * CuttingDone messages run their action lists, and Direction.None leaves the animator running with
 * the arrow hidden.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J15DoorCutTests : EngineTest
{
    [Fact]
    public void CutRunsOnlyWhileTheStickHoldsTheDirection()
    {
        Text log = new GameObject("Log").AddComponent<Text>();
        GameObject door = new GameObject("Door");
        ShipDoorCutQTE cut = door.AddComponent<ShipDoorCutQTE>();
        cut.animator = door.AddComponent<Animator>();
        cut.startDelay = 0.5f;
        cut.directions = new Image[4];
        for (int i = 0; i < 4; i++)
            cut.directions[i] = new GameObject("Arrow" + i).AddComponent<Image>();
        cut.doneCutscene = new GameObject("Done").AddComponent<ActionList>();
        cut.doneCutscene.actions.Add(new SetUIText { text = log, value = "done" });
        cut.cutterOff = new GameObject("Off").AddComponent<ActionList>();
        cut.cutterOff.actions.Add(new SetUIText { text = log, value = "off" });
        cut.SetDirection(ShipDoorCutQTE.Direction.Left);
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.4f);
        Assert.True(cut.animator.enabled);
        // Index 1 is the arrow for Direction.Left.
        Assert.False(cut.directions[1].gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(cut.animator.enabled);
        Assert.True(cut.directions[1].gameObject.activeSelf);
        Assert.False(cut.directions[0].gameObject.activeSelf);
        // Left counts as held with Horizontal -0.8 and Vertical 0.2, while straight up (Vertical
        // 1) did not.
        Host.SetAxis("Vertical", 0.2f);
        Host.SetAxis("Horizontal", -0.8f);
        Host.Step();
        Assert.True(cut.animator.enabled);
        door.SendMessage("CutterOff");
        Assert.Equal("off", log.text);
        door.SendMessage("CuttingDone");
        Assert.Equal("done", log.text);
        cut.SetDirection(ShipDoorCutQTE.Direction.None);
        Host.SetAxis("Horizontal", 0.8f);
        Host.Step();
        Assert.True(cut.animator.enabled);
        Assert.False(cut.directions[1].gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
