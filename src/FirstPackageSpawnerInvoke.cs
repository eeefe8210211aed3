/*
 * One-shot task that clears the animating flag when built and, after its delay, spawns one package
 * unless an animation is running.
 */
using UnityEngine;

public class FirstPackageSpawnerInvoke : ToInvoke
{
    public FirstPackageSpawnerInvoke(float time)
    {
        PackageSpawner.isAnimating = false;
        this.time = time;
        repeating = false;
    }

    override public void toInvoke()
    {
        if(!PackageSpawner.isAnimating)
        {
            RoomManager.instance.SpawnPackage ();
        }
    }
}
