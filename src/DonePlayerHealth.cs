using UnityEngine;

public class DonePlayerHealth : MonoBehaviour
{
	public float health = 100f;

	void Update ()
	{
		// Once the game is over (the water was touched), health drops below zero, which
		// ThirdPersonShooter shows as game over.
		if (GameManager.gameOver)
		{
			health = -1f;
		}
	}
}
