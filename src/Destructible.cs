/*
 * Completes its objective and scores destruction points once, when touched or destructed directly.
 */
using UnityEngine;

public class Destructible : ObjectiveItem {

	private bool alreadyDone = false;
	public int Points;
	public AudioSource sound;

	public void OnTriggerEnter(Collider other)
	{
		// Objects with a Construction component skip trigger destruction.
		if(this.GetComponent<Construction>() == null)
		{
			Destruct();
		}
	}

	public void Destruct()
	{
		if(alreadyDone){return;}
		// Points come from the game manager, not this object.
		ScoreManager.instance.ScoreEarned(GameManager.instance.DestructionPoints,"Destruction");
		if(sound != null){
			sound.Play();
		}
		Complete();
		alreadyDone = true;
	}
}
