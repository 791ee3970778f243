using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Jobs 14 to 18: end of run, across rounds.</summary>
public class EndTests : Play
{
	void CareerRound(int score)
	{
		ScoreManager.instance.Score = score;
		Run("GameManager EndRun", "wait 1.5");
	}

	/// <summary>Passes the three checkpoints at once, so 140 s are left.</summary>
	void Race()
	{
		Run("GameManager StartRun", "Checkpoint1 OnTriggerEnter", "Checkpoint2 OnTriggerEnter", "Checkpoint3 OnTriggerEnter");
	}

	static float Seconds(dfLabel score)
	{
		return float.Parse(score.transform.GetChild(0).GetComponent<dfLabel>().Text.Split(' ')[0], CultureInfo.InvariantCulture);
	}

	[Fact]
	public void CareerRoundEndPlacesTheScoreAmongTheOpponentsAndSavesTheNextRound()
	{
		Begin(Account.GameState.Career);
		// 3 x 250 + 2 x 250 for the jump, 250 each for the crate and the shed.
		Run("Crate OnTriggerEnter", "Ramp OnTriggerEnter", "RampTop OnTriggerEnter", "wait 3.1", "Ramp OnTriggerEnter", "Shed OnTriggerEnter");
		// The rows take 1.25 s, in the shed's slow motion.
		Run("GameManager EndRun", "wait 2");
		Assert.Equal("End Scores: Round 1/4", UI.Header.Text);
		// 1750 falls short of 2000 and 1800 and reaches 1600: the third row.
		Assert.Equal("1,750", UI.EndScoreEntries[2].Text);
		Assert.Equal("Player", UI.EndScoreEntries[2].transform.GetChild(0).GetComponent<dfLabel>().Text);
		int fifth = int.Parse(UI.EndScoreEntries[5].Text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
		Assert.InRange(fifth, 1000 - 66, 1000 + 65);
		Assert.Contains(UI.EndScoreEntries[5].transform.GetChild(0).GetComponent<dfLabel>().Text, LevelManager.instance.Opponents);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerPlacement"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentSessionCurrentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SessionIndex"));
		Assert.Equal("Level2", PlayerPrefs.GetString("selectedLevel"));
		Assert.True(UI.NextScoreButton.IsVisible);
	}

	[Fact]
	public void CareerStandingsAddUpOverFourRoundsAndTheTopThreeAreRewarded()
	{
		Begin(Account.GameState.Career);
		CareerRound(5000);
		foreach (int score in new[] { 1850, 5000, 5000 })
		{
			Run("load " + PlayerPrefs.GetString("selectedLevel"), "wait 0.05");
			CareerRound(score);
		}
		Assert.Equal("End Scores: Round 4/4", UI.Header.Text);
		// Rows 0, 1, 0 and 0.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPlacement"));
		Run("GameManager showEndScores", "wait 1.1");
		Assert.Equal("Player", UI.EndScoreEntries[0].transform.GetChild(0).GetComponent<dfLabel>().Text);
		Assert.True(UI.EndCareerButton.IsVisible);
		Assert.False(UI.NextScoreButton.IsVisible);
		Run("GameManager EndCareer");
		Assert.Equal("1st place!", UI.WinnerLabel.Text);
		Assert.Equal("You earned: $10,000 and you unlocked the next level!", UI.RewardLabel.Text);
		Assert.Equal(10000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Session2Unlocked"));
	}

	[Fact]
	public void CareerStandingsBelowThirdPlaceAreRefused()
	{
		Begin(Account.GameState.Career);
		CareerRound(0);
		Run("GameManager showEndScores", "wait 1.1");
		Assert.True(UI.NextScoreButton.IsVisible);
		Run("GameManager EndCareer");
		Assert.Equal("10th place!", UI.WinnerLabel.Text);
		Assert.Equal(Color.red, UI.WinnerLabel.Color);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void ChampionshipRaceDrawsTheBracketAndTimeLeftDecidesTheMatch()
	{
		Begin(Account.GameState.Championship);
		Race();
		Account.Ladder ladder = Account.instance.currentLadder;
		Assert.Equal(8, ladder.Round1.Count);
		Assert.Contains("Player", ladder.Round1);
		Assert.Equal(ladder.Round1[5], UI.LadderEntries[5].Text);
		int slot = ladder.Round1.IndexOf("Player");
		Assert.Equal(ladder.Round1[slot ^ 1], UI.OpponentScore.Text);
		Assert.True(ladder.playerWins);
		Assert.Equal(140, Seconds(UI.PlayerScore));
		Assert.Equal(Color.green, UI.PlayerScore.transform.GetChild(0).GetComponent<dfLabel>().Color);
		// The opponent's time lies up to a third of 15 s under the 60 s to beat.
		Assert.InRange(Seconds(UI.OpponentScore), 55f, 60f);
		Assert.True(UI.ChampionshipEndScores.IsVisible);
	}

	[Fact]
	public void ChampionshipLadderCarriesTheBracketAcrossRoundsToTheFinal()
	{
		Begin(Account.GameState.Championship);
		Race();
		Run("GameManager showLadder", "wait 5");
		Assert.True(UI.NextLadderButton.IsVisible);
		Assert.Contains("Player", Account.instance.currentLadder.Round2);
		string[] bracket = Account.instance.currentLadder.Round1.ToArray();
		Run("GameManager ContinueLadder", "wait 0.05");
		Assert.Equal(1, PlayerPrefs.GetInt("LadderRound"));
		Assert.Empty(Account.instance.currentLadder.Round1);

		// Round 2 needs more than 60 + 20 s left.
		Race();
		Run("GameManager showLadder", "wait 3");
		Assert.Equal(bracket, Account.instance.currentLadder.Round1.ToArray());
		Assert.Equal(bracket[3], UI.LadderEntries[3].Text);
		Assert.Contains("Player", Account.instance.currentLadder.Round3);
		Run("GameManager ContinueLadder", "wait 0.05");

		Race();
		Run("GameManager showLadder", "wait 2.5");
		Assert.Equal("Player", Account.instance.currentLadder.winner);
		Assert.Equal("1st place!", UI.WinnerLabel.Text);
		Assert.Equal(10000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("MediumChampionshipUnlocked"));
		Assert.True(UI.EndScreen.IsVisible);
	}

	[Fact]
	public void ChampionshipLadderPlaysOutAfterALoss()
	{
		Begin(Account.GameState.Championship);
		Run("GameManager StartRun");
		// A tie with the 60 s to beat is a loss.
		Game.gameLength = 60;
		Run("GameManager EndRun");
		Assert.False(Account.instance.currentLadder.playerWins);
		Assert.Equal(Color.red, UI.PlayerScore.transform.GetChild(0).GetComponent<dfLabel>().Color);
		Assert.InRange(Seconds(UI.OpponentScore), 60f, 63f);
		Run("GameManager showLadder", "wait 5", "GameManager ContinueLadder", "wait 3");
		Assert.Equal("Level1", LevelData.instance.Name);
		Assert.Equal(2, Account.instance.currentLadder.Round3.Count);
		Assert.DoesNotContain("Player", Account.instance.currentLadder.Round3);
		Run("GameManager ContinueLadder", "wait 2.5");
		Assert.Equal("4th place!", UI.WinnerLabel.Text);
		Assert.Equal("Place 3rd or better to claim a reward ", UI.RewardLabel.Text);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void TimedRunPaysOnlyWhenEveryCheckpointIsPassed()
	{
		Begin(Account.GameState.TimedRun);
		PlayerPrefs.SetInt("LastPlayedLevel", 1);
		Race();
		Assert.Equal("Mission Complete!", UI.EndHeader.Text);
		Assert.Equal("You earned: $4,000 and you unlocked the next level!", UI.RewardLabel.Text);
		Assert.Equal(4000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Unlocked"));
		Assert.True(UI.LevelUnlockedText.IsVisible);

		Begin(Account.GameState.TimedRun);
		Run("GameManager StartRun", "Checkpoint1 OnTriggerEnter", "wait 121");
		Assert.Equal("Not fast enough!", UI.EndHeader.Text);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.True(UI.RetryButton.IsVisible);
	}
}
