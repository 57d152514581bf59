/*
 * Contract for a fill step that returns new edge, triangle and triangle-edge index arrays through
 * out parameters.
 */
using UnityEngine;

public interface ITriangulator
{
	void Fill(out int[] newEdges, out int[] newTriangles, out int[] newTriangleEdges);
}
