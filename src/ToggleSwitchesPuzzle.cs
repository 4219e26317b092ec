/*
 * Runs a switch puzzle in which each button flips its own switch and every switch listed as its
 * influence. StartPuzzle picks one random setup of password, hint texture and influences, clears
 * every switch and shows the hint. A click flips the states, locks the buttons and tweens the
 * switch objects; after switchDelay the buttons unlock, the indicators are recoloured and the
 * states are compared with the password, and a match calls Win once the repaint clip has played.
 * Restart forces a new setup, while a later StartPuzzle call alone only unlocks the buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ToggleSwitchesPuzzle : BasePuzzle
{
    [SerializeField]
    [Header( "Settings" )]
    private GameObject hintGameObject;
    [SerializeField]
    private SwitchSetup[] switches;
    [SerializeField]
    private PuzzleLogicSetup[] passAndInfluences;
    [Header( "Tween Settings" )]
    [SerializeField]
    private float duration = 1f;
    [SerializeField]
    private GoEaseType easeType;
    [SerializeField]
    private Vector3 enabledOffset;
    [SerializeField]
    private Vector3 enabledRotation;
    [Header( "Colors" )]
    [SerializeField]
    private Color enabledColor = Color.green;
    [SerializeField]
    private Color disabledColor = Color.red;
    [Header( "Audio" )]
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip interactClip;
    [SerializeField]
    private AudioClip repaintClip;
    [SerializeField]
    private AudioClip successClip;
    [SerializeField]
    private float switchDelay = 1f;

    /// <summary>
    /// Expected state per switch, by index, for the chosen setup.
    /// </summary>
    private bool[]  curPassword;
    /// <summary>
    /// For each switch, the indices of the other switches that flip with it, parsed from the
    /// setup's strings.
    /// </summary>
    private int[][] curInfluences;
    /// <summary>
    /// When true the next StartPuzzle picks a new setup; set at Start and by Restart.
    /// </summary>
    private bool    restart;

    [Serializable]
    private struct PuzzleLogicSetup
    {
        /// <summary>
        /// One string per switch, each character a single digit; "13" means that switch also flips
        /// switches 1 and 3, so targets are limited to indices 0 to 9.
        /// </summary>
        public bool[] password;
        public Texture hintTexture;
        public string[] influences;
    }

    [Serializable]
    private struct SwitchSetup
    {
        public Button         button;
        public GameObject     switchGO;
        public GameObject     indicatorGO;
        [HideInInspector]
        public Material       material;
        [HideInInspector]
        public bool           isEnabled;
        [HideInInspector]
        public AbstractGoTween tween;
    }

    private void Start()
    {   
        restart = true;
        for ( int i = 0; i < switches.Length; i++ )
        {
            // Renderer.material gives each indicator its own material instance, so recolouring one
            // leaves the others unchanged.
            switches[ i ].material = switches[ i ].indicatorGO.GetComponent< Renderer >().material;
            switches[ i ].material.EnableKeyword( "_EMISSION" );
            int curIndex = i;
            // curIndex is copied so each listener keeps its own index rather than the shared loop
            // variable.
            switches[i].button.onClick.AddListener(() => OnButtonClick(curIndex));

            // Each tween starts paused and works relative to the start pose; playForward moves by
            // enabledOffset and enabledRotation and playBackwards returns, while
            // autoRemoveOnComplete false keeps it reusable.
            GoTweenConfig tweenConfig = new GoTweenConfig().setEaseType( easeType ).eulerAngles(enabledRotation, true).position(enabledOffset, true).startPaused();
            switches[ i ].tween                  = Go.to( switches[ i ].switchGO.transform, duration, tweenConfig );
            switches[ i ].tween.autoRemoveOnComplete = false;
        }
        curInfluences = new int[switches.Length][];
    }
    

    public override void StartPuzzle()
    {
        UnlockInput();
        if ( !restart )
            return;
        restart = false;
        base.StartPuzzle();
        // The integer Random.Range excludes its upper bound, so any setup index from 0 to Length-1
        // can come up.
        PuzzleLogicSetup curSetup = passAndInfluences[ UnityEngine.Random.Range( 0, passAndInfluences.Length ) ];
        curPassword = curSetup.password;
        hintGameObject.GetComponent< Renderer >().material.SetTexture( "_MainTex", curSetup.hintTexture );
        for ( int i = 0; i < switches.Length; i++ )
        {
            switches[ i ].isEnabled = false;
            // influences and password need at least one entry per switch; a non-digit character
            // makes Convert.ToInt32 throw.
            int[] convertFromStringArray = new int[ curSetup.influences[ i ].Length ];
            for ( int j = 0; j < convertFromStringArray.Length; j++ )
            {
                convertFromStringArray[ j ] = Convert.ToInt32( curSetup.influences[ i ][ j ].ToString() );
            }
            curInfluences[ i ] = convertFromStringArray;
        }
        Repaint();
        Tween();
    }

    public override void Restart()
    {
        base.Restart();
        restart = true;
        StartPuzzle();
    }

    public override void Win()
    {
        PlayClip( successClip );
        base.Win();
    }

    private bool Check()
    {
        bool result = true;
        for (int i = 0; i < switches.Length; i++)
        {
            if ( switches[ i ].isEnabled != curPassword[ i ] )
            {
                result = false;
                break;
            }
        }
        return result;
    }

    public void Toggle( int index )
    {
        // Only the state flips here; the visuals follow through Tween and Repaint.
        switches[ index ].isEnabled = !switches[ index ].isEnabled;
    }

    public void OnButtonClick( int index )
    {
        Toggle(index);
        int[] influences = curInfluences[index];
        for (int i = 0; i < influences.Length; i++)
        {
            Toggle(influences[i]);
        }
        // The buttons stay locked for switchDelay while the tween plays, and the colours and win
        // check wait that long too; a win still waiting is called off until that check.
        foreach( var s in switches )
        {
            s.button.interactable = false;
        }
        this.CancelInvoke( "Win" );
        this.Invoke( "UnlockInput", switchDelay );
        this.Invoke( "RepaintAndCheck", switchDelay );
        Tween();
    }
    

    private void Repaint()
    {
        PlayClip( repaintClip );
        for (int i = 0; i < switches.Length; i++)
        {
            switches[ i ].material.SetColor( "_EmissionColor", switches[ i ].isEnabled ? enabledColor : disabledColor);
        }
    }

    private void Tween()
    {
        PlayClip( interactClip );
        for (int i = 0; i < switches.Length; i++)
        {
            if ( switches[ i ].isEnabled )
                switches[ i ].tween.playForward();
            else
                switches[ i ].tween.playBackwards();
        }
    }

    private void RepaintAndCheck()
    {
        Repaint();
        if ( Check() )
        {
            // Win waits for the repaint clip's length so that sound plays out first, and a click
            // in the meantime cancels it.
            Invoke( "Win", repaintClip.length );
        }
    }

    private void UnlockInput()
    {
        foreach( var s in switches )
        {
            s.button.interactable = true;
        }
    }

    private void PlayClip( AudioClip clip )
    {
        // Stopping first means each new clip cuts off the one already playing.
        audioSource.Stop();
        audioSource.clip = clip;
        audioSource.Play();
    }
}
