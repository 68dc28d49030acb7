/*
 * Tests the "level" result scene. Most tests skip play: Result writes the stars and score a
 * finished level would leave in ManageData and loads the scene directly. The first test reaches
 * the scene by feeding sce1 instead. Stars, Number and Count read the screen back as star marks,
 * digits and clone counts. The tests cover the star-by-star reveal at 0.6 s steps, which buttons
 * appear and where Next and Retry lead, the rating prompt driven by RateCount, and the ad calls.
 */
using UnityEngine;
using Xunit;

public class ResultTests : Game
{
	/// <summary>
	/// These stay off through the first two stars and all turn on with the third.
	/// </summary>
	static readonly string[] Emitters = { "Particle System Left", "Particle System Right B2", "Particle System Right B1", "Particle System Right B21" };

	/// <summary>Ends the level as a level does (stars and score set), and opens the result.</summary>
	void Result(int map, int level, int stars, int score = 900)
	{
		Data.CurrentMap = map;
		Data.CurrentLevel = level;
		// Star and CurrentStar are set alike, as a first finish of the level would leave them.
		Data.Map[map].LD[level].Star = Data.Map[map].LD[level].CurrentStar = stars;
		Data.Map[map].LD[level].CurrentScore = score;
		Load("level");
	}

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static string Stars()
	{
		string s = "";
		// For example "**." means LevStar1 and LevStar2 exist and LevStar3 does not.
		for (int i = 1; i <= 3; i++) s += Shown("LevStar" + i) ? "*" : ".";
		return s;
	}

	/// <summary>The number the four digit sprites show, hidden ones left out.</summary>
	static string Number(string digits)
	{
		string s = "";
		for (int i = 1; i <= 4; i++)
			if (Shown(digits + i)) s += SpriteOf(digits + i).Replace("nums2_", "");
		return s;
	}

	static int Count(string name)
	{
		int n = 0;
		// Engine.Objects is scanned because Find returns a single object and cannot count clones.
		foreach (GameObject go in Engine.Objects) if (go.name == name) n++;
		return n;
	}

	[Fact]
	public void ThreeStarsComeOneByOneThenTheFireworks()
	{
		Data.CurrentMap = 0;
		Data.CurrentLevel = 0;
		Load("sce1");
		host.Tap("Plate1");
		host.Tap("PlateCheck1");
		host.Wait(4.7f);
		ManageData.LevlelData ld = Data.Map[0].LD[0];
		Assert.Equal("level", Scene);
		Assert.Equal(3, ld.Star);
		Assert.Equal("*..", Stars());
		Assert.Equal(1, Count("Bomb(Clone)"));
		Assert.True(Playing("star"));
		Assert.True(Playing("LevelCompelte"));
		Assert.Equal(ld.CurrentScore, ld.BestScore);
		Assert.Equal("" + ld.CurrentScore, Number("LevSNum"));
		Assert.Equal("" + ld.CurrentScore, Number("LevBNum"));
		host.Wait(0.6f);
		Assert.Equal("**.", Stars());
		Assert.Equal(2, Count("Bomb(Clone)"));
		Assert.True(Playing("star"));
		Assert.All(Emitters, e => Assert.False(Get<ParticleEmitter>(e).emit));
		host.Wait(0.6f);
		Assert.Equal("***", Stars());
		Assert.Equal(3, Count("Bomb(Clone)"));
		Assert.True(Playing("star"));
		Assert.True(Playing("ShotPs"));
		Assert.All(Emitters, e => Assert.True(Get<ParticleEmitter>(e).emit));
	}

	[Fact]
	public void FailedResultOffersOnlyRetryAtOnce()
	{
		Data.Map[0].LD[0].BestScore = 57;
		Data.Map[0].LD[1].State = 0;
		// A failed run shows no Next, and Retry moves to the centre at x 0.
		Result(0, 0, 0, 0);
		Assert.Equal("lcf_panel_failed", SpriteOf("LevPanel"));
		Assert.False(Shown("NextButton"));
		Assert.Equal(0, GameObject.Find("RetryButton").transform.position.x);
		Assert.Equal("...", Stars());
		Assert.Equal("0", Number("LevSNum"));
		Assert.Equal("57", Number("LevBNum"));
		Assert.Equal(57, Data.Map[0].LD[0].BestScore);
		host.Tap("RetryButton");
		host.Wait(0.6f);
		Assert.Equal("sce1", Scene);
	}

	[Fact]
	public void RetryReplaysTheLevelAfterTheFade()
	{
		Result(1, 4, 1);
		Assert.Equal("nums1_2", SpriteOf("LevMNum"));
		Assert.Equal("nums1_0", SpriteOf("LevNum1"));
		Assert.Equal("nums1_5", SpriteOf("LevNum2"));
		host.Wait(1);
		host.Tap("RetryButton");
		Assert.False(Playing("start"));
		// Retry waits for the fade: still "level" at 0.4 s, sce17 by 0.6 s.
		host.Wait(0.4f);
		Assert.Equal("level", Scene);
		host.Wait(0.2f);
		Assert.Equal("sce17", Scene); // the LevelName of world 1's fifth level
		Assert.Equal(4, Data.CurrentLevel);
	}

	[Fact]
	public void NextOpensTheNextLevel()
	{
		Result(0, 0, 1);
		host.Wait(1);
		host.Tap("NextButton");
		host.Wait(0.6f);
		Assert.Equal("sce2", Scene);
		Assert.Equal(1, Data.CurrentLevel);
	}

