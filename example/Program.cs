// The game's start: does the engine's part. It builds each scene as its scene file would, takes
// typed lines (Type.Method [arg], Type.field=value, wait SECONDS) and runs frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start gives the engine Build and queues MainMenu; when a queued load lands at the end of a
/// frame, the engine empties the object list and Build fills it with that scene's objects and
/// references. Main passes each input line to Do until Application.Quit clears isPlaying or input
/// ends. Do runs timed frames, or by reflection sets a field or calls a method on the named type's
/// component, then lets a pending load finish and prints the visible state.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}

	public static void Start()
	{
		// Set before the first frame, since the frame that carries out the MainMenu load calls it.
		Engine.build = Build;
		SceneManager.LoadScene("MainMenu");
		// Runs no timed frame: it only loads and starts MainMenu and prints it.
		Do("wait 0");
	}

	public static void Do(string line)
	{
		if (line.StartsWith("wait "))
		{
			// Whole frames of 0.1 s: wait 1.5 runs 15 frames and wait 0.04 runs none; Frame scales
			// each by Time.timeScale, so at timeScale 0 no game time passes.
			for (int i = (int)Math.Round(double.Parse(line.Substring(5)) * 10); i > 0; i--)
			{
				Engine.Frame(0.1f);
			}
		}
		else
		{
			// GamePlay.lastCheckPoint=2 gives GamePlay, lastCheckPoint, 2; a line with no third
			// word can only call a method without parameters.
			string[] words = line.Split('.', ' ', '=');
			Type type = typeof(GamePlay).Assembly.GetType(words[0]);
			// Hidden objects are searched too, and only the exact type matches, not a subclass.
			object target = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType() == type);
			FieldInfo field = type?.GetField(words[1]);
			// A static field can be set with no instance loaded, as GamePlay.lastCheckPoint is
			// while the GameOver scene is loaded; anything else needs a component of the type.
			if (target == null && field?.IsStatic != true)
			{
				Console.WriteLine("no " + words[0] + " in this scene");
				return;
			}
			if (field != null)
			{
				field.SetValue(target, Convert.ChangeType(words[2], field.FieldType));
			}
			else
			{
				MethodInfo method = type.GetMethod(words[1]);
				// Every parameter is converted from the same third word; GetMethod sees public
				// methods only and throws if the name is overloaded.
				method.Invoke(target, method.GetParameters().Select(p => Convert.ChangeType(words[2], p.ParameterType)).ToArray());
			}
		}
		// A load finishes at the end of a frame, and the new scene starts on the next.
		Engine.Frame(0);
		Engine.Frame(0);
		Print();
	}

	static void Print()
	{
		Console.WriteLine($"[{Engine.scene}] volume {AudioListener.volume}, timeScale {Time.timeScale}");
		// Only active objects are listed, in the order they were made.
		foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
		{
			string text = o.GetComponent<Text>()?.text;
			Console.WriteLine("  " + o.name + (text != null ? " \"" + text + "\"" : "")
				+ (o.GetComponent<Button>()?.interactable == false ? " locked" : "")
				+ (o.transform.position.Equals(default(Vector3)) ? "" : " at " + o.transform.position));
		}
	}

	static void Build(string scene)
	{
		switch (scene)
		{
			case "MainMenu":
				MainMenu menu = Add<MainMenu>("MainMenu");
				menu.NextSceneName = "VehicleSelection";
				menu.Rateus = "market://details?id=com.example.game";
				menu.MoreApps = "market://search?q=pub:Example";
				menu.soundOnButton = new GameObject("soundOnButton");
				menu.soundOffButton = new GameObject("soundOffButton");
				menu.loading = Hidden("loading");
				break;
			case "VehicleSelection":
				Add<VehicleSelection>("VehicleSelection");
				break;
			case "LevelSelection":
				LevelSelection selection = Add<LevelSelection>("LevelSelection");
				selection.levels = new Button[3];
				for (int i = 0; i < 3; i++)
				{
					selection.levels[i] = Add<Button>("level" + (i + 1));
					selection.levels[i].interactable = false;
				}
				selection.loading = Hidden("loading");
				break;
			case "GamePlay":
				GamePlay play = Add<GamePlay>("GamePlay");
				// level is read by the level number itself, so element 0 is not played.
				play.level = new Levels[4];
				play.level[0] = new Levels();
				play.carPositions = new GameObject[3];
				for (int i = 1; i <= 3; i++)
				{
					// Level i gets 30*i seconds, so levels 1, 2 and 3 have 30, 60 and 90.
					play.level[i] = new Levels { levelData = Hidden("levelData" + i), Time = 30 * i };
					play.carPositions[i - 1] = new GameObject("carPositions" + (i - 1));
					// carPositions[k] is at x = 100*(k+1), so index 1 is (200, 0, 0).
					play.carPositions[i - 1].transform.position = new Vector3 { x = 100 * i };
					play.carPositions[i - 1].transform.rotation = new Quaternion { y = i, w = 1 };
				}
				play.Players = new[] { Hidden("Players0"), Hidden("Players1") };
				play.TimeText = Add<Text>("TimeText");
				play.balanceText = Add<Text>("balanceText");
				play.checkPointScore = Add<Text>("checkPointScore");
				play.PauseDialouge = Hidden("PauseDialouge");
				play.successPanel = Hidden("successPanel");
				play.failurePanel = Hidden("failurePanel");
				play.timeFinishPanel = Hidden("timeFinishPanel");
				MissionTextTyping mission = Add<MissionTextTyping>("MissionTextTyping");
				mission.txt = mission.gameObject.AddComponent<Text>();
				mission.story = new[] { "Drive to the bridge.", "Fly over the river.", "Land on the tower." };
				players swap = Add<players>("players");
				swap.player1 = new GameObject("player1").transform;
				swap.player1cam = new GameObject("player1cam");
				swap.player1controls = new GameObject("player1controls");
				swap.player2 = Hidden("player2").transform;
				swap.player2cam = Hidden("player2cam");
				swap.player2controls = Hidden("player2controls");
				break;
			case "GameOver":
				GameOver over = Add<GameOver>("GameOver");
				over.LevelcompleteDialouge = Hidden("LevelcompleteDialouge");
				over.LevelfailedDialouge = Hidden("LevelfailedDialouge");
				over.loading = Hidden("loading");
				break;
		}
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Hidden(string name)
	{
		GameObject hidden = new GameObject(name);
		// Inactive objects are left out of Print, and their scripts get no Awake, Start or Update
		// from the engine.
		hidden.SetActive(false);
		return hidden;
	}
}
