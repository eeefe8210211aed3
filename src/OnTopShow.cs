/*
 * Lifts objects above their siblings by moving them under this object, and later puts them back
 * using the parent and sibling index recorded under their name. It also places a tutorial hand
 * beside a target. Call PutOnTop before RestoreObject for the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnTopShow : MonoBehaviour
{

	private Dictionary<string, int> validSiblingIndex = new Dictionary<string, int>();
	private Dictionary<string, GameObject> validParent = new Dictionary<string, GameObject>();
	public GameObject tutorialHand;

	public static OnTopShow _instance;

	public static OnTopShow Instance {
		get { if (_instance == null) {
				_instance = FindObjectOfType<OnTopShow>();
			}
			return _instance;
		}
	}

	public void PutOnTop (GameObject obj)
	{
		// Records are keyed by name, so two objects with one name share an entry and a later call
		// overwrites it.
		validSiblingIndex [obj.name] = obj.transform.GetSiblingIndex ();
		validParent [obj.name] = obj.transform.parent.gameObject;

		// Moving this object to the end of its siblings, then the object to the end of this
		// object's children, makes the object the last child in both lists.
		transform.SetAsLastSibling ();
		obj.transform.SetParent (transform);
		obj.transform.SetAsLastSibling ();
	}

	public void ShowTutorialHand (GameObject toShowAt)
	{
		// The hand sits half a unit right of and half a unit below the target's world position.
		Vector3 offsetPos = new Vector3 (0.5f, -0.5f, 0);
		transform.SetAsLastSibling ();
		tutorialHand.SetActive (true);
		tutorialHand.transform.position = toShowAt.transform.position + offsetPos;
		tutorialHand.transform.SetAsLastSibling ();
	}

	public void HideHand ()
	{
		tutorialHand.SetActive (false);
	}

	public void RestoreObject (GameObject obj)
	{
		// Names never passed to PutOnTop only log an error and leave the object where it is.
		if (!validSiblingIndex.ContainsKey (obj.name)) {
			Debug.LogError ("no such item: " + obj.name);
			return;
		}
		obj.transform.SetParent (validParent [obj.name].transform);
		obj.transform.SetSiblingIndex (validSiblingIndex [obj.name]);

	}
}
