using UnityEngine;

/// <summary>
/// A building that breaks with GameManager's wide slow-motion shot. Its Destructible breaks only
/// through here.
/// </summary>
public class Construction : MonoBehaviour {

	public void OnTriggerEnter(Collider other)
	{
		GameManager.instance.SpecialDestruction();
		GetComponent<Destructible>().Destruct();
	}
}
