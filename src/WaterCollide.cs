/*
 * Sets the static GameManager.gameOver flag whenever something whose root is tagged Vehicle or
 * Player collides with the water.
 */
using UnityEngine;

public class WaterCollide : MonoBehaviour
{
	void Start ()
    {
		
	}

	void Update ()
    {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.root.tag == "Vehicle" || col.transform.root.tag == "Player")
        {
            Debug.Log ("WaterHit");
            GameManager.gameOver = true;
        }
    }
}
