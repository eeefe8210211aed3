/*
 * Builds the pet prefab in one pass: the root with its trigger and PetInfo, the body mesh and
 * collider, the bone chain, and the clothes object with one copier per part. PetInfo's main
 * material is also the body's material and the first body material in the materials container.
 * Each copier takes CATRoot as its root bone.
 */
using System.Collections.Generic;
using UnityEngine;
using static Kit;

/// <summary>
/// The pet prefab: PetInfo with its Animator and materials, a trigger that catches food, the food
/// bone, the body mesh (on the bath layer, with a collider for the soap), the bones the clothes
/// copiers put the worn items on, and the clothes object.
/// </summary>
public static class Pet
{
    public static GameObject Build()
    {
        var pet = Prefab("Pet", typeof(PetInfo), typeof(Animator), typeof(PetMaterialsContainer), typeof(SphereCollider));
        pet.GetComponent<SphereCollider>().isTrigger = true;
        // A radius of 0.6 centred 0.5 above the pivot makes the trigger span y -0.1 to 1.1 in the
        // pet's space.
        pet.GetComponent<SphereCollider>().radius = 0.6f;
        pet.GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
        var info = pet.GetComponent<PetInfo>();
        info.petName = "cat";
        info.mainPetMaterial = new Material(Shader.Find("Pets/Body"));
        info.foodBone = Make("FoodBone", pet.transform);
        info.foodBone.transform.localPosition = new Vector3(0, 0.3f, 0.3f);

        var body = Make("Body", pet.transform, typeof(SkinnedMeshRenderer), typeof(MeshCollider));
        body.layer = LayerMask.NameToLayer("CatBath");
        body.GetComponent<SkinnedMeshRenderer>().sharedMesh = BodyMesh(20);
        body.GetComponent<SkinnedMeshRenderer>().sharedMaterial = info.mainPetMaterial;
        // The collider uses the same mesh the renderer draws, so it matches the visible 20 by 20
        // grid.
        body.GetComponent<MeshCollider>().sharedMesh = body.GetComponent<SkinnedMeshRenderer>().sharedMesh;

        var materials = pet.GetComponent<PetMaterialsContainer>();
        materials.materials = new List<PetMaterialsContainer.MaterialArray>
        {
            new PetMaterialsContainer.MaterialArray { bodyMat = info.mainPetMaterial, eyesMat = new Material(Shader.Find("Pets/Eyes")) },
        };

        // Bone chain: CATRoot holds CATPelvis and CATSpine (0.3 up). CATChest is 0.2 above the
        // spine, CATHead is 0.2 above CATChestBone001, and Head is 0.1 above that, 0.8 above
        // CATRoot in all. CATHead, CATChest and CATPelvis are the names Closet's outfit parts use.
        var root = Make("CATRoot", pet.transform);
        Make("CATPelvis", root.transform);
        var spine = Make("CATSpine", root.transform);
        spine.transform.localPosition = new Vector3(0, 0.3f, 0);
        var chest = Make("CATChest", spine.transform);
        chest.transform.localPosition = new Vector3(0, 0.2f, 0);
        var chestBone = Make("CATChestBone001", chest.transform);
        var catHead = Make("CATHead", chestBone.transform);
        catHead.transform.localPosition = new Vector3(0, 0.2f, 0);
        Make("Head", catHead.transform).transform.localPosition = new Vector3(0, 0.1f, 0);

        var clothes = Make("Clothes", pet.transform, typeof(PetSkinnedMeshContainer));
        info.clothes = clothes;
        var container = clothes.GetComponent<PetSkinnedMeshContainer>();
        container.clothesCopiers = new List<SkinnedMeshCopier>();
        container.meshRenders = new List<SkinnedMeshRenderer>();
        // Copiers are added in head, body, legs order, the same order in which Closet builds an
        // outfit's parts.
        foreach (var part in new[] { "head", "body", "legs" })
        {
            var copier = Add<SkinnedMeshCopier>("Clothes_" + part, clothes.transform);
            copier.rootBone = root;
            container.clothesCopiers.Add(copier);
        }
        return pet;
    }

    /// <summary>A square of n x n white vertices facing the camera (-z), one unit wide.</summary>
    static Mesh BodyMesh(int n)
    {
        var vertices = new Vector3[n * n];
        var colors = new Color[n * n];
        var triangles = new List<int>();
        for (int y = 0; y < n; y++)
        {
            for (int x = 0; x < n; x++)
            {
                // With n = 20 the step is 1/19, so x runs from -0.5 to 0.5 and y from 0 to 1.
                vertices[y * n + x] = new Vector3(x / (n - 1f) - 0.5f, y / (n - 1f), 0);
                colors[y * n + x] = Color.white;
                // Each vertex past the first row and column closes the cell to its lower left with
                // two triangles. For n = 20, vertex 21 adds (0, 20, 21) and (0, 21, 1), which
                // gives 19 by 19 cells and 722 triangles.
                if (x > 0 && y > 0)
                {
                    int i = y * n + x;
                    triangles.AddRange(new[] { i - n - 1, i - 1, i, i - n - 1, i, i - n });
                }
            }
        }
        return new Mesh { vertices = vertices, triangles = triangles.ToArray(), colors = colors };
    }
}
