/*
 * Drives whole levels through the Harness. Each test starts the game, presses a level button or
 * places prefabs at the player, advances time with "wait" steps and then checks object state,
 * PlayerPrefs and the printed log. The static properties look up live components by object name on
 * every read, so they still resolve after Reload or a scene change. Enter, AtPlayer and Fall are
 * the shared steps for reaching a running level, handing the player a pickup and dropping off the
 * level.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Harness
{
	/// <summary>
	/// Each read searches the scene again, so a value is never carried over from an earlier scene.
	/// </summary>
	static gameSettings Settings { get { return Find<gameSettings>("script helper"); } }
	static logicEvents Logic { get { return Find<logicEvents>("script helper"); } }
	static levelBuilder Builder { get { return Find<levelBuilder>("script helper"); } }
	static GameObject Runner { get { return GameObject.Find("player"); } }

	/// <summary>
	/// The 0.6 s wait covers both the 0.3 s fade and the scene load that the first test checks, so
	/// the level scene is in place when Enter returns.
	/// </summary>
	static void Enter(string button, params string[] flags)
	{
		Game.Start(flags);
		Play(button, "wait 0.6");
	}

	/// <summary>A copy of the prefab where the player stands, as if the player ran into it.</summary>
	static GameObject AtPlayer(GameObject prefab, float dx = 0, float dy = 0)
	{
		// dx and dy shift the copy from the player's position, so a pattern can be placed so that
		// the player runs into it.
		return (GameObject)Object.Instantiate(prefab, Runner.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);
	}

	static void Fall()
	{
		// Only y changes: -12 puts the player below the platforms, and the 0.1 s wait gives the
		// game time to react to the fall.
		Runner.transform.position = new Vector3(Runner.transform.position.x, -12, 0);
		Play("wait 0.1");
	}

	[Fact]
	public void EachLevelButtonWritesItsSettingsFadesAndLoadsItsWorld()
	{
		Game.Start();
		// Nine buttons are covered. W3L2, for example, should save LevelLength 250, MaxSpeed 10,
		// MaxGapX 3, MaxLives 4 and LevelInPlay 32.
		for (int world = 1; world <= 3; world++)
			for (int level = 1; level <= 3; level++)
			{
				Reload();
				var after = Mark();
				Play("LoadLevelW" + world + "L" + level, "wait 0.3");
				// Halfway through, the fade is over half dark but no level scene has been loaded
				// yet, so the load waits for the fade.
				Assert.True(iTween.cameraFadeAmount > 0.5f && !after().Contains("scene level"));
				Play("wait 0.3");
				Assert.Contains("scene level0" + world, after());
				Assert.Equal(new[] { 100, 250, 500 }[level - 1], PlayerPrefs.GetInt("LevelLength"));
				Assert.Equal(5 * level, PlayerPrefs.GetInt("MaxSpeed"));
				Assert.Equal(new[] { 1, 3, 7 }[level - 1], PlayerPrefs.GetInt("MaxGapX"));
				Assert.Equal(world == 1 ? 3 : 4, PlayerPrefs.GetInt("MaxLives"));
				Assert.Equal(1, PlayerPrefs.GetInt("MaxCollectables"));
				Assert.Equal(world * 10 + level, PlayerPrefs.GetInt("LevelInPlay"));
			}
	}

	[Fact]
	public void LevelStartsAfterTheCountdownWithTheCatsCarried()
	{
		// Two cats saved for world 2 join the runner, giving three leaders and two lives.
		PlayerPrefs.SetInt("catsForW2", 2);
		Enter("LoadLevelW2L2");
		Assert.True(iTween.cameraFadeAmount > 0.5f);
		Assert.Equal(3, Logic.leaderList.Count);
		Assert.Equal(2, Logic.lives);
		Assert.False(Settings.levelMoving);
		Play("wait 5");
		Assert.True(Settings.levelMoving && Runner.rigidbody.velocity.x > 0);
		// IndexOf must be above 0, so something is printed before the welcome. The welcome must
		// come before the countdown, and music must start after both.
		int welcome = Printed.IndexOf("sound welcome 1"), countdown = Printed.IndexOf("sound countdown 1");
		Assert.True(welcome > 0 && countdown > welcome && Printed.LastIndexOf("music play") > countdown);
	}

	[Fact]
	public void FirstLevelOfAWorldBringsNoCats()
	{
		// The saved cats are ignored on level 1 of a world, so only the runner leads and there are
		// no lives.
		PlayerPrefs.SetInt("catsForW1", 2);
		Enter("LoadLevelW1L1");
		Assert.Single(Logic.leaderList);
		Assert.Equal(0, Logic.lives);
	}

	[Fact]
	public void RunningSpeedsUpAndTheViewFollows()
	{
		Enter("LoadLevelW1L2");
		var hills = Enumerable.Range(0, 2).Select(i => GameObject.Find("midground1-" + i).transform).ToArray();
		JumpAtGaps(20);
		var view = GameObject.Find("Main Camera").transform;
		Assert.InRange(Settings.speed, 4.5f, 10.3f);
		// The camera stays a fifth of offsetWidth ahead of the runner, checked to 3 decimals.
		Assert.Equal(Runner.transform.position.x + Settings.offsetWidth / 5, view.position.x, 3);
		Assert.True(Settings.progressbar.pixelInset.width > 0 && Settings.nekoMarker.pixelInset.x > -466);
		Assert.True(GameObject.Find("foreground1").renderer.material.mainTextureOffset.x < -1);
		Assert.All(hills, h => Assert.InRange(h.position.x, view.position.x - 21, view.position.x + 21));
		Assert.Equal(Color.blue, GameObject.Find("gradient1").GetComponent<MeshFilter>().mesh.colors[3]);
		Assert.Equal(0.3f, GameObject.Find("gradientbg1").GetComponent<MeshFilter>().mesh.colors[2].r, 3);
	}

	[Fact]
	public void JumpThenDoubleJumpThenLand()
	{
		Enter("LoadLevelW1L1");
		Play("wait 6");
		var after = Mark();
		Play("tap", "wait 0.2");
		Assert.True(Runner.rigidbody.velocity.y > 0);
		Assert.Equal("jumping", Runner.renderer.material.name);
		// A tap and two more presses give only two jump sounds, so a third jump in the air is
		// refused.
		Play("jump", "wait 0.1", "jump", "wait 0.1");
		Assert.Equal(2, Regex.Matches(after(), "sound jump 0.83").Count);
		Play("wait 1.2");
		Assert.Contains("sound land 0.83", after());
		// The animation frame must move on after landing, so the running sprite is playing again.
		float frame = Runner.renderer.material.mainTextureOffset.x;
		Play("wait 0.2");
		Assert.Equal("running", Runner.renderer.material.name);
		Assert.NotEqual(frame, Runner.renderer.material.mainTextureOffset.x);
	}

	[Fact]
	public void TheLevelIsBuiltAheadAndRemovedBehind()
	{
		Enter("LoadLevelW1L1");
		var placed = new System.Collections.Generic.List<(Transform at, float x, float width)>();
		// The callback records each platform the first time it appears, with its x and width, and
		// returns Settings.turkey, the value the turkey test treats as the level being done.
		JumpAtGaps(40, () => {
			placed.AddRange(Engine.scene.Where(g => g.GetComponent<platform>() != null && placed.All(p => p.at != g.transform))
				.Select(g => (g.transform, g.transform.position.x, g.renderer.bounds.size.x)));
			return Settings.turkey;
		});
		Assert.Equal("safePlatform(Clone)", placed[0].at.name);
		Assert.Equal(-8, placed[0].x);
		var ends = placed.Where(p => p.at.name == "endPlatform(Clone)").ToList();
		// The end platform sits at LevelLength minus a quarter of 16: 100 - 4 = 96.
		Assert.Equal(100 - 16 / 4f, Assert.Single(ends).x);
		// The gap from one platform's right edge to the next platform's x must stay between 0.5
		// and 1.01 on this level, where MaxGapX is 1.
		for (int i = 1; placed[i].x < ends[0].x; i++)
			Assert.InRange(placed[i].x - placed[i - 1].x - placed[i - 1].width, 0.5f, 1.01f);
		var view = GameObject.Find("Main Camera").transform.position.x;
		// A destroyed Unity object compares as false, so only platforms still in the scene are
		// kept. All of them must lie less than 4 offsetWidths behind the camera.
		var standing = placed.Select(p => p.at).Where(p => p).ToList();
		Assert.True(placed.Count > standing.Count && standing.All(p => p.position.x > view - 4 * Settings.offsetWidth));
		Assert.Equal(standing.Sum(p => p.GetComponent<platform>().mySpace), Settings.widthOfCurrentPlatforms, 2);
		Assert.InRange(Builder.livesSpawned, 1, 3);
		Assert.True(Builder.firstLevelLiveSpawned && Builder.collectablesSpawned <= 1);
	}

	[Fact]
	public void PickupsScoreAndShowOnTheHud()
	{
		Enter("LoadLevelW1L1");
		Play("wait 6");
		AtPlayer(Builder.starPatterns[0], -3, -0.8f);
		Play("wait 0.1");
		Assert.Equal(1, Settings.stars);
		Assert.Equal(50, Settings.score);
		// The clone is renamed so that collecting it writes the "fish2" key.
		AtPlayer(Builder.collectableObjects[4]).name = "fish2";
		AtPlayer(Builder.pileOfCats[0]);
		Play("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("fish2"));
		Assert.Equal(1, Logic.lives);
		var cat = Assert.Single(Logic.leaderList.Skip(1));
		Assert.True(cat.transform.position.x < Runner.transform.position.x);
		// "apple" is not an item, so collecting it must leave the prefs file without that name.
		Logic.Collected("apple");
		Assert.DoesNotContain("apple", System.IO.File.ReadAllText(PlayerPrefs.File));
		foreach (var line in new[] { "sound star 0.83", "text stars: 1", "sound itemGet 3", "sound extraLife 4", "text lives: Lives: 1" })
			Assert.Contains(line, Printed);
		// The last score line must equal the rounded distance plus the score, formatted with
		// separators: for example, 1234.6 and 50 give "1,285".
		var score = Regex.Matches(Printed, "text score: (.*)").Last().Groups[1].Value;
		Assert.Equal((Mathf.Round(Settings.distanceTravelled) + Settings.score).ToString("n0"), score);
	}

	[Fact]
	public void FallingWithALifeLosesACatAndRespawns()
	{
		Enter("LoadLevelW1L1");
		Play("wait 6");
		AtPlayer(Builder.pileOfCats[0]);
		Play("wait 0.5");
		var after = Mark();
		Fall();
		Assert.Equal(0, Logic.lives);
		Assert.Single(Logic.leaderList);
		Assert.True(Settings.cameraFreeze && !Settings.levelMoving);
		Play("wait 1.1");
		var ground = Settings.lastPlatform.position;
		Assert.Equal(ground.x, Runner.transform.position.x, 2);
		Assert.InRange(Runner.transform.position.y, ground.y, ground.y + 1.01f);
		Play("wait 0.6");
		Assert.True(Settings.levelMoving);
		// Carriage returns are removed so that \n matches the log on any line-ending style.
		Assert.Matches("music pause\n.*sound fell 0.5\n.*sound fujiko_fall 3\n(.|\n)*music play", after().Replace("\r", ""));
	}

	[Fact]
	public void FallingWithoutALifeEndsTheGame()
	{
		Enter("LoadLevelW1L2");
		// The cats are set after entering, so the game-over reset is what sets them back to 0.
		PlayerPrefs.SetInt("catsForW1", 2);
		Play("wait 6");
		var after = Mark();
		Fall();
		Assert.Contains("sound fujiko_gameover 3", after());
		Assert.Equal(0, PlayerPrefs.GetInt("catsForW1"));
		Play("wait 2.1");
		Assert.Contains("scene mainMenu", after());
		Assert.True(Find<mainMenu>("menu").screenLevels.activeSelf);
	}

	[Fact]
	public void TheTurkeyCompletesTheLevelAndSavesTheBest()
	{
		Enter("LoadLevelW1L1");
		int before = 0;
		JumpAtGaps(60, () => { if (!Settings.turkey) before = Settings.score; return Settings.turkey; });
		// The runner is not counted as a cat. Two cats, for example, add 500 + 200 at the turkey.
		int cats = Logic.leaderList.Count - 1;
		Play("wait 0.1");
		Assert.Equal(before + 500 + 100 * cats, Settings.score);
		Play("wait 3.5");
		int best = PlayerPrefs.GetInt("Score1-1");
		Assert.True(best > 600);
		Assert.Equal(cats, PlayerPrefs.GetInt("catsForW1"));
		foreach (var line in new[] { "sound levelComplete 0.83", "leaderboard Score1-1 " + best, "scene mainMenu", "text 1-1: " + best.ToString("n0") })
			Assert.Contains(line, Printed);
	}

	[Fact]
	public void SetScoreKeepsABetterBestAndSavesTheCatsForTheWorld()
	{
		Enter("LoadLevelW2L2");
		PlayerPrefs.SetInt("Score2-2", 100);
		// With no cats saved, the runner plus this object gives two leaders, which is saved as one
		// cat for world 2.
		Logic.leaderList.Add(new GameObject("cat"));
		Logic.scoreTotal = 50;
		// 50 is below the stored best of 100, so false is returned and the best stays, but the
		// cats are still saved.
		Assert.False(Logic.SetScore());
		Assert.Equal(100, PlayerPrefs.GetInt("Score2-2"));
		Assert.Equal(1, PlayerPrefs.GetInt("catsForW2"));
		Logic.scoreTotal = 150;
		Assert.True(Logic.SetScore());
		Assert.Equal(150, PlayerPrefs.GetInt("Score2-2"));
		// Only the current world's cat key is written, so world 1 keeps 0.
		Assert.Equal(0, PlayerPrefs.GetInt("catsForW1"));
	}

	[Fact]
	public void SubmitHighscoreEndsOnlyOnceTheLeaderboardAnswers()
	{
		Game.Start();
		var submit = new GameObject("submit").AddComponent<SCR_SubmitHighscore>();
		// The value 23 becomes the key Score2-3. The coroutine is still running until the 0.04 s
		// wait lets the leaderboard answer.
		var done = submit.StartCoroutine(submit.UpdateHighscores(23, 4321));
		Assert.Contains("leaderboard Score2-3 4321", Printed);
		Assert.False(done.done);
		Play("wait 0.04");
		Assert.True(done.done);
	}

	[Fact]
	public void TheHintShowsOnTheFirstLevelOfALaunchOnly()
	{
		Enter("LoadLevelW1L1");
		Play("wait 2.5");
		Assert.NotNull(GameObject.Find("hint"));
		Play("wait 1");
		Assert.Null(GameObject.Find("hint"));
		// After a reload within the same launch, a different level shows no hint.
		Reload();
		Play("LoadLevelW1L2", "wait 0.6");
		Assert.Null(GameObject.Find("hint"));
	}

	[Fact]
	public void MuteSilencesEverySoundInALevel()
	{
		Enter("LoadLevelW1L1", "mute");
		AtPlayer(Builder.pileOfCats[0]);
		JumpAtGaps(12);
		var sounds = Regex.Matches(Printed, "sound (\\w+) (.*)").Select(m => m.Groups[2].Value.Trim()).ToList();
		// Every sound must be played at volume 0. More than five sounds are required so that the
		// check cannot pass on an empty list.
		Assert.True(sounds.Count > 5 && sounds.All(v => v == "0"), Printed);
	}
}
