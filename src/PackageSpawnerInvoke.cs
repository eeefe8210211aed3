using System;
using UnityEngine;

public class PackageSpawnerInvoke : ToInvoke
{
    private float possibility;
    public PackageSpawnerInvoke(float time, float possibility)
    {
        PackageSpawner.isAnimating = false;
        this.time = time;
        this.possibility = possibility;
        repeating = true;
    }

    override public void toInvoke()
    {
        // possibility is the chance per tick: 0.25 spawns on about a quarter of ticks, and 0 never
        // spawns.
        if(DataManager.Instance.CanSpawnPackage() && !PackageSpawner.isAnimating && UnityEngine.Random.value < possibility)
        {
            RoomManager.instance.SpawnPackage ();
        }
    }
}
