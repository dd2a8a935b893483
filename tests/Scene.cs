// Builds the scene through the example, as the program does, with no saved prefs, and reads what it shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Scene()
	{
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(output);
		Example.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>Runs example commands; false once the game has quit.</summary>
	protected static bool Run(params string[] commands)
	{
		return commands.All(Example.Command);
	}

	protected string Output { get { return output.ToString(); } }

	protected static string Screen { get { return string.Join(" | ", Host.labels); } }

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Script<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return Find(name).renderer.enabled;
	}

	protected static Vector3 At(string name)
	{
		return Find(name).transform.position;
	}

	protected static GameObject[] All(string name)
	{
		return Host.All().Where(gameObject => gameObject.name == name).ToArray();
	}

	protected static int Score { get { return Script<GameManagerScript>("GameManager").myScore; } }

	/// <summary>Starts a round; the manager then stops releasing anything, so each test places what it needs.</summary>
	protected static void StartQuietRound()
	{
		Run("tap GoButton", "wait 1");
		Script<MeteorManagerScript>("MeteorManager").isRestart = true;
	}

	/// <summary>Sends a pooled meteor from a point with a speed, as the manager releases one.</summary>
	protected static MeteorScript Release(float x, float y, float speedX, float speedY)
	{
		GameObject meteor = All("Meteor(Clone)").First(candidate => !candidate.GetComponent<MeteorScript>().GetSetIsRun && candidate.transform.position.x == 10);
		meteor.transform.position = new Vector3(x, y, 0);
		MeteorScript script = meteor.GetComponent<MeteorScript>();
		script.GetSetIsRun = true;
		script.GetSetSpeed = new Vector2(speedX, speedY);
		return script;
	}

	/// <summary>Holds the pointer down at a world point for one frame, as hold does before its release.</summary>
	protected static void Press(float x, float y)
	{
		Input.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), true);
		Host.Step();
	}

	/// <summary>Drops a meteor straight onto the ship and lets the hit play out.</summary>
	protected static MeteorScript Hit()
	{
		Vector3 ship = At("Player");
		MeteorScript meteor = Release(ship.x, ship.y + 0.5f, 0, -3);
		Run("wait 60");
		return meteor;
	}
}
