/*
 * Drives one pet object: it fires Animator triggers for reactions, plays named clips through the
 * SoundsManager, eats food that enters its trigger collider, and swaps clothes in three slots:
 * head, body and legs. Clothes changes go through the PetSkinnedMeshContainer on the clothes
 * object. When saved, each change is written to DataManager player data, with a material chosen by
 * whether the item can be used. AnimateChangePart cross-fades a slot by dissolving a temporary
 * copy of the old clothes while the new ones dissolve the other way. Vertex colors captured by
 * getPetMeshes can later be written back by RestoreMeshColors, which must run after it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Common.Managers;

using UnityEngine;

public class PetInfo : MonoBehaviour
{
  #region variables
  public string petName;
  public GameObject clothes;

  private GameObject islandInstance;
  private GameObject islandBaseInstance;


  public GameObject foodBone;
  public Material mainPetMaterial;

  /// <summary>
  /// Vertex color arrays captured by getPetMeshes, one per child renderer whose mesh has vertices,
  /// in GetComponentsInChildren order; null until that method has run.
  /// </summary>
  private List<Color[]> meshesColors;

  private int sleepingLoopId = -1;

  private List<int> soundsIds = new List<int>();
  #endregion

  #region controls
  /// <summary>
  /// Looks only at the Animator's base layer (index 0) and returns true while its current state has
  /// either of the two names.
  /// </summary>
  public bool isPetAtPlayingAnimation()
  {
    AnimatorStateInfo stateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
    return stateInfo.IsName("Glasku") || stateInfo.IsName("Playing");
  }

  public void MakePetWave ()
  {
    GetComponent<Animator> ().SetTrigger ("Peek");
  }

  public void MakePetHappy ()
  {
    GetComponent<Animator> ().SetTrigger ("Happy");
  }

  public void PetThePet ()
  {
    GetComponent<Animator> ().SetTrigger ("Guasku");
  }

  public void Blink ()
  {
    GetComponent<Animator> ().SetTrigger ("BlinkTrg");
  }

  public void BoobbleHead ()
  {
    GetComponent<Animator> ().SetTrigger ("BobbleTrg");
  }
    #endregion

    #region sounds
  /// <summary>
  /// Each sound method with a body looks up a clip by name in AudioClipsList and passes it to the
  /// SoundsManager to play.
  /// </summary>
  public void MakeHappySound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("Reward_Hapiness_anim_02_mono"));
  }

  public void MakeWaveSound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("idle_waving_01"));
  }

  public void MakeBoredSound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("idle_boring"));
  }

  public void MakeHungrySound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("idle_hungry"));
  }

  public void MakeSleepStartSound()
  {
  }

  public void MakeSleepLoopSound()
  {
  }

  public void MakePingPongSound()
  {
  }

  public void MakeEatSound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("crunch"));
  }

  public void MakeHappyJumpSound()
  {
    Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("happy_jump"));
  }

  public void MakeBuyinShopSound()
  {
  }

  public void MakeButterflyAwwwwwwwSound()
  {
  }

  public void RegisterSound(int toRegister)
  {
  }

    #endregion
  #region lifecycle

  void OnDestroy()
  {
  }

  public void StopSleeping()
  {
    GetComponent<Animator>().SetBool("Sleeping", false);
  }

    #endregion

  #region sound wrappers
  public void CancelSleepingSound()
  {
  }
    #endregion

  #region island

  public void SetIslandBase(GameObject islandBase)
  {
    islandBaseInstance = islandBase;
  }
  #endregion

  #region poops

  public void CheckAndSetPetDirt()
  {
  }
    #endregion
  #region trigger handling


  /// <summary>
  /// Every collider entering this trigger is checked, but only objects carrying a FoodObject
  /// component are eaten.
  /// </summary>
  void OnTriggerEnter(Collider other)
  {
    checkIfHitByFood(other.gameObject);
  }

    #endregion

  #region food

  /// <summary>
  /// value is a cleanliness level, and both shader parameters get its complement: 1 gives 0 dirt
  /// and 0 desaturation, 0.25 gives 0.75 for each. This writes to mainPetMaterial itself, so every
  /// renderer using that material changes.
  /// </summary>
  public void SetCleanLevel(float value)
  {
    mainPetMaterial.SetFloat("_Dirt", 1f - value);
    mainPetMaterial.SetFloat("_Desaturation", 1f - value);
  }

  /// <summary>
  /// Any previous food under foodBone is destroyed first. The new food is then snapped to the
  /// bone's origin with its prefab rotation in world space. Its DestroyMe and Rigidbody are removed
  /// so neither acts on it while attached. Only then is the hunger meter raised by
  /// restoreHungerPower and the eat animation triggered.
  /// </summary>
  private void checkIfHitByFood(GameObject objectHit)
  {
    FoodObject food = objectHit.GetComponent<FoodObject>();
    if (food != null)
    {
      foreach (Transform child in foodBone.transform)
      {
        GameObject.Destroy(child.gameObject);
      }
      food.transform.parent = foodBone.transform;
      food.transform.localPosition = Vector3.zero;
      food.transform.eulerAngles = food.prefabRotation;
      Destroy (objectHit.GetComponent<DestroyMe>());
      Destroy (objectHit.GetComponent<Rigidbody>());
      food.StartFoodDisapearOnNextEnable ();
      food.setOriginalPosition();
      DataManager.Instance.AddToMeter(food.restoreHungerPower, MeterType.Food);
      food.OnHit();
      GetComponent<Animator>().SetTrigger("EatAction");
    }
  }
    #endregion

  #region gameobjectCalculations
  private Material LoadClothesMaterial(ClothesCategories part)
  {
      // The part name is lower-cased, so with petName P and part Head this loads
      // Models/P_clothes/Materials/P_head_dirt.
      return Resources.Load<Material>(string.Format("Models/{0}_clothes/Materials/{1}_{2}{3}", petName, petName, part.ToString().ToLower(), "_dirt"));
  }

  #endregion
    #region MeshColications

    /// <summary>
    /// Keeps the GameObjects of child skinned renderers whose shared mesh has vertices. It also
    /// resets meshesColors to a snapshot of each kept mesh's vertex colors, in the same order.
    /// </summary>
    public GameObject[] getPetMeshes()
    {
        SkinnedMeshRenderer[] meshReneders = GetComponentsInChildren<SkinnedMeshRenderer>();

        List<GameObject> returnList = new List<GameObject>();
        meshesColors = new List<Color[]>();

        for (int i = 0; i < meshReneders.Length; i++)
        {
            if (meshReneders[i].sharedMesh.vertexCount > 0)
            {
                returnList.Add(meshReneders[i].gameObject);
                meshesColors.Add(meshReneders[i].sharedMesh.colors);
            }
        }
        return returnList.ToArray();
    }

    /// <summary>
    /// Matches colors by position: it walks the renderers in the same order with the same vertex
    /// filter, and colorIndex advances only for kept renderers. The child renderers must therefore
    /// be unchanged since getPetMeshes. Writing sharedMesh changes the mesh for every renderer
    /// sharing it.
    /// </summary>
    public void RestoreMeshColors()
    {
        SkinnedMeshRenderer[] meshReneders = GetComponentsInChildren<SkinnedMeshRenderer>();
        int colorIndex = 0;
        for (int i = 0; i < meshReneders.Length; i++)
        {
            if (meshReneders[i].sharedMesh.vertexCount > 0)
            {
                meshReneders[i].sharedMesh.colors = meshesColors[colorIndex];
                colorIndex++;
            }
        }
    }
    #endregion

    #region clothes

    /// <summary>
    /// The copy must be made before SetPartOfClothes replaces the slot, so that it still shows the
    /// old item. The copy's _Dissolve runs from 0 to 1 while the new item's runs from 1 to 0, each
    /// over 1.25 seconds. When the new item finishes, its materials return to the unlit shader and
    /// the copy is destroyed. The change is saved to player data.
    /// </summary>
    public void AnimateChangePart(ClothesCategories partToAnimate, int itemId, Texture dissolveTexture)
    {
        GameObject oldClothes = CreateCopyOfClothes(dissolveTexture, partToAnimate);
        AnimateMaterials(oldClothes.GetComponent<SkinnedMeshRenderer>().materials, 0, 1, null);

        SetPartOfClothes(partToAnimate,itemId, true);

        Material[] newCloths =  ChangeClothesShader(dissolveTexture, 1, partToAnimate);
        AnimateMaterials(newCloths, 1, 0, () =>
        {
            RestoreMaterials(newCloths);
            Destroy(oldClothes);
        });
    }

    /// <summary>
    /// Clones the slot's copier object under the same parent, with the same local scale, local
    /// rotation and world position. It reapplies clothes through the clone's own SkinnedMeshCopier,
    /// then switches the clone's materials to the dissolve shader at 0.
    /// </summary>
    private GameObject CreateCopyOfClothes(Texture dissolveTexture, ClothesCategories partToAnimate)
    {
        GameObject original = clothes.GetComponent<PetSkinnedMeshContainer>().GetPartCoppier(partToAnimate).gameObject;
        GameObject copy = GameObject.Instantiate<GameObject>(original);

        copy.transform.parent = original.transform.parent;
        copy.transform.localScale = original.transform.localScale;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.position = original.transform.position;
        SkinnedMeshRenderer copyRenderer = copy.GetComponent<SkinnedMeshRenderer>();

        copy.GetComponent<SkinnedMeshCopier>().SetClothes(copy.GetComponent<SkinnedMeshCopier>().clothes);
        changeMaterialToclothesDissolve(copyRenderer.materials, dissolveTexture);
        return copy;
    }

    private void changeMaterialToclothesDissolve(Material[] toChange, Texture dissolveTexture, float value = 0)
    {
        Shader dissoveShader = Shader.Find("Pets/ClothesDissolve");
        for (int i = 0; i < toChange.Length; i++)
        {
            // The main texture is read before the shader swap and copied into _Diffuse, so the
            // dissolve shader draws the same texture; dissolveTexture becomes the cut mask.
            Texture mainTexture = toChange[i].mainTexture;
            toChange[i].shader = dissoveShader;
            toChange[i].SetTexture("_Diffuse", mainTexture);
            toChange[i].SetTexture("_CutMask", dissolveTexture);
            toChange[i].SetFloat("_Dissolve", value);
        }
    }

    private Material[] ChangeClothesShader(Texture dissolveTexture, float startValue, ClothesCategories partToAnimate)
    {
        PetSkinnedMeshContainer meshCopier = clothes.GetComponent<PetSkinnedMeshContainer>();
        SkinnedMeshRenderer renderer =  meshCopier.GetPartCoppier(partToAnimate).GetComponent<SkinnedMeshRenderer>();
        changeMaterialToclothesDissolve(renderer.materials, dissolveTexture, startValue);
        return renderer.materials;
    }

    /// <summary>
    /// Each call adds a new AnimateClothes component to the clothes container object, which tweens
    /// _Dissolve on the given materials over 1.25 seconds. action, if given, runs when that tween
    /// completes.
    /// </summary>
    private void AnimateMaterials(Material[] toAnimate, float startValue, float endValue, Action action)
    {
        PetSkinnedMeshContainer meshCopier = clothes.GetComponent<PetSkinnedMeshContainer>();
        AnimateClothes animation =  meshCopier.gameObject.AddComponent<AnimateClothes>();

        animation.InitAnimation(1.25f, startValue, endValue, toAnimate, "_Dissolve", () =>
        {
            if (action != null)
                action();
        });
    }

    /// <summary>
    /// Switches every given material to the Unlit/Texture shader, which takes it off the dissolve
    /// shader.
    /// </summary>
    public void RestoreMaterials(Material[] toAnimate)
    {
        foreach(Material material in toAnimate)
        {
            material.shader = Shader.Find("Unlit/Texture");
        }
    }

  public void SetClothes(ClothesModel clothesModel, bool saveToData = true)
  {
    SetClothes(clothesModel.head, clothesModel.body, clothesModel.legs, saveToData);
  }

  /// <summary>
  /// A value of -1 empties the slot through ClearClothes and always records -1 in player data. Any
  /// other value is an item uniqueID, used both as the list index in SharedItemsCollection and as
  /// the key of its material. Materials are replaced only when saveToData is true. The item gets a
  /// copy of its own material if DataManager allows it, otherwise a copy of the shared black
  /// material.
  /// </summary>
  public void SetPartOfClothes(ClothesCategories part, int value, bool saveToData = true)
  {
    if (value == -1)
    {
      ClearClothes(part, true);
      return;
    }

    SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.getItemByUniqueID(value);

    GameObject itemPrefab = item.getGameObject(-1);

    clothes.GetComponent<PetSkinnedMeshContainer>().SetClothes(part, itemPrefab);

    if (saveToData)
    {
      DataManager.Instance.playerData.ClothesValue(part, value);
      if (DataManager.Instance.canUseItem(value))
      {
        clothes.GetComponent<PetSkinnedMeshContainer>().GetPartRenderer(part).material = new Material(SharedItemsCollection.Instance.itemMaterials[value]);
      }
      else
      {
        clothes.GetComponent<PetSkinnedMeshContainer>().GetPartRenderer(part).material = new Material(SharedItemsCollection.Instance.blackMaterial);
      }
    }
  }

  /// <summary>
  /// Puts the item with id 45 on the body slot through the array overload, and passes that item's
  /// isShirt flag to PetMaterialsContainer.
  /// </summary>
  public void SetShirt(string materialName)
  {
    SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.getItemByUniqueID(45);
    GetComponent<PetMaterialsContainer>().SetShirt(item.isShirt);
    clothes.GetComponent<PetSkinnedMeshContainer>().SetBodyClothes(new[] { item.getGameObject() });
  }

  /// <summary>
  /// Applies head, then body, then legs; any slot left at its default of -1 is cleared.
  /// </summary>
  public void SetClothes(int head = -1, int body = -1, int legs = -1 , bool saveToData = true)
  {
    SetPartOfClothes(ClothesCategories.Head, head, saveToData);
    SetPartOfClothes(ClothesCategories.Body, body, saveToData);
    SetPartOfClothes(ClothesCategories.Legs, legs, saveToData);
  }

  /// <summary>
  /// Empties all three slots; with save, player data records -1 for each.
  /// </summary>
  public void ClearClothesAll(bool save = true)
  {
    ClearClothes(ClothesCategories.Body, save);
    ClearClothes(ClothesCategories.Head, save);
    ClearClothes(ClothesCategories.Legs, save);
  }

  /// <summary>
  /// With save, -1 is recorded for the part before the slot receives null clothes.
  /// </summary>
  public void ClearClothes(ClothesCategories part, bool save = true)
  {
    if (save)
    {
      DataManager.Instance.playerData.ClothesValue(part, -1);
    }

    clothes.GetComponent<PetSkinnedMeshContainer>().SetClothes(part, null);
  }

    #endregion
    #region material

  /// <summary>
  /// Swaps textures through PetMaterialsContainer, then resets its black value to 0, 0, the same
  /// reset ClearBlackEyes performs on its own.
  /// </summary>
  public void ChangePetMaterial(Texture mainTexture, Texture eyesTexture, bool forceMaterialInstace)
  {
    GetComponent<PetMaterialsContainer>().ChangeTextures(mainTexture, eyesTexture, forceMaterialInstace);
    GetComponent<PetMaterialsContainer>().SetMaterialBlackValue(0, 0);
  }

  public void ClearBlackEyes()
  {
    GetComponent<PetMaterialsContainer>().SetMaterialBlackValue(0, 0);
  }
    #endregion

    #region particleSystemControl
    private void FindAndRescaleParticles(GameObject particleParent,float resizeParameter)
    {
    }
    #endregion
}
