/*
 * Boots the game with various flags, saved prefs and LANG values, then checks what was written to
 * PlayerPrefs, which menu screens are active and what was printed. Time steps follow the intro
 * timeline: cut1 until about 4 s, cut2 until 6 s, cut3 until 8 s, then the title. Screen changes
 * are pressed by button name through Play, and the printed "show" and "scene" lines confirm what
 * ran and in what order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	static mainMenu Menu { get { return Find<mainMenu>("menu"); } }

	[Fact]
	public void BootWritesEachFlagThenLoadsTheMenu()
	{
		PlayerPrefs.SetInt("Score2-2", 700);
		PlayerPrefs.SetInt("catsForW3", 2);
		PlayerPrefs.SetInt("ShowLevels", 1);
		// Each flag writes its own key: resetScores clears Score2-2, resetLives clears catsForW3,
		// ShowLevels is reset, and with no size flag Platform is "other".
		Game.Start("mute", "resetScores", "resetItems", "resetLives", "collectedAll", "japaneseLanguageMode");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMute"));
		Assert.Equal(0, PlayerPrefs.GetInt("Score2-2"));
		Assert.Equal(0, PlayerPrefs.GetInt("catsForW3"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowLevels"));
		// collectedAll comes after the item reset, so every item ends up collected.
		Assert.Equal(1, PlayerPrefs.GetInt("tako3"));
		Assert.Equal(1, PlayerPrefs.GetInt("Japanese"));
		Assert.Equal("other", PlayerPrefs.GetString("Platform"));
		Assert.Contains("scene mainMenu", Printed);
	}

	[Fact]
	public void BootWithoutFlagsKeepsWhatWasSaved()
	{
		PlayerPrefs.SetInt("Score2-2", 700);
		PlayerPrefs.SetInt("banana1", 1);
		// An English LANG leaves Japanese at 0 and switches the title to the English asset.
		Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
		Game.Start();
		Assert.Equal(0, PlayerPrefs.GetInt("GameMute"));
		Assert.Equal(700, PlayerPrefs.GetInt("Score2-2"));
		Assert.Equal(1, PlayerPrefs.GetInt("banana1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Japanese"));
		var title = Menu.screenTitle.GetComponent<languageAssetSwitcher>();
		Assert.True(title.EnglishAsset.activeSelf && !title.JapaneseAsset.activeSelf);
	}

	[Fact]
	public void JapaneseMachineShowsTheJapaneseTitle()
	{
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		// The environment variable belongs to the whole process, so finally restores English even
		// if Start throws, keeping it from leaking into later tests.
		try { Game.Start(); }
		finally { Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8"); }
		Play("SkipIntro");
		Assert.Equal(1, PlayerPrefs.GetInt("Japanese"));
		Assert.NotNull(GameObject.Find("titleJapanese"));
		Assert.Null(GameObject.Find("titleEnglish"));
	}

	[Fact]
	public void IPadWidthShrinksTheLevelButtonsOnce()
	{
		Game.Start("1024x768");
		Assert.Equal("iPad", PlayerPrefs.GetString("Platform"));
		// The level screen is opened twice. A scale of 0.8 rather than 0.64 shows the shrink was
		// applied only once.
		Play("Showlevels", "ShowTop", "Showlevels");
		Assert.All(Menu.levelSelectButtons, b => Assert.Equal(0.8f, b.transform.localScale.x, 3));
	}

	[Fact]
	public void IntroPlaysTheThreeCutsThenTheTitle()
	{
		Game.Start();
		var menu = Menu;
		// At 3.9 s cut1 is still up. By 4.1 s it has given way to cut2, then to cut3 at 6.1 s and
		// the title at 8.1 s.
		Play("wait 3.9");
		Assert.True(menu.cut1.activeSelf && !menu.screenTitle.activeSelf);
		Play("wait 0.2");
		Assert.True(menu.cut2.activeSelf && !menu.cut1.activeSelf);
		Play("wait 2");
		Assert.True(menu.cut3.activeSelf && !menu.cut2.activeSelf);
		Play("wait 2");
		Assert.True(menu.screenTitle.activeSelf && !menu.cut3.activeSelf && !menu.skipButton.activeSelf);
	}

	[Fact]
	public void SkipIntroCutsItShort()
	{
		Game.Start();
		Play("wait 1", "SkipIntro");
		Assert.True(Menu.screenTitle.activeSelf && !Menu.cut1.activeSelf);
		// A screen opened before the skipped cut's wait ends stays open.
		Play("Showlevels", "wait 8");
		Assert.True(Menu.screenLevels.activeSelf && !Menu.screenTitle.activeSelf);
		Assert.DoesNotContain("show cut2", Printed);
		Reload();
		// Skipping during cut3 at 7 s must not override the credits screen opened right after.
		Play("wait 7", "SkipIntro", "ShowCredits", "wait 2");
		Assert.True(Menu.screenCredits.activeSelf && !Menu.screenTitle.activeSelf);
	}

	[Fact]
	public void SkipIntroFlagSkipsTheIntroOnce()
	{
		Game.Start();
		PlayerPrefs.SetInt("skipIntro", 1);
		// The flag is used up: the first reload skips the intro and the next one plays it again.
		Reload();
		Assert.True(Menu.screenTitle.activeSelf && !Menu.cut1.activeSelf);
		Reload();
		Assert.True(Menu.cut1.activeSelf && !Menu.screenTitle.activeSelf);
	}

	[Fact]
	public void ShowLevelsOpensTheLevelListInsteadOfTheIntro()
	{
		Game.Start();
		PlayerPrefs.SetInt("ShowLevels", 1);
		Reload();
		Play("wait 9");
		// Opening the level list replaces the intro, so cut2 is never shown and the skip button
		// stays hidden.
		Assert.True(Menu.screenLevels.activeSelf && !Menu.skipButton.activeSelf);
		Assert.DoesNotContain("show cut2", Printed);
	}

	[Fact]
	public void ScreensShowAndHideAndTheCreditsLoop()
	{
		Game.Start();
		var menu = Menu;
		Play("wait 8", "Showlevels");
		Assert.True(menu.screenLevels.activeSelf && !menu.screenTitle.activeSelf);
		Play("ShowTop", "ShowCollection");
		Assert.True(menu.screenCollection.activeSelf && !menu.screenTitle.activeSelf);
		Play("ShowCredits");
		// Credits swap the active audio object for the reverse one, and ShowTop swaps it back.
		Assert.True(menu.screenCredits.activeSelf && menu.audioLogicReverse.activeSelf && !menu.audioLogic.activeSelf);
		var credits = GameObject.Find("credits").transform;
		// The credits start at y 0.46, are between 3 and 5 after 20 s, and are back near the start
		// after 37.1 s, so the scroll restarts.
		Assert.Equal(0.46f, credits.position.y, 3);
		Play("wait 20");
		Assert.InRange(credits.position.y, 3, 5);
		Play("wait 17.1");
		Assert.InRange(credits.position.y, 0.46f, 0.5f);
		Play("ShowTop");
		Assert.True(menu.screenTitle.activeSelf && menu.audioLogic.activeSelf && !menu.screenCredits.activeSelf && !menu.audioLogicReverse.activeSelf);
	}

	[Fact]
	public void EachLevelLabelShowsItsBestScore()
	{
		PlayerPrefs.SetInt("Score2-3", 12345);
		Game.Start();
		Play("Showlevels", "wait 0.1");
		// A stored best is formatted with separators, and a level with no best shows 0.
		Assert.Contains("text 2-3: 12,345", Printed);
		Assert.Contains("text 1-1: 0", Printed);
	}

	[Fact]
	public void WebLinksOpenTheirPages()
	{
		Game.Start();
		// Each web-link button prints an open line with its page address.
		Play("WebLinkFacebook", "WebLinkTwitter");
		Assert.Contains("open https://www.facebook.com/examplestudio", Printed);
		Assert.Contains("open https://twitter.com/example_studio", Printed);
	}

	[Fact]
	public void CollectionShowsOnlyCollectedItemsAndNoSpellBeforeAllNine()
	{
		PlayerPrefs.SetInt("banana1", 1);
		PlayerPrefs.SetInt("fish2", 1);
		Game.Start();
		Play("wait 8");
		var after = Mark();
		Play("ShowCollection", "CastTheSpell", "wait 5");
		Assert.NotNull(GameObject.Find("banana1"));
		Assert.NotNull(GameObject.Find("fish2"));
		Assert.Null(GameObject.Find("tako3"));
		// With only two of the nine items collected, the spell shows only the first caption and
		// does not play the ending.
		Assert.NotNull(GameObject.Find("caption1"));
		Assert.DoesNotContain("show caption2", after());
		Assert.DoesNotContain("show cut2", after());
	}

	[Fact]
	public void WithAllNineTheSpellPlaysTheEndingAndReturnsWithoutTheIntro()
	{
		Game.Start("collectedAll");
		Play("wait 8", "ShowCollection");
		var anim = Find<collectedItemAnim>("_scriptHelper");
		Assert.True(anim.button.activeSelf && anim.texts[1].activeSelf);
		var cat = anim.cats[0].transform;
		float start = cat.position.x, target = anim.cats[0].GetComponent<moveCats>().target.position.x;
		var after = Mark();
		Play("CastTheSpell", "wait 7");
		// After 7 s the cat must be at least one unit closer to its target than where it started.
		Assert.True(Math.Abs(cat.position.x - target) < Math.Abs(start - target) - 1);
		Play("wait 12");
		Assert.Equal(0, anim.catCreditsHolder.transform.position.y, 2);
		Play("wait 22");
		var shown = new[] { "show caption3", "show caption4", "show caption5", "show cut2", "show cut3", "show catCredits", "scene mainMenu" };
		// Every line must appear and their positions must already be in ascending order, so the
		// ending plays captions, cuts, cat credits and then the menu in that order.
		var at = shown.Select(line => after().IndexOf(line)).ToArray();
		Assert.True(at.All(i => i >= 0) && at.SequenceEqual(at.OrderBy(i => i)), after());
		// Returning from the ending opens the title directly, without the intro.
		Assert.True(Menu.screenTitle.activeSelf && !Menu.cut1.activeSelf);
	}

	[Fact]
	public void MuteSilencesTheMenu()
	{
		Game.Start("mute");
		Play("SkipIntro", "ShowCollection");
		// Mute sets the listener volume and the collection animation's effects volume to 0.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Find<collectedItemAnim>("_scriptHelper").effectsVol);
	}
}
