using System;
using UnityEngine;

public class PackageSpawnerInvoke : ToInvoke
{
    private float probability;
    public PackageSpawnerInvoke(float time, float probability)
    {
        PackageSpawner.isAnimating = false;
        this.time = time;
        this.probability = probability;
        repeating = true;
    }

    override public void toInvoke()
    {
        // probability is the chance per tick: 0.25 spawns on about a quarter of ticks, and 0 never
        // spawns.
        if(DataManager.Instance.CanSpawnPackage() && !PackageSpawner.isAnimating && UnityEngine.Random.value < probability)
        {
            RoomManager.instance.SpawnPackage ();
        }
    }
}
