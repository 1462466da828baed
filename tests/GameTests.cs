using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program from an empty PlayerPrefs file and plays it through the start's
/// commands: taps through Input and the UICamera's ray, frames through the stand-in's loop.
/// </summary>
public class GameTests {

	StringWriter log = new StringWriter();

	public GameTests()
	{
		// Engine.Start sets the PlayerPrefs cache to null, so the next read sees this empty file
		// and the save's values do not leak from an earlier test.
		File.Delete(PlayerPrefs.path);
		Console.SetOut(log);
		Program.Start();
	}

	static void Run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Program.Run(command);
		}
	}

	/// <summary>
	/// Find returns null when no active Save_score exists, so this throws rather than returning
	/// null.
	/// </summary>
	static Save_score Saves { get { return GameObject.Find("Save_score").GetComponent<Save_score>(); } }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
	static Vector3 Place(string name) { return Find(name).transform.position; }
	/// <summary>
	/// Counts lines, not occurrences. Engine.Send prints a caught exception's type name, which ends
	/// in "Exception", so Count("Exception") counts logged script exceptions.
	/// </summary>
	int Count(string text) { return log.ToString().Split('\n').Count(l => l.Contains(text)); }

	// Drives from the start of level 1 into the spot "second" and stops there.
	static void Park()
	{
		// At speed 5 and full time the car gains 0.1 in z a frame. The slow-motion burst at
		// col_action halves that for a while, and 140 frames still bring the car into "second",
		// whose box spans z 10 to 14. The last two frames let the stopped car be seen at rest.
		Run("tap play_btn", "tap btn1", "drive 0 5", "frames 140", "drive 0 0", "frames 2");
	}

	static void Crash()
	{
		// The wall's box spans x 3.5 to 4.5 and the car's spans its x plus or minus 0.5, so they
		// overlap once x passes 3, about frame 31 of the 40.
		Run("tap play_btn", "tap btn1", "drive 5 0", "frames 40");
	}

	//save

	[Fact]
	public void SaveIsKeptAcrossScenesAndStarts()
	{
		Save_score first = Saves;
		Assert.Contains("lvl_num=1", File.ReadAllLines(PlayerPrefs.path));
		Assert.Contains("lvl_20=0", File.ReadAllLines(PlayerPrefs.path));
		Run("tap play_btn", "tap menu_btn");
		Assert.Same(first, Saves);
		Assert.Single(Engine.objects, o => o.name == "Save_score");

		Park();
		Saves.lvl7_score = 70;
		Saves.save_on_android();
		// Program.Start drops every object, kept or not, so a new Save_score must reload lvl_num
		// and lvl7_score from the file.
		Program.Start();
		Assert.NotSame(first, Saves);
		Assert.Equal(2, Saves.lvl_num);
		Assert.Equal(70, Saves.lvl7_score);
	}

	//main menu

	[Fact]
	public void MenuButtonsWork()
	{
		// A first start: load_game gives lvl_num 0, which the menu makes 1.
		Assert.Equal(1, Saves.lvl_num);
		Run("tap sound_btn");
		Assert.True(Saves.mute && Saves.audio.mute);
		Run("tap sound_btn");
		Assert.False(Saves.mute || Saves.audio.mute);

		Assert.Equal("higscore_btn2", Sprite("high_s"));
		Run("tap high_btn");
		Assert.Equal("relax", Saves.game_mode);
		Assert.Equal("higscore_btn", Sprite("high_s"));
		Assert.Equal("relaxed_btn2", Sprite("relax_s"));
		Run("tap relax_btn");
		Assert.Equal("high", Saves.game_mode);
		Assert.Equal("relaxed_btn", Sprite("relax_s"));

		Run("tap more_btn");
		Assert.Equal(1, Count("OpenURL market://search?q=pub:JalbeRex"));
		Run("tap play_btn");
		Assert.Equal("level_selection", Application.loadedLevelName);
	}

	//level selection

	[Fact]
	public void LevelSelectionButtonsWork()
	{
		Run("tap play_btn", "tap sound_btn", "tap more_btn");
		Assert.True(Saves.mute);
		Assert.Equal(1, Count("OpenURL"));
		Run("tap menu_btn");
		Assert.Equal("menu", Application.loadedLevelName);
		Run("tap play_btn", "tap select_btn");
		Assert.Equal("car_selection", Application.loadedLevelName);
		Program.Start();
		Run("tap play_btn", "tap btn1");
		Assert.Equal("levels", Application.loadedLevelName);
		Assert.Equal(1, Saves.current_lvl);
	}

	[Fact]
	public void LocksFollowLvlNumAndLockedLevelsDoNothing()
	{
		Saves.lvl_num = 3;
		Run("tap play_btn");
		Assert.Equal("NONE", Sprite("lock2"));
		Assert.Equal("NONE", Sprite("lock3"));
		Assert.Equal("lock", Sprite("lock4"));
		Assert.Equal("lock", Sprite("lock20"));
		Run("tap btn4");
		Assert.Equal("level_selection", Application.loadedLevelName);
		Assert.Equal("NONE", Sprite("loading_s"));
		Run("tap btn3");
		Assert.Equal("levels", Application.loadedLevelName);
		Assert.Equal(3, Saves.current_lvl);
	}

	//car selection

	[Fact]
	public void CarSelectionShowsTheCarOnATurningPlatform()
	{
		Run("tap play_btn", "tap select_btn");
		Assert.NotNull(Find("car1"));
		Assert.NotNull(Find("cam1"));
		Vector3 before = Find("platform").transform.forward;
		Run("frames 50");
		Vector3 after = Find("platform").transform.forward;
		// Fifty frames of 0.02 s are one second, so 15 degrees here means the platform turns 15
		// degrees a second about the vertical axis.
		double turned = (Math.Atan2(after.x, after.z) - Math.Atan2(before.x, before.z)) * 180 / Math.PI;
		Assert.Equal(15, turned, 3);
		Assert.Equal(0, after.y, 5);
	}

	//parking

	[Fact]
	public void ParkingInTheSpotWinsOnce()
	{
		Park();
		Assert.True(Saves.level_comp);
		Assert.Equal(2, Saves.lvl_num);
		Assert.Null(Find("parking_spot2"));
		Assert.Null(Find("Wheely"));
		Assert.NotNull(Find("housead(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("Win"));
		Assert.Equal(1, Count("interstitial asked"));
		Assert.Equal(2, PlayerPrefs.GetInt("lvl_num"));
	}

	[Fact]
	public void NoWinWhileMovingAndNoCrashOnGroundOrColAction()
	{
		// The ground's box tops out at y 0.1 and the car's starts at y 0, so the car touches both
		// ground and col_action every frame. This test shows that neither contact counts as a
		// crash.
		Run("tap play_btn", "tap btn1", "drive 0 5", "frames 140");
		Assert.True(Find("car").GetComponent<ParkingSpot>().second_parked);
		Assert.False(Saves.level_comp);
		Assert.False(Saves.level_failed);
		Assert.True(Saves.action_time);
		// Leaving the spot clears it.
		Run("frames 100");
		Assert.False(Find("car").GetComponent<ParkingSpot>().second_parked);
	}

	[Fact]
	public void ACrashLosesOnce()
	{
		Crash();
		Assert.True(Saves.level_failed);
		Assert.False(Saves.level_comp);
		Assert.Null(Find("Action_cam"));
		Assert.NotNull(Find("housead(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Time.timeScale = 1;
		Run("frames 5");
		Assert.Equal(1, Count("Lose"));
		Assert.Equal(1, Saves.lvl_num);
	}

	[Fact]
	public void ACrashInTheSpotLosesWithoutWinningEvenWithNoParkingSpot2()
	{
		Run("tap play_btn", "tap btn1");
		// Moved to z 15, the wall's box spans z 13 to 17. The car meets it once its z passes 12,
		// while it still overlaps "second", which it overlaps for z between 9 and 15.
		Find("wall").transform.position = new Vector3(0, 0.5f, 15);
		Engine.objects.Remove(Find("parking_spot2"));
		Run("drive 0 5", "frames 200", "drive 0 0", "frames 2");
		Assert.True(Find("car").GetComponent<ParkingSpot>().second_parked);
		Assert.True(Saves.level_failed);
		Assert.Equal(0, Count("Exception"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Saves.level_comp);
		Assert.Equal(0, Count("Win"));
		Assert.Equal(1, Saves.lvl_num);
	}

	[Fact]
	public void WinningAnEarlierLevelLeavesLvlNum()
	{
		Saves.lvl_num = 3;
		Park();
		Assert.True(Saves.level_comp);
		Assert.Equal(3, Saves.lvl_num);
	}

	//slow motion

	[Fact]
	public void ColActionSlowsTimeOncePerScene()
	{
		Run("tap play_btn", "tap btn1", "drive 0 5", "frames 40");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Find("fire"));
		Vector3 aim = Find("cam2").transform.forward, toCar = Place("car") - Place("cam2");
		Assert.True((aim.x * toCar.x + aim.y * toCar.y + aim.z * toCar.z) / toCar.magnitude > 0.999f);
		Run("frames 55");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("cam2"));
		Assert.Null(Find("fire"));
		Assert.True(Saves.action_time);
		// No second burst: once parked, time stays stopped.
		Run("frames 40", "drive 0 0", "frames 2");
		Assert.True(Saves.level_comp);
		Assert.Equal(0, Time.timeScale);
	}

	//level end screen

	[Fact]
	public void CompleteScreenLeadsToTheNextLevel()
	{
		Run("tap play_btn", "tap btn1");
		Assert.Equal("NONE", Sprite("level_comp"));
		Assert.Equal("NONE", Sprite("next_s"));
		Park();
		Assert.Equal("level_complete", Sprite("level_comp"));
		Assert.Equal("next_btn", Sprite("next_s"));
		Assert.Equal("more_btn", Sprite("more_s"));
		Run("tap more_btn");
		Assert.Equal(1, Count("OpenURL"));
		Run("tap reset_btn");
		Assert.True(Saves.level_comp);
		Run("tap next_btn");
		Assert.Equal("levels", Application.loadedLevelName);
		Assert.Equal(2, Saves.current_lvl);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("NONE", Sprite("level_comp"));
	}

	[Fact]
	public void LevelTenHasNoNextLevel()
	{
		Saves.lvl_num = 10;
		Run("tap play_btn", "tap btn10", "drive 0 5", "frames 140", "drive 0 0", "frames 2");
		Assert.Equal("game_complete", Sprite("level_comp"));
		Assert.Equal("NONE", Sprite("next_s"));
		Run("tap next_btn");
		Assert.Equal(10, Saves.current_lvl);
		Assert.Equal(0, Time.timeScale);
		Run("tap select_btn");
		Assert.Equal("level_selection", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FailedScreenAndQuit()
	{
		Crash();
		Assert.Equal("failed", Sprite("level_comp"));
		Assert.Equal("NONE", Sprite("next_s"));
		Run("tap reset_btn", "tap next_btn");
		Assert.True(Saves.level_failed);
		Run("tap quit_btn");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Run("tap play_btn", "tap btn1", "drive 0 5", "frames 10");
		// Ten frames of 0.02 s at speed 5 give z = 1 only at timeScale 1; a scale left at 0 would
		// skip the physics step and keep the car at 0, and 0.5 would give 0.5.
		Assert.Equal(1, Place("car").z, 3);
	}

	[Fact]
	public void ResetWhilePlayingReloadsTheLevel()
	{
		// Tapped during the slow-motion burst: the reloaded level runs at full speed.
		Run("tap play_btn", "tap btn1", "drive 0 5", "frames 40", "tap reset_btn");
		Assert.Equal("levels", Application.loadedLevelName);
		// Levels builds a new car at z 0, so any other z would mean the old car survived the
		// reload.
		Assert.Equal(0, Place("car").z);
		Assert.Equal(1, Time.timeScale);
	}

	//walkers

	[Fact]
	public void WalkerGoesToW1AndBack()
	{
		Run("tap play_btn", "tap btn1");
		Assert.Equal(2, Find("walker").GetComponent<Animation>()["Run"].speed);
		float[] xs = Enumerable.Range(0, 80).Select(i => { Run("frames 1"); return Place("walker").x; }).ToArray();
		Assert.InRange(xs.Min(), -19.1f, -19f);
		Assert.True(xs.Last() > xs.Min() + 3);
		Assert.True(Find("walker").transform.forward.x > 0.99f);
	}
}
