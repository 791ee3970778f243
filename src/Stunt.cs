/*
 * Tracks one stunt attempt, started and finished by triggers, scoring it if completed before
 * Cooldown expires.
 */
using UnityEngine;

public class Stunt : MonoBehaviour {

	public bool didStart;
	public float Cooldown;
	public bool extraHit;
	public bool mandatoryExtra;
	public int extraPoints;
	public int Points;
	/// <summary>
	/// A start far in the past, so no attempt is live at launch.
	/// </summary>
	private float timer = -50;

	public void Update()
	{
		// With SetStart at 10 and Cooldown 5, the attempt resets once Time.time passes 15.
		if(didStart == true && timer + Cooldown < Time.time)
		{
			didStart = false;
			extraHit = false;
		}
	}

	public void DoExtra()
	{
		if(didStart)
		{
			extraHit = true;
		}
	}

	public void SetStart()
	{
		timer = Time.time;
		didStart = true;
	}

	public void CompleteStunt()
	{
		if(!didStart){return;}
		// A mandatory extra that was missed leaves the attempt live until it times out.
		if(mandatoryExtra && !extraHit){return;}
		// With Points 2 and StuntPoints 100 this gives 200, before any extra bonus.
		int p = Points*GameManager.instance.StuntPoints;
		if(extraHit)
		{
			p += extraPoints*GameManager.instance.ExtraPoints;
		}
		didStart = false;
		extraHit = false;
		ScoreManager.instance.ScoreEarned(p,"Special Jump");
		if(this.GetComponent<Stuntable>() != null)
		{
			this.GetComponent<Stuntable>().checkComplete();
		}
	}
}
