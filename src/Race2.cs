/*
 * Declares Race2 as a MonoBehaviour that can be added to a GameObject.
 */
using UnityEngine;

public class Race2 : MonoBehaviour
{
}
