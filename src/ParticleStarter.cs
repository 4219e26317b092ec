/*
 * Plays or stops one particle system in myParticles, picked by the array index the caller passes
 * in.
 */
using UnityEngine;

public class ParticleStarter : MonoBehaviour
{
    public ParticleSystem[] myParticles;


    public void RunParticle(int arrayNumber)
    {
        myParticles[arrayNumber].Play();
    }

    public void StopParticle(int arrayNumber)
    {
        myParticles[arrayNumber].Stop();
    }
}
