/*
 * Tests the world map ("biglevel"), the level list ("smalllevel") and the intro slides, reached
 * either from the start screen or by setting Data.CurrentMap and loading the scene. They check
 * that MapState and each LD State decide which worlds and cells open or shake a lock. They also
 * check how the ManageMap strip glides and stops in steps of 380 when swiped, the star counters, a
 * waiting world's unlock, and the calls Activity records. The three classes share the Game base,
 * so each test starts from the first-run data.
 */
using System;
using UnityEngine;
using Xunit;

public class MapTests : Game
{
	void ToMap()
	{
		// The wait lets the tap's scene change finish before the map is read.
		host.Tap("ButtonPlay");
		host.Wait(1);
	}

	/// <summary>
	/// World positions along the strip are 0, -380, -760 and -1140.
	/// </summary>
	static float StripX { get { return GameObject.Find("ManageMap").transform.position.x; } }

	[Fact]
	public void FirstWorldOpensItsLevelsWithTheFirstThreeOpen()
	{
		ToMap();
		host.Tap("MapSel1");
		Assert.Equal("smalllevel", Scene);
		Assert.Equal(0, Data.CurrentMap);
		Assert.Equal("ms_level_normal", SpriteOf("Level3"));
		// Level3 and Level4 match the first-run states 1,1,1,0 of world 0.
		Assert.Equal("ms_level_lock", SpriteOf("Level4"));
		Assert.Equal("ms_level_map1", SpriteOf("map"));
	}

	[Fact]
	public void LockedWorldRefusesAndShakesItsLock()
	{
		ToMap();
		host.Swipe(-100);
		host.Wait(1);
		host.Tap("MapSel2");
		// A locked world only plays its lock animation; the scene stays "biglevel".
		Assert.True(Get<exSpriteAnimation>("Lock2").IsPlaying("lock"));
		host.Wait(1);
		Assert.Equal("biglevel", Scene);
		// A MapState of 2 counts as open, so the same tap now opens that world's level list.
		Data.Map[1].MapState = 2;
		host.Tap("MapSel2");
		Assert.Equal("smalllevel", Scene);
		Assert.Equal(1, Data.CurrentMap);
	}

	[Fact]
	public void DragGlidesOneWorldAndSelectsNothing()
	{
		ToMap();
		host.Swipe(100);
		host.Wait(1);
		Assert.Equal(0, StripX);
		host.Swipe(-100);
		// Mid-glide the strip is between positions; a second later it rests exactly on -380.
		Assert.True(StripX < 0 && StripX > -380);
		host.Wait(1);
		Assert.Equal(-380, StripX);
		// A longer drag still moves just one world, from -380 to -760.
		host.Swipe(-250);
		host.Wait(1);
		host.Swipe(-100);
		host.Wait(1);
		Assert.Equal(-1140, StripX);
		host.Swipe(-100);
		host.Wait(1);
		// At -1140 a further left swipe leaves the strip where it is.
		Assert.Equal(-1140, StripX);
		host.Tap("MapSel4");
		host.Wait(1);
		Assert.Equal("biglevel", Scene);
	}

	[Fact]
	public void BackReturnsToStartWithTheMusicOn()
	{
		ToMap();
		host.Press("back");
		Assert.Equal("ms_btn_back_down", SpriteOf("back"));
		host.Release();
		Assert.Equal("start", Scene);
		Assert.True(Playing("start"));
	}

	[Fact]
	public void StarCountsShowOpenWorldsAndHideLockedOnes()
	{
		// Worked through the counters: the total shown is 30 + 5 = 035 of 108 (three worlds of 12
		// levels of 3 stars). World 1 shows 30, world 2 shows 05 of 36, and world 3, still locked,
		// shows no numbers.
		Data.Map[0].StarGet = 30;
		Data.Map[1].StarGet = 5;
		Data.Map[1].MapState = 2;
		ToMap();
		Assert.Equal(new string[] { "nums3_0", "nums3_3", "nums3_5" }, Array.ConvertAll(new string[] { "GNum1", "GNum2", "GNum3" }, SpriteOf));
		Assert.Equal(new string[] { "nums3_1", "nums3_0", "nums3_8" }, Array.ConvertAll(new string[] { "TNum1", "TNum2", "TNum3" }, SpriteOf));
		Assert.Equal(new string[] { "nums4_3", "nums4_0", "nums4_0", "nums4_5", "nums4_3", "nums4_6" },
			Array.ConvertAll(new string[] { "GSel1Num1", "GSel1Num2", "GSel2Num1", "GSel2Num2", "TSel2Num1", "TSel2Num2" }, SpriteOf));
		Assert.Null(GameObject.Find("Sel3singal"));
		Assert.Null(GameObject.Find("GSel3Num1"));
		Assert.Null(GameObject.Find("TSel3Num2"));
		Assert.Null(GameObject.Find("Lock2"));
	}

