using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each of the game's jobs, from the start panel.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void Launch_FirstTurnsSoundOnAndGivesDiamonds_SixthShowsTheRatePrompt()
	{
		// Before any scene loads, the first-launch defaults already hold: full sound and music
		// volume and 20 diamonds.
		Assert.Equal(1f, AudioManager.SoundVolume);
		Assert.Equal(1f, AudioManager.MusicVolume);
		Assert.Equal(20, PlayerDiamondInfo.PlayerMoneyDiamonds);
		SceneManager.LoadScene("Main");
		// LoadScene only takes effect at the end of a frame, so two frames build the scene and run
		// its Awake and Start.
		Host.Run(0.04f);
		Assert.Equal(1, GameInfo.LaunchTimes);
		// Launches two to five must not show the rate prompt, and the sixth must. Each check runs
		// before its own launch, so the last one covers the fifth.
		for (int launch = 2; launch <= 6; ++launch)
		{
			Assert.DoesNotContain("[Rate]", Output);
			Launch();
		}
		Assert.Contains("[Rate]", Output);
		// FirstLaunch is logged exactly once in six launches, and the starting diamonds are not
		// granted again.
		Assert.Single(Output.Split('\n'), l => l.Contains("[Analytics] FirstLaunch"));
		Assert.Equal(20, PlayerDiamondInfo.PlayerMoneyDiamonds);
	}

	[Fact]
	public void StartRun_PreparesTheRoad_AnyKeyStartsPlay()
	{
		// The banner goes up on the start panel and must be the last ad line once play begins.
		Assert.Contains("[Ad] banner shown", Output);
		Click("Start");
		Host.Run(1);
		Assert.False(Shown("StartPanel"));
		Assert.True(Shown("PC"));
		Assert.False(Shown("Mobile"));
		// Three pipes stand 200 units apart ahead of the ship at the start.
		Assert.Equal(new[] { 150f, 350f, 550f }, Pipes());
		Key(KeyCode.Space, 0.04f);
		Assert.True(Shown("HUD"));
		Assert.True(Shown("Pause"));
		Assert.False(Shown("OperateTipsPanel"));
		// includeInactive is true, so these panels must be absent from the UI tree, not just
		// hidden.
		Assert.Null(GameObject.Find("UI").GetComponentInChildren<SettingPanel>(true));
		Assert.Null(GameObject.Find("UI").GetComponentInChildren<SelectAirshipPanel>(true));
		Assert.EndsWith("[Ad] banner closed", Output.Trim());
	}

	static float[] Pipes()
	{
		// Ascending z of the active pipes, nearest first, so [0] is the next pipe the ship will
		// pass.
		return Host.ActiveComponents<BlackHolePipe>().Select(p => p.transform.position.z).OrderBy(z => z).ToArray();
	}

	[Fact]
	public void Fly_SteersRoundTheTube_MovesPassedPipesToTheFront()
	{
		Play();
		float z = Ship.position.z;
		// Half a second of A turns the ship to about 180 degrees round the tube and moves it 25
		// units forward, 50 units a second.
		Key(KeyCode.A, 0.5f);
		Assert.InRange(ShipAngle, 178, 182);
		Assert.Equal(z + 25, Ship.position.z, 2);
		// The pipe road controller follows the ship's z, and the planet generator keeps 300 units
		// ahead of it.
		Assert.Equal(Ship.position.z, GameObject.Find("PipeRoadController").transform.position.z, 0);
		Assert.Equal(Ship.position.z + 300, GameObject.Find("PlanetGenerator").transform.position.z, 0);

		var first = Host.ActiveComponents<BlackHolePipe>().OrderBy(p => p.transform.position.z).First();
		var trail = first.GetComponentInChildren<TrailRenderer>();
		FlySafely(() => first.transform.position.z != 150);
		// A passed pipe jumps one spacing beyond the last: 150 goes to 550 + 200 = 750.
		Assert.Equal(750, first.transform.position.z);
		Assert.False(trail.enabled);
		// Its trail is off and cleared right after the jump so no streak is drawn across the gap,
		// and after about three seconds it is back with a two-second trail.
		Assert.Equal(0, trail.time);
		float moved = Time.time;
		FlySafely(() => Time.time - moved > 3.1f);
		Assert.True(trail.enabled);
		Assert.Equal(2, trail.time);
		FlySafely(() => Pipes()[0] != 350);
		// After the second pipe moves as well, the road reads 550, 750, 950.
		Assert.Equal(new[] { 550f, 750f, 950f }, Pipes());
	}

	[Fact]
	public void Planets_OneEveryInterval_FromTheGalaxyEntriesByRange()
	{
		Play();
		// No planet by 1.4 s, one by 1.6 s and a second by 3.1 s, about 1.5 s apart.
		Host.Run(1.4f);
		Assert.Empty(Host.ActiveComponents<PlanetBlockBase>());
		Host.Run(0.2f);
		Assert.Single(Host.ActiveComponents<PlanetBlockBase>());
		Host.Run(1.5f);
		Assert.Equal(2, Host.ActiveComponents<PlanetBlockBase>().Length);
		var entries = GameObject.Find("MilkyWay(Clone)").GetComponent<PlanetEntries>().entries;
		foreach (var planet in Host.ActiveComponents<SinglePlanet>())
		{
			// Each planet's entry is found by the material of its Sphere child, and its health and
			// reward must lie within that entry's inclusive ranges.
			var entry = entries.Single(e => e.planetMaterial == planet.transform.Find("Sphere").GetComponent<Renderer>().material);
			Assert.InRange(planet.health.currentHealth, entry.health.start, entry.health.end);
			Assert.InRange(planet.reward.reward, entry.reward.start, entry.reward.end);
			// The reward stays hidden until the planet dies.
			Assert.False(planet.reward.gameObject.activeSelf);
		}
	}

	[Fact]
	public void Shoot_HitsOnlyThePlanetAheadOnTheRing_UntilItDiesAndShowsItsReward()
	{
		Play();
		Host.Run(1.6f);
		var planet = NextPlanet();
		int health = planet.health.currentHealth;
		// Aimed 90 degrees round the ring from the planet, shots must miss it all the way to 90
		// units short of it.
		Chase(() => MainScene.Angle(planet.transform.position) + 90, true, () => Ship.position.z > planet.transform.position.z - 90);
		Assert.Equal(health, planet.health.currentHealth);
		Chase(planet, true, () => planet.health.currentHealth < health);
		// One hit lowers health without killing, so a kill takes more than one shot.
		Assert.False(planet.health.isDead);
		Chase(planet, true, () => planet.health.isDead);
		Assert.True(planet.reward.gameObject.activeSelf);
		Host.Run(0.5f);
		// Within half a second the shown reward scales up to 35, to one decimal place.
		Assert.Equal(35, planet.reward.transform.localScale.x, 1);
	}

	[Fact]
	public void Rewards_FlyingThroughAddsTheDiamondsOnce_TheDeadPlanetIsHarmless()
	{
		Play();
		Host.Run(1.6f);
		var planet = NextPlanet();
		var reward = planet.reward;
		Chase(planet, true, () => planet.health.isDead);
		int diamonds = reward.reward;
		// Flying through the dead planet without shooting ends 5 units past it and must not end
		// the run.
		Chase(planet, false, () => Ship.position.z > planet.transform.position.z + 5);
		Assert.Equal(20 + diamonds, PlayerDiamondInfo.PlayerMoneyDiamonds);
		Assert.Equal(diamonds, Ship.GetComponent<PlayerController>().Rewards);
		Assert.True(reward.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.5f);
		Assert.False(reward.gameObject.activeSelf);
		// The diamonds are added once: they are unchanged after the reward hides.
		Assert.Equal(20 + diamonds, PlayerDiamondInfo.PlayerMoneyDiamonds);
		Assert.True(Shown("HUD"));
	}

	[Fact]
	public void Exp_EachSpawnPointPassedAddsOneOnTheHud()
	{
		Play();
		// The Exp text is unset until the first spawn point is passed, then counts 1 past z 410
		// and 2 past z 490.
		Assert.Null(TextOf("Exp"));
		FlySafely(() => Ship.position.z > 410);
		Assert.Equal("1", TextOf("Exp"));
		FlySafely(() => Ship.position.z > 490);
		Assert.Equal("2", TextOf("Exp"));
	}

	[Fact]
	public void Crash_EndsTheRun_GameOverShowsExpAndDiamonds_ReportsTheTotal_ShowsAds()
	{
		// A stored 150 EXP shows that the totals add this run's EXP to the saved points.
		PlayerLevelInfo.PlayerExpPoints = 150;
		Play();
		FlySafely(() => Ship.position.z > 420);
		// Flying into a live planet without shooting ends the run.
		Chase(NextPlanet(), false, () => Shown("GameOverPanel"));
		// One more frame lets the game-over panel fill in its texts.
		Host.Frame();
		int exp = GameController.Instance.GetComponent<MainGameController>().CheckPointExp;
		Assert.True(exp > 0);
		Assert.Equal("EXP: " + exp, TextOf("EXP"));
		Assert.Equal("Your EXP: " + (150 + exp), TextOf("YourEXP"));
		// 150 plus this run's EXP must still be below the 300 shown as the next level's threshold.
		Assert.Equal("Next EXP: 300", TextOf("NextEXP"));
		Assert.Equal("+" + Ship.GetComponent<PlayerController>().Rewards, TextOf("Diamonds"));
		// Both leaderboards get the total EXP, not just this run's. Google Play is refused because
		// no user is signed in.
		Assert.Contains("[Leaderboard] " + (150 + exp) + " reported to YOUR_DREAMLO_LEADERBOARD_ID", Output);
		Assert.Contains("[Social] no signed-in user: score " + (150 + exp) + " for YOUR_GOOGLE_PLAY_LEADERBOARD_ID", Output);
		Assert.Contains("[Ad] interstitial shown, try 1", Output);
		Assert.EndsWith("[Ad] banner shown at Bottom", Output.Trim());
		Assert.False(Shown("HUD"));
		Assert.False(Shown("PausePanel"));
		float z = Ship.position.z;
		Host.Run(0.5f);
		// After the crash the ship does not move on.
		Assert.Equal(z, Ship.position.z);
	}

	[Fact]
	public void AfterTheGame_RankingShowsTheBoard_ReplayStartsAtOnce_HomeShowsTheStartPanel()
	{
		Play();
		Crash();
		Click("Ranking");
		// Ranking prints the board's best score as the last line of output.
		Assert.Matches(@"\[Leaderboard\] YOUR_DREAMLO_LEADERBOARD_ID: best \d+$", Output.Trim());
		Click("Replay");
		Host.Run(0.1f);
		// Replay skips the start panel and goes straight to the operate tips, with the ship back
		// at z 0.
		Assert.True(Shown("OperateTipsPanel"));
		Assert.False(Shown("StartPanel"));
		Assert.False(Shown("GameOverPanel"));
		Assert.Equal(0, Ship.position.z);
		Key(KeyCode.Space, 0.04f);
		Crash();
		Click("Home");
		Host.Run(0.1f);
		Assert.True(Shown("StartPanel"));
		Assert.False(Shown("OperateTipsPanel"));
	}

	[Fact]
	public void Pause_StopsTimeWithTheBanner_ResumeRestarts_TheAppInTheBackgroundPauses()
	{
		Play();
		Click("Pause");
		float z = Ship.position.z;
		Host.Run(1);
		// Pause stops the ship completely for a whole second of frames.
		Assert.Equal(z, Ship.position.z);
		Assert.True(Shown("Resume"));
		Assert.False(Shown("Pause"));
		Assert.EndsWith("[Ad] banner shown at Bottom", Output.Trim());
		Click("Resume");
		// Resuming closes the banner that pausing showed.
		Assert.EndsWith("[Ad] banner closed", Output.Trim());
		Host.Run(0.2f);
		Assert.True(Ship.position.z > z);
		Host.PauseApplication(true);
		// Sending the app to the background pauses the game as the button does: time scale 0 and
		// Resume shown.
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Resume"));
	}

	[Fact]
	public void Settings_SoundRateShareAndClose()
	{
		Click("Setting");
		Host.Run(1);
		Assert.True(Shown("On"));
		Assert.False(Shown("Off"));
		// Sound toggles from 1 to 0 and swaps the On and Off icons.
		Click("Sound");
		Assert.Equal(0, AudioManager.SoundVolume);
		Assert.True(Shown("Off"));
		Assert.False(Shown("On"));
		Click("Vote");
		Assert.Contains("[OpenURL] https://itunes.apple.com/app/idYOUR_IOS_APP_ID", Output);
		Click("Share");
		// Share copies the share text to the clipboard and hands it to the share sheet.
		Assert.Equal(RollyVortexGameDelegate.shareText, GUIUtility.systemCopyBuffer);
		Assert.Contains("[Share] " + RollyVortexGameDelegate.shareText, Output);
		Click("SettingClose");
		Host.Run(1);
		Assert.True(Shown("StartPanel"));
		Assert.False(Shown("SettingPanel"));
	}

	[Fact]
	public void AirshipShop_PricesTipsPurchaseVideoUnlockAndFly()
	{
		Click("Airship");
		Host.Run(1);
		Assert.Equal("Pick a ship", TextOf("Tips"));
		Assert.Equal("15", GameObject.Find("Swift").GetComponent<ShipModelItem>().priceView.text);
		Assert.Equal("Sold Out", GameObject.Find("Ghost").GetComponent<ShipModelItem>().priceView.text);
		Assert.True(Shown("Phantom", "AD"));
		Assert.False(Shown("Falcon", "Price"));

		Click("Titan");
		// With 20 diamonds, Titan's price of 60 leaves Purchase disabled, and the panel shows
		// balance over price.
		Assert.False(GameObject.Find("Purchase").GetComponent<Button>().interactable);
		Assert.Equal("20/60", TextOf("Text"));
		Click("Swift");
		Assert.False(Shown("Titan", "Border"));
		Assert.True(Shown("Swift", "Border"));
		Assert.Equal("15", TextOf("Text"));
		Click("Purchase");
		Assert.True(Shown("Fly"));
		Assert.False(Shown("Swift", "Price"));
		// Buying Swift for 15 leaves 20 - 15 = 5 diamonds and plays the hub's sound.
		Assert.Equal(5, PlayerDiamondInfo.PlayerMoneyDiamonds);
		Assert.True(SingletonHub.Instance.GetComponent<AudioSource>().isPlaying);
		Click("Swift");
		// Clicking an owned ship again only resets the tips.
		Assert.Equal("Pick a ship", TextOf("Tips"));

		Click("Nova");
		Assert.Equal("Lev. 1/3", TextOf("Tips"));
		Click("Comet");
		Assert.StartsWith("On sale after ", TextOf("Tips"));
		Click("Ghost");
		Assert.Equal("Sold out", TextOf("Tips"));
		Click(ShipModelItem.unlockLaterModelId);
		Assert.Equal("Unlocks later", TextOf("Tips"));

		Click("Phantom");
		// The Phantom offer waits for a reward video, and loading one here turns it into the watch
		// prompt.
		Assert.Equal("Loading video...", TextOf("Text"));
		AdManager.Instance.GetInsertTypeAdHub().LoadRewardVideo(true);
		Assert.Equal("Watch a video to unlock", TextOf("Text"));
		Click("PlayAD");
		Assert.True(Shown("Fly"));
		Click("Fly");
		// Fly replaces the ship with a clone of the chosen prefab and returns to the start panel.
		Assert.Equal("Phantom(Clone)", Ship.gameObject.name);
		Assert.True(Shown("StartPanel"));
	}

	[Fact]
	public void GalaxyChoice_SwapsTheGalaxyAndMovesTheBorder()
	{
		Click("Galaxy");
		Host.Run(1);
		Assert.True(Shown("MilkyWay", "Border"));
		Assert.False(Shown("Andromeda", "Border"));
		Click("Andromeda");
		Assert.False(Shown("MilkyWay", "Border"));
		Assert.True(Shown("Andromeda", "Border"));
		Assert.Equal("AndromedaSky", RenderSettings.skybox.name);
		// Choosing a galaxy swaps the sky and points both the pipe road and the planet generator
		// at a new galaxy clone. The old MilkyWay clone is destroyed.
		Assert.Equal("Andromeda(Clone)", GameObject.Find("PipeRoadController").GetComponent<PipeRoadController>().prefabProvider.gameObject.name);
		Assert.Equal("Andromeda(Clone)", GameObject.Find("PlanetGenerator").GetComponent<PlanetGenerator>().planetProvider.gameObject.name);
		Assert.Null(GameObject.Find("MilkyWay(Clone)"));
		Click("ComingSoon");
		// ComingSoon changes nothing: the border and the selected galaxy stay on Andromeda.
		Assert.True(Shown("Andromeda", "Border"));
		Assert.Equal("Andromeda", GalaxyHub.Instance.SelectedGalaxyName);
		Click("GalaxyClose");
		Assert.True(Shown("StartPanel"));
	}

	[Fact]
	public void ShipFigures_FromMovementAndAllGuns()
	{
		// Instantiating the prefab outside a run checks the figures its PlayerStatus derives from
		// movement and guns alone.
		var status = Object.Instantiate(AirshipFactory.getAirshipEntry("Swift").prefab).GetComponent<PlayerStatus>();
		Assert.Equal(216, status.ShipSpeed, 3);
		Assert.Equal(220, status.ShipAngleSpeed);
		Assert.Equal(13, status.ShootSpeed);
		Assert.Equal(0.5f, status.MaxShootRange);
		Assert.Equal(30, status.WeaponDamage);
	}
}
