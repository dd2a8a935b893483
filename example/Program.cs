// The host's part: builds the scene of ../shared/SCENE.md in code, as Unity's scene file would lay it out, registers it
// as level 0 and feeds it 1/60 s frames and the input typed on standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start has to run before Command: tap and where look objects up in the loaded scene, and tap,
/// hold and swipe reach its camera through Pointer.
/// </summary>
public static class Example
{
	/// <summary>
	/// Set once the builder is added, so repeated Starts keep a single entry in the host's level
	/// list and Load(0) builds that one.
	/// </summary>
	static bool registered;
	/// <summary>
	/// The labels last printed; Frame prints only when a frame's labels differ from these.
	/// </summary>
	static List<string> shown = new List<string>();

	public static void Main()
	{
		Start();
		string line;
		// Stops at the end of standard input or once a command reports that the game quit; Command
		// does all the work, so the body is empty.
		while ((line = Console.ReadLine()) != null && Command(line))
		{
		}
	}

	/// <summary>Loads the scene afresh, with no input.</summary>
	public static void Start()
	{
		if (!registered)
		{
			Host.AddLevel(BuildScene);
			registered = true;
		}
		// Host.Load does not reset quit, so a quit left from an earlier run would otherwise stop
		// the first frame.
		Host.quit = false;
		// The pointer goes up and the tilt to zero before Load, which builds the level from the
		// input as it stands; held keys are left alone, since the key command releases its own.
		Input.SetPointer(new Vector3(), false);
		Input.SetAcceleration(new Vector3());
		// A fresh list, so the first frame's labels print even when they match what the previous
		// run showed last.
		shown = new List<string>();
		Host.Load(0);
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Command(string line)
	{
		// Split drops repeated spaces and name joins the rest with single spaces, so "tap Main
		// Camera" finds "Main Camera".
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = string.Join(" ", word.Skip(1));
		// An empty or blank line gives no words and falls into the empty case.
		switch (word.Length == 0 ? "" : word[0])
		{
		case "":
			return true;
		case "wait":
			// Runs N frames with the input unchanged; an N of zero or less runs none.
			return Frames(int.Parse(word[1]));
		case "tap":
			// The press lands at the object's world position, but the host hands OnMouseDown to
			// the lowest-z collider covering that point, which may belong to another object.
			GameObject target = GameObject.Find(name);
			if (target == null)
			{
				Console.WriteLine("no " + name);
				return true;
			}
			Vector3 at = target.transform.position;
			return Press(at.x, at.y, 1);
		case "hold":
			return Press(Number(word[1]), Number(word[2]), int.Parse(word[3]));
		case "swipe":
			// steps+1 pressed frames with t at 0, 1/steps, up to 1: with steps 2 from (0,0) to
			// (2,4) the pointer visits (0,0), (1,2) and (2,4), then is released at the end point
			// for one more frame.
			int steps = int.Parse(word[5]);
			for (int step = 0; step <= steps; step++)
			{
				float t = (float)step / steps;
				Pointer(Number(word[1]) * (1 - t) + Number(word[3]) * t, Number(word[2]) * (1 - t) + Number(word[4]) * t, true);
				if (!Frame())
				{
					return false;
				}
			}
			Pointer(Number(word[3]), Number(word[4]), false);
			return Frame();
		case "key":
			// Enum.Parse is case-sensitive, so the name must match a KeyCode member such as
			// Escape. The key is released even when the game quit meanwhile, because Start does
			// not clear held keys.
			KeyCode key = Enum.Parse<KeyCode>(word[1]);
			Input.SetKey(key, true);
			bool going = Frames(int.Parse(word[2]));
			Input.SetKey(key, false);
			return going;
		case "tilt":
			// No frame runs here; the tilt holds for every later frame until the next tilt or
			// Start.
			Input.SetAcceleration(new Vector3(Number(word[1]), Number(word[2]), 0));
			return true;
		case "where":
			GameObject found = GameObject.Find(name);
			if (found == null)
			{
				Console.WriteLine("no " + name);
			}
			else
			{
				// Prints the world position, each parent's position added to the local one, and
				// adds shown or hidden only for objects with a Renderer.
				Console.WriteLine(name + " at " + found.transform.position + (found.renderer == null ? "" : found.renderer.enabled ? ", shown" : ", hidden"));
			}
			return true;
		default:
			Console.WriteLine("commands: wait N, tap NAME, hold X Y N, swipe X1 Y1 X2 Y2 N, key NAME N, tilt X Y, where NAME");
			return true;
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The pointer, given as a world point, goes through the camera to the screen.</summary>
	static void Pointer(float x, float y, bool down)
	{
		// With the 800 by 500 screen and orthographic size 4, the half width is 6.4, so world (0,
		// -2.5) maps to screen (400, 93.75).
		Input.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), down);
	}

	/// <summary>Holds the pointer at a world point for a number of frames, then releases it for one.</summary>
	static bool Press(float x, float y, int frames)
	{
		// The button counts as newly down only after a frame with it up. The release frame at the
		// end lets a following press register, and a hold of 0 frames never registers at all,
		// because the button is up again before any frame runs.
		Pointer(x, y, true);
		if (!Frames(frames))
		{
			return false;
		}
		Pointer(x, y, false);
		return Frame();
	}

	static bool Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (!Frame())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>Steps a frame and prints the labels when they change; false once the game has quit.</summary>
	static bool Frame()
	{
		Host.Step();
		if (Host.quit)
		{
			Console.WriteLine("quit");
			return false;
		}
		// Order counts as well as content. A multi-line label prints with its line breaks shown as
		// " / ".
		if (!Host.labels.SequenceEqual(shown))
		{
			// A copy is needed because Host.labels is cleared and refilled every Step; keeping a
			// reference to it would always compare equal.
			shown = new List<string>(Host.labels);
			Console.WriteLine("screen: " + (shown.Count == 0 ? "(no labels)" : string.Join(" | ", shown.Select(label => label.Replace("\n", " / ")))));
		}
		return true;
	}

	/// <summary>
	/// New objects start at the scene root and move under parent when it is set; localPosition is
	/// then relative to the parent, so Finger sits at (3.1, 2.1, -1) from TutorialWindow.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject made = new GameObject(name);
		if (parent != null)
		{
			made.transform.parent = parent;
		}
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static void Collider(GameObject to, float radius)
	{
		to.AddComponent<CircleCollider2D>().radius = radius;
	}

	/// <summary>An animator whose clips, one per flag, end in the message.</summary>
	static void Clips(GameObject to, float length, string message, params string[] flags)
	{
		// Reuses an existing Animator, so several calls add clips to one. A clip of 0.5 s sends
		// its message about 30 frames after its bool turns true.
		Animator animator = to.GetComponent<Animator>() ?? to.AddComponent<Animator>();
		foreach (string flag in flags)
		{
			animator.AddClip(flag, length, message);
		}
	}

	static GameObject Prefab(string name)
	{
		// Taken out of the scene right after it is made, so the template gets no Start, Update,
		// collisions or taps; only its Instantiate clones run.
		return Host.Prefab(Make(name, null, 0, 0, 0));
	}

	/// <summary>
	/// Templates come first, then live objects, then the references between them. Nothing runs
	/// while building, because Start methods are called on the next Step. Scripts look up
	/// GameManager and TutorialManager by these exact names.
	/// </summary>
	static void BuildScene()
	{
		GameObject points = Prefab("Points");
		points.AddComponent<PointsScript>();
		Clips(points, 1, "PointsDestroy", "plus10", "plus30", "plus128", "x2");
		points.AddComponent<Renderer>();

		GameObject superWords = Prefab("SuperWords");
		superWords.AddComponent<superWordsScript>();
		Clips(superWords, 1, "SuperWordsDestroy", "soclose", "perfect");
		superWords.AddComponent<Renderer>();

		GameObject dangerWord = Prefab("DangerWord");
		dangerWord.AddComponent<DangerWordScript>();
		Clips(dangerWord, 1, "Destroy", "entry");
		dangerWord.AddComponent<Renderer>();

		GameObject meteor = Prefab("Meteor");
		MeteorScript meteorScript = meteor.AddComponent<MeteorScript>();
		// Public fields, so clones made with Instantiate keep these references.
		meteorScript.points = points;
		meteorScript.superwords = superWords;
		Clips(meteor, 0.5f, "DestroyMeteorObject", "isDestroy", "destroyAnim");
		meteor.AddComponent<Renderer>();
		Collider(meteor, 1.0f);
		foreach (string bubble in new[] { "TimeSlowBubble", "DoublePointsBubble" })
		{
			GameObject child = Make(bubble, meteor.transform, 0, 0, 0);
			child.AddComponent<Animator>();
			child.AddComponent<Renderer>();
		}

		GameObject superMeteor = Prefab("SuperMeteor");
		superMeteor.tag = "SuperMeteor";
		superMeteor.AddComponent<SuperMeteorScript>().dangerWord = dangerWord;
		superMeteor.AddComponent<Renderer>();
		Collider(superMeteor, 1.6f);

		GameObject bonus = Prefab("Bonus");
		bonus.AddComponent<BonusScript>();
		bonus.AddComponent<Animator>();
		bonus.AddComponent<Renderer>();
		Collider(bonus, 0.4f);

		GameObject tutorialWindow = Prefab("TutorialWindow");
		tutorialWindow.AddComponent<TutorialWindowScript>();
		tutorialWindow.AddComponent<Renderer>();
		GameObject finger = Make("Finger", tutorialWindow.transform, 3.1f, 2.1f, -1);
		finger.AddComponent<FingerScript>();
		finger.AddComponent<Animator>();
		finger.AddComponent<Renderer>();
		GameObject tutorialPlayer = Make("TutorialPlayer", tutorialWindow.transform, -1.7f, -0.84f, -2);
		tutorialPlayer.AddComponent<TutorialPlayerScript>();
		tutorialPlayer.AddComponent<Renderer>();
		foreach (string part in new[] { "im", "Torbetec", "Zenvenia", "TutorialBonus", "NewRama", "NewBlue", "NewGreen", "NewPurlp" })
		{
			Make(part, tutorialWindow.transform, 0, 0, 0).AddComponent<Renderer>();
		}

		GameObject arrowBtn = Prefab("ArrowBtn");
		arrowBtn.AddComponent<ArrowButtonScript>();
		arrowBtn.AddComponent<Renderer>();
		Collider(arrowBtn, 0.6f);

		GameObject[] stars = new GameObject[3];
		string[] starNames = { "StarR", "StarG", "StarB" };
		for (int i = 0; i < 3; i++)
		{
			stars[i] = Prefab(starNames[i]);
			stars[i].AddComponent<starScript>();
			stars[i].AddComponent<Renderer>();
		}

		GameObject comet = Prefab("Comet");
		comet.AddComponent<cometScript>();
		comet.AddComponent<Renderer>();

		GameObject steam = Prefab("Steam");
		steam.AddComponent<steamScript>();
		steam.AddComponent<Animator>();
		steam.AddComponent<Renderer>();

		// Tagged so Camera.main finds it; size 4 gives a view 8 units high and 12.8 wide on the
		// 800 by 500 screen.
		GameObject mainCamera = Make("Main Camera", null, 0, 0, -10);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 4;

		GameObject gameManager = Make("GameManager", null, 0, 0, 0);
		GameManagerScript gameManagerScript = gameManager.AddComponent<GameManagerScript>();
		gameManager.AddComponent<Renderer>();
		gameManager.AddComponent<Animator>();
		// The buttons are children of GameManager, so ShareBtnScript's GetComponentInParent
		// reaches GameManagerScript. Their z of -1 puts them ahead of z-0 colliders when taps
		// overlap.
		GameObject goButton = Make("GoButton", gameManager.transform, 0, -1, -1);
		goButton.AddComponent<GoButtonScript>();
		goButton.AddComponent<Renderer>();
		Collider(goButton, 0.8f);
		GameObject helpButton = Make("HelpButton", gameManager.transform, 0, -2.6f, -1);
		helpButton.AddComponent<HelpButtonScript>();
		helpButton.AddComponent<Renderer>();
		Collider(helpButton, 0.6f);
		GameObject shareBtn = Make("ShareBtn", gameManager.transform, 2.5f, -2.6f, -1);
		shareBtn.AddComponent<ShareBtnScript>();
		shareBtn.AddComponent<Renderer>();
		Collider(shareBtn, 0.6f);

		GameObject gameTitle = Make("GameTitle", null, 0, 2, 0);
		gameTitle.AddComponent<GameTitleScript>();
		gameTitle.AddComponent<Renderer>();
		Clips(gameTitle, 1, "EndAnimation", "First", "Second");

		GameObject meteorManager = Make("MeteorManager", null, 0, 0, 0);
		MeteorManagerScript meteorManagerScript = meteorManager.AddComponent<MeteorManagerScript>();

		GameObject tutorialManager = Make("TutorialManager", null, 0, 0, 0);
		TutorialManagerScript tutorialManagerScript = tutorialManager.AddComponent<TutorialManagerScript>();

		GameObject player = Make("Player", null, 0, -2.5f, 0);
		player.tag = "Player";
		player.AddComponent<PlayerScript>().tutorialManager = tutorialManager;
		Clips(player, 0.5f, "DestroyObject", "Destroy");
		player.AddComponent<Renderer>();
		Collider(player, 0.3f);
		foreach (string afterimage in new[] { "NewBlue", "NewGreen", "NewPurlp" })
		{
			Make(afterimage, player.transform, 0, 0, 0).AddComponent<Renderer>();
		}
		foreach (string engine in new[] { "DownEngine1", "DownEngine2", "DownEngine3", "DownEngine4", "LeftEngine", "RightEngine" })
		{
			GameObject child = Make(engine, player.transform, 0, 0, 0);
			child.AddComponent<Animator>();
			child.AddComponent<EngineScript>();
		}
		Make("PlayerBonus", player.transform, 0, 0, 0).AddComponent<Animator>();

		backgroundScript background = Make("Background", null, 0, 0, 2).AddComponent<backgroundScript>();
		background.starR = stars[0];
		background.starG = stars[1];
		background.starB = stars[2];
		background.comet = comet;
		background.steam = steam;

		gameManagerScript.myCamera = mainCamera;
		gameManagerScript.meteorManager = meteorManager;
		gameManagerScript.tutorialManager = tutorialManager;
		meteorManagerScript.meteor = meteor;
		// Both meteor fields point at the one Meteor template.
		meteorManagerScript.meteorBonus = meteor;
		meteorManagerScript.player = player;
		meteorManagerScript.superMeteor = superMeteor;
		meteorManagerScript.bonus = bonus;
		meteorManagerScript.gameManager = gameManager;
		tutorialManagerScript.gameManager = gameManager;
		tutorialManagerScript.player = player;
		tutorialManagerScript.tutorialWindow = tutorialWindow;
		tutorialManagerScript.arrowBtn = arrowBtn;
	}
}
