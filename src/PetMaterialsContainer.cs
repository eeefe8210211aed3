/*
 * Assigns materials to every child renderer by name: eye renderers get the eyes material, the rest
 * get the body material, and clothing, turtle and shadow plane renderers keep theirs. The other
 * methods set shader floats or textures on these stored materials, mostly entry 0, so renderers
 * already given them change too.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetMaterialsContainer : MonoBehaviour {
	
	[System.Serializable]
	public class MaterialArray {
		public Material bodyMat;
		public Material eyesMat;
	}
	
	public enum PetMaterial {
		Normal = 0
	};
	
	private PetMaterial currentMaterial;
	
	public List<MaterialArray> materials;
	
	public void ChangeMaterial(PetMaterial material, bool forceReload = false) {
		// currentMaterial starts as Normal, so a first Normal call does nothing without
		// forceReload.
		if (currentMaterial == material && !forceReload) return;
		currentMaterial = material;
		// The enum value is the list index, so Normal reads materials[0].
		int index = (int)material;
		Renderer[] rendererList = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer rendererObj in rendererList) {
			// HACK don't replace turtle or clothing materials
			if (rendererObj.name.Contains("Clothes") || rendererObj.name.Contains("_turtle")) continue;
			// Upper-casing makes "Eye" or "eyes" match too.
			if (rendererObj.name.ToUpper().Contains("EYE")) {
				rendererObj.material = materials[index].eyesMat;
			}
			else if (!rendererObj.name.Contains("shadowPlane")) {
				rendererObj.material = materials[index].bodyMat;
			}
		}
	}

	public void SetDirty(bool dirty) {
		materials[0].bodyMat.SetFloat("_Dirt", (dirty) ? 1f : 0f);	
	}

	public void SetMaterialBlackValue(int materialIndex, float value) {
		materials[materialIndex].eyesMat.SetFloat("_Black", value);
		materials[materialIndex].bodyMat.SetFloat("_Black", value);
	}


	public void ChangeTextures(Texture diffuseTexture, Texture eyesTexture, bool forceNewMaterial)
	{
		if(forceNewMaterial)
		{
			Debug.LogError("creating new mat");
			// Copies replace entry 0 while the old material objects stay unchanged; the forced
			// reload reassigns the copies, since currentMaterial is already Normal.
			Material companionMat1 = new Material(materials[0].bodyMat);
			companionMat1.SetTexture("_BaseRGB", diffuseTexture);
			companionMat1.name = diffuseTexture.name + "Mat";
			materials[0].bodyMat = companionMat1;
			
			Material eyeMat1 = new Material(materials[0].eyesMat);
			eyeMat1.SetTexture("_BaseRGB", eyesTexture);
			eyeMat1.name = eyesTexture.name + "Mat";
			materials[0].eyesMat = eyeMat1;
			
			ChangeMaterial(PetMaterial.Normal, true);
		}
		else
		{
			materials[0].bodyMat.SetTexture("_BaseRGB", diffuseTexture);
			materials[0].eyesMat.SetTexture("_BaseRGB", eyesTexture);
		}		
	}
	
	public void SetShirt(bool enable) {
		materials[0].bodyMat.SetFloat("_Shirt", (enable) ? 1f : 0f);
	}
}
