using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example in a mode with nothing saved, and plays its commands.</summary>
public abstract class Play
{
	protected readonly StringWriter console = new StringWriter();

	protected void Begin(Account.GameState mode)
	{
		System.Console.SetOut(console);
		PlayerPrefs.DeleteAll();
		Random.InitState(7);
		Scenes.Start(mode);
		Run("wait 0.05");
	}

	protected string Run(params string[] lines)
	{
		string printed = "";
		foreach (string line in lines) printed += Scenes.Run(line);
		return printed;
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static GameManager Game { get { return GameManager.instance; } }
	protected static InterfaceManager UI { get { return InterfaceManager.instance; } }
}
