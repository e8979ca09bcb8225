using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicTests : Game
{
	static ControlScript Hero()
	{
		return Play.Player().GetComponent<ControlScript>();
	}

	static PlayerStats Stats()
	{
		return Play.Player().GetComponent<PlayerStats>();
	}

	static ControlBasics Control()
	{
		return Find<ControlBasics>();
	}

	/// <summary>Opens the level and waits out the time before the hero takes input.</summary>
	static ControlScript Ready()
	{
		// 160 frames outlast the start delay. InputWaitsForTheStart shows that input is still
		// ignored 10 frames in.
		Open(Scenes.Level, 160);
		return Hero();
	}

	static void Place(ControlScript hero, float x, float y, int facing)
	{
		// Host.Frame lets the new place and facing take effect before any input.
		hero.transform.position = new Vector3(x, y, 0);
		hero.animationDirection = facing;
		Host.Frame();
	}

	static void Hold(float x, int frames)
	{
		// y 100 is in screen pixels. x 400 lies in the right half of the 480-wide screen, which
		// jumps; the tests slash with x 100.
		Play.Press(x, 100);
		Host.RunFrames(frames);
		Play.Release();
	}

	static bool TextShown(string name)
	{
		return GameObject.Find(name).GetComponent<GUIText>().enabled;
	}

	static string Playing(ControlScript hero)
	{
		return hero.transform.GetComponentInChildren(typeof(Animation)).animation.playing;
	}

	[Fact]
	public void HeroWalksByAxisOrTiltAndJumpsByTheRightHalf()
	{
		ControlScript hero = Ready();
		Input.horizontalAxis = 1;
		Host.RunFrames(20);
		Assert.True(hero.transform.position.x > 0.5f);
		Assert.True(Said("sound: walkingSound"));
		Input.horizontalAxis = 0;
		float x = hero.transform.position.x;
		// A positive y tilt moves the hero left, so x must fall.
		Input.acceleration = new Vector3(0, 0.1f, 0);
		Host.RunFrames(20);
		Assert.True(hero.transform.position.x < x);
		Input.acceleration = Vector3.zero;
		Hold(400, 15);
		Assert.True(hero.transform.position.y > 1.2f);
	}

	[Fact]
	public void InputWaitsForTheStartAndTiltHasADeadZoneAndAClamp()
	{
		Open(Scenes.Level, 10);
		Input.horizontalAxis = 1;
		Host.Frame();
		Assert.Equal(0, Hero().motor.inputMoveDirection.x);
		Input.horizontalAxis = 0;
		ControlScript hero = Ready();
		// -0.03 lies in the dead zone and gives no movement. -0.5 is expected to stop at 0.64.
		Input.acceleration = new Vector3(0, -0.03f, 0);
		Host.Frame();
		Assert.Equal(0, hero.motor.inputMoveDirection.x);
		Input.acceleration = new Vector3(0, -0.5f, 0);
		Host.Frame();
		Assert.Equal(0.64f, hero.motor.inputMoveDirection.x, 3);
	}

	[Fact]
	public void PadButtonsSteerWhenControlsAreNotTilt()
	{
		Open(Scenes.Level);
		Assert.False(Shown("buttonPadRight"));
		// Set before Ready, because with the default setting the pad is hidden.
		ControlBasics.controlsType = 1;
		ControlScript hero = Ready();
		Assert.True(Shown("buttonPadRight"));
		Rect pad = Play.Button("buttonPadRight").screenRect;
		Play.Press(pad.x + 5, pad.y + 5);
		Host.RunFrames(5);
		Play.Release();
		Assert.True(hero.transform.position.x > 0.1f);
	}

	[Fact]
	public void HeroStopsAtAnEdgeForAWhileThenWalksOff()
	{
		ControlScript hero = Ready();
		// The ground spans x -6 to 6. Walking right from 5, the hero must halt before 6.25 and
		// only fall after the wait.
		Place(hero, 5, 0.52f, 0);
		Input.horizontalAxis = 1;
		Host.RunFrames(30);
		Assert.True(hero.motor.grounded);
		Assert.True(hero.transform.position.x < 6.25f);
		Assert.Equal("edge", Playing(hero));
		Host.RunFrames(60);
		Assert.True(hero.transform.position.y < 0);
	}

	[Fact]
	public void HeroClimbsInAClimbable()
	{
		ControlScript hero = Ready();
		// x 4 is inside the climbable trigger, which spans y 0 to 4.
		Place(hero, 4, 0.52f, 0);
		Hold(400, 20);
		float y = hero.transform.position.y;
		Assert.True(y > 1);
		Host.RunFrames(5);
		Assert.Equal(y, hero.transform.position.y, 2);
		Assert.Equal("climbstand", Playing(hero));
	}

	[Fact]
	public void HeroSlidesDownAWallAndBouncesOffItOnceInTheCooldown()
	{
		ControlScript hero = Ready();
		// The wall's inner face is x -6. At -5.5, with half-width 0.4, the hero's side is 0.1 from
		// it.
		Place(hero, -5.5f, 5, 1);
		hero.motor.jumping.jumping = true;
		Host.RunFrames(5);
		Assert.Equal("slide", Playing(hero));
		Assert.True(hero.motor.movement.velocity.y > -0.5f);
		Hold(400, 3);
		// A wall jump gives exactly (4, 4, 0). A second one 20 frames later falls within the
		// cooldown and gives no push right.
		Assert.Equal(new Vector3(4, 4, 0).ToString(), hero.motor.movement.velocity.ToString());
		Host.RunFrames(20);
		Place(hero, -5.5f, 5, 1);
		hero.motor.movement.velocity = new Vector3(0, -1, 0);
		Hold(400, 3);
		Assert.True(hero.motor.movement.velocity.x <= 0);
	}

	[Fact]
	public void ASlashKillsEnemiesOpensChestsAndBreaksIceIntoAThrownBlock()
	{
		ControlScript hero = Ready();
		// Facing 1 reaches the enemy at x -2 and the chest at -4.5, both on the left. Facing 0
		// reaches the ice at x 2.
		Place(hero, -1.2f, 0.52f, 1);
		Hold(100, 1);
		Host.RunFrames(20);
		Assert.Null(GameObject.Find("enemy"));
		Place(hero, -3.7f, 0.52f, 1);
		Hold(100, 1);
		Host.RunFrames(20);
		Assert.Null(GameObject.Find("chest"));
		Place(hero, 1.2f, 0.52f, 0);
		Hold(100, 1);
		Host.RunFrames(40);
		Assert.Null(GameObject.Find("ice obstacle"));
		Assert.True(hero.iceObstacleHeld.active);
		PlayerStats stats = Stats();
		// 350 points = 100 for the enemy + 200 for the chest + 50 for the block.
		Assert.Equal(new[] { 1, 100, 1, 200, 1, 50, 350 }, new[] { stats.numEnemies, stats.scoreEnemies, stats.numPickups, stats.scorePickups, stats.numBlocks, stats.scoreBlocks, stats.points });
		Hold(100, 1);
		Host.Frame();
		GameObject thrown = Host.Objects().Single(go => go.name == "thrown ice");
		Assert.True(thrown.rigidbody.velocity.x > 5);
		Assert.False(hero.iceObstacleHeld.active);
	}

	[Fact]
	public void RocketHammerAndJumpPowerUpActOnTheHero()
	{
		ControlScript hero = Ready();
		hero.SpawnRocket();
		Host.RunFrames(20);
		Assert.True(hero.hasRocket);
		Assert.True(hero.transform.position.y > 2);
		hero.SpawnHammer();
		Host.Frame();
		Assert.True(hero.hasPowerHammer);
		Assert.False(hero.woodHammer.active);
		hero.powerupJumpTimer = 0;
		Host.RunFrames(10);
		Assert.True(Stats().isPoweruppedJump);
		Assert.Equal(2, hero.motor.jumping.baseHeight);
	}

	[Fact]
	public void PushBackMakesImmuneSoDamageWaitsAndDropsTheBlock()
	{
		ControlScript hero = Ready();
		PlayerStats stats = Stats();
		// Lives start at 2 (the HUD shows life2), so one hit leaves 1. The hit after PushBack is
		// absorbed by immunity.
		stats.Damage(1);
		Assert.Equal(1, stats.lives);
		Place(hero, 1.2f, 0.52f, 0);
		Hold(100, 1);
		Host.RunFrames(40);
		Assert.True(hero.iceObstacleHeld.active);
		hero.PushBack(0);
		Host.Frame();
		Assert.False(hero.iceObstacleHeld.active);
		Assert.True(stats.isImmune);
		Assert.Equal(-0.3f, hero.motor.inputMoveDirection.x, 3);
		stats.Damage(1);
		Assert.Equal(1, stats.lives);
		Assert.True(Said("sound: hitSound"));
	}

	[Fact]
	public void WindPlatformsAndBouncesMoveTheHero()
	{
		ControlScript hero = Ready();
		Place(hero, -5.7f, 0.52f, 1);
		hero.PushBackWind(0);
		Assert.Equal(-5.7f, hero.transform.position.x, 3);
		hero.PushBackWind(1);
		// PushBackWind(1) moves x by 0.04, from -5.7 to -5.66. PushBackWind(0) does not move the
		// hero.
		Assert.Equal(-5.66f, hero.transform.position.x, 3);
		hero.PushBackPlatform(0);
		Assert.Equal(0, hero.motor.movement.velocity.x);
		hero.PushBackPlatform(1);
		Assert.Equal(3, hero.motor.movement.velocity.x);
		hero.StopJump();
		Assert.Equal(Vector3.zero.ToString(), hero.motor.movement.velocity.ToString());
		hero.BounceBack();
		Host.Frame();
		Assert.True(hero.motor.movement.velocity.y > 1);
		GameObject platform = new GameObject("platform above");
		platform.transform.position = hero.transform.position + new Vector3(0, 0.8f, 0);
		platform.AddComponent<Collider>().tag = "platform";
		hero.PushBackWind(2);
		Assert.Equal(0, hero.motor.movement.gravity);
		Assert.Equal(1, Stats().lives);
	}

	[Fact]
	public void HudShowsGetReadyThenGoAndTheLivesAchievementAndPowerUp()
	{
		Open(Scenes.Level, 2);
		Assert.Equal("Level 1 Get ready", Text("getReadyText"));
		Host.RunFrames(150);
		Assert.Equal("GO!", Text("getReadyText"));
		Host.RunFrames(200);
		Assert.False(TextShown("getReadyText"));
		Assert.Equal("Points: 0", Text("pointsText"));
		GUITexture lives = Play.Button("lifesImages");
		Assert.Equal("life2", lives.texture.name);
		Stats().lives = 1;
		// The lives image lags: it still shows life2 after 3 frames and life1 after 13.
		Host.RunFrames(3);
		Assert.Equal("life2", lives.texture.name);
		Host.RunFrames(10);
		Assert.Equal("life1", lives.texture.name);
		GameHud hud = Find<GameHud>();
		hud.achievementTimer = 0;
		hud.achivementName = "First climb";
		Host.Frame();
		Assert.Equal("First climb", Text("achievementText"));
		Assert.True(Shown("achievementsImage"));
		Stats().isPoweruppedJump = true;
		Host.Frame();
		Assert.True(Shown("powerupJumpImage"));
	}

	[Fact]
	public void PauseResumeAndTheSettingsThatLast()
	{
		Open(Scenes.Level, 2);
		Play.Tap("pausedButtonImage");
		Assert.True(Shown("pausedBgImage") && Shown("buttonResume") && Shown("buttonReload") && Shown("buttonExit"));
		Play.Tap("buttonResume");
		Assert.False(Control().isPaused);
		Host.Broadcast("OnApplicationPause");
		Assert.True(Control().isPaused);
		Play.Tap("gearOffImage");
		Host.RunFrames(60);
		Play.Tap("soundOnImage");
		Play.Tap("musicOnImage");
		Play.Tap("vibOnImage");
		Assert.False(Said("vibrate"));
		Play.Tap("vibOffImage");
		Assert.True(Said("vibrate"));
		// Sound and music were tapped off (0) and vibration back on (1). Reload reads these back,
		// overriding the ON set just before it.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("Sound_on_off"), PlayerPrefs.GetInt("Music_on_off"), PlayerPrefs.GetInt("Vibrate_on_off") });
		ControlBasics.soundOnOff = ControlBasics.ON;
		Play.Tap("buttonReload");
		Host.Frame();
		Assert.Equal(ControlBasics.OFF, ControlBasics.soundOnOff);
		Assert.Equal(ControlBasics.OFF, ControlBasics.musicOnOff);
		Assert.False(Control().isPaused);
		Play.Tap("pausedButtonImage");
		Play.Tap("buttonExit");
		Assert.True(Said("no such scene: levelselection"));
	}

	[Fact]
	public void LosingAllLivesEndsInGameOver()
	{
		ControlScript hero = Ready();
		Stats().Damage(3);
		Assert.Equal(ControlBasics.GAME_LOST, Control().gameState);
		Host.RunFrames(100);
		Assert.Equal("game over", Text("finalScoreText"));
		Assert.True(Shown("buttonReload") && Shown("buttonExit") && Shown("emptyStarImage"));
		Assert.Equal("lifeDead", Play.Button("lifesImages").texture.name);
		Play.Tap("buttonReload");
		Assert.Equal(ControlBasics.GAME_RUNNING, Control().gameState);
	}

	[Fact]
	public void WinningCountsTheScoreUpAwardsStarsAndLeadsOn()
	{
		ControlScript hero = Ready();
		Stats().points = 400;
		Control().gameState = ControlBasics.GAME_WON;
		Host.RunFrames(5);
		// 400 points + 200 for lives = 600. The text counts up to it over the following frames.
		Assert.Equal(600, Stats().finalPoints);
		Assert.NotEqual("600 pts", Text("finalScoreText"));
		Host.RunFrames(100);
		Assert.Equal("600 pts", Text("finalScoreText"));
		Assert.Equal("lives+200", Text("extraScoreLivesText"));
		Assert.True(Shown("goldStarImage"));
		Assert.Equal(new Vector3(0.2f, 0.5f, 0).ToString(), Play.Button("progressSelectorImage").transform.position.ToString());
		Host.RunFrames(100);
		Assert.True(hero.transform.position.z < -1);
		Play.Tap("buttonResume");
		Assert.Equal(1, ControlBasics.currentLevelNumber);
		Assert.True(Said("no such scene: level2"));
	}

	[Theory]
	[InlineData(0, 100, 300, "silverStarImage", false)]
	[InlineData(0, 200, 400, "middleStarImage", false)]
	[InlineData(ControlBasics.SURVIVAL, 100, 600, "goldStarImage", true)]
	[InlineData(ControlBasics.CHALLENGE, 100, 600, "goldStarImage", true)]
	public void FinalScoreAddsLivesAndDoublesInHardModes(int mode, int points, int final, string star, bool doubled)
	{
		// Set before Ready, so the level opens in that mode.
		ControlBasics.gameplayMode = mode;
		Ready();
		Stats().points = points;
		Control().gameState = ControlBasics.GAME_WON;
		Host.RunFrames(100);
		Assert.Equal(final, Stats().finalPoints);
		Assert.True(Shown(star));
		Assert.Equal(doubled, TextShown("extraScoreModeText"));
	}
}
