using System.Collections.Generic;
using UnityEngine;
using static Kit;

/// <summary>The pet prefab: PetInfo with its Animator, materials and clothes object.</summary>
static class Pet
{
    public static GameObject Build()
    {
        var pet = Prefab("Pet", typeof(PetInfo), typeof(Animator), typeof(PetMaterialsContainer));
        var info = pet.GetComponent<PetInfo>();
        info.petName = "cat";
        info.mainPetMaterial = new Material(Shader.Find("Pets/Body"));
        var clothes = Make("Clothes", pet.transform, typeof(PetSkinnedMeshContainer));
        info.clothes = clothes;
        var container = clothes.GetComponent<PetSkinnedMeshContainer>();
        container.clothesCopiers = new List<SkinnedMeshCopier>();
        container.meshRenders = new List<SkinnedMeshRenderer>();
        foreach (var part in new[] { "head", "body", "legs" })
        {
            container.clothesCopiers.Add(Add<SkinnedMeshCopier>("Clothes_" + part, clothes.transform));
        }
        return pet;
    }
}
