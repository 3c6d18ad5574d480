/*
 * These tests drive the whole game the way the host program does, through Game.Start and
 * Game.Command, and check scene objects by name and the lines the stubs print. xUnit makes a new
 * GameTests for each test, so the constructor's Game.Start gives every test a reset engine, empty
 * prefs and a Random seeded with 1. Each test captures console output in its own StringWriter, and
 * Count reads it line by line. Parallel runs are switched off because the engine, the prefs and
 * Console are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the start program joins it: the engine is reset, the startup made, and the player's
// commands typed.
public class GameTests
{
	private readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Output is redirected before Start, so startup lines such as the sign-in are captured
		// too.
		Console.SetOut(output);
		Game.Start();
	}

	private static void Run(params string[] commands)
	{
		foreach (string command in commands) Game.Command(command);
	}

	private static void EnterGame()
	{
		// The path runs from the menu through three instruction screens into the game. Each tap
		// spends two frames, and the load it triggers runs at the end of its frame. The final
		// "wait 0.1" gives the game scene five frames to start.
		Run("tap startButton", "tap nextButton_is", "tap nextButton_ispm", "tap nextButton_is2", "wait 0.1");
	}

	private static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	private static string Text(string name) => Find<TextMesh>(name).text;

	// Places a copy of a scene template just above the character, x to its right.
	private static GameObject Place(GameObject template, float x)
	{
		// The copy sits two units up. The rig climbs 3 a second and both boxes are 1 high, so they
		// meet after about (2 - 1) / 3 = 0.33 s, well inside a 1 s wait.
		Vector3 position = GameObject.Find("CharacterObject").transform.position + new Vector3(x, 2, 0);
		return (GameObject)Object.Instantiate(template, position, Quaternion.identity);
	}

	/// <summary>
	/// At x 2.5 the hazard lands in the sword's box, x 1 to 4 from the body, and misses the body's.
	/// At x 0 it meets the body.
	/// </summary>
	private static GameObject Hazard(float x) => Place(Find<TerrainSpawner>("TerrainSpawner").DangerObject, x);

	private static void MeetAHazard()
	{
		Hazard(0);
		Run("wait 1");
	}

	/// <summary>
	/// This counts the captured lines that contain the text, so repeated reports show up.
	/// </summary>
	private int Count(string text) => output.ToString().Split('\n').Count(line => line.Contains(text));

	[Fact]
	public void StartupWalksThroughTheInstructionsIntoLevelOne()
	{
		EnterGame();
		Run("tap nosuchbutton");

		Assert.NotNull(Find<MainGame>("MainGame"));
		Assert.Equal("1", Text("level"));
		Assert.Equal("0", Text("score"));
		Assert.Contains("nothing named nosuchbutton is on screen", output.ToString());
		// One sign-in line is expected for each Play Games object built: the menu's and the
		// game's.
		Assert.Equal(2, Count("[play games] sign-in: no account"));
	}

	[Fact]
	public void ProjectilesRiseFasterThanTheRigAndExpire()
	{
		EnterGame();
		Run("wait 0.3");
		GameObject projectile = Engine.objects.Single(g => g.name == "Projectile");
		Transform rig = GameObject.Find("CharacterAndMainCamera").transform;
		float ahead = projectile.transform.position.y - rig.position.y;
		Run("wait 0.5");
		// The projectile is expected to gain 8 - 3 = 5 units a second on the rig. Over 0.5 s that
		// is 2.5, checked to one decimal.
		Assert.Equal(ahead + (8 - 3) * 0.5f, projectile.transform.position.y - rig.position.y, 1);

		Run("wait 1.5");
		// By now the projectile must be gone from the engine's list.
		Assert.DoesNotContain(projectile, Engine.objects);
	}

	[Fact]
	public void TerrainKeepsOneSegmentAheadInTheLevelSkin()
	{
		EnterGame();
		Run("wait 9");

		GameObject[] segments = Engine.objects.Where(g => g.name == "TerrainObject").ToArray();
		// After about 9.1 s the rig has climbed about 27, and segments stand at 25 and 50.
		Assert.Equal(new float[] { 25, 50 }, segments.Select(s => s.transform.position.y));
		Assert.All(segments, s => Assert.Equal("terrain_forest", s.transform.GetChild(0).renderer.material.mainTexture.name));
		Assert.Equal("terrain_forest", GameObject.Find("Terrain_first").transform.GetChild(0).renderer.material.mainTexture.name);
		Assert.Equal(4, Engine.objects.Count(g => g.transform.parent == segments[1].transform && g.tag == "DangerObject"));
	}

	[Fact]
	public void SwordKillScoresFillsTheMeterAndRemovesTheHazard()
	{
		EnterGame();
		GameObject hazard = Hazard(2.5f);
		Run("wait 1");

		Assert.Equal("100", Text("score"));
		Assert.DoesNotContain(hazard, Engine.objects);
		Assert.Contains("[audio] DangerObjectDieSound", output.ToString());
		// A single kill fills the meter to full scale.
		Assert.Equal(1, Find<PowerMode>("MainGame").PowerMeter.transform.localScale.x);
		Assert.NotNull(GameObject.Find("CharacterObject"));
	}

	[Fact]
	public void KillsCountOncePerKillForTheLevelAndForLife()
	{
		EnterGame();
		// Both counts start just before their achievement points, and each achievement must print
		// once across the two kills.
		PlayerPrefs.SetInt("EnemyKillCount", 898);
		Find<Sword>("Sword").enemyKilledCount = 35;
		Hazard(2.5f);
		Run("wait 1");
		Hazard(2.5f);
		Run("wait 1");

		Assert.Equal(37, Find<Sword>("Sword").enemyKilledCount);
		Assert.Equal(1, Count("ACHIEVEMENT_ID_LOW_LEVEL_TERROR"));
		Assert.Equal(900, PlayerPrefs.GetInt("EnemyKillCount"));
		Assert.Equal(1, Count("ACHIEVEMENT_ID_MADE_PEACE_WITH_IT"));
	}

	[Fact]
	public void BonusMetByTheBodyScoresFifty()
	{
		EnterGame();
		GameObject bonus = Place(Find<TerrainSpawner>("TerrainSpawner").BonusObject, 0);
		Run("wait 1");

		Assert.Equal("50", Text("score"));
		Assert.DoesNotContain(bonus, Engine.objects);
		Assert.Contains("[audio] bonusCollectSound", output.ToString());
	}

	[Fact]
	public void DeathEndsTheRunOnceAndKeepsTheBestScore()
	{
		EnterGame();
		PlayerPrefs.SetInt("bestScore", 40);
		Place(Find<TerrainSpawner>("TerrainSpawner").BonusObject, 0);
		Run("wait 1");
		// Two hazards arrive at once, yet game over must still run only once.
		Hazard(0);
		Hazard(0);
		Run("wait 1");
		// This is measured after death; a second later the rig must not have moved.
		float stoppedAt = GameObject.Find("CharacterAndMainCamera").transform.position.y;
		Run("wait 1");

		Assert.Null(GameObject.Find("CharacterObject"));
		Assert.Equal(stoppedAt, GameObject.Find("CharacterAndMainCamera").transform.position.y);
		Assert.Equal(1, Count("[play games] score 50 to LEADERBOARD_ID_BEST_SCORES"));
		// The 50 from the bonus beats the stored 40.
		Assert.Equal("Best Score\n50", Text("bestScore"));
		Assert.NotNull(GameObject.Find("playAgainButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("acc_levelNumber_prev"));
	}

	[Fact]
	public void LevelCompleteCarriesTheScoreIntoTheNextLevel()
	{
		EnterGame();
		// Climbing at 3 a second, the rig covers 4 units in about 1.33 s, inside the 1.5 s wait.
		// The bonus met on the way makes the score 50.
		Find<MainGame>("MainGame").distanceNeededToCompleteLevel = 4;
		Place(Find<TerrainSpawner>("TerrainSpawner").BonusObject, 0);
		Run("wait 1.5");

		Assert.Contains("ACHIEVEMENT_ID_FIRST_LIGHT", output.ToString());
		Assert.Contains("ACHIEVEMENT_ID_NO_ENEMIES_KILLED", output.ToString());
		Assert.Null(GameObject.Find("CharacterObject"));

		Run("tap nextLevelButton", "wait 0.1");

		Assert.Equal("2", Text("level"));
		Assert.Equal("50", Text("score"));
		Assert.Equal("terrain_cave", GameObject.Find("TerrainObject").transform.GetChild(0).renderer.material.mainTexture.name);
	}

	[Fact]
	public void PowerModeSpeedsUpAndShieldsThenEndsAfterItsDuration()
	{
		EnterGame();
		Hazard(2.5f);
		Run("wait 1");
		Assert.True(Find<PowerMode>("MainGame").bustemUpText.enabled);
		Assert.Contains("[audio] PowerModeOnSound", output.ToString());

		Transform rig = GameObject.Find("CharacterAndMainCamera").transform;
		float before = rig.position.y;
		Run("doubletap", "wait 0.5");
		// Four frames plus 0.5 s is 0.58 s, which gives 1.74 at normal speed. Passing 1.8 needs
		// the power mode multiplier.
		Assert.True(rig.position.y - before > 3 * 0.6f);
		Assert.Equal(WrapMode.Loop, Find<Sword>("Sword").swordImageAnimation.wrapMode);
		Assert.True(Find<AudioSource>("powerModeLoop").isPlaying);
		// A hazard met with power mode on must not kill.
		MeetAHazard();
		Assert.NotNull(GameObject.Find("CharacterObject"));

		Run("wait 5");
		before = rig.position.y;
		Run("wait 1");
		Assert.Equal(0, Find<PowerMode>("MainGame").PowerMeter.transform.localScale.x);
		// With power mode over, the climb is back to exactly 3 in 1 s, checked to two decimals.
		Assert.Equal(3, rig.position.y - before, 2);
		Assert.Equal(WrapMode.Once, Find<Sword>("Sword").swordImageAnimation.wrapMode);
		Assert.True(Find<AudioSource>("mainLoop").isPlaying);
	}

	[Fact]
	public void PopupButtonsOpenTheStoreLeaderboardsAndExit()
	{
		EnterGame();
		MeetAHazard();
		// The exit is expected to be delayed: the game has not quit after 1 s, but has after 2.1
		// s.
		Run("tap moreGamesButton", "tap rateGameButton", "tap leaderboardsButton", "tap exitGameButton", "wait 1");

		Assert.Contains("[url] https://play.example.com/store/apps/developer?id=climb", output.ToString());
		Assert.Contains("[url] https://play.example.com/store/apps/details?id=climb", output.ToString());
		Assert.Contains("[play games] leaderboards shown", output.ToString());
		Assert.Contains("[ads] ad shown on exit", output.ToString());
		Assert.False(Engine.quit);
		Run("wait 1.1");
		Assert.True(Engine.quit);

		// Start resets the engine again; without the ad object the exit still quits within 2.1 s.
		Game.Start();
		Object.Destroy(GameObject.Find("ChartboostPersistentObject"));
		EnterGame();
		MeetAHazard();
		Run("tap exitGameButton", "wait 2.1");
		Assert.True(Engine.quit);

		// A second settings object for the amazon store writes its own prefs keys and switches the
		// appstore pref, so the rate link comes from them.
		AppStoreSettings amazon = new GameObject("amazon").AddComponent<AppStoreSettings>();
		amazon.appstore = AppStores.amazon;
		amazon.rateGameLink = "amazon rate link";
		amazon.Awake();
		Find<MainGame>("MainGame").ShowRateGameLink();
		Assert.Contains("[url] amazon rate link", output.ToString());
	}

	[Fact]
	public void PlayAgainTwiceAfterDyingOnLevelOneReportsNeverGiveUp()
	{
		EnterGame();
		MeetAHazard();
		// The first play-again must not report the achievement, but the second death and
		// play-again must.
		Run("tap playAgainButton", "wait 0.1");
		Assert.Null(GameObject.Find("playAgainButton"));
		Assert.Equal("1", Text("level"));
		Assert.DoesNotContain("NEVER_GIVE_UP", output.ToString());

		MeetAHazard();
		Run("tap playAgainButton");
		Assert.Contains("ACHIEVEMENT_ID_NEVER_GIVE_UP", output.ToString());
	}

	[Fact]
	public void BackKeyLeavesTheGameForTheMenuAndQuitsFromThere()
	{
		EnterGame();
		// The first Escape goes back to the menu, and the second quits.
		Run("key Escape");
		Assert.NotNull(GameObject.Find("startButton"));
		Assert.False(Engine.quit);

		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TogglesSwitchPrefsTexturesAndMusicAndDecideQuiteRiot()
	{
		// The "wait 0.1" lets the menu's scripts start before the taps.
		Run("wait 0.1", "tap fx", "tap music");
		Assert.Equal("off", PlayerPrefs.GetString("fx"));
		Assert.Equal("fxOff", GameObject.Find("fx").renderer.material.mainTexture.name);
		Assert.Equal("musicOff", GameObject.Find("music").renderer.material.mainTexture.name);

		EnterGame();
		Assert.False(Find<AudioSource>("mainLoop").isPlaying);
		// A distance of 1 ends the level within the second.
		Find<MainGame>("MainGame").distanceNeededToCompleteLevel = 1;
		Run("wait 1");
		Assert.Equal(1, Count("ACHIEVEMENT_ID_QUITE_RIOT"));

		Run("tap nextLevelButton", "wait 0.1", "tap music");
		Find<MainGame>("MainGame").distanceNeededToCompleteLevel = 1;
		Run("wait 1");
		Assert.Equal("music", GameObject.Find("music").renderer.material.mainTexture.name);
		Assert.True(Find<AudioSource>("mainLoop").isPlaying);
		// There is still only one report: the second level, with music back on, must not add one.
		Assert.Equal(1, Count("ACHIEVEMENT_ID_QUITE_RIOT"));
	}
}
