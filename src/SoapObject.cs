/*
 * Turns the pointer into a brush over the pet's meshes, in two modes. Init takes the mode and an
 * optional foam map, reads the pet meshes, and must run before Update does anything. Each frame
 * the object follows the pointer and casts rays onto the CatBath layer. In Foam mode one ray
 * spawns a foam sprite on each vertex of the hit triangle; in Water mode a grid of rays removes
 * that foam and zeroes the red vertex color. Vertices handled in the current mode are counted, and
 * the count over maxVerts goes to the listeners each frame.
 */
using Common.Managers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoapObject : MouseFollower {

    public enum ActionType
    {
        Foam,
        Water
    }

    ActionType currentType;
    /// <summary>
    /// Divisor for the completion rate. The rate is not clamped, so more than 270 counted vertices
    /// give a value above 1; for example, 135 vertices give 0.5.
    /// </summary>
    public int maxVerts = 270;
    public float brushDistance = 3;
    /// <summary>
    /// Maps a mesh name to vertex indexes and the foam object spawned at each one; the names come
    /// from the GameObjects that getPetMeshes returns.
    /// </summary>
    private Dictionary<string, Dictionary<int,GameObject>> foamObjects;
    public GameObject fxParent;
    private ParticleSystem particles;
    private GameObject[] gameobjectMeshes;
    private Transform petTranform;

    private Dictionary<int,HashSet<int>> changedColorVerts;
    /// <summary>
    /// Maps a mesh name to the vertex indexes counted toward progress in the current mode; it is
    /// emptied on every Init.
    /// </summary>
    private Dictionary<string, HashSet<int>> washedVeticies;
    List<Action<float>> progressFoamListeners = new List<Action<float>>();
    List<Action<float>> progressWaterListeners = new List<Action<float>>();
    public GameObject washParticle;
    public bool wasInitialized;
    // Use this for initialization
    void Start () {
        if (fxParent != null)
        {
            particles = fxParent.GetComponentInChildren<ParticleSystem>();
            EnableParticles(false);
        }

    }

    /// <summary>
    /// Water mode casts rays at pixel offsets from -36 to 36 in steps of 9 on both axes, which is 9
    /// × 9 = 81 rays per frame.
    /// </summary>
    int range =36;
    int change = 9;


    /// <summary>
    /// When foamObjects is passed in, that same dictionary is used and changed, so foam from a Foam
    /// pass, read back through getFoamObjects, can be washed off in a Water pass. Only mesh entries
    /// missing from it are added.
    /// </summary>
    public void Init(ActionType type, Dictionary<string, Dictionary<int, GameObject>> foamObjects)
    {
        currentType = type;
        PetInfo pet = GameObject.FindObjectOfType<PetInfo>();
        washedVeticies = new Dictionary<string, HashSet<int>>();
        if (foamObjects == null)
        {
            this.foamObjects = new Dictionary<string, Dictionary<int, GameObject>>();
        }
        else
        {
            this.foamObjects = foamObjects;
        }

        gameobjectMeshes = pet.getPetMeshes();
        foreach (GameObject g in gameobjectMeshes)
        {
            washedVeticies[g.name] = new HashSet<int>();
            
            if (!this.foamObjects.ContainsKey(g.name))
            {
                this.foamObjects.Add(g.name, new Dictionary<int, GameObject>());
               
            }
        }
       
        petTranform = pet.gameObject.transform;
        wasInitialized = true;
    }


    public void AddListenerFoam(Action<float> listener)
    {
        if(progressFoamListeners == null)
        {
            progressFoamListeners = new List<Action<float>>();
        }
        progressFoamListeners.Add(listener);
    }

    public void AddListenerWater(Action<float> listener)
    {
        if (progressWaterListeners == null)
        {
            progressWaterListeners = new List<Action<float>>();
        }
        progressWaterListeners.Add(listener);
    }

    public override void Update () {
        if(!wasInitialized)
        {
            return;
        }
        transform.position = getTouchPosition();
   
        if(currentType == ActionType.Foam)
        {
            createFoamForTriangle(findHitTriangle(Vector3.zero));
        }
        else
        {
            // Each ray starts or stops the particles in findHitTriangle, so the particle state
            // after the loop follows the last ray, at offset (36, 36).
            for (int x =-range;x <= range; x += change)
            {
                for (int y = -range; y <= range; y += change)
                {
                    changeColorsOfTriangle(findHitTriangle(new Vector3(x, y)));
                }
            }
        }

        // Both lists receive the same value from returnCompletionRate, whichever mode is active.
        foreach (Action<float> a in progressFoamListeners)
        {
            if (a != null)
            {
                a(returnCompletionRate());
            }
        }
        foreach (Action<float> a in progressWaterListeners)
        {
            if (a != null)
            {
                a(returnCompletionRate());
            }
        }
    }

    public float returnCompletionRate()
    {
        return returnWaterCompletionRate();
    }

    public float returnWaterCompletionRate()
    {
        return (float)getSumOfChangedVerts() / maxVerts;
    }

    private int getSumOfChangedVerts()
    {
        int size = 0;
        foreach(KeyValuePair<string,HashSet<int>> pair in washedVeticies)
        {
            size += pair.Value.Count;
        }
        return size;
    }
    /// <summary>
    /// Triangle t uses entries 3t, 3t + 1 and 3t + 2 of the triangle index array; for example,
    /// triangle 5 reads entries 15 to 17. The hit collider needs a SkinnedMeshRenderer and a name
    /// that Init registered, or the lookups fail.
    /// </summary>
    private void createFoamForTriangle(RaycastHit raycastHit)
    {
        if (raycastHit.collider == null)
        {
            return;
        }
        Mesh mesh = raycastHit.collider.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        int p1, p2, p3;

        p1 = mesh.triangles[raycastHit.triangleIndex * 3];
        p2 = mesh.triangles[(raycastHit.triangleIndex * 3) + 1];
        p3 = mesh.triangles[(raycastHit.triangleIndex * 3) + 2];

        addAndSpawnFoam(raycastHit.collider.gameObject,raycastHit.collider.name,p1, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p1]));
        addAndSpawnFoam(raycastHit.collider.gameObject, raycastHit.collider.name,p2, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p2]));
        addAndSpawnFoam(raycastHit.collider.gameObject, raycastHit.collider.name, p3, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p3]));


    }


    public Dictionary<string, Dictionary<int, GameObject>> getFoamObjects()
    {
        return foamObjects;
    }

    /// <summary>
    /// Works on a copy of sharedMesh.colors and assigns it back, so the mesh needs a color for each
    /// vertex, and the change shows on every renderer that uses that mesh. Only vertices whose foam
    /// addToWashed removed get their red channel set to 0; green and blue are kept, and alpha
    /// becomes 1.
    /// </summary>
    private void changeColorsOfTriangle(RaycastHit raycastHit)
    {
        if(raycastHit.collider == null)
        {
            return;
        }
        Mesh mesh = raycastHit.collider.GetComponent<SkinnedMeshRenderer>().sharedMesh;

        Color[] colors = new Color[mesh.colors.Length];
        Array.Copy(mesh.colors, colors, colors.Length);

        int p1, p2, p3;

        p1 = mesh.triangles[raycastHit.triangleIndex * 3];
        p2 = mesh.triangles[(raycastHit.triangleIndex * 3) + 1];
        p3 = mesh.triangles[(raycastHit.triangleIndex * 3) + 2];



         if(addToWashed(raycastHit.collider.name, p1, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p1])))
         {
           
            colors[p1] = new Color(0, colors[p1].g, colors[p1].b);
         }
         if(addToWashed(raycastHit.collider.name, p2, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p2])))
         {

            colors[p2] = new Color(0, colors[p2].g, colors[p2].b);
         }
        if(addToWashed(raycastHit.collider.name, p3, raycastHit.collider.gameObject.transform.TransformPoint(mesh.vertices[p3])))
        {

            colors[p3] = new Color(0, colors[p3].g, colors[p3].b);
        }

        mesh.colors = colors;
       
    }

    /// <summary>
    /// Adding to washedVeticies is the gate: a vertex already counted in this pass spawns nothing.
    /// A vertex that already has foam from a passed-in map is counted but gets no second sprite.
    /// </summary>
    void addAndSpawnFoam(GameObject parent, string whatMesh, int id, Vector3 position)
    {
            if(washedVeticies[whatMesh].Add(id))
            { 
                if (!foamObjects[whatMesh].ContainsKey(id))
                {
                    GameObject foam = Instantiate(washParticle);
                    foam.transform.parent = parent.transform;
                    foam.transform.localRotation = Quaternion.Euler(new Vector3(90,0, UnityEngine.Random.Range(0,180)));
                    foam.transform.position = position;
                    foam.transform.localScale = Vector3.one * 0.75f;
                    // A random hue with saturation of at most 0.08 and full value gives near-white
                    // foam with a slight tint.
                    foam.GetComponent<SpriteRenderer>().color =     Color.HSVToRGB(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 0.08f), 1);

                foamObjects[whatMesh].Add(id, foam);
                }
            }

         
    }
    /// <summary>
    /// Returns true only when the vertex had an entry in the foam map. The entry is removed, its
    /// object is destroyed if it still exists, and the vertex is counted. A vertex without foam is
    /// neither counted nor recolored.
    /// </summary>
    private bool addToWashed(string whatMesh,int id, Vector3 position)
    {
        if (foamObjects[whatMesh].ContainsKey(id))
        {
            if (foamObjects[whatMesh][id] != null)
            {

                Destroy(foamObjects[whatMesh][id]);
            }
            foamObjects[whatMesh].Remove(id);
            washedVeticies[whatMesh].Add(id);
            return true;

        }
        return false;
    }

    /// <summary>
    /// Casts up to 20 units from cameraToRotate through the pointer plus offset, against the
    /// CatBath layer only. On a miss the returned hit is default, with a null collider, which the
    /// triangle methods treat as nothing to do.
    /// </summary>
    RaycastHit findHitTriangle(Vector3 offset)
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = RoomManager.instance.cameraToRotate.ScreenPointToRay(Input.mousePosition+offset);

        if (Physics.Raycast(ray, out hit, 20, 1 << LayerMask.NameToLayer("CatBath")))
        {
           
            if(!areParticlesPlaying())
            {
                EnableParticles(true);

            }
        }
        else
        {
            EnableParticles(false);
           
        }
        return hit;
    }

    /// <summary>
    /// Does nothing when fxParent is unset or Start found no ParticleSystem under it.
    /// </summary>
    private void EnableParticles(bool value)
    {
        if (particles == null)
            return;
        if (value)
        {
            particles.Play();
        }
        else
        {
            particles.Stop();

        }
    }
    private bool areParticlesPlaying()
    {
        if (particles == null)
            return false;
        return particles.isPlaying;
    }

    private Vector3 findHitPoint()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = RoomManager.instance.cameraToRotate.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 20))
        {
            if (!areParticlesPlaying())
            {
                EnableParticles(true);

            }
        }
        else
        {
            EnableParticles(false);

        }
        return Vector3.zero;
    }

}
