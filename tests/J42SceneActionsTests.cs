/*
 * Runs one action list that changes scene state (object activity, UI text, player gravity and
 * control, hotspots, occlusion culling, cursor) and then waits for the mouse to reach the screen
 * centre. A final action queues a separate cutscene after a delay, and the test checks that the
 * delay is counted from when the list reaches that action.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J42SceneActionsTests : EngineTest
{
    [Fact]
    public void ActionListSetsTheSceneAndWaitsForTheCentredMouse()
    {
        GameObject door = new GameObject("Door");
        Text label = new GameObject("Label").AddComponent<Text>();
        Player player = new GameObject("Player").AddComponent<Player>();
        Camera cam = new GameObject("Camera").AddComponent<Camera>();
        // The tag makes this the main camera, the camera whose occlusion culling is checked below.
        cam.tag = "MainCamera";
        Cutscene late = new GameObject("Late").AddComponent<Cutscene>();
        late.actions.Add(new SetUIText { text = label, value = "late" });
        ActionList list = new GameObject("List").AddComponent<ActionList>();
        list.actions.Add(new ObjectActivator { obj = door, state = false });
        list.actions.Add(new SetUIText { text = label, value = "now" });
        list.actions.Add(new PlayerGravityAction { player = player, gravity = false });
        list.actions.Add(new PlayerOffAction { newState = false });
        list.actions.Add(new HotspotVisibliblityAction { state = false });
        list.actions.Add(new OccluSionCullingAction { state = false });
        list.actions.Add(new CursorHideAction { newState = false });
        list.actions.Add(new CursorCenterAction());
        list.actions.Add(new DelayedCutsceneAction { cutscene = late, time = 1 });
        // The mouse starts well off-centre, so the centring action has to wait.
        Host.SetMousePosition(new Vector3(100, 100, 0));
        list.Interact();
        Host.Run(0.5f);
        Assert.False(door.activeSelf);
        Assert.Equal("now", label.text);
        Assert.True(player.ignoreGravity);
        Assert.False(player.enabled);
        Assert.False(Hotspot.ShowHotspots);
        Assert.False(cam.useOcclusionCulling);
        Assert.Equal(CursorDisplay.Never, KickStarter.cursorManager.cursorDisplay);
        Assert.False(KickStarter.cursorManager.allowMainCursor);
        // The test expects the controller cursor at (960, 540), the screen centre.
        Assert.Equal(new Vector2(960, 540), KickStarter.playerInput.xboxCursor);
        // At 0.5 s the list is still held by the centring action.
        Assert.True(KickStarter.actionListManager.IsListRunning(list));

        // Within 5 px of the centre counts as centred, and the list can go on.
        Host.SetMousePosition(new Vector3(965, 545, 0));
        Host.Run(0.9f);
        Assert.False(KickStarter.actionListManager.IsListRunning(list));
        // At 1.4 s the list has ended but the one-second delay started only after the mouse was
        // centred at 0.5 s, so "late" has not been set yet.
        Assert.Equal("now", label.text);
        Host.Run(0.2f);
        Assert.Equal("late", label.text);
        Assert.Empty(Host.Errors);
    }
}
