/*
 * Maps the three clothes slots to fixed list positions, head 0, body 1 and legs 2. It forwards set
 * and get calls to the SkinnedMeshCopier at that position or to its SkinnedMeshRenderer.
 * clothesCopiers must hold at least three entries in that order, and meshRenders is kept parallel
 * to it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PetSkinnedMeshContainer : MonoBehaviour {

  #region variables
  /// <summary>
  /// Fixed slot order: index 0 is head, 1 is body, 2 is legs.
  /// </summary>
  public List<SkinnedMeshCopier> clothesCopiers;
  /// <summary>
  /// Parallel to clothesCopiers; CheckRenderes rebuilds it whenever it holds fewer entries.
  /// </summary>
  public List<SkinnedMeshRenderer> meshRenders;
  #endregion

  #region controlsMethods

  public void RefreshAll ()
  {
    for(int i = 0 ; i < clothesCopiers.Count; i ++)
    {
      clothesCopiers[i].Refresh();
    }
  }
    #endregion

    #region SetsClothes
    /// <summary>
    /// Single-object overload, which ClearClothes calls with null; a category other than the three
    /// does nothing.
    /// </summary>
    public void SetClothes(ClothesCategories part, GameObject clothesToSet)
    {
        switch (part)
        {
            case ClothesCategories.Head:
                clothesCopiers[0].SetClothes(clothesToSet);
                break;
            case ClothesCategories.Body:
                clothesCopiers[1].SetClothes(clothesToSet);
                break;
            case ClothesCategories.Legs:
                clothesCopiers[2].SetClothes(clothesToSet);
                break;
        }
    }
    #endregion

    #region Setters
    public void SetHeadClothes(GameObject[] clothesToSet)
    {
        clothesCopiers[0].SetClothes(clothesToSet);
    }

    public void SetBodyClothes(GameObject[] clothesToSet)
    {
        clothesCopiers[1].SetClothes(clothesToSet);
    }

    public void SetLegsClothes(GameObject[] clothesToSet)
    {
        clothesCopiers[2].SetClothes(clothesToSet);
    }
    #endregion

    #region Getters
    public SkinnedMeshCopier GetHeadCopier()
    {
        return clothesCopiers[0];
    }

    public SkinnedMeshCopier GetBodyCopier()
    {
        return clothesCopiers[1];
    }

    public SkinnedMeshCopier GetLegsCopier()
    {
        return clothesCopiers[2];
    }


    public SkinnedMeshRenderer GetHeadRenderer()
    {
      CheckRenderes();
        return  meshRenders[0]; 
    }

    public SkinnedMeshRenderer GetBodyRenderer()
    {
      CheckRenderes();
      return meshRenders[1];
    }

    public SkinnedMeshRenderer GetLegsRenderer()
    {

      CheckRenderes();
      return meshRenders[2];
    }

    /// <summary>
    /// If meshRenders is shorter than clothesCopiers, it is replaced by each copier's own
    /// SkinnedMeshRenderer in copier order, so renderer i always matches copier i. A list that is
    /// already long enough is left untouched.
    /// </summary>
    private void CheckRenderes()
    {
      if(meshRenders.Count < clothesCopiers.Count)
      {
        meshRenders = new List<SkinnedMeshRenderer>();
        foreach ( SkinnedMeshCopier copier in clothesCopiers)
        {
          meshRenders.Add(copier.gameObject.GetComponent<SkinnedMeshRenderer>());
        }
      }
    }

    /// <summary>
    /// Returns null for any category other than head, body or legs; GetPartCoppier follows the same
    /// rule.
    /// </summary>
    public SkinnedMeshRenderer GetPartRenderer(ClothesCategories part)
    {
        switch (part)
        {
               case ClothesCategories.Head:return GetHeadRenderer();
               case ClothesCategories.Body:return GetBodyRenderer();
               case ClothesCategories.Legs:return GetLegsRenderer();
        }
      return null;
    }

    public SkinnedMeshCopier GetPartCoppier(ClothesCategories part)
    {
        switch (part)
        {
               case ClothesCategories.Head:return GetHeadCopier();
               case ClothesCategories.Body:return GetBodyCopier();
               case ClothesCategories.Legs:return GetLegsCopier();
        }
      return null;
    }

    /// <summary>
    /// Array overload of SetClothes; a category other than the three does nothing.
    /// </summary>
    public void SetPartClothes(GameObject[] clothesToSet, ClothesCategories part)
    {
      switch (part)
      {
        case ClothesCategories.Head: SetHeadClothes(clothesToSet);break;
        case ClothesCategories.Body: SetBodyClothes(clothesToSet); break;
        case ClothesCategories.Legs:SetLegsClothes(clothesToSet); break;
      }
    }

    #endregion
}
