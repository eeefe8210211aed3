using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Because of this attribute, Awake and Update also run in the editor. Update rebuilds the mesh
/// every editor frame while the game is not playing.
/// </summary>
[ExecuteInEditMode]
public class SkinnedMeshCopier : MonoBehaviour
{
    
    public GameObject[] clothes;
    public GameObject rootBone;
    private Dictionary<string, Matrix4x4> boneMatrices;
    private Transform[] children;
    private Dictionary<string, Transform> boneMap;
    // The mesh the last Refresh built; this component owns it.
    private Mesh combinedMesh;

    /// <summary>
    /// Looks up a bone among children by name and caches hits in boneMap. Returns null when no
    /// child has that name. It needs boneMap and children to be filled by Refresh first.
    /// </summary>
    private Transform getBone(string name)
    {
        if (boneMap.ContainsKey(name))
            return boneMap[name];

        foreach (var boneChild in children)
        {
            if (boneChild.name == name)
            {
                boneMap.Add(name, boneChild);
                return boneChild;
            }
        }

        return null;

    }

    public void SetRootBone(GameObject rootBone)
    {
        this.rootBone = rootBone;
        SaveBoneMatrices();
    }

    public void SaveBoneMatrices()
    {
        var bones = rootBone.GetComponentsInChildren<Transform>(true);
        boneMatrices = new Dictionary<string, Matrix4x4>();
        for (int i = 0; i < bones.Length; ++i)
        {
            // Maps from the space of rootBone's parent into each bone's local space, so rootBone
            // must have a parent. If two bones share a name, the last one found overwrites the
            // earlier ones.
            boneMatrices[bones[i].name] = BoneMatrix(bones[i]);
        }
    }

    Matrix4x4 BoneMatrix(Transform bone)
    {
        return bone.worldToLocalMatrix * rootBone.transform.parent.localToWorldMatrix;
    }

    Matrix4x4 last_matrix;

    public void SetClothes(GameObject clothes)
    {
        this.clothes = new GameObject[1];
        this.clothes[0] = clothes;
        
        Refresh();
    }

    public void SetClothes(GameObject[] clothes)
    {
        this.clothes = clothes;

        Refresh();
    }

