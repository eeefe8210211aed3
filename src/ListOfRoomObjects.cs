/*
 * Serializable list of room objects. DiffObjectList returns, in order, those absent from the given
 * list; duplicates stay, and each check scans that list linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ListOfRoomObjects
{
    public List<GameObject> roomObjects;

    public List<GameObject> DiffObjectList(List<GameObject> listToDiff)
    {
        List<GameObject> retList = new List<GameObject>();

        foreach (GameObject obj in roomObjects)
        {
            if (!listToDiff.Contains(obj))
            {
                retList.Add(obj);
            }
        }

        return retList;
    }
}
