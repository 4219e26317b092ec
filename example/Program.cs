// The example: the engine's part for one scene - a LabCode keypad whose win cutscene sets a UI text.
// Usage: dotnet run --project example -- <code>   (the scene's password is 1234)
using System;
using UnityEngine;
using UnityEngine.UI;
using Cutscene = AC.Cutscene;

static class Program
{
    static int Main(string[] args)
    {
        string code = args.Length > 0 ? args[0] : "";
        Host.Reset("Lab");

        GameObject keypad = new GameObject("Keypad");
        keypad.AddComponent<AudioSource>();
        LabCode pad = keypad.AddComponent<LabCode>();
        pad.PasswordText = new GameObject("PasswordText").AddComponent<Text>();
        pad.MainGroup = keypad.AddComponent<CanvasGroup>();
        pad.MaxTextLength = 4;
        pad.Password = "1234";
        pad.ErrorPauseLength = 1;

        Text door = new GameObject("DoorStatus").AddComponent<Text>();
        door.text = "Door locked";
        Cutscene winCutscene = new GameObject("WinCutscene").AddComponent<Cutscene>();
        winCutscene.actions.Add(new SetUIText { text = door, value = "Door unlocked" });
        CutsceneStarter starter = keypad.AddComponent<CutsceneStarter>();
        starter.puzzle = pad;
        starter.winCutscene = winCutscene;

        Button[] digits = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            // The loop variable is shared by every pass, so each listener captures its own copy;
            // capturing i directly would make every button send 10, the value i holds once the
            // loop ends.
            int digit = i;
            digits[i] = new GameObject("Button" + i).AddComponent<Button>();
            digits[i].onClick.AddListener(() => pad.NumberButtonClick(digit));
        }
        Button enter = new GameObject("ButtonEnter").AddComponent<Button>();
        enter.onClick.AddListener(pad.EnterButtonClick);

        string shown = null;
        // One frame advances the host by 0.02 and prints the pad text only when it differs from
        // what was last printed.
        Action frame = () =>
        {
            Host.Step(0.02f);
            if (pad.PasswordText.text != shown)
            {
                shown = pad.PasswordText.text;
                Console.WriteLine("pad: " + shown);
            }
        };
        // Since shown starts as null, this first frame prints the pad's starting text if it has
        // one, before any input.
        frame();
        foreach (char c in code)
        {
            if (char.IsDigit(c))
                digits[c - '0'].onClick.Invoke();
            frame();
        }
        enter.onClick.Invoke();
        // After Enter, 75 frames of 0.02 each run 1.5 in total before the door text is read.
        for (int i = 0; i < 75; i++)
            frame();
        // This still reads "Door locked" unless the win cutscene ran its SetUIText action.
        Console.WriteLine("door: " + door.text);
        return 0;
    }
}
