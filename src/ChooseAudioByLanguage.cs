/*
 * Sets this object's AudioSource clip from the AC language option: index 0 selects the Russian
 * clip, any higher index the English one. It only assigns the clip and does not play it.
 */
using UnityEngine;
using AC;

public class ChooseAudioByLanguage : MonoBehaviour
{
    public AudioClip AudioRussian;
    public AudioClip AudioEnglish;
	public void Apply ()
	{
        AudioSource asource = GetComponent<AudioSource>();
        Debug.Log("lng=" + Options.GetLanguage());
        if (Options.GetLanguage() > 0)
        {
            asource.clip = AudioEnglish;
        }
        else
        {
            asource.clip = AudioRussian;
        }


	}
}
