using UnityEngine;
using Xunit;

/// <summary>Jobs 10 to 13: on the course.</summary>
public class CourseTests : Play
{
	[Fact]
	public void CheckpointsPassOneAtATimeAddTimeAndTheLastEndsTheRun()
	{
		Begin(Account.GameState.Championship);
		Checkpoint first = LevelData.instance.checkPointObject;
		Run("GameManager StartRun", "Checkpoint1 OnTriggerEnter");
		Assert.False(first.gameObject.activeSelf);
		Assert.True(first.next.gameObject.activeSelf);
		Assert.Equal(130, Game.gameLength);
		Assert.True(LevelData.instance.Objectives[4].Completed);
		// A second collider in the same pass completes nothing.
		first.OnTriggerEnter(null);
		Assert.Equal(130, Game.gameLength);
		Run("Checkpoint2 OnTriggerEnter", "Checkpoint3 OnTriggerEnter");
		Assert.Equal(140, Game.gameLength);
		Assert.True(Game.timedRunCompleted);
		Assert.False(Game.startTimer);
	}

	[Fact]
	public void CheckpointsAddNoTimeInATimedRunAndStayOffInCareer()
	{
		Begin(Account.GameState.TimedRun);
		Run("Checkpoint1 OnTriggerEnter");
		Assert.Equal(120, Game.gameLength);
		Begin(Account.GameState.Career);
		Assert.Equal("no active object Checkpoint1\n", Run("Checkpoint1 OnTriggerEnter"));
	}

	[Fact]
	public void CollectibleSpinsThenCompletesAndDisappears()
	{
		Begin(Account.GameState.Career);
		Transform coin = Find<Transform>("Coin");
		float start = coin.eulerAngles.y;
		Run("wait 1");
		// 30 degrees back about the vertical.
		Assert.Equal((start + 330) % 360, coin.eulerAngles.y, 2);
		Run("Coin OnTriggerEnter");
		Assert.True(LevelData.instance.Objectives[0].Completed);
		Assert.Null(GameObject.Find("Coin"));
	}

	[Fact]
	public void DestructibleScoresSoundsAndCompletesOnce()
	{
		Begin(Account.GameState.Career);
		Run("Crate OnTriggerEnter", "Crate OnTriggerEnter");
		Assert.True(Find<AudioSource>("Crate").isPlaying);
		Assert.True(LevelData.instance.Objectives[1].Completed);
		Assert.Contains("Destruction +250", console.ToString());
		ScoreManager.instance.EndCombo();
		Assert.Equal(250, ScoreManager.instance.Score);
	}

	[Fact]
	public void DestructibleWithAConstructionBreaksOnlyThroughIt()
	{
		Begin(Account.GameState.Career);
		Find<Destructible>("Shed").OnTriggerEnter(null);
		Assert.False(LevelData.instance.Objectives[3].Completed);
		Find<Construction>("Shed").OnTriggerEnter(null);
		Assert.True(LevelData.instance.Objectives[3].Completed);
	}

	[Fact]
	public void StuntStartExtraAndCompleteScoreASpecialJump()
	{
		Begin(Account.GameState.Career);
		Run("Ramp OnTriggerEnter", "RampTop OnTriggerEnter", "wait 3.1", "Ramp OnTriggerEnter");
		// 3 x 250 + 2 x 250.
		Assert.Contains("Special Jump +1250", console.ToString());
		Assert.True(LevelData.instance.Objectives[2].Completed);
		Stuntable stuntable = Find<Stuntable>("Jump");
		LevelData.instance.Objectives[2].Completed = false;
		stuntable.checkComplete();
		Assert.False(LevelData.instance.Objectives[2].Completed);
	}

	[Fact]
	public void StuntGuardsReentryLapsesAndWithholdsAMissingMandatoryExtra()
	{
		Begin(Account.GameState.Career);
		Stunt jump = Find<Stunt>("Jump");
		jump.mandatoryExtra = true;
		Run("Ramp OnTriggerEnter", "Ramp OnTriggerEnter");
		Assert.True(jump.didStart);
		Run("wait 3.1", "Ramp OnTriggerEnter");
		Assert.True(jump.didStart);
		Assert.DoesNotContain("Special Jump", console.ToString());
		Run("wait 7");
		Assert.False(jump.didStart);
	}
}
