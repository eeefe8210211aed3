/*
 * Holds clothing prefabs and one sprite list per category; the sprite lookup picks a list by
 * category, then returns the sprite at the index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clothes catalogue: each prefab, and per category a sprite list indexed like listGameobject.
/// </summary>
public class GameObjectList : MonoBehaviour
{
    public List<GameObject> listGameobject;
    public List<Sprite> headSprites;
    public List<Sprite> bodySprites;
    public List<Sprite> legsSprites;

    public Sprite GetSpriteForClotheItem(int index, ClothesCategories category)
    {
        List<Sprite> sprites = getSprites(category);
        // An index out of range gives null instead of throwing: with 5 head sprites, index 5 gives
        // null.
        if (sprites == null || index < 0 || index >= sprites.Count)
            return null;
        return sprites[index];
    }

    private List<Sprite> getSprites(ClothesCategories category)
    {
        switch (category)
        {
            case ClothesCategories.Head: return headSprites;
            case ClothesCategories.Body: return bodySprites;
            case ClothesCategories.Legs: return legsSprites;
        }
        // Categories other than Head, Body and Legs have no list, so they get null.
        return null;
    }
}
