/*
 * Drives the on-foot player: aiming, firing, crouching, pickups, vehicle and mission triggers, and
 * the game-over screen. UI buttons call AimUp/AimDown, FireWeapon and CrouchDown/StandUp. While
 * aiming, Update raycasts every frame and caches the result in hit, and Shoot later reads that
 * result to pick the target. The shooting flag and a delayed ResetShoot together cap the fire
 * rate. Once health drops below zero, Update swaps the play panels for the game-over panel, fades
 * it in and requests an interstitial ad a single time.
 */
using UnityEngine;

public class ThirdPersonShooter : MonoBehaviour
{
    public Transform bulletSpawnPoint;
    public Transform cartridgeSpawnPoint;

    public GameObject rifle;
    public GameObject enterVehicleBtn;
    public GameObject cameraPoint;

	/// <summary>
	/// Result of the latest aim raycast. Update writes it and Shoot reads it; shootEnabled is true
	/// only when that raycast struck something.
	/// </summary>
	RaycastHit hit;

    GameObject bulletLineClone;
    public GameObject bulletLinePrefab;

    GameObject muzzleFlashClone;
    public GameObject muzzleFlashPrefab;

    GameObject bulletHoleClone;
    public GameObject bulletHolePrefab;

    GameObject cartridgeClone;
    public GameObject cartridgePrefab;

    GameObject bulletSoundClone;
    public GameObject bulletSoundPrefab;

	bool aim, shooting, crouching;
    public bool shootEnabled;

    /// <summary>
    /// Set when the game-over ad is requested, so Update does not request it again on later frames.
    /// </summary>
    public bool advertRunning;

    Animator anim;

    public MissionManager missionManager;
    public Race2 race2;

    public int deathType;

    DonePlayerHealth playerHealth;

    public GameObject gameOverPanel;
    public GameObject gamePanel;
    public GameObject playerControlsPanel;
    public GameObject vehicleControlsPanel;

    public GameManager gameManager;

	void Start()
	{
		aim = false;
		shooting = false;
		anim = GetComponent<Animator>();
        playerHealth = GetComponent<DonePlayerHealth>();
	}

	void Update()
	{
		// Health of exactly zero still counts as alive; only negative health leads to the
		// game-over branch.
		if(playerHealth.health >= 0)
		{
			if (aim)
			{		
				// The ray reaches 100 units along the spawn point's forward axis. A miss turns
				// shooting off, so Shoot only runs after a hit has been stored.
				if (Physics.Raycast (bulletSpawnPoint.position, bulletSpawnPoint.forward, out hit, 100))
				{
					Debug.DrawLine (bulletSpawnPoint.position, hit.point);
					shootEnabled = true;
				}
				else
				{
					shootEnabled = false;
				}
			}

			if (crouching) {
				anim.SetBool ("Crouch", true);
			} else {
				anim.SetBool ("Crouch", false);
			}
		} 
        else 
        {
            gamePanel.SetActive(false);
            playerControlsPanel.SetActive(false);
            vehicleControlsPanel.SetActive(false);
            gameOverPanel.SetActive(true);
            // Alpha rises by 0.2 per second, so a panel starting fully transparent becomes opaque
            // after about five seconds.
            gameOverPanel.GetComponent<CanvasGroup>().alpha += 0.2f * Time.deltaTime;

            if (advertRunning == false) {
                advertRunning = true;
                Advert ();
            }
		}
        
	}

	public void FireWeapon()
	{
		// Fires only when the player is aiming at something and no shot is still cooling down.
		if (shooting == false && aim == true && shootEnabled == true)
		{
			shooting = true;
			Shoot ();
		}
	}

