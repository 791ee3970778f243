/*
 * Base for objective objects.
 */
using UnityEngine;

public class ObjectiveItem : MonoBehaviour {

	public string ObjectiveID;
	public int ObjectiveIndex;

	/// <summary>
	/// Flags the level objective complete, saves the flag in PlayerPrefs, then refreshes the
	/// objective list.
	/// </summary>
	public void Complete(){
		LevelData.instance.Objectives[ObjectiveIndex].Completed = true;
		PlayerPrefs.SetInt(ObjectiveID, 1);
		InterfaceManager.instance.SetObjectiveEntries();
	}
}
