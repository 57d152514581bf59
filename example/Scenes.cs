/*
 * Builds the title scene and level 1 as plain GameObjects and fills in the fields the game's
 * scripts read. It also gives the start and the tests helpers that act on level 1: aiming the
 * bullet spawn point, cloning money pickups and sending trigger and collision messages. Building
 * only adds objects to the engine's list; Start runs on the caller's next Engine.Frame. Make and
 * Box supply the height, tag and collider that every level object is built from.
 */
using UnityEngine;
using UnityEngine.UI;

// The two scenes, built in code with what the editor would wire to their scripts.
public static class Scenes
{
	/// <summary>
	/// Each UI part gets its own GameObject so it can be found by name. Nothing is set on them
	/// here, so the title's own Start, run on the next frame, sets the text and decides which
	/// buttons are on.
	/// </summary>
	public static Title TitleScene()
	{
		Title title = new GameObject("Title").AddComponent<Title>();
		title.graphicLow = new GameObject("GraphicLow").AddComponent<Button>();
		title.graphicMed = new GameObject("GraphicMed").AddComponent<Button>();
		title.graphicHigh = new GameObject("GraphicHigh").AddComponent<Button>();
		title.moneyText = new GameObject("MoneyText").AddComponent<Text>();
		title.graphicsPanelAnim = new GameObject("GraphicsPanel").AddComponent<Animator>();
		title.missionsPanelAnim = new GameObject("MissionsPanel").AddComponent<Animator>();
		return title;
	}
}

// Every object stands at height 1.2; only the police, the enemy and the wall lie on the lines of
// fire from the bullet spawn point.
public class Level1
{
	public GameObject player, police, enemy, wall, vehicle, moneyPrefab, mission, water, trafficLight, van, vanEnd, driverTrigger;
	public ThirdPersonShooter shooter;
	public SocialPlug socialPlug;

	public Level1()
	{
		// The player is a box too, but the bullet spawn point at (0, 1.2, 0) sits inside it.
		// Physics.Raycast skips a box the ray starts inside, so the player does not block its own
		// shots.
		player = Box("Player", 0, 0, "Player");
		player.AddComponent<Animator>();
		// DonePlayerHealth is added before ThirdPersonShooter, and Engine.Frame calls Update in
		// component order. Its Update, which sets health to -1 once the game is over, therefore
		// runs first, and the shooter can see the change in the same frame.
		player.AddComponent<DonePlayerHealth>();
		shooter = player.AddComponent<ThirdPersonShooter>();
		shooter.bulletSpawnPoint = Make("BulletSpawnPoint").transform;
		shooter.cartridgeSpawnPoint = Make("CartridgeSpawnPoint", 0.2f).transform;
		shooter.rifle = Make("Rifle");
		shooter.rifle.SetActive(false);
		shooter.enterVehicleBtn = Make("EnterVehicleBtn");
		shooter.enterVehicleBtn.SetActive(false);
		shooter.cameraPoint = Make("CameraPoint", 0, -2);
		shooter.bulletLinePrefab = Make("BulletLine");
		shooter.muzzleFlashPrefab = Make("MuzzleFlash");
		shooter.bulletHolePrefab = Make("BulletHole");
		shooter.cartridgePrefab = Make("Cartridge");
		shooter.bulletSoundPrefab = Make("BulletSound");
		shooter.gamePanel = Make("GamePanel");
		shooter.playerControlsPanel = Make("PlayerControlsPanel");
		shooter.vehicleControlsPanel = Make("VehicleControlsPanel");
		shooter.gameOverPanel = Make("GameOverPanel");
		shooter.gameOverPanel.SetActive(false);
		shooter.gameOverPanel.AddComponent<CanvasGroup>().alpha = 0;
		shooter.gameManager = Make("GameManager").AddComponent<GameManager>();
		// Starts at 3; each kill lowers it by one.
		shooter.gameManager.spawnCount = 3;
		shooter.missionManager = Make("MissionManager").AddComponent<MissionManager>();
		shooter.missionManager.missionDialog = Make("MissionDialog");
		shooter.missionManager.missionDialog.SetActive(false);
		shooter.missionManager.missionNameText = Make("MissionName").AddComponent<Text>();

		// The police object has no collider of its own. The ray hits its child PoliceBody at the
		// same spot, whose transform.root is Police.
		police = Make("Police", 0, 10, "Police");
		police.AddComponent<Animator>();
		Box("PoliceBody", 0, 10).transform.parent = police.transform;
		enemy = Box("Enemy", 10, 0, "Enemy");
		enemy.AddComponent<Animator>();
		wall = Box("Wall", -10, 0);
		vehicle = Box("Vehicle", 0, -10, "Vehicle");
		// The prefab sits at (40, 1.2, 40), off every line of fire from the spawn point.
		moneyPrefab = Box("Money", 40, 40);
		moneyPrefab.AddComponent<MoneyScript>().moneyValue = 50;
		mission = Box("Van Delivery", 20, 20, "Mission");
		// Water and the traffic light have no collider. Collide reads only the other object's
		// collider, so a receiver needs none.
		water = Make("Water", 50, 50);
		water.AddComponent<WaterCollide>();
		trafficLight = Make("TrafficLight", 25, 20);
		trafficLight.AddComponent<TrafficLight>();
		trafficLight.AddComponent<Rigidbody>().useGravity = false;
		van = Box("Van", 30, 30);
		van.AddComponent<VanScript>();
		vanEnd = Box("VanEnd", 30, 31);
		// Placed at the vehicle's spot; it gets OnTriggerStay and OnTriggerExit through Trigger.
		driverTrigger = Make("DriverTrigger", 0, -10);
		driverTrigger.AddComponent<VehicleCollider>();
		socialPlug = Make("SocialPlug").AddComponent<SocialPlug>();
	}

	public GameObject Money()
	{
		// Each call makes a new Money(Clone) at (40, 1.2, 0). It carries a copy of the MoneyScript
		// (moneyValue 50) whose Start is reset to run on the next frame.
		return Object.Instantiate(moneyPrefab, new Vector3(40, 1.2f, 0), Quaternion.identity);
	}

	// Turns the bullet spawn point towards the target, as the player's aim would.
	public void AimAt(GameObject target)
	{
		Transform spawn = shooter.bulletSpawnPoint;
		// Turns +z towards the target. For the enemy at (10, 1.2, 0) the direction is (10, 0, 0),
		// so the spawn point's forward becomes +x.
		spawn.rotation = Quaternion.FromToRotation(Vector3.forward, target.transform.position - spawn.position);
	}

	// Sends OnTriggerEnter, Stay or Exit with the other object's collider.
	public static void Trigger(GameObject receiver, string message, GameObject other)
	{
		// The other object must carry a BoxCollider; without one the receiver gets null.
		receiver.SendMessage(message, other.GetComponent<BoxCollider>());
	}

	public static void Collide(GameObject receiver, GameObject other)
	{
		// Unlike Trigger, a missing BoxCollider on the other object throws here, since Collision
		// reads the collider's transform.
		receiver.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<BoxCollider>()));
	}

	/// <summary>
	/// The GameObject constructor registers the object with the engine, so Find, Raycast and Frame
	/// see it at once.
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.position = new Vector3(x, 1.2f, z);
		return obj;
	}

	static GameObject Box(string name, float x, float z, string tag = "Untagged")
	{
		GameObject obj = Make(name, x, z, tag);
		obj.AddComponent<BoxCollider>();
		return obj;
	}
}
