/*
 * Checks InteractionMenu around a hotspot. Show fills one button for each available use or
 * inventory interaction, sets a circle sprite and scales the menu in. Each way of choosing an
 * action runs that action and hides the menu. The menu is also expected to wait while the player
 * is moving to the hotspot and to close when the pointer leaves.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J30InteractionMenuTests : EngineTest
{
    static AC.Button Use(int icon, int inv, Text door, string value, bool disabled = false)
    {
        Interaction i = new GameObject("Use" + value).AddComponent<Interaction>();
        // A null value gives the interaction a CursorCenterAction instead of a text change; it is
        // used for the disabled button.
        i.actions.Add(value == null ? (AC.Action)new CursorCenterAction() : new SetUIText { text = door, value = value });
        return new AC.Button { iconID = icon, invID = inv, isDisabled = disabled, interaction = i };
    }

    [Fact]
    public void MenuPopsInUsesButtonsAndHides()
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Text door = new GameObject("Door").AddComponent<Text>();
        Hotspot spot = new GameObject("Console").AddComponent<Hotspot>();
        spot.transform.position = new Vector3(3f, 0f, 10f);
        spot.useButtons.Add(Use(1, 0, door, "used"));
        spot.useButtons.Add(Use(2, 0, door, null, true));
        // Only item 5 is added to the runtime inventory, so item 6's button is expected to stay
        // hidden.
        spot.invButtons.Add(Use(-1, 5, door, "key"));
        spot.invButtons.Add(Use(-1, 6, door, "bomb"));
        Texture2D[] tex = Enumerable.Range(0, 3).Select(i => new Texture2D(1, 1)).ToArray();
        KickStarter.cursorManager.cursorIcons.Add(new CursorIcon { id = 1, texture = tex[0] });
        KickStarter.cursorManager.cursorIcons.Add(new CursorIcon { id = 2, texture = tex[1] });
        KickStarter.inventoryManager.items.Add(new InvItem { id = 5, cursorIcon = new CursorIcon { texture = tex[2] } });
        KickStarter.runtimeInventory.Add(5, 1, false);

        GameObject g = new GameObject("Menu");
        g.SetActive(false);
        InteractionMenu menu = g.AddComponent<InteractionMenu>();
        menu.canvasGroup = g.AddComponent<CanvasGroup>();
        menu.canvas = new GameObject("Canvas").AddComponent<Canvas>();
        ((RectTransform)menu.canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        menu.circleImage = new GameObject("Circle").AddComponent<Image>();
        menu.circle = menu.circleImage.rectTransform;
        menu.circle.sizeDelta = new Vector2(200f, 200f);
        menu.circle.SetParent(g.transform);
        menu.circleTextures = Enumerable.Range(0, 4).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
        menu.buttons = Enumerable.Range(0, 4).Select(i => new GameObject("B" + i).AddComponent<UnityEngine.UI.Button>()).ToArray();
        foreach (UnityEngine.UI.Button b in menu.buttons)
        {
            b.targetGraphic = b.gameObject.AddComponent<RawImage>();
            b.gameObject.AddComponent<EventTrigger>();
        }
        g.SetActive(true);
        Vector3 at = Camera.main.WorldToScreenPoint(spot.transform.position);
        // The pointer starts on the hotspot's screen point; moving it to the origin later is what
        // closes the menu.
        Host.SetMousePosition(at);

        menu.Show(spot);
        Host.Step();
        // Two use buttons plus the one owned inventory item give three active buttons out of four.
        // With three shown, the expected circle sprite is circleTextures[2].
        Assert.Equal(new[] { true, true, true, false }, menu.buttons.Select(b => b.gameObject.activeSelf));
        Assert.Same(menu.circleTextures[2], menu.circleImage.sprite);
        // The first three buttons show the two cursor icon textures and then item 5's cursor
        // texture, in that order.
        Assert.Equal(tex, menu.buttons.Take(3).Select(b => b.GetComponent<RawImage>().texture));
        // The disabled use button is shown but is not interactable.
        Assert.False(menu.buttons[1].interactable);
        Host.Run(0.4f);
        Assert.True(menu.isShown && menu.canvasGroup.interactable);
        Assert.Equal(Vector3.one, menu.circle.localScale);
        Assert.False(spot.needToDrawIcon);
        // Holding joystick button 3 is expected to trigger the first use interaction.
        Host.SetKey(KeyCode.Joystick1Button3, true);
        Host.Run(0.3f);
        Host.SetKey(KeyCode.Joystick1Button3, false);
        Assert.Equal("used", door.text);
        Assert.False(menu.isShown);
        Assert.Equal(0f, menu.canvasGroup.alpha);

        menu.Show(spot);
        Host.Run(0.4f);
        menu.buttons[2].onClick.Invoke();
        Host.Run(0.3f);
        Assert.Equal("key", door.text);
        Assert.False(menu.isShown);

        // While hotspotMovingTo points at this hotspot, the menu is expected to hold back, and it
        // appears once the field is cleared.
        KickStarter.playerInteraction.hotspotMovingTo = spot;
        menu.Show(spot);
        Host.Run(0.4f);
        Assert.False(menu.isShown);
        KickStarter.playerInteraction.hotspotMovingTo = null;
        Host.Run(0.4f);
        Assert.True(menu.isShown);
        Host.SetMousePosition(Vector3.zero);
        Host.Run(0.3f);
        Assert.False(menu.isShown);

        Host.SetMousePosition(at);
        menu.Show(spot);
        Host.Run(0.4f);
        Assert.True(menu.isShown);
        // Running one of the hotspot's interactions from outside the menu also hides the menu.
        spot.useButtons[1].interaction.Interact();
        Host.Run(0.3f);
        Assert.False(menu.isShown);
        Assert.Empty(Host.Errors);
    }
}
