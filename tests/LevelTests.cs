/*
 * Drives the level scenes through the host and checks both what the player sees and what
 * ManageData keeps afterwards. It covers plates and plate checks, food reaching the mouth or the
 * enemy, the dino's clip changes, the hint, the menu and replay buttons, and the gizmo output. It
 * also checks the score, the stars and the unlocking written when a level ends. Each test starts
 * from the fresh game the Game base builds, loads a scene, then advances time with host.Wait or
 * Until and reads objects by name.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// Looked up by name on every read, so it follows whichever Dino the current scene holds.
	/// </summary>
	static Dino Dino { get { return Get<Dino>("Dino"); } }
	/// <summary>
	/// Name of the animation playing on the Dino object; the tests follow the dino's states through
	/// it.
	/// </summary>
	static string Clip { get { return Get<exSpriteAnimation>("Dino").playingName; } }
	/// <summary>
	/// World 0's level 0, whose LevelName is "sce1", the scene most of these tests load.
	/// </summary>
	static ManageData.LevlelData First { get { return Data.Map[0].LD[0]; } }

	/// <summary>Runs frames until done, for at most 10 s.</summary>
	void Until(Func<bool> done)
	{
		// The condition is checked before each frame, so one already true runs no frame; if it
		// never turns true the loop just stops and the caller's next assert reports it.
		for (int i = 0; i < 300 && !done(); i++) host.Wait(Host.Frame);
	}

	/// <summary>
	/// Tapping Plate1 and PlateCheck1 frees both foods; the wait ends once the result scene "level"
	/// has loaded.
	/// </summary>
	void FeedBoth()
	{
		host.Tap("Plate1");
		host.Tap("PlateCheck1");
		Until(() => Scene == "level");
	}

	[Fact]
	public void LevelStartsWithItsNumberMusicEnemyIntroAndBanner()
	{
		// Map 1, level 4 goes with sce17. The number sprites then read "05" for the level (4 + 1)
		// and "2" for the world (1 + 1).
		Data.CurrentMap = 1;
		Data.CurrentLevel = 4;
		Load("sce17");
		host.Wait(Host.Frame);
		Assert.Equal(new[] { "nums3_0", "nums3_5", "nums3_2" }, new[] { SpriteOf("Num1"), SpriteOf("Num2"), SpriteOf("MNum") });
		Assert.True(Activity.AdShown);
		Assert.Equal(1, Activity.AdPosition);
		Assert.Equal("avoid", Get<exSpriteAnimation>("AvoidIntro").playingName);
		// The enemy intro still exists at 5.8 s and is gone by 6.2 s.
		host.Wait(5.8f);
		Assert.NotNull(GameObject.Find("AvoidIntro"));
		host.Wait(0.4f);
		Assert.Null(GameObject.Find("AvoidIntro"));
		host.Wait(25);
		// Sounding counts copies, so 1 means the background music did not start a second time
		// during the 31 s.
		Assert.Equal(1, Sounding("scebg"));
	}

	[Fact]
	public void TappingAPlateFreesItsFoodAndRemovesItsRopeAndItself()
	{
		Load("sce1");
		host.Tap("Plate1");
		Assert.Null(GameObject.Find("Plate1"));
		Assert.Null(GameObject.Find("Rope1"));
		host.Wait(0.3f);
		// Food1 has fallen below 200 within 0.3 s, while Food2, still held by its check, stays at
		// 80.
		Assert.True(GameObject.Find("Food1").transform.position.y < 200);
		Assert.Equal(80f, GameObject.Find("Food2").transform.position.y);
	}

	/// <summary>
	/// Each row gives a type, a tap offset that must leave the check whole and one that must break
	/// it. For example, type 3 ignores a tap at the centre but breaks at (-30, 15).
	/// </summary>
	[Theory]
	[InlineData(1, -30, 15, 0, 0)]
	[InlineData(3, 0, 0, -30, 15)]
	[InlineData(2, 30, 15, -30, 15)]
	[InlineData(4, -30, 15, 30, 15)]
	public void APlateCheckBreaksOnlyOnItsOwnHalf(int type, float missX, float missY, float hitX, float hitY)
	{
		Load("sce1");
		// Set after the load and before any tap, so it overrides the scene's own value.
		Get<PlateCheck>("PlateCheck1").mType = type;
		host.Tap("PlateCheck1", missX, missY);
		host.Wait(0.3f);
		Assert.NotNull(GameObject.Find("PlateCheck1"));
		Assert.Equal(80f, GameObject.Find("Food2").transform.position.y);
		host.Tap("PlateCheck1", hitX, hitY);
		Assert.Null(GameObject.Find("PlateCheck1"));
		host.Wait(0.3f);
		Assert.True(GameObject.Find("Food2").transform.position.y < 80);
	}

	[Fact]
	public void FoodFallingIntoTheMouthOpensItAndIsEaten()
	{
		Load("sce1");
		host.Tap("Plate1");
		// While the mouth opens the food still exists; it is gone only once the clip has moved on
		// to "eating".
		Until(() => Clip == "openmouth");
		Assert.NotNull(GameObject.Find("Food1"));
		Until(() => Clip != "openmouth");
		Assert.Equal("eating", Clip);
		Assert.Null(GameObject.Find("Food1"));
		Assert.Equal("Food2", Assert.Single(Dino.FoodList).Food.name);
	}

	[Fact]
	public void WhatIsNotFoodIsSpatOutAndCosts100()
	{
		Load("sce1");
		host.Tap("Sphere1");
		// Once "unwell" plays, Plate2 is gone but FoodList still holds both foods, so what reached
		// the mouth was not counted as food.
		Until(() => Clip == "unwell");
		Assert.Null(GameObject.Find("Plate2"));
		Assert.Equal(2, Dino.FoodList.Count);
		host.Wait(1);
		Assert.Equal("stand", Clip);
		FeedBoth();
		Assert.InRange(First.CurrentScore, 1400, 1499);
	}

	[Fact]
	public void FoodReachingTheEnemyIsDestroyed()
	{
		// Level 1 of world 0 goes with sce2, so Data matches the loaded scene.
		Data.CurrentLevel = 1;
		Load("sce2");
		host.Tap("Sphere2");
		Until(() => Playing("FoodDis"));
		Assert.Null(GameObject.Find("Food3"));
		Assert.Equal(2, Dino.FoodList.Count);
		Assert.False(Playing("fall2"));
		Assert.NotNull(GameObject.Find("EnemyParticle(Clone)"));
	}

	[Fact]
	public void AllEatenQuicklyGivesThreeStarsOpensTheNextLevelAndShowsTheResult()
	{
		Load("sce1");
		host.Tap("Plate1");
		host.Tap("PlateCheck1");
		Until(() => Dino.FoodList.Count == 0);
		// The level scene stays 3.4 s after the last food is eaten and the result has loaded by
		// 3.7 s.
		host.Wait(3.4f);
		Assert.Equal("sce1", Scene);
		host.Wait(0.3f);
		Assert.Equal("level", Scene);
		Assert.False(Playing("scebg"));
		Assert.Equal(3, First.Star);
		Assert.Equal(3, PlayerPrefs.GetInt("DinoMapData_0_LD_0_Star"));
		Assert.Equal(First.CurrentScore, First.BestScore);
		// Before this run the states were 1,1,1,0,0. Level 0 now has a star, so LD[3] opens, which
		// leaves levels 1 to 3 as the open starless ones.
		Assert.Equal(new[] { 1, 1, 1, 1, 0 }, Array.ConvertAll(Data.Map[0].LD, l => l.State)[0..5]);
	}

	[Fact]
	public void NothingEatenScoresNoStarKeepsTheBestAndOpensNothing()
	{
		// This history (3 stars, world total 4) must come through a zero-score run unchanged.
		First.Star = 3;
		Data.Map[0].StarGet = 4;
		Data.Map[0].LD[1].Star = 1;
		Load("sce1");
		// Both foods are moved aside so that nothing they drop into reaches the mouth.
		foreach (string food in new[] { "Food1", "Food2" })
			GameObject.Find(food).transform.position = new Vector3(200, 100, 0);
		host.Tap("Plate1");
		host.Tap("PlateCheck1");
		Until(() => Clip == "disapoint");
		Until(() => Scene == "level");
		Assert.Equal("level", Scene);
		Assert.Equal(0, First.CurrentScore);
		Assert.Equal("lcf_panel_failed", SpriteOf("LevPanel"));
		Assert.Equal(3, First.Star);
		Assert.Equal(4, Data.Map[0].StarGet);
		Assert.Equal(3, PlayerPrefs.GetInt("DinoMapData_0_LD_0_Star"));
		Assert.Equal(0, Data.Map[0].LD[3].State);
	}

	[Theory]
	[InlineData(22, 1)]
	[InlineData(21, 0)]
	public void WorldOneOpensWhenTheStarsReach25(int stars, int state)
	{
		// Level j gets clamp(stars - 3j + 3, 0, 3). For 22 that is 3 on levels 1 to 7 and 1 on
		// level 8, summing to 22, and the three stars earned here make 25. For 21 levels 1 to 7
		// give 3 and level 8 gives 0, which makes 24, one short.
		for (int j = 1; j < 12; j++) Data.Map[0].LD[j].Star = Math.Clamp(stars - 3 * j + 3, 0, 3);
		Data.Map[0].StarGet = stars;
		Load("sce1");
		FeedBoth();
		Assert.Equal(stars + 3, Data.Map[0].StarGet);
		Assert.Equal(state, Data.Map[1].MapState);
		Assert.Equal(new[] { state, state, state, 0 }, Array.ConvertAll(Data.Map[1].LD, l => l.State)[0..4]);
	}

	[Fact]
	public void MenuGoesToTheLevelListAndReplayStartsTheLevelAgain()
	{
		Load("sce1");
		host.Tap("Plate1");
		host.Tap("ReplayButton");
		Assert.Equal("sce1", Scene);
		Assert.NotNull(GameObject.Find("Plate1"));
		Assert.Equal(1, Sounding("scebg"));
		host.Press("MenuButton");
		Assert.Equal("sce_btn_menu_down", SpriteOf("MenuButton"));
		host.Release();
		Assert.Equal("smalllevel", Scene);
		Assert.False(Playing("scebg"));
	}

	[Fact]
	public void HintWalksItsStepsAndTheNextTapOnlyClosesIt()
	{
		Load("sce1");
		host.Tap("HintsButton");
		Assert.Equal(480f, Get<exSprite>("HintBg").width, 0.01f);
		Assert.Equal(3, Activity.AdPosition);
		Assert.Equal("hand", Get<exSpriteAnimation>("AniObj").playingName);
		Transform hand = GameObject.Find("AniObj").transform;
		Assert.Equal(63f, hand.position.x);
		host.Wait(1);
		Assert.NotNull(GameObject.Find("HintStep1"));
		Assert.Null(GameObject.Find("HintStep2"));
		host.Wait(1.6f);
		Assert.NotNull(GameObject.Find("HintStep2"));
		Assert.Equal(new[] { 133f, -37f }, new[] { hand.position.x, hand.position.y });
		Assert.False(hand.gameObject.renderer.enabled);
		host.Tap("Plate1");
		Assert.NotNull(GameObject.Find("Plate1"));
		Assert.Null(GameObject.Find("HintBg"));
		Assert.Null(GameObject.Find("HintsButton"));
		Assert.Equal(240f, GameObject.Find("LevelDis").transform.position.y);
		Assert.Equal(1, Activity.AdPosition);
		host.Tap("Plate1");
		Assert.Null(GameObject.Find("Plate1"));
	}

	[Fact]
	public void GizmosDrawTheScreenBorderAndTheMarker()
	{
		Load("sce1");
		string drawn = host.DrawGizmos();
		// Splitting on the colour text and subtracting one counts its uses: seven red settings.
		Assert.Equal(7, drawn.Split("color 1,0,0").Length - 1);
		Assert.Contains("line (-240, -427, 2) -> (240, -427, 2)", drawn);
		Assert.Contains("line (-240, 427, 2) -> (-240, -427, 2)", drawn);
		Assert.Contains("wire sphere (0, -230, 0) radius 5", drawn);
	}

	/// <summary>
	/// Each pair of rows straddles one edge by 0.3 s of waiting. 1280, 960 and 800 are 80, 60 and
	/// 50 % of 1600, and ±5 absorbs frame timing.
	/// </summary>
	[Theory]
	[InlineData(30.7f, 1280, 3)]
	[InlineData(31f, 1280, 2)]
	[InlineData(62.7f, 960, 2)]
	[InlineData(63f, 960, 1)]
	[InlineData(78.7f, 800, 1)]
	[InlineData(79f, 800, 0)]
	public void StarsChangeAt80_60And50PercentOfTheBestScore(float wait, int edge, int stars)
	{
		Load("sce1");
		host.Wait(wait);
		FeedBoth();
		Assert.InRange(First.CurrentScore, edge - 5, edge + 5);
		Assert.Equal(stars, First.Star);
	}

	[Fact]
	public void IdleDinoStandsThreeToSevenTimesThenTurnsDizzyOrHappyAndBack()
	{
		Load("sce1");
		// The only transitions allowed; each must also be seen at least once in the 30 s of
		// frames.
		const string next = "stand>dizzy1 stand>happy2 happy2>stand dizzy1>stand dizzy1>dizzy2 dizzy2>stand";
		string clip = Clip, seen = "";
		float since = 0;
		// Random.seed = 1, set in Game, makes the idle sequence repeat the same way on every run.
		for (int i = 0; i < 900; i++)
		{
			host.Wait(Host.Frame);
			if (Clip == clip) continue;
			Assert.Contains(clip + ">" + Clip, next);
			// Stand lasts 3 to 7 s and dizzy1 about 2 s, measured from the frame on which the clip
			// changed.
			if (clip == "stand") Assert.InRange(Time.fixedTime - since, 2.9f, 7.1f);
			if (clip == "dizzy1") Assert.InRange(Time.fixedTime - since, 1.9f, 2.1f);
			seen += clip + ">" + Clip + " ";
			clip = Clip;
			since = Time.fixedTime;
		}
		foreach (string step in next.Split(' ')) Assert.Contains(step, seen);
	}

	[Fact]
	public void TapAndEatingPassBackToStand()
	{
		Load("sce1");
		host.Tap("Dino");
		// "tap" ends within 0.6 s, "eating" gives way to "happy" within 1 s, and "happy" returns
		// to "stand" within a further 1.1 s.
		Assert.Equal("tap", Clip);
		host.Wait(0.6f);
		Assert.Equal("stand", Clip);
		host.Tap("Plate1");
		Until(() => Clip == "eating");
		host.Wait(1);
		Assert.Equal("happy", Clip);
		host.Wait(1.1f);
		Assert.Equal("stand", Clip);
	}
}
