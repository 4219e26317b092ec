/*
 * Replaces the character's left and right step sounds with the first two clips of one of six
 * surface sets, picked by index in SetSound. SetSound is private, so it is reached by name through
 * Unity's message sending. The indexes are 0 default, 1 wood, 2 soil, 3 metal, 4 concrete and 5
 * grass.
 */
using UnityEngine; 
            
public class SwitchFootstepSounds : MonoBehaviour //Use command "SetSound" in AC in "Send message"
{
    public StepSounds CharacterSounds; 

    [Header("Use command 'SetSound' in AC in send message.")]
    public AudioClip[] DefaultFootsteps;
    public AudioClip[] WoodFootsteps;
    public AudioClip[] SoilFootsteps;
    public AudioClip[] MetalFootsteps;
    public AudioClip[] ConcreteFootsteps;
    public AudioClip[] GrassFootsteps;



    /// <summary>
    /// Element 0 becomes the left step and element 1 the right; any further clips are ignored. An
    /// index outside 0 to 5 leaves the current sounds unchanged.
    /// </summary>
    void SetSound(int ArrayNumberFromZero) //Use arrays Zero, One, Two, See how arrays are set up in 'Array Examples'
    {
        if (ArrayNumberFromZero == 0)
        {
            // Length > 1 guards the read of element 1, so a set with only one clip is skipped
            // entirely rather than used for both feet.
            if (DefaultFootsteps != null && DefaultFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = DefaultFootsteps[0];
                CharacterSounds.stepRight = DefaultFootsteps[1];
            }
        }

        if (ArrayNumberFromZero == 1)
        {
            if (WoodFootsteps != null && WoodFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = WoodFootsteps[0];
                CharacterSounds.stepRight = WoodFootsteps[1];
            }
        }






        if (ArrayNumberFromZero == 2)
        {
            if (SoilFootsteps != null && SoilFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = SoilFootsteps[0];
                CharacterSounds.stepRight = SoilFootsteps[1];
            }
        }







        if (ArrayNumberFromZero == 3)
        {
            if (MetalFootsteps != null && MetalFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = MetalFootsteps[0];
                CharacterSounds.stepRight = MetalFootsteps[1];
            }
        }







        if (ArrayNumberFromZero == 4)
        {
            if (ConcreteFootsteps != null && ConcreteFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = ConcreteFootsteps[0];
                CharacterSounds.stepRight = ConcreteFootsteps[1];
            }
        }







        if (ArrayNumberFromZero == 5)
        {
            if (GrassFootsteps != null && GrassFootsteps.Length > 1)
            {
                CharacterSounds.stepLeft = GrassFootsteps[0];
                CharacterSounds.stepRight = GrassFootsteps[1];
            }
        }





    }
}
