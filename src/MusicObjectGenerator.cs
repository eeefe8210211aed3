/*
 * Keeps two object pools per lane, one for bubbles and one for popping particles, both built by
 * Init from a lane count. Each pool creates objects from the prefab at the same index in musicDots
 * or poppingParticles, so both arrays need at least as many entries as there are lanes. The game
 * pops bubbles onto a lane and pushes them back; particles return to their pool through PushMe.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicObjectGenerator : MonoBehaviour
{
    public GameObject[] musicDots;
    public GameObject[] poppingParticles;
    private List<ObjectPool> dotsObjectPools;
    private List<ObjectPool> particlesObjectPools;
    public GameObject poolParent;

    public void Init(int numberOfLanes)
    {
        dotsObjectPools = new List<ObjectPool>();
        particlesObjectPools = new List<ObjectPool>();
        for (int i = 0; i < numberOfLanes; i++)
        {
            dotsObjectPools.Add(new ObjectPool());
            // Copying i into j gives each factory delegate its own lane index; capturing the
            // shared for-loop variable would leave every delegate with the final value.
            int j = i;
            dotsObjectPools[dotsObjectPools.Count - 1].Init(0, delegate
            {
                return createObject(j);
            }, OnPush, poolParent.transform);

            particlesObjectPools.Add(new ObjectPool());
            particlesObjectPools[particlesObjectPools.Count - 1].Init(0, delegate
            {
                return createParticles(j);
            }, OnPush, poolParent.transform);
        }
    }

    public GameObject GetObjectForLane(int laneIndex, GameObject lane)
    {
        GameObject toRet = dotsObjectPools[laneIndex].Pop();
        // Pooled objects come back inactive because of OnPush, so each one is reactivated and
        // reparented to its lane here.
        toRet.SetActive(true);
        toRet.transform.parent = lane.transform;
        toRet.transform.localScale = Vector3.one;
        return toRet;
    }

    public GameObject GetParticlesForBubble(int laneIndex, Vector3 position)
    {
        GameObject toRet = particlesObjectPools[laneIndex].Pop();
        toRet.SetActive(true);
        toRet.GetComponent<ParticleSystem>().Clear();
        // PushMe returns the particles to this lane's pool after 0.6 seconds and then removes
        // itself, so every pop adds a fresh PushMe.
        toRet.AddComponent<PushMe>().Init(particlesObjectPools[laneIndex], 0.6f);
        toRet.transform.position = position;
        // Detaching after setting the position keeps the particles at that world position while
        // the bubble object moves on.
        toRet.transform.parent = null;
        return toRet;
    }

    public void Push(int laneIndex, GameObject toPush)
    {
        dotsObjectPools[laneIndex].Push(toPush);
    }

    GameObject createParticles(int laneIndex)
    {
        return Instantiate(poppingParticles[laneIndex]);
    }


    GameObject createObject(int laneIndex)
    {
        return Instantiate(musicDots[laneIndex]);
    }


    void OnPush(GameObject obj)
    {
        obj.SetActive(false);
    }
}
