/*
 * A stack-based GameObject pool: Init stores the factory, push callback and parent, then prefills
 * it through Push; Pop hands back the last pushed object. Init has to run first, because Pop and
 * Push use what it stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    private Stack<GameObject> objects = new Stack<GameObject>();
    private Func<GameObject> factory;
    private Action<GameObject> onPush;
    private Transform parent;

    public void Init(int count, Func<GameObject> factory, Action<GameObject> onPush, Transform parent)
    {
        this.factory = factory;
        this.onPush = onPush;
        this.parent = parent;
        for (int i = 0; i < count; i++)
        {
            // Prefilled objects go through Push, so onPush runs on them and they are parented like
            // returned ones.
            Push(factory());
        }
    }

    /// <summary>
    /// Makes a new object through the factory when the pool is empty.
    /// </summary>
    public GameObject Pop()
    {
        if (objects.Count == 0)
            return factory();
        // Pop does not reparent or undo onPush, so any setup is left to the caller.
        return objects.Pop();
    }

    public void Push(GameObject obj)
    {
        if (onPush != null)
            onPush(obj);
        // true keeps the world position when reparenting.
        obj.transform.SetParent(parent, true);
        objects.Push(obj);
    }
}
