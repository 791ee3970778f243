using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The player's cars, upgrades and money, the game mode, and the career session and championship
/// ladder in progress.
/// </summary>
public class Account : MonoBehaviour {

	public static Account instance;

	public enum GameState { Career, Championship, TimedRun }
	public GameState gameState;

	[System.Serializable]
	public class Car
	{
		public GameObject Model;
		public float StartPower;
		public float PowerUpgrade;
		public float TorqueUpgrade;
		public float Nitro;
		public float NitroUpgrade;
		public float NitroBurnRate;
	}

	[System.Serializable]
	public class Ladder
	{
		public int currentRound;
		public List<string> Round1 = new List<string>();
		public List<string> Round2 = new List<string>();
		public List<string> Round3 = new List<string>();
		public bool playerWins;
		public string winner;
	}

	[System.Serializable]
	public class Session
	{
		public int currentLevel;
		public int[] Levels;
	}

	public List<Car> Cars = new List<Car>();
	public int CurrentCar;
	public float PowerPerUpgrade;
	public float TorquePerUpgrade;
	public float NitroPerUpgrade;
	public int Money;
	public Ladder currentLadder = new Ladder();
	public Session currentSession = new Session();

	/// <summary>
	/// Reads back what the game saves: the money and the round the career session has reached.
	/// </summary>
	public void startAccount()
	{
		instance = this;
		Money = PlayerPrefs.GetInt("Money", Money);
		currentSession.currentLevel = PlayerPrefs.GetInt("CurrentSessionCurrentLevel", 0);
	}

	public void MiniSave()
	{
		PlayerPrefs.SetInt("Money", Money);
	}

	public string ConvertMoney(int money)
	{
		return "$" + ConvertScore(money);
	}

	/// <summary>
	/// 12500 gives "12,500".
	/// </summary>
	public string ConvertScore(int score)
	{
		return score.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
