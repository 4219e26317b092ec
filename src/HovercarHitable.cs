/*
 * Counts damage against health and turns on injury particle objects: either one per hit, or at
 * equal fractions of health. Every hit on a living object runs OnHitCutscene, and reaching health
 * also runs OnDieCutscene. OnEnable hides all particles and resets the counters.
 */
using UnityEngine;
using AC;

[System.Serializable]
public class MyIntEvent : UnityEngine.Events.UnityEvent<int>{}


public class HovercarHitable : MonoBehaviour {
    public int health = 5;
    [Tooltip("true - by percent, false - by everyhit")]
    public bool PartcileByPercentOrHit;
    public GameObject[] ParticlesInjurie;
    private int injuries;
    /// <summary>
    /// One-based index of the next particle to show; once it passes the array length, nothing more
    /// is shown.
    /// </summary>
    private int _currentParticle = 1;
	public Cutscene OnDieCutscene;
    public Cutscene OnHitCutscene;

    

    public void TurnOnNextParticle()
    {
		if(_currentParticle <= ParticlesInjurie.Length)
		{
			this.ParticlesInjurie[_currentParticle-1].SetActive(true);
			_currentParticle++;
		}
    }

   public void OnEnable()
    {
		foreach(GameObject go in ParticlesInjurie)
		{
			go.SetActive(false);
		}
		injuries = 0;
		_currentParticle = 1;
    }


   public void Hit(int dmg)
   {
	   // Once dead, further hits change nothing.
	   if(injuries >= this.health)
	   {
		   return;
	   }
	   injuries+=dmg;
	   if(!PartcileByPercentOrHit)
	   {
		   TurnOnNextParticle();
	   }
	   else if(ParticlesInjurie.Length > 0)
	   {
		   // With 3 particles, the thresholds are 1/4, 2/4 and 3/4 of health; for health 8,
		   // injuries 2 gives 0.25 and shows the first particle. A hit shows at most one particle,
		   // even if it crosses several thresholds.
		   if((float)injuries/(float)health >= _currentParticle*(1f/(float)(ParticlesInjurie.Length+1)))
		   {
			   TurnOnNextParticle();
		   }
	   }
	   
		if(injuries >= this.health)
	   {
			Die();
	   }
	   // The killing hit runs the hit cutscene too, after the die cutscene.
	   if(OnHitCutscene != null)
	   {
			OnHitCutscene.Interact();
	   }
   }

   private void Die()
   {
	   if(OnDieCutscene != null)
	   {
			OnDieCutscene.Interact();
	   }
   }


}