	[Fact]
	public void NextGoesToTheWorldMapAfterTheLastLevelOrForANewWorld()
	{
		Data.Map[2].MapState = 2;
		Data.Map[2].LD[0].State = 1;
		// The last level of world 1, with world 2 open, leads to the map with CurrentMap 2 and
		// level 0.
		Result(1, 11, 1);
		host.Wait(1);
		host.Tap("NextButton");
		Assert.Equal("biglevel", Scene);
		Assert.Equal(2, Data.CurrentMap);
		Assert.Equal(0, Data.CurrentLevel);

		// The last level of world 2, the last entry in Data.Map, leads to the level list instead.
		Result(2, 11, 1);
		host.Wait(1);
		host.Tap("NextButton");
		Assert.Equal("smalllevel", Scene);
		Assert.Equal(2, Data.CurrentMap);

		// A world waiting to open sends Next to the map even from level 0.
		Data.Map[1].MapState = 1;
		Result(0, 0, 1);
		host.Wait(1);
		host.Tap("NextButton");
		Assert.Equal("biglevel", Scene);
	}

	[Fact]
	public void ButtonsWaitForTheLastStar()
	{
		Result(0, 0, 3);
		// Taps before the third star appears are ignored; Next works only after it has shown.
		host.Tap("NextButton");
		host.Wait(0.6f);
		Assert.Equal("**.", Stars());
		host.Tap("NextButton");
		host.Wait(0.6f);
		Assert.Equal("level", Scene);
		Assert.Equal(0, Data.CurrentLevel);
		host.Wait(0.6f);
		host.Tap("NextButton");
		host.Wait(0.6f);
		Assert.Equal("sce2", Scene);
	}

	[Fact]
	public void FirstMenuPressAsksForARatingAndNoLetsThePlayerGo()
	{
		Result(0, 0, 0);
		LevelMan man = Get<LevelMan>("Main Camera");
		Transform bg = GameObject.Find("bg").transform;
		Assert.False(Shown("RateMan") || Shown("ButtonYes") || Shown("ButtonNO"));
		host.Tap("LevMenu");
		Assert.Equal("level", Scene);
		Assert.True(Shown("RateMan") && Shown("ButtonYes") && Shown("ButtonNO"));
		Assert.Equal(1, man.state);
		// While No is held, bg sits at z 120 and the button is scaled to 1.1. On release the
		// prompt closes and bg returns to z 800.
		host.Press("ButtonNO");
		Assert.Equal(120, bg.position.z);
		Assert.Equal(1.1f, GameObject.Find("ButtonNO").transform.localScale.x);
		host.Release();
		Assert.False(Shown("RateMan"));
		Assert.Equal(0, man.state);
		Assert.Equal(800, bg.position.z);
		host.Tap("LevMenu");
		Assert.Equal("smalllevel", Scene);
		// Each menu press adds one to RateCount, so two presses from the start give 2.
		Assert.Equal(2, Data.RateCount);
	}

	[Fact]
	public void YesRatesOnceAndEveryFourthPressAsksUntilThen()
	{
		// With RateCount 4 the prompt appears, as the first press did in the test above.
		Data.RateCount = 4;
		Result(0, 0, 0);
		host.Tap("LevMenu");
		Assert.True(Shown("RateMan"));
		host.Tap("ButtonYes");
		Assert.Contains("StartRateDlg(10000)", Activity.Calls);
		Assert.Equal(1, Data.bRate);
		Assert.False(Shown("RateMan"));
		Assert.Equal(0, Get<LevelMan>("Main Camera").state);
		Data.RateCount = 8; // a turn of four, that would ask again
		// After a Yes (bRate 1) the press leaves at once, even with a count that would ask, and
		// still adds one.
		host.Tap("LevMenu");
		Assert.Equal("smalllevel", Scene);
		Assert.Equal(9, Data.RateCount);
	}

	[Fact]
	public void AdsRunWhileTheResultShows()
	{
		// Calls are counted from here, so only those made by this result are checked.
		int n = Activity.Calls.Count;
		Result(0, 0, 0);
		Assert.Equal(new[] { "StartAd(2)", "adInterstitialInit", "StartGameAd" }, Activity.Calls.GetRange(n, 3));
		Assert.Equal(2, Activity.AdPosition);
		Assert.True(Activity.Interstitial);
		Assert.Equal(1, Activity.GameAds);
		host.Tap("RetryButton");
		host.Wait(0.6f);
		Assert.Equal(new[] { "adInterstitialFree", "EndAd" }, Activity.Calls.GetRange(n + 3, 2));
		Assert.False(Activity.Interstitial);
	}

	[Fact]
	public void ButtonShowsItsPressUntilAPressLandsElsewhere()
	{
		Result(0, 0, 0);
		host.Press("RetryButton");
		host.Press("RetryButton");
		host.Press("RetryButton");
		Assert.Equal("lcf_btn_retry_down", SpriteOf("RetryButton"));
		// Repeated presses on one button create a single button sound clone.
		Assert.Equal(1, Count("button(Clone)"));
		// A press landing elsewhere restores the up sprite, and the following release does not
		// trigger Retry.
		host.Press("LevPanel");
		Assert.Equal("lcf_btn_retry_up", SpriteOf("RetryButton"));
		host.Release();
		host.Wait(0.6f);
		Assert.Equal("level", Scene);
	}
}
