/*
 * Keeps obstacles spawned ahead of a followed object and recycles the ones left behind. Each
 * prefab in obstaclesRandom gets its own pool, keyed by its array index. On each Update, obstacles
 * are created until the newest lies at least distanceXToPregenerate past the target's x. Obstacles
 * more than distanceToClear behind are then returned to their pools. Spacing along x is fixed, and
 * y and z get random offsets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : MonoBehaviour {

	private class PoolObject
	{
		public GameObject obj;
		public int poolIndetifier;
		
		public PoolObject(GameObject obj, int poolIndetifier)
		{
			this.obj = obj;
			this.poolIndetifier = poolIndetifier;
		}
	}
	
	
	Dictionary<int, SimplePool> pools;
	public GameObject objectToFollow;
	public GameObject[] obstaclesRandom;
	public float distanceXToPregenerate;
	public float startObstacleXDistance;
	private float obstacleXDistance;
	public float lastCreatedObstacleAt;
	public float basicYPosition;
	public float topRandomY;
	public float bottomRandomY;
	public float basicZ;
	public float topRandomZ;
	public float bottomRandomZ;
	public float distanceToClear;
	List<PoolObject> obstacles;
	
	void Awake () 
	{
		obstacles = new List<PoolObject>();
		
		pools = new Dictionary<int, SimplePool>();
		int index = 0;
		foreach (var obstacleToLoop in obstaclesRandom) 
		{
			// A per-iteration copy, so each factory lambda keeps its own index instead of the
			// shared counter.
			int v = index;
			pools.Add(index, new SimplePool());
			pools[index].Init(index, () => Instantiate(obstaclesRandom[v]));
			index ++;
		}
	}
	
	void ClearOldObstacles()
	{
		// Walking backward lets RemoveAt run without skipping the next element.
		for (int i = obstacles.Count - 1; i >= 0; i--)
		{
			if (obstacles[i].obj.transform.position.x < objectToFollow.transform.position.x - distanceToClear)
			{
				pools[obstacles[i].poolIndetifier].Push(obstacles[i].obj);
				obstacles.RemoveAt(i);
			}
		}
	}

	void Update () 
	{
		float lastObstaclePositionX = objectToFollow.transform.position.x + distanceXToPregenerate;
		// Each call moves lastCreatedObstacleAt forward by startObstacleXDistance, so the loop
		// ends only if that spacing is positive. With target x 0, pregenerate 20, last 0 and
		// spacing 5, obstacles go at 5, 10, 15 and 20.
		while (lastObstaclePositionX > lastCreatedObstacleAt)
		{
			createObstacle();	
		}
		
		ClearOldObstacles();
	}
	
	void createObstacle()
	{
        float randomY = Random.Range(bottomRandomY, topRandomY);
        float randomZ = Random.Range(bottomRandomZ, topRandomZ);

        // The integer Range excludes its upper bound, so this picks a pool index from 0 to Count −
        // 1.
        int randomObstacle = Random.Range(0, pools.Count);

		GameObject obstacleBuilding = pools[randomObstacle].Pop();
		obstacleBuilding.transform.position = new Vector3( lastCreatedObstacleAt + getCurrentDistanceToCreateNext(), basicYPosition + randomY, basicZ + randomZ);
		lastCreatedObstacleAt = obstacleBuilding.transform.position.x;
		obstacles.Add(new PoolObject(obstacleBuilding, randomObstacle));
	}
	
	float getCurrentDistanceToCreateNext()
	{
		return startObstacleXDistance;
	}
}
