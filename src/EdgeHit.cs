/*
 * Holds a float scalar together with two Edge values, splitA and splitB.
 */
using UnityEngine;

public struct EdgeHit {
	public float scalar;
	public Edge splitA, splitB;
}
