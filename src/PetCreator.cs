/*
 * Instantiates the pet prefab and clears its clothes. It then parents the pet under
 * overrideTransform, or else under the object tagged PetParent, and places it at petPosition and
 * petRotationEuler in that parent's local space.
 */
using UnityEngine;

public class PetCreator : MonoBehaviour
{

    public UnityEngine.GameObject petPrefab;
    public Vector3 petPosition;
    public Vector3 petRotationEuler;
    Transform parentTranform;
	public GameObject CreateNewPet (Transform overrideTransform = null)
    {
        // This lookup runs even when overrideTransform is given, so an object tagged PetParent
        // must exist.
        parentTranform = GameObject.FindGameObjectWithTag("PetParent").transform;
        GameObject pet = Instantiate(petPrefab);
        pet.GetComponent<PetInfo>().ClearClothesAll(false);
        parentTranform = overrideTransform == null ? parentTranform : overrideTransform;
        Transform petTransform = pet.transform;
        petTransform.parent = parentTranform;
        petTransform.localPosition = petPosition;
        petTransform.localRotation = Quaternion.Euler(petRotationEuler);

        return pet;
    }

}
