/*
 * Keypad puzzle: digits from SetNumber build up the currentPas text, and Enter compares it with a
 * password built from AC local variables whose labels are listed in vars. FixedUpdate rebuilds
 * that password every physics step, appending the val of each found variable; a label with no
 * match is skipped, giving a shorter password. A match plays goodPass and wins, a mismatch plays
 * wrongPass and Restart clears the entry. The raycaster takes clicks only between StartPuzzle and
 * Win or Exit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PasswordPuzzle : BasePuzzle
{
    public Text currentPas;
    public GraphicRaycaster raycaster;
    public AudioClip wrongPass;
    public AudioClip goodPass;
    public AudioSource soundSource;
    public string password;
    private string currentPassVal;
    public string[] vars;
    private bool started;

    public int symbols = 4;

    void Awake()
    {
        Debug.Log("Vars");
        foreach (var localVar in AC.KickStarter.localVariables.localVars)
        {
            Debug.Log(localVar.label);
        }
    }

    void FixedUpdate()
    {
        password = string.Empty;
        // vars needs at least symbols entries, or vars[i] throws.
        for (int i = 0; i < symbols; i++)
        {
            var gVar = AC.KickStarter.localVariables.localVars.FirstOrDefault(e => e.label == vars[i]);
            if (gVar != null)
            {
                password += gVar.val;
            }
        }
    }

    /// <summary>
    /// Builds the same password as FixedUpdate and also fills the display with one # per symbol.
    /// </summary>
    void GeneratePassword()
    {
        password = string.Empty;
        currentPas.text = string.Empty;
        for (int i = 0; i < symbols; i++)
        {
            var gVar = AC.KickStarter.localVariables.localVars.FirstOrDefault(e => e.label == vars[i]);
            if (gVar != null)
            {
                password += gVar.val;
            }
            currentPas.text += "#";
        }
    }

    [ContextMenu("StartPuzzle")]
    public override void StartPuzzle()
    {
        raycaster.enabled = true;
        Clear();
        base.StartPuzzle();
        started = true;
    }

    public override void Win()
    {
        raycaster.enabled = false;
        base.Win();
        // started stays true after a win, so a later Exit still runs its teardown.
        started = true;
    }

    public override void Lose()
    {
        base.Lose();
    }

    public override void Exit()
    {
        // Exit does nothing unless StartPuzzle ran since the last Exit.
        if (started)
        {
            raycaster.enabled = false;
            base.Exit();
            started = false;
        }
    }

    public override void Restart()
    {
        currentPas.text = string.Empty;
        base.Restart();
    }

    public void SetNumber(int num)
    {
        Debug.Log("Set num: " + num);
        // Input stops once the text holds symbols characters; Enter must be pressed to check it.
        if (currentPas.text.Length < symbols)
            currentPas.text += num;
    }

    public void Enter()
    {
        if (currentPas.text == password)
        {
            if (soundSource && goodPass)
            {
                soundSource.PlayOneShot(goodPass);
            }

            Win();
        }
        else
        {
            if (soundSource && wrongPass)
            {
                soundSource.PlayOneShot(wrongPass);
            }

            Restart();
        }
    }

    public void Clear()
    {
        currentPas.text = string.Empty;
    }
}
