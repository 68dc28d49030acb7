/*
 * Tests the start screen that a newly built Game already shows, so no scene load is needed. The
 * start tests check the Play, music, sound and food buttons against Data, the sounds playing, and
 * the swing range of the title board. ManageDataTests check the first-run world and level states,
 * which scene each level maps to, saving and reloading through PlayerPrefs, and UnlockLevel's
 * rule.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartMenuTests : Game
{
	[Fact]
	public void PlayOpensTheWorldMapWithTheMusicGoingOn()
	{
		Assert.True(Playing("start"));
		host.Tap("ButtonPlay");
		host.Wait(1);
		Assert.Equal("biglevel", Scene);
		Assert.True(Playing("start"));
	}

	[Fact]
	public void MusicTurnsOffAndOnAgain()
	{
		host.Tap("ButtonMusic");
		Assert.Equal(0, Data.EnableMusic);
		Assert.False(Playing("start"));
		Assert.Equal("st_btn_music_off", SpriteOf("ButtonMusic"));
		host.Tap("ButtonMusic");
		Assert.Equal(1, Data.EnableMusic);
		Assert.True(Playing("start"));
		Assert.Equal("st_btn_music_on", SpriteOf("ButtonMusic"));
	}

	[Fact]
	public void SoundOffSilencesTheButtons()
	{
		host.Tap("ButtonSound");
		Assert.Equal(0, Data.EnableSound);
		Assert.Equal("st_btn_sound_off", SpriteOf("ButtonSound"));
		host.Wait(1);
		host.Tap("FoodAnim");
		Assert.False(Playing("button"));
		// With sound off the button sound is silent while the music goes on.
		Assert.True(Playing("start"));
	}

	[Fact]
	public void FoodMovesOnAndWrapsToTheFirst()
	{
		// FoodType steps 1→2→3→4 and the next tap wraps it back to 1.
		host.Tap("FoodAnim");
		Assert.Equal(2, Data.FoodType);
		Assert.Equal("food2", SpriteOf("FoodAnim"));
		host.Tap("FoodAnim");
		host.Tap("FoodAnim");
		Assert.Equal(4, Data.FoodType);
		host.Tap("FoodAnim");
		Assert.Equal(1, Data.FoodType);
		Assert.Equal("food1", SpriteOf("FoodAnim"));
	}

	[Fact]
	public void TitleBoardTurnsBackAtItsLimits()
	{
		Transform board = GameObject.Find("Title").transform;
		float max = 0, min = 0;
		for (int i = 0; i < 150; i++)
		{
			host.Wait(Host.Frame);
			// rotation.z is a quaternion component, sin(angle/2); 0.015 is a swing of about ±1.7
			// degrees.
			max = Math.Max(max, board.rotation.z);
			min = Math.Min(min, board.rotation.z);
		}
		Assert.InRange(max, 0.014f, 0.016f);
		Assert.InRange(min, -0.016f, -0.014f);
	}
}

public class ManageDataTests : Game
{
	[Fact]
	public void FirstStartOpensWorldZeroAndItsFirstThreeLevels()
	{
		Assert.Equal(new int[] { 2, 0, 0 }, Array.ConvertAll(Data.Map, m => m.MapState));
		Assert.Equal(new int[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, Array.ConvertAll(Data.Map[0].LD, l => l.State));
		Assert.All(Data.Map[2].LD, l => Assert.Equal(0, l.State));
		Assert.Equal("sce1", Data.Map[0].LD[0].LevelName);
		Assert.Equal("sce13", Data.Map[1].LD[0].LevelName);
		Assert.Equal("sce36", Data.Map[2].LD[11].LevelName);
	}

	[Fact]
	public void SavedProgressComesBackWithStarsRecounted()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			Data.Map[0].LD[0].Star = 3;
			Data.Map[0].LD[0].BestScore = 1500;
			Data.Map[1].MapState = 2;
			Data.Map[1].LD[4].Star = 2;
			Data.Map[0].StarGet = 99;
			Data.CurrentMap = 1;
			Data.FoodType = 3;
			Data.EnableMusic = 0;
			Data.EnableSound = 0;
			// Quit saves into PlayerPrefs, which is written to the temp file, and a new Host reads
			// it back.
			host.Quit();
			PlayerPrefs.Save(prefs);
			new Host(prefs, TextWriter.Null);
			// StarGet 99 is not kept: world 0 recounts to 3 from LD[0] and world 1 to 2 from
			// LD[4], for a total of 5.
			Assert.Equal(3, Data.Map[0].StarGet);
			Assert.Equal(2, Data.Map[1].StarGet);
			Assert.Equal(5, Data.TotalStar);
			Assert.Equal(1500, Data.Map[0].LD[0].BestScore);
			Assert.Equal(2, Data.Map[1].MapState);
			Assert.Equal(1, Data.CurrentMap);
			Assert.Equal(3, Data.FoodType);
			Assert.Equal("st_btn_music_off", SpriteOf("ButtonMusic"));
			Assert.Equal("st_btn_sound_off", SpriteOf("ButtonSound"));
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void UnlockLevelKeepsThreeOpenStarlessLevels()
	{
		// With levels 0 to 2 open and starless, nothing opens. Once levels 0 and 1 have stars,
		// levels 3 and 4 open, so levels 2 to 4 are the three open starless levels.
		Data.UnlockLevel(0, 0);
		Assert.Equal(0, Data.Map[0].LD[3].State);
		Data.Map[0].LD[0].Star = 1;
		Data.Map[0].LD[1].Star = 2;
		Data.UnlockLevel(0, 0);
		Assert.Equal(new int[] { 1, 1, 1, 1, 1, 0 }, Array.ConvertAll(Data.Map[0].LD, l => l.State)[0..6]);
		// The test passes as long as this call returns without throwing.
		Data.UnlockLevel(3, 0);
	}
}
