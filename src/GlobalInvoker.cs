/*
 * Runs timed tasks each frame. addToInvoke files a task under a new id and stamps its start time.
 * Update fires each task whose interval has passed, restamps it, and drops the non-repeating ones.
 * Awake must run first, since it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalInvoker : MonoBehaviour
{
    public static GlobalInvoker Instance;

    Dictionary<int, ToInvoke> toInvokeList;

    static int uniqueIdGenerator = 0;
    private void Awake()
    {
        Instance = this;
        toInvokeList = new Dictionary<int, ToInvoke>();
    }

    public int addToInvoke(ToInvoke toAdd)
    {
        toInvokeList.Add(uniqueIdGenerator, toAdd);
        toAdd.lastTimeInvoked = Time.time;
        return uniqueIdGenerator++;
    }

    public void Initialize()
    {
    }

    void Update()
    {
        if(toInvokeList != null && toInvokeList.Count > 0)
        {
            List<int> toDelete = new List<int>();
            foreach (KeyValuePair<int, ToInvoke> toInvoke in toInvokeList)
            {
                // A task fires only once elapsed time exceeds its interval: time 2 added at 10
                // fires on the first frame after 12.
                if (toInvoke.Value.lastTimeInvoked + toInvoke.Value.time < Time.time)
                {
                    toInvoke.Value.toInvoke();
                    toInvoke.Value.lastTimeInvoked = Time.time;
                    if (!toInvoke.Value.repeating)
                    {
                        toDelete.Add(toInvoke.Key);
                    }
                }
            }

            // Removal waits until after the loop because altering a Dictionary while enumerating
            // it throws.
            foreach (int id in toDelete)
            {
                toInvokeList.Remove(id);
            }
        }
    }
}
