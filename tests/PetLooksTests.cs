/*
 * Builds a fresh pet in the test process and checks how clothes and skin change its renderers and
 * materials. NewPet gives each test its own working folder for saves, registers the closet
 * catalogue, instantiates the pet and runs one frame. Clothes go on through SetPartOfClothes or
 * AnimateChangePart, and the test checks the resulting meshes, bones and shader values. Later
 * Waits let deferred work finish, such as freeing a replaced mesh or running a dissolve.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Pet looks, in this process: the example's pet prefab and clothes catalogue, frames run by the
/// stand-in's loop; the save goes to a folder of its own.
/// </summary>
[Collection("engine")]
public class PetLooksTests
{
    static PetInfo NewPet()
    {
        // The working folder is changed before anything is saved, so this pet's save cannot mix
        // with another test's.
        Directory.SetCurrentDirectory(Play.NewFolder());
        SharedItemsCollection.Instance.AddItemsToTheList(Closet.Catalogue());
        // A zero wait follows so the new pet gets its first frame before the test uses it.
        var pet = Object.Instantiate(Pet.Build()).GetComponent<PetInfo>();
        Wait("0");
        return pet;
    }

    static void Wait(string seconds)
    {
        InProcessGame.Run("wait " + seconds);
    }

    static SkinnedMeshRenderer[] HeadRenderers(PetInfo pet)
    {
        return pet.clothes.GetComponentsInChildren<SkinnedMeshRenderer>().Where(r => r.name == "Clothes_head").ToArray();
    }

    static Mesh ItemMesh(int id)
    {
        // This is the item prefab's own mesh, used to check that the worn copy has the same
        // vertices.
        return SharedItemsCollection.Instance.getItemByUniqueID(id).prefab.GetComponent<SkinnedMeshRenderer>().sharedMesh;
    }

    [Fact]
    public void WornItemGoesOnThePetsBonesAndStaticItemUnderHead()
    {
        var pet = NewPet();
        pet.SetPartOfClothes(ClothesCategories.Head, 0);
        var head = HeadRenderers(pet).Single();
        Assert.Equal(ItemMesh(0).vertices, head.sharedMesh.vertices);
        // The first vertex's main bone must be the pet's head bone, under the pet's own root, so
        // the item moves with the pet.
        var bone = head.bones[head.sharedMesh.boneWeights[0].boneIndex0];
        Assert.Equal("CATHead", bone.name);
        Assert.Same(pet.transform, bone.root);
        Assert.Equal(head.bones.Length, head.sharedMesh.bindposes.Length);

        var firstMesh = head.sharedMesh;
        pet.SetPartOfClothes(ClothesCategories.Head, 3);
        // Item 3 leaves the skinned head renderer empty and is placed as an object under the Head
        // transform instead.
        Assert.Equal(0, head.sharedMesh.vertexCount);
        Assert.NotNull(pet.GetComponentsInChildren<Transform>().Single(t => t.name == "Head").FindChild("crown_head"));
        // The replaced mesh is freed; the crown, new on the bones, still gets a bindpose.
        pet.SetPartOfClothes(ClothesCategories.Body, 1);
        // A short wait lets the deferred destroy of the replaced mesh take effect.
        Wait("0.02");
        Assert.True(firstMesh == null);
        var body = pet.clothes.GetComponentsInChildren<SkinnedMeshRenderer>().Single(r => r.name == "Clothes_body");
        // The body mesh must still have one bindpose per bone after the crown was added to the
        // bones.
        Assert.Equal(body.bones.Length, body.sharedMesh.bindposes.Length);
    }

    [Fact]
    public void AnimateChangePartDissolvesOldItemOutAndNewIn()
    {
        var pet = NewPet();
        pet.SetPartOfClothes(ClothesCategories.Head, 0);
        pet.AnimateChangePart(ClothesCategories.Head, 6, new Texture { name = "mask" });
        var renderers = HeadRenderers(pet);
        // During the change, renderer 1 holds the old item and renderer 0 holds the new one.
        Assert.Equal(2, renderers.Length);
        Wait("0.6");
        var oldMaterial = renderers[1].sharedMaterial;
        var newMaterial = renderers[0].sharedMaterial;
        Assert.Equal("Pets/ClothesDissolve", oldMaterial.shader.name);
        Assert.Equal("mask", oldMaterial.GetTexture("_CutMask").name);
        // At 0.6 s, both dissolves are partway through: the old item between 0.3 and 0.6, the new
        // one between 0.4 and 0.7.
        Assert.InRange(oldMaterial.GetFloat("_Dissolve"), 0.3f, 0.6f);
        Assert.InRange(newMaterial.GetFloat("_Dissolve"), 0.4f, 0.7f);

        Wait("1");
        var head = HeadRenderers(pet).Single();
        // Once the change ends, one head renderer is left, with a plain unlit material and item
        // 6's mesh.
        Assert.Equal("Unlit/Texture", head.sharedMaterial.shader.name);
        Assert.Equal(ItemMesh(6).vertices, head.sharedMesh.vertices);
    }

    [Fact]
    public void SkinDirtAndShirtSetThePetsMaterialValues()
    {
        var pet = NewPet();
        var materials = pet.GetComponent<PetMaterialsContainer>();
        var body = pet.transform.FindChild("Body").GetComponent<Renderer>();
        pet.ChangePetMaterial(new Texture { name = "tabby" }, new Texture { name = "tabby_eyes" }, true);
        Assert.Equal("tabby", body.sharedMaterial.GetTexture("_BaseRGB").name);
        // The body uses the container's first material entry, the same object, with the new skin
        // texture set on it.
        Assert.Same(materials.materials[0].bodyMat, body.sharedMaterial);

        materials.SetDirty(true);
        materials.SetShirt(true);
        // Turning on dirt and the shirt sets each shader value to 1.
        Assert.Equal(1f, body.sharedMaterial.GetFloat("_Dirt"));
        Assert.Equal(1f, body.sharedMaterial.GetFloat("_Shirt"));
    }
}
