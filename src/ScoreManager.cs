using UnityEngine;

/// <summary>
/// Points earned go into an open combo; the combo is banked into `Score` when it ends.
/// </summary>
public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;
	public int Score;
	private int combo;

	void Awake()
	{
		instance = this;
	}

	public void ScoreEarned(int points, string name)
	{
		combo += points;
		Debug.Log(name + " +" + points);
	}

	public void EndCombo()
	{
		Score += combo;
		combo = 0;
	}
}
