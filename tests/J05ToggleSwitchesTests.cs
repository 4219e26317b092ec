/*
 * Builds a toggle-switches puzzle with three switches and two logic setups, creating the puzzle's
 * private nested types through reflection. The hint renderer's texture shows which setup the
 * puzzle chose, and each test picks its buttons from that. The tests click buttons and check lever
 * offset and rotation, lamp emission colours, the clip on the shared AudioSource, and the win
 * count.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J05ToggleSwitchesTests : EngineTest
{
    ToggleSwitchesPuzzle puzzle;
    Button[] buttons = new Button[3];
    GameObject[] levers = new GameObject[3];
    Material[] lamps = new Material[3];
    Texture hintA = new Texture(), hintB = new Texture();
    Renderer hint;
    AudioSource audio;
    AudioClip repaint = AudioClip.Create("repaint", 500, 1, 1000, false), success = AudioClip.Create("success", 2000, 1, 1000, false);
    int wins;

    // Inspector-style: sets a (private, serialized) field by name.
    static object Set(object o, string field, object v)
    {
        // Returning the object lets the fill lambdas in Structs hand back the very value they
        // modified.
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, v);
        return o;
    }

    static Array Structs(string type, int n, Func<int, object, object> fill)
    {
        // The nested types are private, so they are found with NonPublic, and Array.CreateInstance
        // makes an array of that exact type to assign to the puzzle's field.
        Type t = typeof(ToggleSwitchesPuzzle).GetNestedType(type, BindingFlags.NonPublic);
        Array a = Array.CreateInstance(t, n);
        for (int i = 0; i < n; i++)
            a.SetValue(fill(i, Activator.CreateInstance(t)), i);
        return a;
    }

    // Setup A: switch 0 also flips 1, password on-on-off. Setup B: switch 1 also flips 2, password off-on-on.
    void Scene()
    {
        GameObject board = new GameObject("Board");
        board.SetActive(false);
        puzzle = board.AddComponent<ToggleSwitchesPuzzle>();
        audio = board.AddComponent<AudioSource>();
        GameObject h = new GameObject("Hint");
        hint = h.AddComponent<MeshRenderer>();
        hint.sharedMaterial = new Material((Shader)null);
        Set(puzzle, "hintGameObject", h);
        Set(puzzle, "switches", Structs("SwitchSetup", 3, (i, s) =>
        {
            levers[i] = new GameObject("Lever" + i);
            buttons[i] = new GameObject("Button" + i).AddComponent<Button>();
            GameObject lamp = new GameObject("Lamp" + i);
            lamp.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            Set(s, "button", buttons[i]);
            Set(s, "switchGO", levers[i]);
            return Set(s, "indicatorGO", lamp);
        }));
        Set(puzzle, "passAndInfluences", Structs("PuzzleLogicSetup", 2, (i, s) =>
        {
            Set(s, "password", i == 0 ? new[] { true, true, false } : new[] { false, true, true });
            Set(s, "hintTexture", i == 0 ? hintA : hintB);
            // Influences are indexes written as strings: in setup A, switch 0 lists "1", and in
            // setup B, switch 1 lists "2".
            return Set(s, "influences", i == 0 ? new[] { "1", "", "" } : new[] { "", "2", "" });
        }));
        Set(puzzle, "duration", 0.5f);
        Set(puzzle, "enabledOffset", new Vector3(0f, 0.1f, 0f));
        Set(puzzle, "enabledRotation", new Vector3(0f, 0f, 45f));
        Set(puzzle, "audioSource", audio);
        Set(puzzle, "interactClip", AudioClip.Create("interact", 100, 1, 1000, false));
        Set(puzzle, "repaintClip", repaint);
        Set(puzzle, "successClip", success);
        puzzle.onWin += p => wins++;
        board.SetActive(true);
        Host.Step();
        for (int i = 0; i < 3; i++)
            lamps[i] = GameObject.Find("Lamp" + i).GetComponent<Renderer>().material;
        puzzle.StartPuzzle();
        Host.Run(1.1f);
    }

    [Fact]
    public void ClickingTheHintedSwitchMatchesThePasswordAndWins()
    {
        Scene();
        Assert.Equal(Color.red, lamps[0].GetColor("_EmissionColor"));
        Assert.True(lamps[0].IsKeywordEnabled("_EMISSION"));
        // pick is 0 for setup A and 1 for setup B. In A, clicking switch 0 also flips switch 1,
        // giving on-on-off. In B, clicking switch 1 also flips switch 2, giving off-on-on. So the
        // influenced lever is pick + 1, and the lever that must stay down is 2 - pick * 2: switch
        // 2 in A and switch 0 in B.
        int pick = hint.material.GetTexture("_MainTex") == hintA ? 0 : 1;
        buttons[pick].OnPointerClick(null);
        Host.Run(0.5f);
        // The buttons stay locked for the 0.5 s duration of the move.
        Assert.False(buttons[2].interactable);
        Assert.Equal(0.1f, levers[pick + 1].transform.position.y, 3);
        Assert.Equal(45f, levers[pick + 1].transform.eulerAngles.z, 2);
        Assert.Equal(0f, levers[2 - pick * 2].transform.position.y, 3);
        Host.Run(0.52f);
        Assert.True(buttons[2].interactable);
        // Once the move ends, the lamp turns green and the repaint clip plays. The win and the
        // success clip come after a further 0.5 s.
        Assert.Equal(Color.green, lamps[pick].GetColor("_EmissionColor"));
        Assert.Equal(repaint, audio.clip);
        Assert.Equal(0, wins);
        Host.Run(0.5f);
        Assert.Equal(1, wins);
        Assert.Equal(success, audio.clip);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClicksWhileLockedAreIgnoredAndASecondClickTurnsTheSwitchBack()
    {
        Scene();
        // lone is a switch with no influences that is off in the chosen password: switch 2 in A
        // and switch 0 in B. Turning it on can therefore never win.
        int lone = hint.material.GetTexture("_MainTex") == hintA ? 2 : 0;
        buttons[lone].OnPointerClick(null);
        // This second click falls inside the lock, so only one toggle happens.
        buttons[lone].OnPointerClick(null);
        Host.Run(1.05f);
        Assert.Equal(0.1f, levers[lone].transform.position.y, 3);
        Assert.Equal(Color.green, lamps[lone].GetColor("_EmissionColor"));
        buttons[lone].OnPointerClick(null);
        Host.Run(2f);
        Assert.Equal(0f, levers[lone].transform.position.y, 3);
        Assert.Equal(0f, levers[lone].transform.eulerAngles.z, 2);
        Assert.Equal(Color.red, lamps[lone].GetColor("_EmissionColor"));
        Assert.Equal(0, wins);
    }
}
