/*
 * Chained checkpoints: each activates its successor once entered, adding TimeEarned in
 * Championship; the final one, with no next, ends the timed run.
 */
using UnityEngine;

public class Checkpoint : ObjectiveItem {

	public Checkpoint next;
	public float TimeEarned;

	private bool alreadyDone;

	public void OnTriggerEnter(Collider other)
	{
		// The flag makes later entries do nothing.
		if(alreadyDone){return;}
		Complete();
		NextCheckpoint();
		alreadyDone = true;
	}

	void NextCheckpoint()
	{
		if(next != null)
		{
			next.gameObject.SetActive(true);

			if(Account.instance.gameState == Account.GameState.Championship)
			{
				GameManager.instance.gameLength += TimeEarned;
			}
		}
		else
		{
			GameManager.instance.timedRunCompleted = true;
			GameManager.instance.EndRun();
		}
		// Runs for the last checkpoint too, after EndRun.
		this.gameObject.SetActive(false);
	}
}
