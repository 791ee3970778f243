using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level: its spawn, objectives, checkpoint chain, end-of-run targets and deformable wrecks.
/// </summary>
public class LevelData : MonoBehaviour {

	public static LevelData instance;

	[System.Serializable]
	public class Objective
	{
		public string Description;
		public bool Completed;
		public ObjectiveItem Item;
	}

	public string Name;
	public Transform spawn;
	public List<Objective> Objectives = new List<Objective>();
	public Checkpoint checkPointObject;
	public int PointsForFirstPlace;
	public int PointsPerPlacement;
	public float TimeForFirstPlace;
	public float TimePerPlacement;
	public float TimePerDifficulty;
	public List<DeformableCar> Deformables = new List<DeformableCar>();

	public void startLevelData()
	{
		instance = this;
		// Objectives done on an earlier visit stay done.
		foreach(Objective objective in Objectives)
		{
			if(objective.Item != null && PlayerPrefs.GetInt(objective.Item.ObjectiveID, 0) == 1)
			{
				objective.Completed = true;
			}
		}
		// Only the timed modes race the checkpoints.
		if(Account.instance.gameState != Account.GameState.Career)
		{
			checkPointObject.gameObject.SetActive(true);
		}
	}
}
