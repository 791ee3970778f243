/*
 * Any collider entering this trigger calls the game manager's Death handler.
 */
using UnityEngine;

public class Death : MonoBehaviour {

	public void OnTriggerEnter(Collider other)
	{
		GameManager.instance.Death();
	}
}
