/*
 * Each test drives the game with the same lines the example reads, through Program.Do, then checks
 * the loaded scene, which objects are shown, saved prefs, static fields and printed output. The
 * constructor clears saved and static state, captures the console and starts at MainMenu, so every
 * test begins as a fresh first run. Type returns only what its own lines printed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the engine stand-in's static state serves one test at a time. JobNN is the job's
// number in ../shared/jobs.md.
public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Clears the prefs file, then LoadData puts the in-memory progress back to level 1
		// unlocked and a balance of 0.
		PlayerPrefs.DeleteAll();
		SaveLoadManager.LoadData();
		// A test that ends paused would otherwise leave timeScale at 0 for the next one.
		Time.timeScale = 1;
		GameOver.leveldone = GameOver.levelfail = false;
		GamePlay.lastCheckPoint = 0;
		Console.SetOut(output);
		Program.Start();
	}

	string Type(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		Array.ForEach(lines, Program.Do);
		return output.ToString();
	}

	/// <summary>
	/// Looks only in the scene loaded now, so an object of a scene already left gives null, which
	/// Shown reports as not shown.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	static bool Shown(string name) => Find(name)?.activeSelf == true;

	/// <summary>
	/// Uses vehicle 0; the level must already be unlocked, and by default only level 1 is.
	/// </summary>
	void ToLevel(int level) => Type("MainMenu.Play", "VehicleSelection.SelectVehicle 0", "LevelSelection.PlayLevel " + level);

	[Theory]
	[InlineData(0, 1f, true, false)]
	[InlineData(1, 0f, false, true)]
	[InlineData(2, 0.5f, true, true)]
	public void Job01_MainMenuStartsAdsAndRestoresSound(int sound, float volume, bool onShown, bool offShown)
	{
		PlayerPrefs.SetInt("sound", sound);
		AudioListener.volume = 0.5f;
		// Starts MainMenu again so it reads the sound pref set above; a value other than 0 or 1
		// leaves the volume at 0.5 and both buttons shown.
		Program.Start();
		Assert.Contains("ads initialized" + Environment.NewLine + "banner", output.ToString());
		Assert.Equal((volume, onShown, offShown), (AudioListener.volume, Shown("soundOnButton"), Shown("soundOffButton")));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void Job02_SoundOffAndOnSwapAndAreSaved()
	{
		Type("MainMenu.SoundOff");
		Assert.Equal((0f, false, 1), (AudioListener.volume, Shown("soundOnButton"), PlayerPrefs.GetInt("sound")));
		Type("MainMenu.SoundOn");
		Assert.Equal((1f, false, 0), (AudioListener.volume, Shown("soundOffButton"), PlayerPrefs.GetInt("sound")));
	}

	[Fact]
	public void Job03_PlayLoadsVehicleSelectionAndSavesProgress()
	{
		// Taken before Play, since after the load Find only sees the next scene's objects.
		GameObject loading = Find("loading");
		SingltonClass.Instance.data.balance = 7;
		Assert.Contains("interstitial", Type("MainMenu.Play"));
		Assert.Equal((true, "VehicleSelection", 7), (loading.activeSelf, Engine.scene, PlayerPrefs.GetInt("balance")));
	}

	[Fact]
	public void Job04_RateUsMoreAppsAndExit()
	{
		string shown = Type("MainMenu.RateUs", "MainMenu.MoreApp", "MainMenu.GameExit");
		Assert.Contains("OpenURL market://details?id=com.example.game", shown);
		Assert.Contains("OpenURL market://search?q=pub:Example", shown);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void Job05_ChosenVehicleIsTheOnlyOneDriven()
	{
		Type("MainMenu.Play", "VehicleSelection.SelectVehicle 1");
		Assert.Equal("LevelSelection", Engine.scene);
		Type("LevelSelection.PlayLevel 1");
		Assert.Equal((true, false), (Shown("Players1"), Shown("Players0")));
	}

	[Fact]
	public void Job06_OnlyUnlockedLevelsOpenAndBackReturns()
	{
		SingltonClass.Instance.data.levelsUnlocked = 2;
		Type("MainMenu.Play", "VehicleSelection.SelectVehicle 0", "LevelSelection.PlayLevel 3");
		Assert.Equal(new[] { true, true, false }, LevelSelection.instance.levels.Select(b => b.interactable));
		Assert.Equal("LevelSelection", Engine.scene);
		Assert.Contains("interstitial", Type("LevelSelection.Back"));
		Assert.Equal((true, "VehicleSelection"), (LevelSelection.instance.loading.activeSelf, Engine.scene));
	}

	[Fact]
	public void Job07_LevelStartsAtItsPositionWithItsTimeAndData()
	{
		SingltonClass.Instance.data.levelsUnlocked = 2;
		SingltonClass.Instance.data.balance = 25;
		ToLevel(2);
		GamePlay play = GamePlay.instance;
		// Level 2 starts the car at carPositions[1], (200, 0, 0), and its countdown at 30*2 = 60.
		Assert.Equal(play.carPositions[1].transform.position, play.car.transform.position);
		Assert.Equal(("60", "25"), (play.TimeText.text, play.balanceText.text));
		Assert.Equal((true, false), (Shown("levelData2"), Shown("levelData1")));
	}

	[Fact]
	public void Job08_CountdownFreezesWhilePausedAndTimesOut()
	{
		ToLevel(1);
		// Only the 1.5 s before the pause count, because at timeScale 0 the 2 s of frames pass no
		// game time; 30 minus 1.5 is expected to show as 28.
		Type("wait 1.5", "GamePlay.PauseButtonClick", "wait 2", "GamePlay.Resume");
		Assert.Equal("28", GamePlay.instance.TimeText.text);
		// 28.6 more seconds bring the total to 30.1, past level 1's 30, so the time-out panel
		// shows.
		Type("wait 28.6");
		Assert.True(Shown("timeFinishPanel"));
		Type("wait 1.8");
		Assert.Equal("GamePlay", Engine.scene);
		Type("wait 0.3");
		Assert.True(Shown("LevelfailedDialouge"));
	}

	[Theory]
	[InlineData("GamePlay.Resume", "GamePlay", 1)]
	[InlineData("GamePlay.Restart", "GamePlay", 1)]
	[InlineData("GamePlay.mainmenu", "MainMenu", 0)]
	public void Job09_PauseMenuWaysOutSetTimeBack(string wayOut, string scene, int checkPoint)
	{
		ToLevel(1);
		GamePlay.lastCheckPoint = 1;
		Assert.Contains("interstitial", Type("GamePlay.PauseButtonClick"));
		Assert.Equal((0f, true), (Time.timeScale, Shown("PauseDialouge")));
		Type(wayOut);
		// After mainmenu the pause dialog is gone with its scene, which Shown also reports as
		// false; only mainmenu resets the checkpoint to 0.
		Assert.Equal((1f, scene, false, checkPoint), (Time.timeScale, Engine.scene, Shown("PauseDialouge"), GamePlay.lastCheckPoint));
	}

	[Fact]
	public void Job10_LevelFailedEndsTheGameAndRestartsAtTheCheckpoint()
	{
		ToLevel(1);
		Type("GamePlay.Levelfailed", "wait 3.9");
		Assert.Equal((true, "GamePlay"), (Shown("failurePanel"), Engine.scene));
		Type("wait 0.2");
		Assert.True(Shown("LevelfailedDialouge"));
		// lastCheckPoint is static, so Do can set it while no GamePlay is loaded; GameOver.Restart
		// then starts level 1 at carPositions[2], (300, 0, 0).
		Type("GamePlay.lastCheckPoint=2", "GameOver.Restart");
		Assert.Equal(GamePlay.instance.carPositions[2].transform.position, GamePlay.instance.car.transform.position);
		Assert.False(GameOver.levelfail);
	}

	[Theory]
	[InlineData(false, "GamePlay", "successPanel")]
	[InlineData(true, "GameOver", "LevelcompleteDialouge")]
	public void Job11_LevelComoleteRewardsThenPlaysOnOrEnds(bool lastLevel, string scene, string shown)
	{
		ToLevel(1);
		GamePlay.instance.lastLevel = lastLevel;
		Type("GamePlay.LevelComolete 50");
		Assert.Equal(("50", "50", 50), (GamePlay.instance.checkPointScore.text, GamePlay.instance.balanceText.text, PlayerPrefs.GetInt("balance")));
		Type("wait 2.1");
		Assert.Equal((scene, true), (Engine.scene, Shown(shown)));
		Type("wait 1");
		// On a middle level the success panel is gone a second later; after the last level the
		// GameOver dialog stays.
		Assert.Equal(lastLevel, Shown(shown));
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 2)]
	public void Job12_GameOverUnlocksOnlyAfterTheHighestLevel(int unlocked, int expected)
	{
		SingltonClass.Instance.data.levelsUnlocked = unlocked;
		ToLevel(1);
		Type("GamePlay.lastLevel=true", "GamePlay.LevelComolete 10", "wait 2.1");
		// Completing level 1 as the last level raises 1 unlocked level to 2 but leaves 2 as 2.
		Assert.Equal(expected, PlayerPrefs.GetInt("levelsUnlocked"));
		Type("GameOver.NextLevel");
		Assert.True(Shown("levelData2"));
	}

	[Fact]
	public void Job12_GameOverMainMenuClearsFailAndCheckpoint()
	{
		ToLevel(1);
		// GameOver.mainmenu runs only if the two frames after TimeFinish1 loaded GameOver;
		// otherwise Do prints that there is no GameOver in this scene.
		Type("GamePlay.lastCheckPoint=2", "GamePlay.TimeFinish1", "GameOver.mainmenu");
		Assert.Equal(("MainMenu", false, 0), (Engine.scene, GameOver.levelfail, GamePlay.lastCheckPoint));
	}

	[Fact]
	public void Job13_MissionTextIsTypedThenRemoved()
	{
		SingltonClass.Instance.data.levelsUnlocked = 2;
		ToLevel(2);
		MissionTextTyping mission = Find("MissionTextTyping").GetComponent<MissionTextTyping>();
		Type("wait 1");
		// StartsWith takes the expected start first, so this checks the 2 to 10 letters typed
		// after 1 s are a start of level 2's story.
		Assert.InRange(mission.txt.text.Length, 2, 10);
		Assert.StartsWith(mission.txt.text, "Fly over the river.");
		Type("wait 3");
		Assert.Equal(("Fly over the river.", true), (mission.txt.text, Shown("MissionTextTyping")));
		Type("wait 3.5");
		Assert.Null(Find("MissionTextTyping"));
	}

	[Theory]
	[InlineData("players.Notfly", "111000")]
	[InlineData("players.NotFlyOnDead", "110001")]
	public void Job14_FlyAndLandSwapVehicles(string land, string shown)
	{
		ToLevel(1);
		players swap = players.instance;
		string[] parts = { "player1", "player1cam", "player1controls", "player2", "player2cam", "player2controls" };
		swap.player1.position = new Vector3 { x = 5 };
		swap.player1.rotation = new Quaternion { y = 1 };
		Type("players.fly");
		// One digit per entry of parts, 1 for shown: flying shows only player 2's parts.
		Assert.Equal("000111", string.Concat(parts.Select(p => Shown(p) ? 1 : 0)));
		Assert.Equal((swap.player1.position, swap.player1.rotation), (swap.player2.position, swap.player2.rotation));
		swap.player2.position = new Vector3 { y = 9 };
		swap.player2.rotation = new Quaternion { x = 1 };
		Type(land);
		// Notfly swaps back fully; NotFlyOnDead shows player 1 and its camera but keeps player 2's
		// controls shown and player 1's hidden.
		Assert.Equal(shown, string.Concat(parts.Select(p => Shown(p) ? 1 : 0)));
		Assert.Equal((swap.player2.position, swap.player2.rotation), (swap.player1.position, swap.player1.rotation));
	}

	[Fact]
	public void Job15_ProgressIsSavedAndLoadedInANewRun()
	{
		// Clearing the instance makes the next Instance read the prefs again, as a new run would;
		// with the prefs cleared this gives 1 and 0.
		SingltonClass.instance = null;
		Assert.Equal((1, 0), (SingltonClass.Instance.data.levelsUnlocked, SingltonClass.Instance.data.balance));
		SaveLoadManager.SaveData(new PlayerData { levelsUnlocked = 3, balance = 90 });
		SingltonClass.instance = null;
		Assert.Equal((3, 90), (SingltonClass.Instance.data.levelsUnlocked, SingltonClass.Instance.data.balance));
	}
}
