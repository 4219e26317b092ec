/*
 * Colours a sprite by a switcher's position, with state choosing which position lights it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerIndicator : MonoBehaviour
{
    public PowerSwitcher switcher;
    public Color clrDisable;
    public Color clrEnable;
    public int state;
    private SpriteRenderer sprite;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
            switcher.onSwiched += SwitcherOnSwiched;
            // inState is 1 when switcher.state + state is even: a switcher at 1 with state 1 gives
            // (2 % 2) = 0, so 1, which shows clrEnable.
            var inState = (1 - (switcher.state + state) % 2);
            sprite.color = inState == 0 ? clrDisable : clrEnable;
    }

    void SwitcherOnSwiched(PowerSwitcher powerSwitcher)
    {
        var inState = (1 - (powerSwitcher.state + state) % 2);
        sprite.color = inState == 0 ? clrDisable : clrEnable;
    }
}
