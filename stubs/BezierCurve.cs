// Stand-in for the Bezier curve component of an outside package: the music minigame's lanes.
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
	// Control points in the curve object's local space, set in the scene.
	public Vector3[] points;

	// The point at t (0..1) on the curve, in world space (de Casteljau over the control points).
	public Vector3 GetPointAt(float t)
	{
		var work = (Vector3[])points.Clone();
		for (int n = work.Length - 1; n > 0; n--)
		{
			for (int i = 0; i < n; i++)
			{
				work[i] = Vector3.Lerp(work[i], work[i + 1], t);
			}
		}
		return transform.TransformPoint(work[0]);
	}
}
