/*
 * Object pool in which Push deactivates an object and stacks it. Pop reactivates the most recently
 * pushed one or, when the stack is empty, builds one with the supplied factory. Init must be
 * called first, since it creates the collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimplePool
{
    private List<GameObject> createdElements;
    private Stack<GameObject> inPoolObjects;
    private Func<GameObject> createFunction;

    public int identifier;

    public void Init(int identifier, Func<GameObject> createFunction)
    {
        this.identifier = identifier;
        this.createdElements = new List<GameObject>();
        this.inPoolObjects = new Stack<GameObject>();
        this.createFunction = createFunction;
    }

    public GameObject Pop()
    {
        if(inPoolObjects.Count > 0)
        {
            return onPop(inPoolObjects.Pop());
        }
        else
        {
            return onCreate();
        }
    }

    GameObject onPop(GameObject popped)
    {
        popped.SetActive(true);
        return popped;
    }

    GameObject onCreate()
    {
        // New objects start at the world origin with identity local rotation and are recorded in
        // createdElements.
        GameObject created = createFunction.Invoke();
        created.transform.position = Vector3.zero;
        created.transform.localRotation = Quaternion.identity;
        createdElements.Add(created);
        return created;
    }

    public void Push(GameObject pushed)
    {
        pushed.SetActive(false);
        inPoolObjects.Push(pushed);
    }
}
