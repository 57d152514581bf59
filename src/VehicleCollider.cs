using UnityEngine;

public class VehicleCollider : MonoBehaviour
{
    void Start ()
    {
      
    }

    void Update ()
    {
        
    }

    /// <summary>
    /// While inside, a touching vehicle is retagged Player; OnTriggerExit restores Vehicle when
    /// that vehicle leaves.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.transform.tag == "Vehicle")
        {
			Debug.Log ("Vehicle: " + col.transform.root.name);
			GameManager.vehicle = col.transform.root.gameObject;
            col.transform.root.tag = "Player";
        }

        if (col.transform.name == "Money(Clone)")
        {
            Debug.Log("Monies");
            GameManager.money += col.transform.gameObject.GetComponent<MoneyScript>().moneyValue;

            PlayerPrefs.SetInt("Money", GameManager.money);

            Destroy (col.transform.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Only the current vehicle, on leaving, is retagged Vehicle and let go.
        if (col.transform.root.gameObject != GameManager.vehicle)
            return;
        col.transform.root.tag = "Vehicle";   
        GameManager.vehicle = null;
    }
}
