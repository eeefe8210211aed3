/*
 * Holds one lazily created catalogue of clothing items built from prefabs. Items are indexed by
 * uniqueID in allSharedItems, and by position within their category in the head, body and legs
 * dictionaries. An item's uniqueID equals its index in allSharedItems and is also its key in
 * itemMaterials, so getItemByUniqueID is a plain list lookup. The debug methods cycle through a
 * category, applying each item to a PetInfo, which saves it to player data. AddItemsToTheList must
 * run before any lookup; itemMaterials stays null until then.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SharedItemsCollection
{
  #region debugFeature
  public GameObject testObject;
  /// <summary>
  /// Debug cursors: the position in each category dictionary that the matching debugNext method
  /// applies next.
  /// </summary>
  public int debugHatIndex;
  public int debugBodyIndex;
  public int debugLegsIndex;
  #endregion

  #region SharedItem
  [Serializable]
  public class SharedItem
  {
    public ClothesCategories category = ClothesCategories.Body;
    public string iconName = string.Empty;
    public bool isShirt = true;

    public GameObject prefab;
    public string name;
    public string parentName;
    public GameObject instance;
    public int uniqueID;
    public bool asstesLoaded;
    public string rarity;
    public int categoryId;
    public Sprite image;

    /// <summary>
    /// name is copied from the prefab once here, while getName reads prefab.name on every call.
    /// </summary>
    public SharedItem(int id, string parentName, GameObject prefab, ClothesCategories type)
    {
      uniqueID = id;
      this.parentName = parentName;
      name = prefab.name;
      this.prefab = prefab;
      category = type;
    }

    public ClothesCategories getType()
    {
      return category;
    }

    public string getName()
    {
      return prefab.name;
    }

    /// <summary>
    /// index is not used; the prefab is returned for any value.
    /// </summary>
    public GameObject getGameObject(int index = -1)
    {
      return prefab;
    }

    /// <summary>
    /// Builds a semicolon-separated line of id, prefab name, parent name and category, with fixed
    /// placeholder fields. It reads prefab.transform.parent, so the prefab needs a parent.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0};{1};{2};{3};{4};{5};{6}", uniqueID, "-", prefab.name, prefab.transform.parent.name, "1", category, "true");
    }
  }
  #endregion

  #region constructors
  private SharedItemsCollection()
  {
    allSharedItems = new List<SharedItem>();

    headsItems = new Dictionary<int, SharedItem>();
    bodyItems = new Dictionary<int, SharedItem>();
    legsItems = new Dictionary<int, SharedItem>();
  }
  #endregion

  #region singleton
  private static SharedItemsCollection _instance;

  public static SharedItemsCollection Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new SharedItemsCollection();
      }

      return _instance;
    }
  }
  #endregion

  #region materials
  private Material _blackMaterial;

  /// <summary>
  /// Built once with the Custom/Disabled shader and cached. PetInfo wraps it in a new Material each
  /// time it uses it.
  /// </summary>
  public Material blackMaterial
  {
    get
    {
      if (_blackMaterial == null)
      {
        _blackMaterial = new Material(Shader.Find("Custom/Disabled"));
      }
      return _blackMaterial;
    }
  }
  #endregion

  #region variables
  public List<SharedItem> allSharedItems;

  public Dictionary<int, Material> itemMaterials;

  public Dictionary<int, SharedItem> headsItems;
  public Dictionary<int, SharedItem> bodyItems;
  public Dictionary<int, SharedItem> legsItems;
  #endregion

  #region init
  /// <summary>
  /// Replaces every collection, then checks each prefab for every category: a child whose name
  /// contains the lower-cased category becomes an item. For example, a first prefab with head and
  /// body children gives ids 0 and 1, each with categoryId 0 in its own dictionary. A second prefab
  /// with only a body child gives id 2 with body categoryId 1. i counts prefabs, not items, for the
  /// sprite lookup.
  /// </summary>
  public void AddItemsToTheList(GameObjectList list)
  {
    allSharedItems = new List<SharedItem>(list.listGameobject.Count);
    headsItems = new Dictionary<int, SharedItem>();
    bodyItems = new Dictionary<int, SharedItem>();
    legsItems = new Dictionary<int, SharedItem>();
    itemMaterials = new Dictionary<int, Material>();
    int i = 0;
    foreach (GameObject item in list.listGameobject)
    {
      foreach(ClothesCategories category in Enum.GetValues(typeof(ClothesCategories)))
      {
        GameObject instance= tryToFindPart(item,category.ToString().ToLower());
        if (instance != null)
        {
          SharedItem newItem = new SharedItem(allSharedItems.Count, item.name, instance, category);
          allSharedItems.Add(newItem);
          newItem.image = list.GetSpriteForClotheItem(i, category);
          // Keyed by the new item's uniqueID, which equals Count - 1 right after the Add.
          itemMaterials[allSharedItems.Count - 1] = instance.GetComponent<Renderer>().sharedMaterial;
          switch (category)
          {
            case ClothesCategories.Body:
              allSharedItems[allSharedItems.Count - 1].categoryId = bodyItems.Count;
              bodyItems.Add(bodyItems.Count, allSharedItems[allSharedItems.Count - 1]);
              break;
            case ClothesCategories.Head:
              allSharedItems[allSharedItems.Count - 1].categoryId = headsItems.Count;
              headsItems.Add(headsItems.Count, allSharedItems[allSharedItems.Count - 1]);
              break;
            case ClothesCategories.Legs:
              allSharedItems[allSharedItems.Count - 1].categoryId = legsItems.Count;
              legsItems.Add(legsItems.Count, allSharedItems[allSharedItems.Count - 1]);
              break;
          }
        }
      }
      i++;
    }
  }

  /// <summary>
  /// Returns the first direct child whose name contains partName as a case-sensitive substring, or
  /// null; deeper descendants are not searched.
  /// </summary>
  GameObject tryToFindPart(GameObject mainPrefab,string partName)
  {
    for(int i = 0 ; i < mainPrefab.transform.childCount; i ++)
    {
      if (mainPrefab.transform.GetChild(i).gameObject.name.Contains(partName))
      {
        return mainPrefab.transform.GetChild(i).gameObject;
      }
    }
    return null;
  }

  #endregion
  #region controls
  /// <summary>
  /// Applies the item at the cursor, advances the cursor with wraparound and returns the applied
  /// id. With 3 heads and cursor 2, it applies position 2 and the cursor becomes 0. The category
  /// must hold at least one item. The body and legs versions work the same way.
  /// </summary>
  public int debugNextHat(PetInfo petInfo)
  {
    int debugIndexer = debugHatIndex;
    setOnCurrentPet(ClothesCategories.Head, petInfo, headsItems[debugHatIndex].uniqueID);
    debugHatIndex = (debugHatIndex + 1) % headsItems.Count;

    return headsItems[debugIndexer].uniqueID;
  }

  public int debugNextBody(PetInfo petInfo)
  {
    int debugIndexer = debugBodyIndex;
    setOnCurrentPet(ClothesCategories.Body, petInfo, bodyItems[debugBodyIndex].uniqueID);
    debugBodyIndex = (debugBodyIndex + 1) % bodyItems.Count;
    return bodyItems[debugIndexer].uniqueID;
  }

  public int debugNextLegs(PetInfo petInfo)
  {
    int debugIndexer = debugLegsIndex;
    setOnCurrentPet(ClothesCategories.Legs, petInfo, legsItems[debugLegsIndex].uniqueID);
    debugLegsIndex = (debugLegsIndex + 1) % legsItems.Count;
    return legsItems[debugIndexer].uniqueID;
  }

  public void SetRotationgIndex(ClothesCategories category, int value)
  {
    switch(category)
    {
      case ClothesCategories.Head:debugHatIndex = value;break;
      case ClothesCategories.Body: debugBodyIndex = value; break;
      case ClothesCategories.Legs: debugLegsIndex = value; break;
    }
  }

  public SharedItem getItemByUniqueID(int indexOfItem)
  {
    return allSharedItems[indexOfItem];
  }

  /// <summary>
  /// indexOfItem is a uniqueID. After the item is applied, its category cursor is set just past it,
  /// so with categoryId 4 of 5 items the next debug call starts at 0.
  /// </summary>
  public void setShareItemOnPet(PetInfo petInfo, int indexOfItem)
  {
    SharedItem item = allSharedItems[indexOfItem];

    setOnCurrentPet(item.getType(), petInfo, item.uniqueID);
    SetRotationgIndex(item.category, (item.categoryId + 1) % getCategory(item.category).Count);
  }

  private Dictionary<int, SharedItem> getCategory(ClothesCategories category)
  {
    switch(category)
    {
      case ClothesCategories.Head: return headsItems;
      case ClothesCategories.Body: return bodyItems;
      case ClothesCategories.Legs: return legsItems;
    }
    return null;
  }

  /// <summary>
  /// Always saves, because SetPartOfClothes is called with saveToData true.
  /// </summary>
  public void setOnCurrentPet(ClothesCategories itemType, PetInfo petInfo, int itemID)
  {
    petInfo.SetPartOfClothes(itemType, itemID, true);
  }
    #endregion
}
