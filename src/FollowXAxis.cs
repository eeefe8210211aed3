/*
 * Drags this object along x to match its target, never moving it backward.
 */
using UnityEngine;

public class FollowXAxis : MonoBehaviour {
	public GameObject objectToFollow;
	void Update()
	{
		if (objectToFollow.transform.position.x > transform.position.x) {
			transform.position = transform.position.WithX(objectToFollow.transform.position.x);
		}

	}

}
