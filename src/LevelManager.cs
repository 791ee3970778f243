using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;
	// The game modes draw nine of these.
	public List<string> Opponents = new List<string>();

	public LevelData StartLevelManager()
	{
		instance = this;
		return FindObjectOfType(typeof(LevelData)) as LevelData;
	}
}
