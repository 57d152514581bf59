/*
 * Component with two public flags marking a vehicle as a car or a truck.
 */
using UnityEngine;

public class VehicleScript : MonoBehaviour
{
	public bool isCar;
	public bool isTruck;

	void Start ()
    {
		
	}

	void Update ()
    {
		
	}
}
