/*
 * Plays the title scene and then level 1 in one run. It calls the game's scripts directly, sends
 * trigger and collision messages through Level1's helpers, steps the frame loop with Engine.Frame
 * and prints the affected state after each step. Each scene is built first, and then a frame runs
 * so every script's Start has run before anything uses it. Application.LoadLevel clears objects,
 * Invokes and coroutines but not PlayerPrefs or static fields such as GameManager.money, so these
 * carry over into level 1.
 */
using UnityEngine;

// The start: loads the title scene and level 1 in code, as Unity would, and plays them through,
// saying after each step what changed.
void Say(string line) { System.Console.WriteLine("== " + line); }
// GameObject.Find skips inactive objects and ones already destroyed, so false means hidden or
// gone.
bool Shown(string name) { return GameObject.Find(name) != null; }
string Savings() { return "total " + GameManager.money + ", saved " + PlayerPrefs.GetInt("Money") + ", pickup left " + Shown("Money(Clone)"); }

// Clears whatever scene is there and sets loadedLevel to 0, so the check after Play can tell
// whether it moved to 1.
Application.LoadLevel(0);
Title title = Scenes.TitleScene();
string Screen() { return "money " + title.moneyText.text + ", quality " + QualitySettings.GetQualityLevel() + ", buttons on (low, med, high): "
	+ title.graphicLow.interactable + ", " + title.graphicMed.interactable + ", " + title.graphicHigh.interactable; }
string Panels() { return "graphics panel plays " + title.graphicsPanelAnim.playedState + ", missions panel plays " + title.missionsPanelAnim.playedState; }
// Runs Title's Start; until then its text and buttons hold only what TitleScene built.
Engine.Frame(0.02f);
Say("title: " + Screen());
title.GraphicsIn();
title.MissionsIn();
Say(Panels());
title.GraphicsOut();
title.MissionsOut();
Say(Panels());
title.GraphicsHigh();
Say("graphics high: " + Screen());
title.Play();
Say("loaded level " + Application.loadedLevel);
if (Application.loadedLevel != 1)
	return;

Level1 level = new Level1();
ThirdPersonShooter shooter = level.shooter;
Animator anim = level.player.GetComponent<Animator>();
Engine.Frame(0.02f);
shooter.AimUp();
Say("aim: rifle shown " + shooter.rifle.activeSelf + ", Aim " + anim.GetBool("Aim"));
// Each shot has 0.02 s before it and 0.1 s after it, 0.12 s in all between shots. The tests show
// that a second shot 0.05 s after a kill does nothing and one 0.11 s after it fires, so every shot
// here can fire.
foreach (GameObject target in new[] { level.police, level.enemy, level.wall })
{
	level.AimAt(target);
	Engine.Frame(0.02f);
	shooter.FireWeapon();
	Animator targetAnim = target.GetComponent<Animator>();
	Say("fired at " + target.name + (targetAnim == null ? "" : ": Dead " + targetAnim.GetBool("Dead") + ", DeathType " + targetAnim.GetInteger("DeathType"))
		+ ", spawnCount " + shooter.gameManager.spawnCount);
	Engine.Frame(0.1f);
}
// The wall shot leaves the only hole. The ray from (0, 1.2, 0) along -x enters the wall's box at x
// = -9.5, the face whose normal is +x.
Transform hole = GameObject.Find("BulletHole(Clone)").transform;
Say("bullet hole on " + hole.parent.name + " at " + hole.position + ", facing " + hole.forward);
shooter.CrouchDown();
Engine.Frame(0.02f);
Say("crouch: camera point " + shooter.cameraPoint.transform.position + ", Crouch " + anim.GetBool("Crouch"));
shooter.StandUp();
Engine.Frame(0.02f);
Say("stand: camera point " + shooter.cameraPoint.transform.position + ", Crouch " + anim.GetBool("Crouch"));
Level1.Trigger(level.player, "OnTriggerEnter", level.vehicle);
Say("by the vehicle: enter button shown " + shooter.enterVehicleBtn.activeSelf + ", GameManager.vehicle " + GameManager.vehicle.name);
Level1.Trigger(level.player, "OnTriggerExit", level.vehicle);
Say("away: enter button shown " + shooter.enterVehicleBtn.activeSelf + ", GameManager.vehicle set " + (GameManager.vehicle != null));
Level1.Trigger(level.player, "OnTriggerEnter", level.Money());
Say("money picked up: " + Savings());
Level1.Trigger(level.player, "OnTriggerEnter", level.mission);
Say("mission dialog open " + shooter.missionManager.missionDialog.activeSelf + ": " + shooter.missionManager.missionNameText.text + ", missionStart " + MissionManager.missionStart);
Level1.Trigger(level.driverTrigger, "OnTriggerStay", level.vehicle);
Say("vehicle in the driver's trigger: tag " + level.vehicle.tag + ", GameManager.vehicle " + GameManager.vehicle.name);
Level1.Trigger(level.driverTrigger, "OnTriggerStay", level.Money());
Say("vehicle picked up money: " + Savings());
Level1.Trigger(level.driverTrigger, "OnTriggerExit", level.vehicle);
Say("vehicle left the trigger: tag " + level.vehicle.tag);
Level1.Collide(level.van, level.vanEnd);
Say("van at VanEnd: marker left " + Shown("VanEnd") + ", vanEnd " + Mission1.vanEnd + ", van left " + Shown("Van"));
// The van is gone one second after the collision, so 1.1 s is enough.
Engine.Frame(1.1f);
Say("a second later: van left " + Shown("Van"));
Level1.Collide(level.trafficLight, level.vehicle);
Say("traffic light hit: falls " + level.trafficLight.GetComponent<Rigidbody>().useGravity);
Level1.Collide(level.water, level.player);
Say("player in the water: gameOver " + GameManager.gameOver);
CanvasGroup fade = shooter.gameOverPanel.GetComponent<CanvasGroup>();
// Stops once the game-over panel's alpha reaches 1, printing how it changes every half second.
while (fade.alpha < 1)
{
	Engine.Frame(0.5f);
	Say("game-over panel shown " + shooter.gameOverPanel.activeSelf + ", alpha " + fade.alpha.ToString("F1") + ", game panel shown " + shooter.gamePanel.activeSelf);
}
level.socialPlug.ShareButton();
Engine.Frame(0.02f);
level.socialPlug.Sharetweet();
level.socialPlug.RateButton();
Say("shared, tweeted and rated");
