using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 9: in the level.</summary>
public class LevelTests : Play
{
	[Fact]
	public void LevelStartSpawnsTheBikeWithTheCarsUpgrades()
	{
		Begin(Account.GameState.Career);
		Assert.Equal(0.5f, Game.Player.transform.position.y);
		// (200 + (2 * 10) + (1 * 5)) / 100 and 1 + (1 * 0.5).
		Assert.Equal(2.25f, Game.bike.bikeSetting.bikePower, 4);
		Assert.Equal(1.5f, Game.maxNitro);
		Assert.Equal("Bring down the shed", UI.ObjectiveEntries[3].Text);
		Assert.False(UI.ObjectiveEntries[4].Color.Equals(Color.green));
		Assert.Contains("Analytics event: LoadLevel, Level1", console.ToString());
	}

	[Fact]
	public void CareerPreviewShowsEachObjectiveOnItsItemThenTheBike()
	{
		Begin(Account.GameState.Career);
		Assert.Equal("Collect the coin", UI.ObjectiveDescription.Text);
		Assert.Same(Find<Transform>("Coin"), Game.objectiveCamera.target);
		Run("wait 2.5");
		Assert.Same(Find<Transform>("Crate"), Game.objectiveCamera.target);
		// The checkpoints' objective has no item: the camera swings round the bike.
		Run("wait 7.5");
		Assert.Equal("Pass the checkpoints", UI.ObjectiveDescription.Text);
		Assert.Same(Game.Player.transform, Game.objectiveCamera.target);
		Assert.Equal(150, Game.objectiveCamera.yawAngle);
		Run("wait 2.5");
		Assert.False(UI.ObjectiveWindow.IsVisible);
		Assert.True(UI.ObjectiveList.IsVisible);
		Assert.Equal(0, Game.objectiveCamera.yawAngle);
	}

	[Fact]
	public void TimedModesPreviewTheFirstCheckpointAndASkipEndsItAtOnce()
	{
		Begin(Account.GameState.Championship);
		Assert.Equal("Collect the Checkpoints!", UI.ObjectiveDescription.Text);
		Assert.Same(LevelData.instance.checkPointObject.transform, Game.objectiveCamera.target);
		Run("GameManager StopShowObjectives");
		Assert.False(UI.ObjectiveWindow.IsVisible);
		Assert.Same(Game.Player.transform, Game.objectiveCamera.target);
		Run("wait 3");
		Assert.Equal(6.4f, Game.objectiveCamera.distance);
	}

	[Fact]
	public void CompletedObjectiveStaysDoneAfterAReloadAndThePreviewSkipsIt()
	{
		Begin(Account.GameState.Career);
		Run("Coin OnTriggerEnter");
		Assert.Equal(Color.green, UI.ObjectiveEntries[0].Color);
		Run("load Level1", "wait 0.05");
		Assert.True(LevelData.instance.Objectives[0].Completed);
		Assert.Equal(Color.green, UI.ObjectiveEntries[0].Color);
		Assert.Equal("Smash the crate", UI.ObjectiveDescription.Text);
	}

	[Fact]
	public void RunClockCountsDownAndEndsTheRunAtZero()
	{
		Begin(Account.GameState.Career);
		Run("GameManager StopShowObjectives", "GameManager StartRun", "wait 0.1");
		Assert.Equal("2:00", UI.Timer.Text);
		Run("wait 5");
		Assert.Equal("1:55", UI.Timer.Text);
		Game.playerRigidbody.velocity = new Vector3(3, 0, 4);
		Run("wait 115");
		Assert.False(Game.startTimer);
		Assert.Equal(Vector3.zero, Game.playerRigidbody.velocity);
		Assert.True(UI.TimesUpText.IsVisible);
		Assert.True(UI.EndScores.IsVisible);
	}

