/*
 * Completes its objective and destroys itself when touched; spins meanwhile.
 */
using UnityEngine;

public class Collectible : ObjectiveItem {

	public void OnTriggerEnter(Collider other)
	{
		Complete();
		Object.Destroy(this.gameObject);
	}

	public void Update()
	{
		// Turns 30 degrees per second.
		transform.Rotate(-Vector3.up*30*Time.deltaTime);
	}

}
