// Stand-in for the bike physics controller: it holds the setting the game writes; no physics.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
	public BikeSetting bikeSetting;

	[System.Serializable]
	public struct BikeSetting
	{
		public float bikePower;
	}
}
