using System.Collections.Generic;
using UnityEngine;
using static Kit;

/// <summary>The clothes catalogue (GameObjectList) and the closet's menu.</summary>
static class Closet
{
    public static GameObjectList Catalogue()
    {
        var list = Add<GameObjectList>("ClothesCatalogue", null);
        list.listGameobject = new List<GameObject>();
        return list;
    }
}
