/*
 * Routes trigger entries to a Stunt as start, extra, or completion.
 */
using UnityEngine;

public class StuntTrigger : MonoBehaviour {

	public Stunt thisStunt;
	public bool isExtra;
	public bool onlyOnce;
	bool hasDone;

	private float Cooldown = 3;
	private float timer = -50;

	public void OnTriggerEnter(Collider other)
	{
		if(onlyOnce && hasDone){return;}
		// After an entry at 4 seconds, this trigger ignores further entries until 7.
		if(timer + Cooldown > Time.time){return;}
		if(isExtra)
		{
			thisStunt.DoExtra();
		}
		else if(!thisStunt.didStart)
		{
			thisStunt.SetStart();
		}
		else
		{
			thisStunt.CompleteStunt();
		}
		// Set on every accepted entry, but only checked when onlyOnce is true.
		hasDone = true;
		timer = Time.time;
	}

}
