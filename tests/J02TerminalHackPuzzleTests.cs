/*
 * Builds a small terminal-hack puzzle scene by hand and drives it with simulated stick input and
 * pointer events. The test checks that rows slide and change text, that the vertical stick moves
 * which row's next button is interactable, and that repeatedly aligning rows decrypts the
 * two-symbol password and raises onWin exactly once. Scene fills private serialized fields through
 * reflection and keeps both objects inactive until every reference is set. The setup object is
 * activated before the puzzle object.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J02TerminalHackPuzzleTests : EngineTest
{
    TerminalHackPuzzle puzzle;

    // What the inspector does for [SerializeField] private fields.
    static void Set(object o, string field, object value)
    {
        // Only instance non-public fields are searched, so a public or misspelled name makes
        // GetField return null and SetValue throw.
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
    }

    static GameObject Prefab(string name, params System.Type[] types)
    {
        GameObject g = Host.Prefab(name);
        // The RectTransform is added before the listed component types.
        g.AddComponent<RectTransform>();
        foreach (System.Type t in types)
            g.AddComponent(t);
        return g;
    }

    void Scene()
    {
        GameObject g = new GameObject("Terminal");
        // Starting inactive means nothing on the object runs before the fields below are assigned.
        g.SetActive(false);
        g.AddComponent<AudioSource>();
        puzzle = g.AddComponent<TerminalHackPuzzle>();
        puzzle.passwordLength = 2;
        puzzle.charLineLength = 3;
        puzzle.charString = "ABC";
        puzzle.decryptedSymbol = "*";
        Set(puzzle, "audioSource", g.GetComponent<AudioSource>());
        Set(puzzle, "allowMulipleKeys", true);
        Set(puzzle, "blinks", 1);
        Set(puzzle, "blinkInterval", 0.1f);
        Set(puzzle, "verticalInputLockTime", 0.3f);
        Set(puzzle, "slideAnimation", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(0.2f, 0)));

        GameObject link = Prefab("Link", typeof(TerminalHackVisualLink));
        foreach (string edge in new[] { "topEdge", "bottomEdge", "link" })
        {
            GameObject e = new GameObject(edge);
            e.AddComponent<RectTransform>().SetParent(link.transform, false);
            Set(link.GetComponent<TerminalHackVisualLink>(), edge, e.transform);
        }
        link.GetComponent<TerminalHackVisualLink>().connectedPos = 10;
        link.GetComponent<TerminalHackVisualLink>().speed = 5;

        GameObject s = new GameObject("Setup");
        s.SetActive(false);
        TerminalHackPuzzleSetup setup = s.AddComponent<TerminalHackPuzzleSetup>();
        RectTransform area = new GameObject("Area").AddComponent<RectTransform>();
        area.sizeDelta = new Vector2(300, 300);
        Set(setup, "terminalHack", puzzle);
        Set(setup, "decryptedTextGrid", new GameObject("Decrypted").AddComponent<GridLayoutGroup>());
        Set(setup, "interactableArea", area);
        Set(setup, "nextButtonOrigin", Prefab("Next", typeof(Image), typeof(Button)));
        Set(setup, "previousButtonOrigin", Prefab("Previous", typeof(Image), typeof(Button)));
        Set(setup, "connectionLinkOrigin", link);
        // These values match the puzzle's passwordLength of 2 and the three rows asserted later.
        Set(setup, "passwordLength", 2);
        Set(setup, "lines", 3);
        s.SetActive(true);
        g.SetActive(true);
        Host.Step();
    }

    static void Stick(string axis, float value, float seconds)
    {
        // The axis is held for the given time and then released, so each call acts as one push of
        // the stick.
        Host.SetAxis(axis, value);
        Host.Run(seconds);
        Host.SetAxis(axis, 0);
    }

    [Fact]
    public void AligningEveryRowTwiceDecryptsThePassword()
    {
        Scene();
        int wins = 0;
        puzzle.onWin += p => wins++;
        Text[] rows = puzzle.lineTexts;
        Assert.Equal(3, rows.Length);
        Assert.Equal(new[] { "*", "*" }, puzzle.decryptedTexts.Select(t => t.text));
        Assert.Equal(new[] { true, false, false }, puzzle.nextButtons.Select(b => b.interactable));
        // The loop stops as soon as any row differs from row 0, so at most 1.05 s pass.
        for (int k = 0; k < 3 && rows.All(r => r.text == rows[0].text); k++)
            Host.Run(0.35f); // rows dealt aligned blink into a cell first

        // Each 0.2 s push is shorter than the 0.3 s verticalInputLockTime, and the assertions
        // expect it to move the selection by exactly one row, from row 0 to row 1 and then to row
        // 2.
        Stick("Vertical", -1, 0.2f);
        Assert.Equal(new[] { false, true, false }, puzzle.nextButtons.Select(b => b.interactable));
        Stick("Vertical", -1, 0.2f);
        Assert.True(puzzle.nextButtons[2].interactable);

        string before = rows[2].text;
        // At 0.08 s the row is still sliding: its text is unchanged but its x offset is not zero.
        // The slide curve returns to 0 at 0.2 s, so after a further 0.2 s the text has changed and
        // x is back at 0 to 3 decimals.
        Stick("Horizontal", 1, 0.08f);
        Assert.Equal(before, rows[2].text);
        Assert.NotEqual(0f, rows[2].rectTransform.anchoredPosition.x);
        Host.Run(0.2f);
        Assert.NotEqual(before, rows[2].text);
        Assert.Equal(0f, rows[2].rectTransform.anchoredPosition.x, 3);

        // FindIndex returns the first row whose text differs from row 0, or -1 if all match. Row 0
        // always equals itself, so only rows 1 and 2 are hovered and clicked. The cap of 100 turns
        // keeps a puzzle that never wins from looping forever.
        for (int turn = 0; turn < 100 && wins == 0; turn++)
        {
            int row = System.Array.FindIndex(rows, r => r.text != rows[0].text);
            if (row > 0)
            {
                puzzle.nextButtons[row].GetComponent<EventTrigger>().OnPointerEnter(null);
                puzzle.nextButtons[row].OnPointerClick(null);
            }
            Host.Run(0.3f);
        }
        Assert.Equal(1, wins);
        Assert.DoesNotContain("*", puzzle.decryptedTexts.Select(t => t.text));
        Assert.True(puzzle.connectionLinks[0].IsConnectedBot);
        Host.Run(0.4f);
        for (int k = 0; k < 3; k++) // the won rows stay still
        {
            Stick("Horizontal", 1, 0.1f);
            Host.Run(0.5f);
        }
        // Any error logged during the whole run fails the test here.
        Assert.Empty(Host.Errors);
    }
}
