/*
 * Holds one static flag, vanEnd, kept by the class rather than by any instance.
 */
using UnityEngine;

public class Mission1 : MonoBehaviour
{
	public static bool vanEnd;
}
