/*
 * Plays the runner game end to end as xUnit tests. Each test resets the engine through Start and
 * reaches a run through Play. It then advances time with Host.Run or Host.Step, sends keys, swipes
 * and button handler names through Scene.Command, and checks the status line, printed lines,
 * objects and the prefs file. The helpers all measure from Scene.Runner at the moment they are
 * called, so placed objects land relative to wherever the runner stands. Tests run one at a time
 * because Time, Input and PlayerPrefs hold static state that concurrent tests would share.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's level on a torn-down engine with its own prefs file, and plays
/// it through the stand-in's frames, keys, swipes and the calls the game's buttons make.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new class instance for every test, so each test gets its own prefs file name
	/// and a record saved in one test never reaches another.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	/// <summary>
	/// PlayerPrefs loads its dictionary from Host.PrefsFile on first access, so the path is set
	/// after the reset and before Scene.Start reads any settings.
	/// </summary>
	void Start(PaymentType payment = PaymentType.Banner)
	{
		Host.Reset();
		Host.PrefsFile = prefs;
		Scene.Start(payment);
	}

	/// <summary>
	/// The 1.1 seconds carry the game past the Loading screen, which is still up at 0.9, into the
	/// Menu; only then does pressing Play act as the menu's button would.
	/// </summary>
	void Play()
	{
		Start();
		Host.Run(1.1f);
		Scene.Command("MenuState.OnPlayClick");
	}

	static T Runner<T>() { return Scene.Runner.GetComponent<T>(); }

	/// <summary>
	/// Read fresh on every use, because the runner moves each frame and a restart replaces
	/// Scene.Runner.
	/// </summary>
	static Vector3 At { get { return Scene.Runner.transform.position; } }

	static GameObject Drop(GameObject prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Puts an obstacle ahead units along z and side units along x from the runner; the hit test
	/// uses a side of 0.9 to show that an off-centre obstacle costs no heart.
	/// </summary>
	static GameObject Obstacle(float ahead, float side = 0f)
	{
		return Drop(Runner<ObjectGenerator>().ObstaclePrefabs[0], At + new Vector3(side, 0f, ahead));
	}

	static GameObject Bonus(float ahead)
	{
		return Drop(Runner<ObjectGenerator>().BonusPrefabs[0], At + new Vector3(0f, 0f, ahead));
	}

	/// <summary>
	/// Steps at most 64 * 60 = 3840 frames and stops early once done holds; the final assert fails
	/// the test instead of looping forever if the condition never comes true.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 64 * 60 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	/// <summary>
	/// With HP at 1 and the score preset, one obstacle 3 units ahead takes the last heart, so the
	/// run ends with exactly scores as its result once the state reads Loose.
	/// </summary>
	static void GameOver(int scores)
	{
		Runner<CollisionDamager>().HP = 1;
		Runner<CollectableManager>().Scores = scores;
		Obstacle(3f);
		RunUntil(() => TGUI.Instance.State == "Loose");
	}

	/// <summary>
	/// Returns a snapshot array, so objects destroyed later stay in it and test false as bools.
	/// </summary>
	static Transform[] Named(string prefix)
	{
		return Host.Components().OfType<Transform>().Where(t => t.name.StartsWith(prefix)).ToArray();
	}

	/// <summary>
	/// The "| " on both sides makes the match whole: "Menu [Best: 0]" does not match a screen that
	/// also lists [RateUs].
	/// </summary>
	static void Screen(string shown)
	{
		Assert.Contains("| " + shown + " |", Scene.Status());
	}

	[Fact]
	public void StartUpShowsLoadingThenTheMenuAndTheAdsOnlyInTheBannerBuild()
	{
		// The switch from Loading to Menu falls between 0.9 and 1.1 seconds, and the banner object
		// is active only in the Banner build.
		Start();
		Host.Run(0.9f);
		Screen("Loading");
		Host.Run(0.2f);
		Screen("Menu [Best: 0] [RateUs] [DisableAds]");
		Assert.True(TTemplateManager.Instance.BannerObject.activeSelf);
		Start(PaymentType.Free);
		Host.Run(1.1f);
		Assert.False(TTemplateManager.Instance.BannerObject.activeSelf);
	}

	[Fact]
	public void TheMenuShowsTheRecordSavedAcrossGamesAndStarts()
	{
		Start();
		Host.Run(1.1f);
		Scene.Command("MenuState.OnPlayClick");
		// The second Play resets the engine but keeps this test's prefs file, so the best of 7
		// survives and the lower 3 does not replace it.
		GameOver(7);
		Scene.Command("GameMenuState.OnBackClick");
		Screen("Menu [Best: 7] [RateUs] [DisableAds]");
		Play();
		GameOver(3);
		Scene.Command("GameMenuState.OnBackClick");
		Screen("Menu [Best: 7] [RateUs] [DisableAds]");
	}

	[Fact]
	public void PlayShowsTheGameAndStartsRowsSteeringAndSpeedUp()
	{
		Play();
		Screen("GameUI [Heart1] [Heart2] [Heart3]");
		Assert.True(Runner<InputManager>().enabled);
		// After 5.5 seconds rows have spawned and the pusher has sped up past StartSpeed.
		Host.Run(5.5f);
		Assert.NotEmpty(Named("Obstacle(Clone)").Concat(Named("Bonus(Clone)")));
		Assert.True(Runner<Pusher>().Speed > Runner<Pusher>().StartSpeed);
	}

	[Fact]
	public void TrackPiecesKeepAppearingAheadAndGoWhenFarBehind()
	{
		Start();
		Host.Run(20f);
		Transform[] pieces = Named("Track(Clone)");
		// Some piece must lie more than 60 ahead of the runner, and no piece may trail it by more
		// than 120.
		Assert.Contains(pieces, p => p.position.z > At.z + 60f);
		Assert.All(pieces, p => Assert.True(At.z - p.position.z <= 120f));
	}

	[Fact]
	public void RowsAppearAheadInTheThreeLanesChancesRiseEachStretchAndFarRowsGo()
	{
		Play();
		ObjectGenerator rows = Runner<ObjectGenerator>();
		float bonus = rows.BonusChance, obstacle = rows.ObstacleChance;
		Host.Run(5.5f);
		Transform[] spawned = Named("Obstacle(Clone)").Concat(Named("Bonus(Clone)")).ToArray();
		Assert.All(spawned, s => Assert.Contains(s.position.x, new[] { -2.5f, 0f, 2.5f }));
		// Rows sit only in lanes at x -2.5, 0 and 2.5, on z multiples of 10 ahead of the runner,
		// and after 5.5 seconds each chance has risen by exactly one step.
		Assert.All(spawned, s => Assert.True(s.position.z > At.z && s.position.z % 10f == 0f));
		Assert.Equal(bonus + rows.BonusChanceChange, rows.BonusChance);
		Assert.Equal(obstacle + rows.ObstacleCnanceChange, rows.ObstacleChance);
		// A jump of 1000 along z leaves every spawned object far behind, and one Step is enough
		// for all of them to be destroyed.
		Scene.Runner.transform.position += new Vector3(0f, 0f, 1000f);
		Host.Step();
		Assert.All(spawned, s => Assert.False(s));
	}

	[Theory]
	[InlineData(0f)]
	[InlineData(1f)]
	public void RowsNeverRepeatALanesObstacleNorFillARowNorPutTwoBonuses(float bonusOverObstacle)
	{
		Play();
		ObjectGenerator rows = Runner<ObjectGenerator>();
		// With both chances at 1, every cell would be filled if the row rules did not stop it; the
		// two theory cases set the coefficient to 0 and to 1.
		rows.ObstacleChance = rows.BonusChance = 1f;
		rows.BonusObstacleCoeff = bonusOverObstacle;
		rows.Generate(new Vector3(0f, 0f, 1000f), 100f);
		// Reads ten rows at z 1080 through 1170 in steps of 10, each a three-letter string over
		// the lanes -2.5, 0, 2.5 with O for an obstacle, B for a bonus and - for empty.
		string[] grid = Enumerable.Range(0, 10).Select(r => new string(new[] { -2.5f, 0f, 2.5f }.Select(x =>
			Named("Obstacle(Clone)").Any(t => t.position.Equals(new Vector3(x, 0f, 1080f + r * 10f))) ? 'O'
			: Named("Bonus(Clone)").Any(t => t.position.Equals(new Vector3(x, 0f, 1080f + r * 10f))) ? 'B' : '-').ToArray())).ToArray();
		for (int r = 0; r < grid.Length; r++)
		{
			Assert.NotEqual("OOO", grid[r]);
			Assert.True(grid[r].Count(c => c == 'B') <= 1, grid[r]);
			// A lane may not hold an obstacle in two rows running; row 0 has no row before it to
			// compare with.
			Assert.True(r == 0 || Enumerable.Range(0, 3).All(lane => grid[r][lane] != 'O' || grid[r - 1][lane] != 'O'), string.Join("|", grid));
		}
	}

	[Fact]
	public void KeysAndSwipesChangeLaneAndJumpOneJumpAtATime()
	{
		Play();
		// Steps that pass the end of a lane change or a jump between frames.
		Runner<HorizontalMover>().Speed = 6f;
		Runner<Jumper>().Speed = 3f;
		Scene.Command("LeftArrow");
		Host.Run(0.2f);
		Assert.Equal(-2.5f, At.x);
		// A swipe of 100 by 20 is mostly sideways and brings the runner back to the centre lane,
		// while 0 100 and 10 100 are mostly upward and act as jumps.
		Scene.Command("swipe 100 20");
		Host.Run(0.2f);
		Assert.Equal(0f, At.x);
		Scene.Command("Space");
		Host.Run(0.25f);
		// Sent 0.25 seconds into the jump, this swipe must not add a second one: the peak stays at
		// 1.5 and the runner lands at 0. Once it has landed, a new swipe jumps again.
		Scene.Command("swipe 0 100");
		float top = 0f;
		for (int i = 0; i < 64; i++, Host.Step())
			top = Math.Max(top, At.y);
		Assert.Equal(1.5f, top);
		Assert.Equal(0f, At.y);
		Scene.Command("swipe 10 100");
		Host.Run(0.25f);
		Assert.True(At.y > 0f);
	}

	[Fact]
	public void LaneChangesStayWithinTheThreeLanesOneAtATime()
	{
		Play();
		Scene.Command("RightArrow");
		Scene.Command("RightArrow");
		Host.Run(0.2f);
		Scene.Command("RightArrow");
		Host.Run(0.2f);
		Assert.Equal(2f, Runner<HorizontalMover>().CurrentLine);
		Assert.Equal(2.5f, At.x);
		for (int i = 0; i < 3; i++, Host.Run(0.2f))
			Scene.Command("LeftArrow");
		Assert.Equal(0f, Runner<HorizontalMover>().CurrentLine);
		Assert.Equal(-2.5f, At.x);
	}

	[Fact]
	public void ABonusAddsItsScoresTimesTheMultiplierWithSoundAndEffectAndGoes()
	{
		Play();
		GameObject bonus = Bonus(3f);
		Host.Run(0.5f);
		// The first bonus gives 5 at multiplier 1, and afterwards the multiplier is 2.
		Assert.Equal(5, Runner<CollectableManager>().Scores);
		Assert.Equal(2, Runner<CollectableManager>().ScoresMod);
		Assert.Contains("sound bonus", Host.Printed);
		Assert.Single(Named("BonusEffect(Clone)"));
		Assert.False(bonus);
	}

	[Fact]
	public void TheMultiplierAppliesBeforeItGrowsAndStopsAtItsMaximum()
	{
		Play();
		Runner<CollectableManager>().MaxScoresMod = 2;
		Bonus(3f);
		Bonus(5f);
		Bonus(7f);
		Host.Run(1f);
		// Worked example: 5×1, then 5×2, then 5×2 capped at MaxScoresMod 2, giving 25.
		Assert.Equal(5 + 10 + 10, Runner<CollectableManager>().Scores);
		Assert.Equal(2, Runner<CollectableManager>().ScoresMod);
	}

	[Fact]
	public void AHitTakesAHeartResetsSpeedAndMultiplierAndStopsTheRunnerForAWhile()
	{
		Play();
		Host.Run(2f);
		Runner<CollectableManager>().ScoresMod = 4;
		Obstacle(3f);
		RunUntil(() => Runner<CollisionDamager>().HP == 2);
		Screen("GameUI [Heart1] [Heart2]");
		// A hit sets speed to 10 and the multiplier back to 1.
		Assert.Equal(10f, Runner<Pusher>().Speed);
		Assert.Equal(1, Runner<CollectableManager>().ScoresMod);
		float z = At.z;
		// The runner stays still for more than 0.9 seconds and moves again by 1.1.
		Host.Run(0.9f);
		Assert.Equal(z, At.z);
		Host.Run(0.2f);
		Assert.True(At.z > z);
	}

	[Fact]
	public void OnlyHitsStraightAheadCountAndNoneUntilTheSafeTimeWhileBlinking()
	{
		Play();
		CollisionDamager damager = Runner<CollisionDamager>();
		Obstacle(3f, 0.9f);
		Host.Run(1f);
		Assert.Equal(3, damager.HP);
		Obstacle(3f);
		RunUntil(() => damager.HP == 2);
		// 1.2 seconds after the first hit the runner still blinks, so its renderer goes off in
		// some frame and the new obstacle costs nothing; a second later blinking has ended and a
		// hit counts again.
		Host.Run(1.2f);
		Obstacle(3f);
		bool blinked = false;
		for (int i = 0; i < 64; i++, Host.Step())
			blinked |= !damager._renderer.enabled;
		Assert.True(blinked);
		Assert.Equal(2, damager.HP);
		Host.Run(1f);
		Assert.True(damager._renderer.enabled);
		Obstacle(3f);
		RunUntil(() => damager.HP == 1);
	}

	[Fact]
	public void GameOverPlaysItsSoundSavesTheRecordAndShowsTheScoresOnTheLooseScreen()
	{
		Play();
		GameOver(7);
		Screen("Loose [You got 7 scores!]");
		Assert.Contains("sound game_over", Host.Printed);
		// PlayerPrefs.Save writes one key=value line per entry, so the record appears as scores=7.
		Assert.Contains("scores=7", File.ReadAllLines(prefs));
		float z = At.z;
		Host.Run(1f);
		Assert.Equal(z, At.z);
	}

	[Fact]
	public void PauseFreezesResumeGoesOnRestartPlaysAgainAndBackShowsTheMenu()
	{
		Play();
		Scene.Command("GameUIState.OnPauseClick");
		Screen("GameMenu");
		float z = At.z;
		Host.Run(1f);
		Assert.Equal(z, At.z);
		Scene.Command("GameMenuState.OnResumeClick");
		Host.Run(0.5f);
		Assert.True(At.z > z);
		Scene.Command("GameUIState.OnPauseClick");
		// The old runner is kept to show that Restart builds a new one by the next Step.
		GameObject runner = Scene.Runner;
		Scene.Command("GameMenuState.OnRestartClick");
		Host.Step();
		Assert.NotSame(runner, Scene.Runner);
		Screen("GameUI [Heart1] [Heart2] [Heart3]");
		Assert.True(Runner<Pusher>().InGame && Runner<InputManager>().enabled && Runner<ObjectGenerator>().enabled);
		Scene.Command("GameUIState.OnPauseClick");
		Scene.Command("GameMenuState.OnBackClick");
		Host.Step();
		Screen("Menu [Best: 0] [RateUs] [DisableAds]");
		// Back from the pause menu turns off pushing, input and row spawning.
		Assert.False(Runner<Pusher>().InGame || Runner<InputManager>().enabled || Runner<ObjectGenerator>().enabled);
	}

	[Fact]
	public void SoundAndMusicSwitchOffAndOn()
	{
		Play();
		// The AudioSource enabled setter prints only on a real change, so music off adds Music:
		// stopped once, and sound off silences the bonus.
		Scene.Command("TGUI.SetSoundOff");
		Scene.Command("TGUI.SetMusicOff");
		Bonus(3f);
		Host.Run(0.5f);
		Assert.DoesNotContain("sound bonus", Host.Printed);
		Assert.Contains("Music: stopped", Host.Printed);
		Scene.Command("TGUI.SetSoundOn");
		Scene.Command("TGUI.SetMusicOn");
		Bonus(3f);
		Host.Run(0.5f);
		Assert.Contains("sound bonus", Host.Printed);
		// Both Music lines are now printed, so the last one decides the current state.
		Assert.Equal("Music: playing", Host.Printed.Last(l => l.StartsWith("Music")));
	}

	[Fact]
	public void RateUsOpensTheStoreLinkOfTheBuildThenHides()
	{
		Start();
		Host.Run(1.1f);
		Scene.Command("RateUsInterface.Click");
		Assert.Contains("open https://store.example.com/runner?build=banner", Host.Printed);
		// After the click the RateUs button is gone from the menu.
		Screen("Menu [Best: 0] [DisableAds]");
	}

	[Fact]
	public void DisableAdsOpensThePaidBuildsLinkOfTheSameStore()
	{
		Start();
		Host.Run(1.1f);
		Scene.Command("DisableAdsInterface.Click");
		Assert.Contains("open https://store.example.com/runner?build=paid", Host.Printed);
	}

	[Theory]
	[InlineData(PaymentType.Free, TargetType.GooglePlay, "Menu [Best: 0]")]
	[InlineData(PaymentType.Paid, TargetType.GooglePlay, "Menu [Best: 0] [RateUs]")]
	[InlineData(PaymentType.Banner, TargetType.Amazon, "Menu [Best: 0]")]
	public void StoreButtonsHideWithoutAnEntryALinkOrTheBannerBuild(PaymentType payment, TargetType target, string menu)
	{
		Start(payment);
		// The target is set after Start but before the menu appears at 1.1 seconds, so the menu's
		// buttons follow it.
		TAppSettings.Instance.Target = target;
		Host.Run(1.1f);
		Screen(menu);
	}

	[Fact]
	public void BannersRefreshTheUIRisesAndAnInterstitialShowsWhenASessionEnds()
	{
		Start();
		Host.Run(1.1f);
		// In the banner build the UI root is raised 50 units off the bottom.
		Assert.Equal(50f, ((RectTransform)TGUI.Instance.Root.transform).offsetMin.y);
		Host.Run(30f);
		Assert.Equal(2, Host.Printed.Count(l => l == "banner banner-unit-1 loaded at Bottom"));
		Assert.Contains("banner banner-unit-1 destroyed", Host.Printed);
		Scene.Command("MenuState.OnPlayClick");
		Scene.Command("GameUIState.OnPauseClick");
		Scene.Command("GameMenuState.OnBackClick");
		// Ending a session shows the loaded interstitial, destroys it and loads the next one, in
		// that order.
		Assert.Equal(new[] { "loaded", "shown", "destroyed", "loaded" },
			Host.Printed.Where(l => l.StartsWith("interstitial")).Select(l => l.Split(' ').Last()));
	}

	[Fact]
	public void WithoutRequestsInterstitialsShowOnATimerAndTestModeNamesTheTestDevice()
	{
		Start();
		AdMobBanner ads = TTemplateManager.Instance.BannerObject.GetComponent<AdMobBanner>();
		// With requests off and an interval of 10, interstitials show on a timer, and 11.1 seconds
		// are enough for two.
		ads.InterstitialByRequest = false;
		ads.InterstitialInterval = 10;
		ads.TestMode = true;
		Host.Run(1.1f);
		Assert.Contains("banner banner-unit-1 loaded at Bottom for test device test-device-1", Host.Printed);
		Host.Run(10f);
		Assert.Equal(2, Host.Printed.Count(l => l == "interstitial interstitial-unit-1 shown"));
	}

	[Fact]
	public void ChangeStateSkipsTheShownStateAndCustomUIShowsOnlyTheStartAndCustomStates()
	{
		Start();
		Host.Run(1.1f);
		TGUI.ChangeState("Menu");
		// Asking for the state already shown prints no second change line.
		Assert.Equal(1, Host.Printed.Count(l => l == "UI: Change state to 'Menu'"));
		Start();
		// With CustomUI set before the menu appears, a GameUI request lands on Custom and shows
		// nothing, marked "-", while Loading still shows.
		TGUI.Instance.CustomUI = true;
		Host.Run(1.1f);
		TGUI.ChangeState("GameUI");
		Assert.Equal("Custom", TGUI.Instance.State);
		Screen("-");
		TGUI.ChangeState("Loading");
		Screen("Loading");
	}

	[Fact]
	public void AClickedButtonPlaysItsEffectAfterAPause()
	{
		Start();
		Scene.Command("Button.OnMouseDown");
		Host.Run(0.3f);
		Assert.Empty(Named("ButtonEffect(Clone)"));
		Host.Run(0.2f);
		// The effect is not there at 0.3 seconds and by 0.5 appears once at (0, 1, 5).
		Assert.Equal(new Vector3(0f, 1f, 5f), Named("ButtonEffect(Clone)").Single().position);
	}

	[Fact]
	public void ASpinningBonusTurnsAboutItsPositionOrItsBoundsCentre()
	{
		Start();
		GameObject bonus = Drop(Runner<ObjectGenerator>().BonusPrefabs[0], new Vector3(10f, 0f, 50f));
		Host.Run(1f);
		// In the default mode the bonus keeps its position, and after one second its forward
		// points along +x.
		Assert.Equal(new Vector3(10f, 0f, 50f), bonus.transform.position);
		Assert.True(Vector3.Distance(bonus.transform.forward, new Vector3(1f, 0f, 0f)) < 0.01f);
		// With the bounds centre moved 1 unit off the object, BoundsCenterMode turns it about that
		// centre, which carries its position more than 1 unit away.
		bonus.GetComponent<Renderer>().localBounds = new Bounds(new Vector3(1f, 0f, 0f));
		bonus.GetComponent<RotatorScript>().BoundsCenterMode = true;
		Host.Run(1f);
		Assert.True(Vector3.Distance(bonus.transform.position, new Vector3(10f, 0f, 50f)) > 1f);
	}

	[Fact]
	public void PlayerSettingsLoadAtStartAndSaveOnChangeWithEvents()
	{
		// Written before Start, in the key=value lines PlayerPrefs reads.
		File.WriteAllLines(prefs, new[] { "Sound=0", "Music=1", "scores=12" });
		Start();
		Assert.False(TPlayerSettings.Instance.SoundStatus);
		Assert.True(TPlayerSettings.Instance.MusicStatus);
		Assert.Equal(12, TPlayerSettings.Instance.MaxScores);
		bool? music = null;
		TPlayerSettings.Instance.OnMusicChanged += value => music = value;
		Scene.Command("TGUI.SetMusicOff");
		Assert.False(music);
		Assert.Contains("Music=0", File.ReadAllLines(prefs));
		// The record keeps the highest value: 20, then 15, leaves scores=20 saved.
		TPlayerSettings.SetScores(20);
		TPlayerSettings.SetScores(15);
		Assert.Contains("scores=20", File.ReadAllLines(prefs));
	}
}
