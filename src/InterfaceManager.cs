/*
 * Holds the HUD and end-screen controls as public fields, plus a static instance that
 * startInterfaceManager sets. The methods write objective, nitro and banner state into those
 * controls. They read LevelData.instance and GameManager.instance, which must be set before they
 * run. Retry only hands off to GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD and the end screens. GameManager shows, hides and fills these controls.
/// </summary>
public class InterfaceManager : MonoBehaviour {

	public static InterfaceManager instance;

	//HUD
	public dfControl Interface;
	public dfLabel Timer;
	public dfProgressBar NitroBar;
	public dfControl ObjectiveList;
	public List<dfLabel> ObjectiveEntries = new List<dfLabel>();
	public dfControl ObjectiveWindow;
	public dfLabel ObjectiveDescription;
	public dfLabel TimesUpText;
	public dfLabel LevelUnlockedText;

	//Career end scores
	public dfControl EndScores;
	public dfLabel Header;
	public dfControl ScoreSelection;
	public List<dfLabel> EndScoreEntries = new List<dfLabel>();
	public dfControl NextScoreButton;
	public dfControl EndCareerButton;

	//Championship
	public dfControl ChampionshipEndScores;
	public dfLabel PlayerScore;
	public dfLabel OpponentScore;
	public dfControl ChampionshipLadderScores;
	public List<dfLabel> LadderEntries = new List<dfLabel>();
	public dfControl Round2;
	public dfControl Round3;
	public dfControl NextLadderButton;

	//End screen
	public dfControl EndScreen;
	public dfLabel EndHeader;
	public dfLabel WinnerLabel;
	public dfLabel RewardLabel;
	public dfControl RetryButton;

	public void startInterfaceManager()
	{
		instance = this;
	}

	/// <summary>
	/// One entry per objective, done ones in green; entries beyond the objectives are hidden.
	/// </summary>
	public void SetObjectiveEntries()
	{
		List<LevelData.Objective> objectives = LevelData.instance.Objectives;
		// The loop walks the entries, not the objectives, so objectives beyond the entry count
		// never show. With five entries and three objectives, entries 3 and 4 are hidden and keep
		// their old text.
		for(int i = 0; i < ObjectiveEntries.Count; i++)
		{
			ObjectiveEntries[i].IsVisible = i < objectives.Count;
			if(i < objectives.Count)
			{
				ObjectiveEntries[i].Text = objectives[i].Description;
				ObjectiveEntries[i].Color = objectives[i].Completed ? Color.green : Color.white;
			}
		}
	}

	public void SetShowObjectiveDescription(string description)
	{
		ObjectiveDescription.Text = description;
	}

	public void UpdateNitroBar()
	{
		// The maximum is refreshed on each call, before the value is set, so the bar scales to the
		// current maxNitro.
		NitroBar.MaxValue = GameManager.instance.maxNitro;
		NitroBar.Value = GameManager.instance.CurrentCar.Nitro;
	}

	public void ShowTextTimesUp()
	{
		TimesUpText.IsVisible = true;
	}

	public void ShowTextLevelUnlocked()
	{
		LevelUnlockedText.IsVisible = true;
	}

	public void Retry()
	{
		GameManager.instance.Retry();
	}
}
