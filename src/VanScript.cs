/*
 * When the van hits the object named VanEnd, it destroys that object, sets the static
 * Mission1.vanEnd flag, and destroys itself one second later.
 */
using UnityEngine;

public class VanScript : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void OnCollisionEnter (Collision col)
    {
        if (col.transform.name == "VanEnd")
        {
            Destroy (col.transform.gameObject);
            Mission1.vanEnd = true;
            Invoke ("Kill",1f);
        }
    }

    void Kill()
    {
        Destroy (gameObject);
    }
}