	void Shoot()
	{	
		// Turns a forward-facing decal to match the surface normal; only the bullet hole uses it.
		Quaternion rotation = Quaternion.FromToRotation (Vector3.forward, hit.normal);

        Debug.Log("Hit: " + hit.transform.name + "Tag= "+ hit.transform.tag);

        bulletLineClone = Instantiate(bulletLinePrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
        muzzleFlashClone = Instantiate(muzzleFlashPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
        cartridgeClone = Instantiate(cartridgePrefab, cartridgeSpawnPoint.position, cartridgeSpawnPoint.rotation);
        bulletSoundClone = Instantiate(bulletSoundPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);

		// Police are matched on the root object's tag, while enemies below are matched on the
		// struck transform's own tag.
		if (hit.transform.root.tag == "Police")
		{
			// Integer Random.Range leaves out its upper bound, so the value is 0 to 29. Each band
			// of ten picks one death animation; for example, 17 gives DeathType 2.
			float deathVal = Random.Range (0, 30);
			if (deathVal >= 0 && deathVal < 10) {
				deathType = 1;
			} else if (deathVal >= 10 && deathVal < 20) {
				deathType = 2;
			} else if (deathVal >= 20 && deathVal < 30) {
				deathType = 3;
			}

            // Every kill lowers the GameManager spawn count by one.
            gameManager.spawnCount -= 1;
			Debug.Log ("Police Hit");
			// The weights of animator layers 1 and 2 are set to zero before the death parameters
			// are set.
			hit.transform.root.GetComponent<Animator> ().SetLayerWeight (1, 0);
			hit.transform.root.GetComponent<Animator> ().SetLayerWeight (2, 0);
			hit.transform.root.GetComponent<Animator> ().SetInteger ("DeathType", deathType);
			hit.transform.root.GetComponent<Animator> ().SetBool ("Dead", true);
		} 
		else if (hit.transform.tag == "Enemy")
		{
			float deathVal2 = Random.Range (0, 30);
			if (deathVal2 >= 0 && deathVal2 < 10) {
				deathType = 1;
			} else if (deathVal2 >= 10 && deathVal2 < 20) {
				deathType = 2;
			} else if (deathVal2 >= 20 && deathVal2 < 30) {
				deathType = 3;
			}

            gameManager.spawnCount -= 1;
			Debug.Log ("Enemy Hit");
			hit.transform.GetComponent<Animator> ().SetLayerWeight (1, 0);
			hit.transform.GetComponent<Animator> ().SetLayerWeight (2, 0);
			hit.transform.GetComponent<Animator> ().SetInteger ("DeathType", deathType);
			hit.transform.GetComponent<Animator> ().SetBool ("Dead", true);
		} 
		else
		{
			Debug.Log ("Missed");
            bulletHoleClone = Instantiate(bulletHolePrefab, hit.point, rotation);
            // Parenting the hole to the struck object keeps it in place when that object moves.
            bulletHoleClone.transform.parent = hit.transform;
        }

        // FireWeapon ignores calls until ResetShoot clears the flag, so shots come at least 0.1
        // seconds apart.
        Invoke ("ResetShoot", 0.1f);
	}

	void ResetShoot()
	{
		shooting = false;
	} 

	public void AimUp()
	{
		aim = true;
		rifle.SetActive (true);
        
		anim.SetBool ("Aim", true);
	}

	public void AimDown()
	{
		aim = false;
		rifle.SetActive (false);

		anim.SetBool ("Aim", false);
	}

	/// <summary>
	/// Lowers the camera point by 0.7 units, and StandUp raises it by the same amount. The two
	/// calls must alternate or the camera drifts.
	/// </summary>
	public void CrouchDown()
	{	crouching = true;
        Vector3 camPos = cameraPoint.transform.position;
        camPos.y -= 0.7f;
        cameraPoint.transform.position = camPos;
	}

	public void StandUp()
	{	
		crouching = false;	
        Vector3 camPos = cameraPoint.transform.position;
        camPos.y += 0.7f;
        cameraPoint.transform.position = camPos;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.transform.root.tag == "Vehicle")
		{
			Debug.Log (col.transform.root.name);
			GameManager.vehicle = col.transform.root.gameObject;
			enterVehicleBtn.SetActive (true);
		}
	
        // Pickups are recognised by their instantiated name. The value is added to the static
        // total, saved under the Money key that Title reads, and the pickup is then destroyed.
        if (col.transform.name == "Money(Clone)")
        {
            Debug.Log("Monies");
            GameManager.money += col.transform.gameObject.GetComponent<MoneyScript>().moneyValue;

            PlayerPrefs.SetInt("Money", GameManager.money);

            Destroy (col.transform.gameObject);
        } 

        if (col.transform.tag == "Mission")
        {            
            Debug.Log("Entered Mission");

            // The mission trigger's object name selects which mission dialog opens.
            missionManager.MissionDialogActive(col.transform.name);

            MissionManager.missionStart = true;
        }
	}

    void OnTriggerExit (Collider col)
    {
        // Leaving any vehicle trigger clears the current vehicle, even when it is not the vehicle
        // entered last.
        if (col.transform.root.tag == "Vehicle")
        {
            GameManager.vehicle = null;
            enterVehicleBtn.SetActive (false);    
        }
    }

    void Advert()
    {
        AdmobAd.Instance().LoadInterstitialAd();
        Debug.Log("Advert"); 
    }
}
