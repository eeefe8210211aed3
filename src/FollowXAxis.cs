using UnityEngine;

public class FollowXAxis : MonoBehaviour {
	public GameObject objectToFollow;
	void Update()
	{
		Vector3 vector3 = objectToFollow.transform.position;
		if (vector3.x > transform.position.x) {
			transform.position = transform.position.WithX(objectToFollow.transform.position.x);
		}

	}

}
