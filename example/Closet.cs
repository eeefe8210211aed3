/*
 * Builds the clothes catalogue and the closet menu prefab. Catalogue walks the outfit names once
 * and, for each index, adds the outfit prefab from Outfit along with its head, body and legs
 * sprites, which keeps the four lists parallel. Outfit builds one child per part, each skinned to
 * a single bone named from Bones and given a one-triangle mesh from PartMesh. MenuPrefab wires the
 * menu's buttons, scroll strip and spacers, then attaches the element prefab from
 * ItemElementPrefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The clothes catalogue (GameObjectList) and the closet's menu. Each outfit is a prefab whose
/// head, body and legs children hold a skinned mesh on bones named as the pet's (the crown is a
/// static mesh, worn under the pet's Head bone). With batches of 2, the third head on costs ads.
/// </summary>
public static class Closet
{
    /// <summary>
    /// Lowercased, these names become the prefab, part, mesh, material and sprite names, and Outfit
    /// tests that lowercase form for "crown".
    /// </summary>
    static readonly string[] Outfits = { "Sailor", "Crown", "Pirate", "Wizard", "Cowboy" };
    /// <summary>
    /// Indexed by part in the same order as the parts array in Outfit, so head maps to CATHead,
    /// body to CATChest and legs to CATPelvis.
    /// </summary>
    static readonly string[] Bones = { "CATHead", "CATChest", "CATPelvis" };

    public static GameObjectList Catalogue()
    {
        var list = Add<GameObjectList>("ClothesCatalogue", null);
        list.listGameobject = new List<GameObject>();
        list.headSprites = new List<Sprite>();
        list.bodySprites = new List<Sprite>();
        list.legsSprites = new List<Sprite>();
        for (int i = 0; i < Outfits.Length; i++)
        {
            // Index i of every list refers to the same outfit, so adding or reordering an entry
            // must change all four lists together.
            list.listGameobject.Add(Outfit(Outfits[i].ToLower(), i));
            list.headSprites.Add(Sprite(Outfits[i].ToLower() + "_head"));
            list.bodySprites.Add(Sprite(Outfits[i].ToLower() + "_body"));
            list.legsSprites.Add(Sprite(Outfits[i].ToLower() + "_legs"));
        }
        return list;
    }

    static GameObject Outfit(string name, int n)
    {
        var outfit = Prefab(name);
        var bones = Make("Bones", outfit.transform);
        string[] parts = { "head", "body", "legs" };
        for (int i = 0; i < parts.Length; i++)
        {
            // The crown's head gets a plain MeshRenderer with no mesh or bones and skips the
            // skinned setup below.
            if (name == "crown" && parts[i] == "head")
            {
                var crown = Make(name + "_head", outfit.transform, typeof(MeshRenderer));
                crown.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture")) { name = name + "_head" };
                continue;
            }
            var part = Make(name + "_" + parts[i], outfit.transform, typeof(SkinnedMeshRenderer));
            var renderer = part.GetComponent<SkinnedMeshRenderer>();
            // Each part's only bone is a new object under the outfit's Bones child, named after
            // the pet bone of the same name.
            renderer.bones = new[] { Make(Bones[i], bones.transform).transform };
            // The offset spreads the triangles apart: outfit index 2 (pirate) puts its head at (2,
            // 1, 0), its body at (2, 0, 0) and its legs at (2, -1, 0).
            renderer.sharedMesh = PartMesh(name + "_" + parts[i], new Vector3(n, 1 - i, 0));
            renderer.sharedMaterial = new Material(Shader.Find("Unlit/Texture")) { name = name + "_" + parts[i] };
        }
        return outfit;
    }

    /// <summary>A triangle at the offset, every vertex on the part's one bone.</summary>
    static Mesh PartMesh(string name, Vector3 offset)
    {
        var mesh = new Mesh { name = name };
        mesh.vertices = new[] { offset, offset + new Vector3(0.1f, 0, 0), offset + new Vector3(0, 0.1f, 0) };
        mesh.triangles = new[] { 0, 1, 2 };
        // Each BoneWeight leaves boneIndex0 at 0, so all three vertices follow renderer.bones[0],
        // the part's only bone, matched by the single identity bindpose.
        mesh.boneWeights = new[] { new BoneWeight { weight0 = 1 }, new BoneWeight { weight0 = 1 }, new BoneWeight { weight0 = 1 } };
        mesh.bindposes = new[] { Matrix4x4.identity };
        return mesh;
    }

    /// <summary>The closet menu: category buttons, the item strip between two spacers, and the item element prefab.</summary>
    public static GameObject MenuPrefab()
    {
        var menu = Prefab("ClosetMenu", typeof(RectTransform), typeof(ClosetMenu)).GetComponent<ClosetMenu>();
        menu.headButton = Ui<Button>("HeadButton", menu.transform);
        menu.bodyButton = Ui<Button>("BodyButton", menu.transform);
        menu.legsButton = Ui<Button>("LegsButton", menu.transform);
        menu.itemScrollRect = Ui<ScrollRect>("ItemScroll", menu.transform);
        menu.itemScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 160);
        menu.itemElementsGroup = Ui<HorizontalLayoutGroup>("Items", menu.itemScrollRect.transform);
        menu.itemElementsGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 150);
        // The two spacers are the row's first children and are made before any item element
        // exists.
        menu.firstElement = Ui<LayoutElement>("FirstSpacer", menu.itemElementsGroup.transform);
        menu.lastElement = Ui<LayoutElement>("LastSpacer", menu.itemElementsGroup.transform);
        menu.itemsDisabledParent = Make("DisabledItems", menu.transform, typeof(RectTransform));
        // Inactive, so anything parented here stays out of view.
        menu.itemsDisabledParent.SetActive(false);
        menu.itemElementPrefab = ItemElementPrefab();
        return menu.gameObject;
    }

    static GameObject ItemElementPrefab()
    {
        var element = Prefab("ItemElement", typeof(RectTransform), typeof(ItemElement), typeof(Button), typeof(LayoutElement)).GetComponent<ItemElement>();
        element.button = element.GetComponent<Button>();
        element.image = Ui<Image>("Image", element.transform);
        element.image.gameObject.AddComponent<AspectRatioFitter>();
        element.blockedIcon = Ui<Image>("Blocked", element.transform);
        // The ads count is a child of the blocked icon, so hiding that icon hides the count as
        // well.
        element.adsNumber = Label("AdsNumber", element.blockedIcon.transform);
        element.selectedIcon = Ui<Image>("Selected", element.transform);
        Label("SelectedText", element.selectedIcon.transform, "selected");
        return element.gameObject;
    }
}