	[Fact]
	public void WorldWaitingToOpenUnlocksOnTheMap()
	{
		// A MapState of 1 means waiting to open. The map starts on that world (-760, CurrentMap 2)
		// and plays the unlock sound.
		Data.Map[2].MapState = 1;
		ToMap();
		Assert.Equal(-760, StripX);
		Assert.Equal(2, Data.CurrentMap);
		Assert.True(Playing("unlocklevel"));
		Assert.Null(GameObject.Find("Sel3singal"));
		host.Tap("MapSel3");
		// Taps during the unlock do nothing.
		Assert.Equal("biglevel", Scene);
		host.Wait(5);
		Assert.Equal(2, Data.Map[2].MapState);
		Assert.Null(GameObject.Find("Lock3"));
		// After the unlock, the new texture and an alpha back at 1 show that the fade has
		// finished.
		Assert.Equal("ms_map3", GameObject.Find("MapSel3").renderer.material.mainTexture.name);
		Assert.Equal(1f, GameObject.Find("MapSel3").renderer.material.color.a);
		Assert.True(Get<ParticleEmitter>("Particle System Right B21").emit);
		Assert.NotNull(GameObject.Find("Sel3singal"));
		Assert.Equal("nums4_6", SpriteOf("TSel3Num2"));
		host.Tap("MapSel3");
		Assert.Equal("smalllevel", Scene);
	}

	[Fact]
	public void LeavingTheMapSavesAndEndsItsAd()
	{
		ToMap();
		Assert.Equal(2, Activity.AdPosition);
		Data.FoodType = 3;
		host.Tap("MapSel1");
		Assert.Equal(3, PlayerPrefs.GetInt("DinoMapData_FoodType"));
		// The FoodType is saved by the tap itself. The ad calls run in the order: start map ad,
		// end it, start the level-list ad.
		Assert.Equal(new string[] { "StartAd(2)", "EndAd", "StartAd(1)" }, Activity.Calls.ToArray());
	}
}

public class LevelSelectTests : Game
{
	void ToLevels(int world)
	{
		Data.CurrentMap = world;
		Load("smalllevel");
	}

	[Fact]
	public void CellsShowTheWorldsLevelsAndStars()
	{
		// World 1 open with only level 0 open and holding 2 stars; its total reads 7 of 36 on the
		// level list.
		Data.Map[1].MapState = 2;
		Data.Map[1].StarGet = 7;
		Data.Map[1].LD[0].State = 1;
		Data.Map[1].LD[0].Star = 2;
		ToLevels(1);
		Assert.Equal("ms_level_normal", SpriteOf("Level1"));
		Assert.Equal("ms_level_lock", SpriteOf("Level2"));
		Assert.Equal("ms_star2", Get<Transform>("Level1").Find("LevelRank").gameObject.GetComponent<exSprite>().spriteName);
		Assert.False(Get<Transform>("Level1").Find("LockAnimal").gameObject.active);
		Assert.Equal("ms_level_map2", SpriteOf("map"));
		Assert.Equal("nums3_7", SpriteOf("GNum2"));
		Assert.Equal("nums3_3", SpriteOf("TNum1"));
		Assert.Equal(1, Activity.AdPosition);
	}

	[Fact]
	public void OpenCellLoadsItsLevel()
	{
		ToLevels(0);
		host.Press("Level2");
		// The press alone shows the click sprite and plays the button sound; only the release
		// starts the level.
		Assert.Equal("ms_level_click", SpriteOf("Level2"));
		Assert.True(Playing("button"));
		host.Release();
		Assert.False(Playing("start"));
		// Level2's cell sets level index 1, and sce2 has loaded after a second.
		Assert.Equal(1, Data.CurrentLevel);
		host.Wait(1);
		Assert.Equal("sce2", Scene);
		Assert.False(Activity.Interstitial);
		Assert.Contains("adInterstitialFree", Activity.Calls);
	}

	[Fact]
	public void LockedCellShakesAndLoadsNothing()
	{
		ToLevels(0);
		host.Tap("Level4");
		// A locked cell plays its LockAnimal's animation and loads nothing.
		Assert.True(Get<Transform>("Level4").Find("LockAnimal").gameObject.GetComponent<exSpriteAnimation>().IsPlaying(""));
		host.Wait(1);
		Assert.Equal("smalllevel", Scene);
	}

	[Fact]
	public void BackReturnsToTheMap()
	{
		ToLevels(0);
		host.Press("LevelBack");
		Assert.Equal("ms_btn_back_down", SpriteOf("LevelBack"));
		host.Release();
		Assert.Equal("biglevel", Scene);
	}
}

public class IntroTests : Game
{
	/// <summary>
	/// Level1 of world 0 opens the intro rather than sce1.
	/// </summary>
	void ToIntro()
	{
		Data.CurrentMap = 0;
		Load("smalllevel");
		host.Tap("Level1");
		Assert.Equal("intro", Scene);
	}

	[Fact]
	public void NextSlidesThenStartsTheFirstLevel()
	{
		ToIntro();
		Assert.Equal(2, Activity.AdPosition);
		host.Press("ButtonNext");
		Assert.Equal("com_btn_next_down", SpriteOf("ButtonNext"));
		host.Release();
		// The first Next slides ManBg to -600 within 2 s without leaving the intro.
		host.Tap("ButtonNext");
		Assert.Equal("intro", Scene);
		host.Wait(2);
		Assert.Equal(-600, GameObject.Find("ManBg").transform.position.x);
		// Set to another value so the test can show that the last Next resets the level to 0.
		Data.CurrentLevel = 5;
		host.Tap("ButtonNext");
		Assert.False(Playing("start"));
		host.Wait(1);
		Assert.Equal("sce1", Scene);
		Assert.Equal(0, Data.CurrentLevel);
	}

	[Fact]
	public void SkipStartsTheFirstLevelAtOnce()
	{
		ToIntro();
		// Changed here to show that Skip resets the world to 0 as well.
		Data.CurrentMap = 2;
		host.Tap("ButtonSkip");
		Assert.Contains("EndAd", Activity.Calls);
		host.Wait(1);
		Assert.Equal("sce1", Scene);
		Assert.Equal(0, Data.CurrentMap);
	}
}
