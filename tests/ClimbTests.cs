/*
 * Drives the cave scene frame by frame through Host and Play and checks climbing, bouncing, walls,
 * pickups, scoring and the game-over and pause screens. Most tests start from Ready, then place or
 * move the player, run frames and read the result from the player, GameController statics,
 * PlayerPrefs, on-screen text and the lines in Host.said. Climb moves the player by hand rather
 * than through physics, so the tests that use it exercise only the camera and spawning. Input
 * values set by a test are reset by the Game constructor before the next test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClimbTests : Game
{
	static PlayerController Player()
	{
		return Play.Player().GetComponent<PlayerController>();
	}

	/// <summary>
	/// Matches whole names only, so numbered objects such as floor 0 are not counted under floor.
	/// </summary>
	static int Count(string name)
	{
		return Host.Objects().Count(go => go.name == name);
	}

	/// <summary>Lifts the player a step a frame, so that the camera follows it up.</summary>
	static void Climb(int frames, float step)
	{
		// Each frame sees a new height. For example, 110 frames at 0.4 lift the player 44 units
		// above where it started.
		for (int i = 0; i < frames; i++)
		{
			Play.Player().transform.position += new Vector3(0, step, 0);
			Host.Frame();
		}
	}

	/// <summary>
	/// Velocity is cleared too, so motion left over from earlier frames cannot carry the player
	/// away from the spot being set up.
	/// </summary>
	static void Place(PlayerController player, float x, float y)
	{
		player.transform.position = new Vector3(x, y, 0);
		player.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>Opens the cave and runs past the floating start.</summary>
	static PlayerController Ready()
	{
		Open(Scenes.Cave, 121);
		return Player();
	}

	[Fact]
	public void CameraClimbSpawnsBackgroundsAndFloorsAndShowsPoints()
	{
		Open(Scenes.Cave);
		// Climbing 44 units must pull the camera above 30.
		Climb(110, 0.4f);
		Assert.True(Camera.main.transform.position.y > 30);
		// One background is expected for every ten units of camera height, truncated. A camera at
		// 38.7 needs three.
		Assert.Equal((int)(Camera.main.transform.position.y / 10), Count("background"));
		// Floors carry a number after their name, so they are found by prefix. The highest one's
		// height is cut to an int before the score check.
		int top = (int)Host.Objects().Where(go => go.name.StartsWith("floor")).Max(go => go.transform.position.y);
		Assert.True(top > 33 + 8 - 2);
		// The score text is that floor height plus pointEarned, so with top 40 and pointEarned 0
		// it reads points: 40.
		Assert.Equal("points: " + (top + GameController.pointEarned), Text("pointsText").Trim());
	}

	[Fact]
	public void FloorWindowAndPickupUnlockOrder()
	{
		Open(Scenes.Cave);
		// At 2.2 a frame for 110 frames the player climbs 242 units, well past the heights checked
		// below.
		Climb(110, 2.2f);
		// No floor 0 may sit at or above 100 while floor 11 must exist, so low floors are expected
		// to have gone by the time high ones appear.
		Assert.DoesNotContain(Host.Objects(), go => go.name == "floor 0" && go.transform.position.y >= 100);
		Assert.Contains(Host.Objects(), go => go.name == "floor 11");
		GameObject[] pickups = Find<GameController>().pickupPrefabs;
		// Pickup i may never sit below 100 * i + 3, so pickup 2 is barred below 203. Index 0 has
		// no bound.
		for (int i = 1; i < pickups.Length; i++)
			Assert.DoesNotContain(Host.Objects(), go => go.name == pickups[i].name && go.transform.position.y < 100 * i + 3);
		Assert.Contains(Host.Objects(), go => go.name == pickups[1].name);
	}

	[Fact]
	public void PlayerFloatsThenBouncesAndSteers()
	{
		// Opened with 100 frames, the player must still be at its start height of 0.6, to three
		// places.
		Open(Scenes.Cave, 100);
		Player().powerHammer = null;
		Assert.Equal(0.6f, Play.Player().transform.position.y, 3);
		Host.RunFrames(40);
		Assert.True(Play.Player().rigidbody.velocity.y > 0);
		Assert.True(Play.Player().transform.position.y > 1);
		// Steering with the axis must move the player right. With the axis cleared, a tilt through
		// acceleration must move it left past 0, matching the ACCEL controls set by Game.
		Input.horizontalAxis = 0.5f;
		Host.RunFrames(10);
		Assert.True(Play.Player().transform.position.x > 0.5f);
		Input.horizontalAxis = 0;
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Host.RunFrames(20);
		Assert.True(Play.Player().transform.position.x < 0);
	}

	[Fact]
	public void BounceSpeedGrowsWithExtraSpeedAndPowerJump()
	{
		PlayerController player = Ready();
		Transform t = player.transform;
		// The expected speed is 10 + 141 / 35, where integer division gives 4, less one frame of
		// gravity (9.81 * 0.02 = 0.196). That comes to about 13.80.
		player.extraSpeed = 142;
		t.position = new Vector3(0, 0.5f, 0);
		player.rigidbody.velocity = new Vector3(0, -1, 0);
		Host.Frame();
		Assert.Equal(10 + 141 / 35 - 9.81f * 0.02f, player.rigidbody.velocity.y, 2);
		// With the jump timer set, the base in the expectation rises from 10 to 15. extraSpeed is
		// read again because the frames in between may change it.
		player.powerupJumpTimer = 5;
		Host.Frame();
		t.position = new Vector3(0, 0.5f, 0);
		player.rigidbody.velocity = new Vector3(0, -1, 0);
		Host.Frame();
		Assert.Equal(15 + player.extraSpeed / 35 - 9.81f * 0.02f, player.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void WallsPushThePlayerOffAndATapThereIsOneWallJump()
	{
		PlayerController player = Ready();
		// At x -4.05 the player touches the left wall and, one frame later, must be pushed right
		// at exactly 10.
		Place(player, -4.05f, 5);
		Host.Frame();
		Assert.Equal(10, player.rigidbody.velocity.x);
		Place(player, -4.05f, 5);
		// Holding left against the wall for five frames must still leave the player right of -4.3.
		Input.horizontalAxis = -1;
		Host.RunFrames(5);
		Assert.True(player.transform.position.x > -4.3f);
		// A press at the wall is a wall jump. It sets extraSpeed to 70, starts no slash and keeps
		// the push at 10, and on release the player must rise faster than 4.
		Play.Press(100, 100);
		Assert.Equal(70, player.extraSpeed);
		Assert.Equal(0, player.slashTimer);
		Assert.Equal(10, player.rigidbody.velocity.x);
		Play.Release();
		Assert.True(player.rigidbody.velocity.y > 4);
		// A second press must lower extraSpeed, so only one wall jump is granted.
		int speed = player.extraSpeed;
		Play.Press(100, 100);
		Assert.True(player.extraSpeed < speed);
		Play.Release();
	}

	[Fact]
	public void HittingABlockFromBelowBreaksIt()
	{
		PlayerController player = Ready();
		Place(player, -2, 5.5f);
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("block"));
		Assert.True(player.extraSpeed >= 19);
		Assert.Equal("jumphit", player.GetComponentInChildren(typeof(Animation)).animation.playing);
	}

	[Fact]
	public void ATapInTheOpenSlashesAndASlashKillsAnEnemy()
	{
		PlayerController player = Ready();
		// The enemy must still exist after this frame, so the kill below comes from the slash and
		// not from the placement.
		Place(player, 3, 1);
		Host.Frame();
		Assert.NotNull(GameObject.Find("enemy"));
		Play.Press(100, 100);
		Host.Frame();
		Assert.Null(GameObject.Find("enemy"));
		Assert.Equal(50, GameController.pointEarnedEnemies);
		Assert.True(Said("sound: slashSound"));
		Assert.True(GameObject.Find("attakSwoosh").active);
		Play.Release();
	}

	[Fact]
	public void SpeedBarFollowsExtraSpeed()
	{
		PlayerController player = Ready();
		// 151 of the 300 cap gives 0.503, which is 0.50 to two places. 900 must be cut back to
		// 300.
		player.extraSpeed = 151;
		Host.Frame();
		Assert.Equal(0.5f, GameObject.Find("speedBar").transform.localScale.x, 2);
		player.extraSpeed = 900;
		Host.Frame();
		Assert.Equal(300, player.extraSpeed);
	}

	[Fact]
	public void CameraFollowsUpOnlyAndWaterStaysBelowIt()
	{
		PlayerController player = Ready();
		Transform camera = Camera.main.transform;
		// Moving the player to 20 must let the camera climb above 18 within 60 frames.
		player.transform.position = new Vector3(0, 20, 0);
		Host.RunFrames(60);
		float top = camera.position.y;
		Assert.True(top > 18);
		// Water is expected eight units below the camera, floored. A camera at 19.7 puts it at
		// floor(19.2) - 8 = 11.
		Assert.Equal(Mathf.Floor(top - 0.5f) - 8, GameObject.Find("water").transform.position.y, 0);
		// Dropping the player back to 5 must leave the camera no lower.
		player.transform.position = new Vector3(0, 5, 0);
		Host.RunFrames(10);
		Assert.True(camera.position.y >= top);
	}

	[Theory]
	[InlineData(PickupExtreme.pickupTypeEnum.POINTS)]
	[InlineData(PickupExtreme.pickupTypeEnum.POWER_JUMP)]
	[InlineData(PickupExtreme.pickupTypeEnum.ROCKET)]
	[InlineData(PickupExtreme.pickupTypeEnum.MAGNET)]
	[InlineData(PickupExtreme.pickupTypeEnum.MEGA_HAMMER)]
	public void EachPickupIsTakenOnceOnTouch(PickupExtreme.pickupTypeEnum type)
	{
		PlayerController player = Ready();
		// The copy is spawned on the player high in the cave, so the touch happens in the first
		// frame.
		Place(player, 2, 30);
		GameObject prefab = Find<GameController>().pickupPrefabs.First(p => p.GetComponent<PickupExtreme>().pickupType == type);
		GameObject copy = (GameObject)Object.Instantiate(prefab, player.transform.position, Quaternion.identity);
		Host.Frame();
		// Unity's overloaded == reports a destroyed object as null. Assert.Null would see the live
		// C# reference instead.
		Assert.True(copy == null);
		Host.Frame();
		if (type == PickupExtreme.pickupTypeEnum.POINTS)
		{
			Assert.Equal(10, GameController.pointEarnedPickups);
			Assert.True(player.extraSpeed >= 58);
			Assert.Contains(Host.Objects(), go => go.GetComponent<TextMesh>() != null && go.GetComponent<TextMesh>().text == "+10");
		}
		if (type == PickupExtreme.pickupTypeEnum.POWER_JUMP)
			Assert.True(player.hasPowerJump);
		if (type == PickupExtreme.pickupTypeEnum.ROCKET)
			Assert.True(player.rigidbody.velocity.y > 11);
		if (type == PickupExtreme.pickupTypeEnum.MAGNET)
			Assert.True(player.magnetParticle.active);
		if (type == PickupExtreme.pickupTypeEnum.MEGA_HAMMER)
			Assert.True(player.powerHammer.active && !player.woodHammer.active);
	}

	[Fact]
	public void MagnetDrawsPointsToThePlayer()
	{
		PlayerController player = Ready();
		Place(player, 0, 30);
		// The magnet is started directly. The first prefab is placed three units right and must
		// move left within three frames.
		player.SpawnMagnet();
		GameObject prefab = Find<GameController>().pickupPrefabs[0];
		GameObject points = (GameObject)Object.Instantiate(prefab, new Vector3(3, 30, 0), Quaternion.identity);
		Host.RunFrames(3);
		Assert.True(points.transform.position.x < 3);
	}

	[Fact]
	public void FallingIntoTheWaterEndsTheRunAndSavesTheBest()
	{
		PlayerController player = Ready();
		// The sum becomes 2500 plus the floor points, enough for the save, report and coin checks
		// below.
		GameController.pointEarned = 2500;
		Place(player, -3, -5.6f);
		Host.RunFrames(10);
		Assert.Null(Play.Player());
		int sum = 2500 + GameController.pointEarnedFloors;
		Assert.Equal("" + sum, Text("sumPoints"));
		Assert.Equal("Floors = " + GameController.pointEarnedFloors + " pts", Text("floorPoints"));
		Assert.True(Shown("replyButton") && Shown("exitButton") && Shown("gameOverBackground"));
		Assert.Equal(sum, PlayerPrefs.GetInt("extreme score" + Scenes.Cave));
		Assert.Equal(sum + " points, mode 0, level 0", OnlineScoresController.instance.reports.Last());
		// Coins are the sum divided by 100, truncated. A sum of 2540 gives 25.
		Assert.Equal(sum / 100, Find<TapJoyController>().coins);
		Assert.Equal("earned:" + sum / 100, Text("earnedTjCoins"));
		Assert.True(Said("sound: splashSound"));
	}

	[Fact]
	public void OnlyABetterScoreIsSavedAndReported()
	{
		// A stored best of 5000 is above this run's score, so it must stay and no report may be
		// added.
		PlayerPrefs.SetInt("extreme score" + Scenes.Cave, 5000);
		PlayerController player = Ready();
		int reports = OnlineScoresController.instance.reports.Count;
		Place(player, -3, -5.6f);
		Host.RunFrames(10);
		Assert.Equal(5000, PlayerPrefs.GetInt("extreme score" + Scenes.Cave));
		Assert.Equal(reports, OnlineScoresController.instance.reports.Count);
	}

	[Fact]
	public void CoinsAreAwardedOnceAndOnlyAboveTheThreshold()
	{
		PlayerController player = Ready();
		// The sum is set to exactly 2000, which awards no coins. One more point while the screen
		// is up gives 2001 / 100 = 20, and only one award line may be logged.
		GameController.pointEarned = 2000 - GameController.pointEarnedFloors;
		Place(player, -3, -5.6f);
		Host.RunFrames(10);
		Assert.Equal(0, Find<TapJoyController>().coins);
		GameController.pointEarned += 1;
		Host.RunFrames(10);
		Assert.Equal(20, Find<TapJoyController>().coins);
		Assert.Single(Host.said, s => s.StartsWith("TapJoy: awarded"));
	}

	[Fact]
	public void PauseResumeReplayAndExit()
	{
		Open(Scenes.Cave, 2);
		Play.Tap("pauseButton");
		Host.Frame();
		Assert.True(Shown("pauseBg") && Shown("resumeButton") && Shown("replyButton") && Shown("exitButton"));
		Play.Tap("resumeButton");
		Host.Frame();
		Assert.False(Shown("pauseBg"));
		Play.Tap("pauseButton");
		Host.Frame();
		GameObject old = Play.Player();
		// Replay reloads the cave, so the old player is destroyed and compares equal to null.
		Play.Tap("replyButton");
		Assert.Equal(Scenes.Cave, Application.loadedLevelName);
		Assert.True(old == null);
		Play.Tap("pauseButton");
		Host.Frame();
		Play.Tap("exitButton");
		Assert.Equal("levelselectionextreme", Application.loadedLevelName);
	}

	[Fact]
	public void WindPushesAndWaterRocksAndSplashesOnce()
	{
		Open(Scenes.Cave, 2);
		Transform player = Play.Player().transform;
		// At x -3 the player must be pushed right within three frames.
		player.position = new Vector3(-3, 3, 0);
		Host.RunFrames(3);
		Assert.True(player.position.x > -3);
		Transform water = GameObject.Find("water").transform;
		Host.RunFrames(20);
		Assert.NotEqual(0, water.eulerAngles.z);
		// Entering the water, leaving it and entering again must play the splash only once.
		player.position = new Vector3(0, -7, 0);
		Host.Frame();
		player.position = new Vector3(0, 10, 0);
		Host.Frame();
		player.position = new Vector3(0, -7, 0);
		Host.Frame();
		Assert.Single(Host.said, s => s == "sound: splashSound");
	}
}