    public void Refresh()
    {
        List<Transform> boneTransforms = new List<Transform>();
        List<Matrix4x4> bindposes = new List<Matrix4x4>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();

        SkinnedMeshRenderer skinnedMeshRenderer = this.gameObject.GetComponent<SkinnedMeshRenderer>();

        if (skinnedMeshRenderer == null)
        {
            skinnedMeshRenderer = this.gameObject.AddComponent<SkinnedMeshRenderer>();
            skinnedMeshRenderer.updateWhenOffscreen = true;
            skinnedMeshRenderer.receiveShadows = false;
            skinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            skinnedMeshRenderer.useLightProbes = false;
            skinnedMeshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
        }

        //Initialize new mesh objects to overridesomeparts of our body
        // The mesh it replaces is freed.
        if (combinedMesh != null)
            DestroyNowOrLater(combinedMesh);
        Mesh mesh = new Mesh();
        combinedMesh = mesh;

        // With no clothes or no rootBone, an empty mesh with no bones is still assigned below, so
        // the renderer shows nothing.
        if (this.clothes != null && this.clothes.Length > 0 && this.rootBone != null)
        {

            boneMap = new Dictionary<string, Transform>();

            //building our dictionaries.
            Dictionary<string, Transform> boneObjectsDictionary = new Dictionary<string, Transform>();
            Dictionary<string, int> boneObjectIndexDictionary = new Dictionary<string, int>();

            //we need to search for it again in case the bone has changed since it was last cached. Check if it's a child of the player gameobject
            this.children = rootBone.GetComponentsInChildren<Transform>(true);
            foreach (var bone in this.children)
            {
                // Only the first transform with a given name is kept. A bone's position in
                // boneTransforms always equals its value in boneObjectIndexDictionary, and weights
                // are remapped through that index.
                if (!boneObjectsDictionary.ContainsKey(bone.name))
                {
                    boneObjectsDictionary.Add(bone.name, bone);
                    boneTransforms.Add(bone);
                    boneObjectIndexDictionary.Add(bone.name, boneTransforms.Count - 1);
                }
            }

            //For every game-object that has the bone, we save the matrix that defines how to move that bone from the reference frame of our bone object to local coordinates of that bone.
            for (int i = 0; i < boneTransforms.Count; ++i)
            {
                // Every bone gets a bindpose, so bindposes line up with boneTransforms. A bone
                // added since the matrices were saved (such as a static item under Head) is saved
                // as it stands now.
                if (!this.boneMatrices.ContainsKey(boneTransforms[i].name))
                {
                    this.boneMatrices[boneTransforms[i].name] = BoneMatrix(boneTransforms[i]);
                }
                // Combines the saved bone-from-parent matrix with parent world-to-local and
                // this object's local-to-world. The result takes this object's local space
                // into the bone's local space as it was when saved.
                Matrix4x4 inv = this.boneMatrices[boneTransforms[i].name] * rootBone.transform.parent.worldToLocalMatrix * this.gameObject.transform.localToWorldMatrix;
                bindposes.Add(inv);
            }

            //Combine any body parts on each skinned mesh renderer + the corresponding offset into our one skinned mesh object
            for (int i = 0; i < this.clothes.Length; ++i)
            {
                if (this.clothes[i] != null)
                {
                    SkinnedMeshRenderer clothesMesh = this.clothes[i].GetComponent<SkinnedMeshRenderer>();

                    if (clothesMesh != null)
                    {
                        //update bone weights from the src mesh, but with new indexes to our new bind pose
                        for (int b = 0; b < clothesMesh.sharedMesh.boneWeights.Length; ++b)
                        {
                            BoneWeight boneWeight = clothesMesh.sharedMesh.boneWeights[b];
                            boneWeight.boneIndex0 = boneObjectIndexDictionary[clothesMesh.bones[boneWeight.boneIndex0].name];
                            boneWeight.boneIndex1 = boneObjectIndexDictionary[clothesMesh.bones[boneWeight.boneIndex1].name];
                            boneWeight.boneIndex2 = boneObjectIndexDictionary[clothesMesh.bones[boneWeight.boneIndex2].name];
                            boneWeight.boneIndex3 = boneObjectIndexDictionary[clothesMesh.bones[boneWeight.boneIndex3].name];
                            boneWeights.Add(boneWeight);
                        }

                        // find the child object with the Head cat mesh to remove cat ears
                        if (this.name.Contains("head"))
                        {
                            FindAndClearHead();
                        }

                        //combine with our base mesh
                        var ci = new CombineInstance();
                        // Meshes are combined with mergeSubMeshes false, giving one submesh per
                        // cloth that lines up with one material entry each. useMatrices is also
                        // false, so ci.transform is ignored.
                        ci.mesh = clothesMesh.sharedMesh;
                        combineInstances.Add(ci);
                        materials.Add(clothesMesh.sharedMaterial);
                    }

                    else //if it's not a skinned mesh renderer but a static mesh
                    {
                        // Every static item clears Head's children before adding its copy. With
                        // several static items, only the last copy survives.
                        GameObject clothObj = GameObject.Instantiate(this.clothes[i]);
                        Transform headTransform = FindAndClearHead();
                        // worldPositionStays is false, so the prefab's local position and scale
                        // become relative to Head.
                        clothObj.transform.SetParent(headTransform, false);
                        clothObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        clothObj.layer = LayerMask.NameToLayer("MiniGame"); // needed to render this way.
                    }
                }
            }
        }

        //build and copy down the mesh data
        mesh.CombineMeshes(combineInstances.ToArray(), false, false);

        //assign our references to our bone matrix array
        mesh.bindposes = bindposes.ToArray();
        mesh.boneWeights = boneWeights.ToArray();

        //assign components to our object
        skinnedMeshRenderer.bones = boneTransforms.ToArray();
        skinnedMeshRenderer.sharedMesh = mesh;
        skinnedMeshRenderer.sharedMaterials = materials.ToArray();

        if (this.rootBone != null)
        {
            skinnedMeshRenderer.rootBone = rootBone.transform;
        }
    }

    /// <summary>
    /// Matrices are saved before Refresh because Refresh reads boneMatrices.
    /// </summary>
    void Awake()
    {
        if (rootBone != null)
        {
             SaveBoneMatrices();
        }
        Refresh();
    }

    Transform FindAndClearHead()
    {
        // Only a missing final "Head" is handled by the null check. Every earlier name in the
        // chain must exist.
        var headTransform = this.rootBone.transform
            .FindChild("CATSpine").FindChild("CATChest")
            .FindChild("CATChestBone001").FindChild("CATHead")
            .FindChild("Head");

        if (headTransform != null)
        {
            // From the last child, since in edit mode each one goes at once.
            for (int i = headTransform.childCount - 1; i >= 0; i--)
            {
                DestroyNowOrLater(headTransform.GetChild(i).gameObject);
            }
        }

        return headTransform;
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, and refused in edit mode, where only
    /// DestroyImmediate works.
    /// </summary>
    void DestroyNowOrLater(Object obj)
    {
        if (Application.isPlaying)
            Destroy(obj);
        else
            DestroyImmediate(obj);
    }

    //if you want to see changes in the editor, you have to do that:

    void Update()
    {
        // In edit mode only. The matrices are saved once, lazily; the mesh is rebuilt on every
        // call.
        if (Application.isEditor && !Application.isPlaying)
        {
            if (this.boneMatrices == null && this.rootBone != null)
            {
                SaveBoneMatrices();
            }

            Refresh();
        }
    }
}
