/*
 * Turns on gravity for this object's rigidbody as soon as anything collides with it.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour
{
	void Start ()
    {
		
	}

	void Update ()
    {
		
	}

    void OnCollisionEnter(Collision col)
    {
       GetComponent<Rigidbody>().useGravity = true;
    }
}
