/*
 * Holds a pet's outfit as six integer slots serialized as XML attributes, with item IDs in head,
 * body and legs. The parameterless constructor puts -1 in every slot, and the one-value
 * constructor puts that value in every slot. generateRandomClothes draws head, body and legs from
 * the shared item collections. Slots are read by position through IndexToValue, whose order
 * matches the ClothesCategories numbers, or by category through GetValue and SetValue, which
 * handle only Head, Body and Legs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class ClothesModel
{
    [XmlAttribute("head")]
    public int head;
    [XmlAttribute("body")]
    public int body;
    [XmlAttribute("legs")]
    public int legs;
    [XmlAttribute("thingy")]
    public int thingy;
    [XmlAttribute("island")]
    public int island;
    [XmlAttribute("skin")]
    public int skin;

    public ClothesModel()
    {
        head = -1;
        body = -1;
        legs = -1;
        thingy = -1;
        island = -1;
        skin = -1;
    }
    public ClothesModel(int value)
    {
        head = value;
        body = value;
        legs = value;
        thingy = value;
        island = value;
        skin = value;
    }
    public ClothesModel(int headValue, int bodyValue, int legsValue, int thingyValue,  int islandValue, int skinValue)
    {
        head = headValue;
        body = bodyValue;
        legs = legsValue;
        thingy = thingyValue;
        island = islandValue;
        skin = skinValue;
    }


    /// <summary>
    /// Returns only the first three slots, in the order head, body, legs; thingy, island and skin
    /// are left out.
    /// </summary>
    public int[] getClothesIds()
    {
        return new int[]
        {
            head,body,legs
        };
    }

    /// <summary>
    /// All fields are ints, so the copy shares nothing with this instance and can be changed on its
    /// own.
    /// </summary>
    public ClothesModel Clone()
    {
        return new ClothesModel(head, body, legs, thingy, island, skin);
    }


    /// <summary>
    /// The three remaining slots are set to 0, not to the -1 the parameterless constructor uses.
    /// </summary>
    public static ClothesModel generateRandomClothes()
    {
        // A random index below each dictionary's count is used as its key, so the item keys must be
        // 0 to Count - 1.
        return new ClothesModel(SharedItemsCollection.Instance.headsItems[UnityEngine.Random.Range(0, SharedItemsCollection.Instance.headsItems.Count)].uniqueID,
            SharedItemsCollection.Instance.bodyItems[UnityEngine.Random.Range(0, SharedItemsCollection.Instance.bodyItems.Count)].uniqueID,
            SharedItemsCollection.Instance.legsItems[UnityEngine.Random.Range(0, SharedItemsCollection.Instance.legsItems.Count)].uniqueID, 0, 0, 0);
    }

    /// <summary>
    /// Indexes 0 to 5 follow the constructor's slot order and the ClothesCategories values, so
    /// IndexToValue(4) returns island; any other index, for example 6 or -1, falls back to head.
    /// </summary>
    public int IndexToValue(int index)
    {
        switch(index)
        {
            case 0: return head;
            case 1: return body;
            case 2: return legs;
            case 3: return thingy;
            case 4: return island;
            case 5: return skin;
            default: return head;
        }
    }

    /// <summary>
    /// Returns -1 for Petskin, Island and Skin, the same value the parameterless constructor stores
    /// in every slot.
    /// </summary>
    public int GetValue(ClothesCategories whatValue)
    {
        switch (whatValue)
        {
            case ClothesCategories.Head:
                return head;
            case ClothesCategories.Body:
                return body;
            case ClothesCategories.Legs:
                return legs;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Petskin, Island and Skin match no case, so the model is left unchanged for them.
    /// </summary>
    public void SetValue(ClothesCategories whatValue, int value)
    {
        switch (whatValue)
        {
            case ClothesCategories.Head:
                head = value;
                break;
            case ClothesCategories.Body:
                body = value;
                break;
            case ClothesCategories.Legs:
                legs = value;
                break;
        }
    }

    /// <summary>
    /// Checks all six slots, unlike getClothesIds and GetValue, which cover only head, body and
    /// legs.
    /// </summary>
    public bool CheckIfAnyIsThatValue(int value)
    {
        return head == value || body == value || legs == value || thingy == value || island == value || skin == value;
    }
}

public enum ClothesCategories
{
    Head=0,Body=1,Legs=2,Petskin=3,Island=4,Skin=5
}
