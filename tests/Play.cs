using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's level 1 afresh, with no saved settings, and plays it from typed
// commands; what the player would hear is read from standard output, the player log from standard error.
public abstract class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected readonly StringWriter output = new StringWriter();
	protected readonly StringWriter log = new StringWriter();
	protected GamePlay gamePlay;

	protected Play()
	{
		Console.SetOut(output);
		Console.SetError(log);
		MarineTroopHitDownRun.isDrawBloodTexture1 = false;
		Level.Start(prefs);
		gamePlay = Find<GamePlay>();
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Level.Run(command);
		}
	}

	// As a faster or slower machine would play it, one frame at a time.
	protected static void PlayOneSecondAt(int framesPerSecond)
	{
		for (int frame = 0; frame < framesPerSecond; frame++)
		{
			Engine.Frame(1f / framesPerSecond);
		}
	}

	// Closes the instructions screen, with only the named troops left in the level.
	protected static void Begin(params string[] troops)
	{
		foreach (string troop in new[] { "Chaser", "PostRunner", "TowerTroop" })
		{
			GameObject.Find(troop).SetActive(Array.IndexOf(troops, troop) >= 0);
		}
		Run("frames 1", "key Space", "frames 1");
	}

	protected static bool Shows(string item)
	{
		return Engine.drawn.Exists(drawn => drawn.StartsWith(item + " at"));
	}

	protected static int Count(string item)
	{
		return Engine.drawn.FindAll(drawn => drawn.StartsWith(item + " at")).Count;
	}

	protected int Heard(string sound)
	{
		return output.ToString().Split('\n').Count(line => line.StartsWith("sound " + sound));
	}
}
