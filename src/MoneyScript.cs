/*
 * Holds how much one money pickup is worth; level 1 sets it to 50.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour
{
	public int moneyValue;
}