	[Fact]
	public void NitroBurnsPushesAndWidensTheCameraUntilStopped()
	{
		Begin(Account.GameState.Career);
		Run("GameManager StopShowObjectives", "GameManager BoostNitro", "wait 0.1");
		// One step at once and one a frame: seven burns of 0.02.
		Assert.Equal(0.86f, Game.CurrentCar.Nitro, 3);
		Assert.Equal(Game.CurrentCar.Nitro, UI.NitroBar.Value);
		Assert.Equal(1.5f, UI.NitroBar.MaxValue);
		Assert.True(Game.playerRigidbody.velocity.z > 0);
		Assert.Equal(6.4f + 7 * 0.03f, Game.objectiveCamera.distance, 3);
		Run("GameManager StopNitro", "wait 1");
		Assert.Equal(0.86f, Game.CurrentCar.Nitro, 3);
		Assert.Equal(6.4f, Game.objectiveCamera.distance);
		Run("GameManager BoostNitro", "wait 1");
		Assert.Equal(0, Game.CurrentCar.Nitro);
	}

	[Fact]
	public void DeathBanksTheComboAndRespawnsLiftedAndStill()
	{
		Begin(Account.GameState.Career);
		Run("Crate OnTriggerEnter");
		Game.Player.transform.position = new Vector3(6, 0, 8);
		Game.playerRigidbody.velocity = new Vector3(1, 1, 1);
		Run("Water OnTriggerEnter");
		Assert.Equal(250, ScoreManager.instance.Score);
		// Ten units on from the crash through the last point, the origin, then lifted.
		Vector3 position = Game.Player.transform.position;
		Assert.Equal(-6f, position.x, 3);
		Assert.Equal(1.5f, position.y, 3);
		Assert.Equal(-8f, position.z, 3);
		Assert.Equal(Vector3.zero, Game.playerRigidbody.velocity);
	}

	[Fact]
	public void DeathWhereTheRespawnPointIsTheCrashSpotUsesTheSpawn()
	{
		Begin(Account.GameState.Career);
		// From the spawn the respawn line runs straight down, to the same x and z.
		Run("Water OnTriggerEnter");
		Assert.Equal(new Vector3(0, 2, 0), Game.Player.transform.position);
	}

	[Fact]
	public void ConstructionBreaksOnceWithAWideSlowShotForASecondAndAHalf()
	{
		Begin(Account.GameState.Career);
		Run("Shed OnTriggerEnter", "wait 1");
		Assert.Equal(0.7f, Time.timeScale);
		Assert.Equal(20f, Game.objectiveCamera.distance);
		Assert.True(LevelData.instance.Objectives[3].Completed);
		Run("Shed OnTriggerEnter", "wait 1.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(6.4f, Game.objectiveCamera.distance);
		Run("Water OnTriggerEnter");
		Assert.Equal(250, ScoreManager.instance.Score);
	}

	[Fact]
	public void QuitLoadsTheGarageAndRetryTheSameLevelBehindTheLoadingScreen()
	{
		Begin(Account.GameState.Career);
		Run("GameManager Quit");
		Assert.True(LoadingScreen.Instance.panel.IsVisible);
		Run("wait 0.05");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Null(GameObject.Find("GameManager"));

		Run("load Level3", "wait 0.05", "GameManager Retry");
		GameManager before = Game;
		Assert.True(LoadingScreen.Instance.panel.IsVisible);
		Run("wait 0.05");
		Assert.NotSame(before, Game);
		Assert.Equal("Level3", LevelData.instance.Name);
		Assert.False(LoadingScreen.Instance.panel.IsVisible);
	}

	[Fact]
	public void ResetDeformPutsTheWrecksMeshBack()
	{
		Begin(Account.GameState.Career);
		Mesh mesh = Find<MeshFilter>("Wreck").mesh;
		Vector3[] original = mesh.vertices;
		mesh.vertices = new[] { Vector3.zero, Vector3.zero, Vector3.zero };
		Run("GameManager ResetDeform");
		Assert.Equal(original, mesh.vertices);
	}
}
