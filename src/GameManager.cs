using UnityEngine;

public class GameManager : MonoBehaviour
{
	public int spawnCount;

	public static GameObject vehicle;
	public static int money;
	public static bool gameOver;

	void Start ()
	{
		// Pickups add to money and save it, so it starts from the saved total; a new level starts a
		// game that is not over.
		money = PlayerPrefs.GetInt("Money");
		gameOver = false;
	}
}
