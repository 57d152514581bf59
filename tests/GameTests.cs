/*
 * Checks the game's scripts against expected state and console output, one behaviour per test.
 * Each test builds the title or level 1 with the start's helpers, runs frames with Engine.Frame,
 * and calls the scripts' methods or sends them messages. The constructor resets the shared engine
 * state before every test, since xUnit makes a new instance for each one. It also redirects the
 * console into a StringWriter so logged calls can be searched. Tests run one at a time because the
 * scene list, PlayerPrefs, static fields such as GameManager.gameOver and the console are shared
 * by all of them.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene and prefs, built by the start's own methods.
public class GameTests
{
	readonly StringWriter console = new StringWriter();
	Level1 level;
	ThirdPersonShooter shooter;

	public GameTests()
	{
		Application.LoadLevel(0);
		PlayerPrefs.DeleteAll();
		System.Console.SetOut(console);
	}

	/// <summary>
	/// One frame runs Title's Start, which sets the money text, quality and buttons from the prefs.
	/// </summary>
	static Title StartTitle()
	{
		Title title = Scenes.TitleScene();
		Engine.Frame(0.02f);
		return title;
	}

	/// <summary>
	/// The frame runs GameManager's Start, which loads money from the prefs and clears gameOver, so
	/// a value left by an earlier test does not carry over.
	/// </summary>
	void StartLevel()
	{
		level = new Level1();
		shooter = level.shooter;
		Engine.Frame(0.02f);
	}

	void FireAt(GameObject target)
	{
		shooter.AimUp();
		level.AimAt(target);
		Engine.Frame(0.02f);
		shooter.FireWeapon();
	}

	static bool[] Interactable(Title t) => new[] { t.graphicLow.interactable, t.graphicMed.interactable, t.graphicHigh.interactable };

	[Fact]
	public void TitleFirstLaunchThenSavedLevel()
	{
		Title title = StartTitle();
		Assert.Equal((0, "100", 100), (QualitySettings.GetQualityLevel(), title.moneyText.text, PlayerPrefs.GetInt("Money")));
		Assert.Equal(new[] { false, true, true }, Interactable(title));
		// LoadLevel clears the scene but not the prefs. Money stays 100, while GraphicLevel 3
		// turns the high button off and sets quality 3.
		Application.LoadLevel(0);
		PlayerPrefs.SetInt("GraphicLevel", 3);
		Assert.Equal(new[] { true, true, false }, Interactable(StartTitle()));
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void ChoosingGraphicsLevel()
	{
		Title title = StartTitle();
		title.GraphicsMed();
		Assert.Equal((1, 1), (QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("GraphicLevel")));
		Assert.Equal(new[] { true, false, true }, Interactable(title));
	}

	[Fact]
	public void PanelsOpenAndClose()
	{
		Title title = StartTitle();
		title.GraphicsIn();
		title.MissionsOut();
		Assert.Equal(("GraphicsIn", "MissionsOut"), (title.graphicsPanelAnim.playedState, title.missionsPanelAnim.playedState));
		title.GraphicsOut();
		title.MissionsIn();
		Assert.Equal(("GraphicsOut", "MissionsIn"), (title.graphicsPanelAnim.playedState, title.missionsPanelAnim.playedState));
	}

	[Fact]
	public void PlayLoadsLevel1()
	{
		StartTitle().Play();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AimingShowsAndHidesRifle()
	{
		StartLevel();
		shooter.AimUp();
		Assert.True(shooter.rifle.activeSelf && shooter.GetComponent<Animator>().GetBool("Aim"));
		shooter.AimDown();
		Assert.False(shooter.rifle.activeSelf || shooter.GetComponent<Animator>().GetBool("Aim"));
	}

	[Theory]
	[InlineData("Police")]
	[InlineData("Enemy")]
	public void FiringAtPoliceOrEnemyKillsIt(string name)
	{
		StartLevel();
		FireAt(name == "Police" ? level.police : level.enemy);
		Animator anim = GameObject.Find(name).GetComponent<Animator>();
		// The stub's Animator gives a layer weight of 1 unless one is set, so 0 on layers 1 and 2
		// shows the kill changed them; spawnCount drops from 3 to 2.
		Assert.Equal((0f, 0f, true, 2), (anim.GetLayerWeight(1), anim.GetLayerWeight(2), anim.GetBool("Dead"), shooter.gameManager.spawnCount));
		Assert.InRange(anim.GetInteger("DeathType"), 1, 3);
		foreach (string effect in new[] { "BulletLine", "MuzzleFlash", "BulletSound" })
			Assert.Equal(shooter.bulletSpawnPoint.position, GameObject.Find(effect + "(Clone)").transform.position);
		Assert.Equal(shooter.cartridgeSpawnPoint.position, GameObject.Find("Cartridge(Clone)").transform.position);
	}

	[Fact]
	public void FiringAtWallLeavesBulletHole()
	{
		StartLevel();
		FireAt(level.wall);
		Transform hole = GameObject.Find("BulletHole(Clone)").transform;
		// The wall's box spans x from -10.5 to -9.5, so the ray from (0, 1.2, 0) along -x meets it
		// at distance 9.5, giving x = -9.5. The face's normal is +x, which is the way the hole
		// faces.
		Assert.Equal((-9.5f, 1.2f, 0f), (hole.position.x, hole.position.y, hole.position.z));
		Assert.Equal(1f, hole.forward.x, 4);
		Assert.Same(level.wall.transform, hole.parent);
	}

	[Fact]
	public void NoShotWithoutAimOrTargetAndNoSecondWithinCooldown()
	{
		// The first shot has no AimUp. The second points straight up, where the only box on that
		// line is the player's, which the ray starts inside, so neither shot hits and no Hit line
		// is written.
		StartLevel();
		level.AimAt(level.enemy);
		Engine.Frame(0.02f);
		shooter.FireWeapon();
		shooter.AimUp();
		shooter.bulletSpawnPoint.rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(0, 1, 0));
		Engine.Frame(0.02f);
		shooter.FireWeapon();
		Assert.DoesNotContain("Hit", console.ToString());
		// Cooldown: 0.05 s after a kill a second shot does nothing, and 0.11 s after it the enemy
		// is killed again, taking spawnCount from 2 to 1.
		FireAt(level.enemy);
		Engine.Frame(0.05f);
		shooter.FireWeapon();
		Assert.Equal(2, shooter.gameManager.spawnCount);
		Engine.Frame(0.06f);
		shooter.FireWeapon();
		Assert.Equal(1, shooter.gameManager.spawnCount);
	}

	[Fact]
	public void CrouchingAndStanding()
	{
		StartLevel();
		shooter.CrouchDown();
		Engine.Frame(0.02f);
		// Crouching moves the camera point from 1.2 down to 0.5, and standing puts it back.
		Assert.Equal(0.5f, shooter.cameraPoint.transform.position.y, 4);
		Assert.True(shooter.GetComponent<Animator>().GetBool("Crouch"));
		shooter.StandUp();
		Engine.Frame(0.02f);
		Assert.Equal(1.2f, shooter.cameraPoint.transform.position.y, 4);
		Assert.False(shooter.GetComponent<Animator>().GetBool("Crouch"));
	}

	[Fact]
	public void WalkingUpToVehicleAndAway()
	{
		StartLevel();
		Level1.Trigger(level.player, "OnTriggerEnter", level.vehicle);
		Assert.True(shooter.enterVehicleBtn.activeSelf && GameManager.vehicle == level.vehicle);
		Level1.Trigger(level.player, "OnTriggerExit", level.vehicle);
		Assert.False(shooter.enterVehicleBtn.activeSelf || GameManager.vehicle != null);
	}

	[Fact]
	public void PickingUpMoneyAddsToSavedTotal()
	{
		PlayerPrefs.SetInt("Money", 100);
		StartLevel();
		Level1.Trigger(level.player, "OnTriggerEnter", level.Money());
		// The saved 100 plus the pickup's 50 gives 150. The pickup is destroyed at once in the
		// stub, so Find returns null.
		Assert.Equal((150, 150), (GameManager.money, PlayerPrefs.GetInt("Money")));
		Assert.Null(GameObject.Find("Money(Clone)"));
	}

	[Fact]
	public void EnteringMissionTriggerOpensDialog()
	{
		StartLevel();
		Level1.Trigger(level.player, "OnTriggerEnter", level.mission);
		Assert.True(shooter.missionManager.missionDialog.activeSelf && MissionManager.missionStart);
		Assert.Equal(level.mission.name, shooter.missionManager.missionNameText.text);
	}

	[Fact]
	public void HealthBelowZeroShowsGameOverAndOneAdvert()
	{
		StartLevel();
		// Health is set directly rather than through the water. Two one-second frames give 0.4
		// alpha and, across both, only one interstitial request.
		shooter.GetComponent<DonePlayerHealth>().health = -1;
		Engine.Frame(1);
		Engine.Frame(1);
		Assert.False(shooter.gamePanel.activeSelf || shooter.playerControlsPanel.activeSelf || shooter.vehicleControlsPanel.activeSelf);
		Assert.Equal(0.4f, shooter.gameOverPanel.GetComponent<CanvasGroup>().alpha, 4);
		Assert.Single(console.ToString().Split('\n'), line => line.Contains("interstitial"));
	}

	[Fact]
	public void WaterEndsGameForPlayerAndVehicleOnly()
	{
		StartLevel();
		Level1.Collide(level.water, level.wall);
		Assert.False(GameManager.gameOver);
		Level1.Collide(level.water, level.player);
		Engine.Frame(0.02f);
		Assert.True(shooter.gameOverPanel.activeSelf);
		// gameOver is cleared by hand so the vehicle case is checked on its own. No frame runs, so
		// GameManager.Start does not reset it.
		GameManager.gameOver = false;
		Level1.Collide(level.water, level.vehicle);
		Assert.True(GameManager.gameOver);
	}

	[Fact]
	public void VanAtVanEndIsGoneASecondLater()
	{
		StartLevel();
		Level1.Collide(level.van, level.vanEnd);
		Assert.True(GameObject.Find("VanEnd") == null && Mission1.vanEnd);
		// The van goes one second after the collision: at 0.9 s it is still there, at 1.1 s it is
		// gone.
		Engine.Frame(0.9f);
		Assert.NotNull(GameObject.Find("Van"));
		Engine.Frame(0.2f);
		Assert.Null(GameObject.Find("Van"));
	}

	[Fact]
	public void TrafficLightFallsWhenHit()
	{
		StartLevel();
		Level1.Collide(level.trafficLight, level.vehicle);
		Assert.True(level.trafficLight.GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void DriversTriggerTakesVehicleAndMoney()
	{
		StartLevel();
		Level1.Trigger(level.driverTrigger, "OnTriggerStay", level.vehicle);
		Assert.True(level.vehicle.tag == "Player" && GameManager.vehicle == level.vehicle);
		Level1.Trigger(level.driverTrigger, "OnTriggerStay", level.Money());
		Assert.Equal(50, PlayerPrefs.GetInt("Money"));
		// An object other than the vehicle leaving the trigger changes neither its own tag nor
		// GameManager.vehicle.
		Level1.Trigger(level.driverTrigger, "OnTriggerExit", level.wall);
		Assert.True(level.wall.tag == "Untagged" && GameManager.vehicle == level.vehicle);
		Level1.Trigger(level.driverTrigger, "OnTriggerExit", level.vehicle);
		Assert.True(level.vehicle.tag == "Vehicle" && GameManager.vehicle == null);
	}

	[Fact]
	public void ShareTweetAndRate()
	{
		StartLevel();
		level.socialPlug.ShareButton();
		Engine.Frame(0.02f);
		level.socialPlug.Sharetweet();
		level.socialPlug.RateButton();
		// The Android stub prints each Java call as class.method(arguments) and OpenURL prints the
		// address, so each step shows up as console text.
		foreach (string call in new[] { "Intent.setAction(android.content.Intent.ACTION_SEND)", "Intent.putExtra(android.content.Intent.EXTRA_TEXT, ",
			"currentActivity.startActivity(android.content.Intent)", "OpenURL http://twitter.com/intent/tweet?text=", "%2Fdetails%3Fid%3D", "OpenURL market://details?id=" })
			Assert.Contains(call, console.ToString());
	}
}
