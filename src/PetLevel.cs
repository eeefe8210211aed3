/*
 * Inspector-set data per pet level: arrays of head, body, legs and thingy objects, a thingy prefab
 * and an island, plus one island base prefab.
 */
using UnityEngine;

public class PetLevel : MonoBehaviour
{
	
	
	public GameObject islandBasePrefab;
	
	
	public PetLevelDescription[] desc;
	
	
	[System.Serializable]
	public class PetLevelDescription
	{
		[HideInInspector]
		public string name;

		public GameObject[] head;
		public GameObject[] body;
		public GameObject[] legs;
		public GameObject[] thingy;
		public GameObject thingyPrefab;
		
		public GameObject island;



		
	}
}
