/*
 * Controls one room's level visuals, its optional menu UI and its package spot. Entering takes two
 * calls: prepareRoomForEnter applies the stored level and builds or reuses the menu hidden, then
 * onRoomEnter shows it and records this room as current. Each level is a list of scene objects,
 * and setLevel hides the old level's objects and shows the new one's. Upgrading asks player data
 * first, then reveals the objects new to that level one at a time, each playing a dissolve tween
 * on temporary copies of its materials.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Room : MonoBehaviour {
    public GameObject uiPrefab;
    private GameObject uiElement;
    public GameObject packagePlace;
    public RoomsEnum roomType;
    public List<ListOfRoomObjects> levelObjects;
    /// <summary>
    /// Minus one means no level is applied yet, so enableAllElements does nothing and the first
    /// valid setLevel always switches objects on.
    /// </summary>
    private int currentLevel = -1;

    // Settup the non UI interior level
    public void prepareRoomForEnter() { 
        // setLevel saves by default, so this writes back the level it just read.
        setLevel(DataManager.Instance.getCurrentRoomLevel(roomType));
        spawnUIAndAttachToCanvas();
        // A room without a UI prefab has no menu to prepare.
        if(uiElement == null)
            return;
        var roomMenu = uiElement.GetComponent<RoomMenu>();
        if(roomMenu != null) 
            roomMenu.OnPreEnter();
    }

    // Actualy open the room
    public void onRoomEnter() {
        if(uiElement != null)
            uiElement.SetActive(true);
        DataManager.Instance.playerData.currentRoom = roomType;
        DataManager.Instance.playerData.OnImportantDataChanged();
        packagePlace.GetComponent<PackageSpawner>().CheckPackage();
	}

    // Close the room
    public void onRoomLeave() {
        if(uiElement != null) {
            uiElement.SetActive(false); 
            var roomMenu = uiElement.GetComponent<RoomMenu>();
            if(roomMenu != null) 
                roomMenu.OnLeave();
       }
    }

    public void ReinitializeUI() {
        if(uiElement != null)
            uiElement.GetComponent<RoomMenu>().Initialize();
    }


    public void SpawnPackage() {
        packagePlace.GetComponent<PackageSpawner>().MakeItFallFromTheSky();
        DataManager.Instance.playerData.hasPackage = true;
    }


    private void spawnUIAndAttachToCanvas() {
        if(uiPrefab == null)
            return;

        if(uiElement == null) {
            // Spawn a UI element for a room.
            uiElement = Instantiate(uiPrefab);
            uiElement.transform.SetParent(getCanvasTransform(), false);
            // As first sibling, the room menu draws behind the other children of MainMenu.
            uiElement.transform.SetAsFirstSibling();
            // Sets unit scale explicitly, whatever local scale the prefab carries.
            uiElement.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        // Initialize newly created UI.
        uiElement.GetComponent<RoomMenu>().Initialize();
        // The menu stays hidden until onRoomEnter activates it, and MainMenu is pointed at this
        // room's menu.
        uiElement.SetActive(false);
        MainMenu.Instance.roomMenu = uiElement.GetComponent<RoomMenu>();
    }

	private Transform getCanvasTransform() {
		// The canvas used is whichever MainMenu object FindObjectOfType returns.
		return GameObject.FindObjectOfType<MainMenu>().gameObject.transform;
	}

    public bool IsRoomMaximazed() {
        if(levelObjects.Count == 0) 
            return true;
 
        // With three levels, currentLevel 2 gives 3 >= 3, which is maximized; currentLevel 1 gives
        // 2 >= 3, which is not.
        return currentLevel + 1 >= levelObjects.Count;
    }

    public void upgradeRoom() {
        if(currentLevel + 1 >= levelObjects.Count) 
            return;

        // The level is then re-read from player data rather than assumed to be currentLevel + 1.
        if(DataManager.Instance.playerData.UpgradeRoom(currentLevel  + 1, roomType)) {
            setLevel(DataManager.Instance.playerData.GetRoomLevel(roomType));
            // DiffObjectList compares the new level's objects with the previous level's list, and
            // its result is what gets animated.
            StartCoroutine(animateObjects(
                levelObjects[currentLevel].DiffObjectList(
                    levelObjects[currentLevel - 1].roomObjects)));
        }
    }

    public System.Collections.IEnumerator animateObjects(List<GameObject> objects) {

        // All objects are hidden first, so each one appears only on its turn, spaced by
        // timeBetweeenObjectsGlowAnim.
        objects.ForEach(obj => { obj.SetActive(false);});

        foreach(GameObject obj in objects) {
            animateElements(new List<GameObject> { obj });
            yield return new WaitForSeconds(RoomManager.instance.timeBetweeenObjectsGlowAnim);
        }
    }

    // Change level of the room
    public void setLevel(int level, bool save = true) {
        // An out-of-range or unchanged level leaves the scene objects as they are, but the level
        // is still saved when save is true.
        if(level >= 0 && level < levelObjects.Count && currentLevel != level) {
            enableAllElements(false);
            currentLevel = level;
            enableAllElements(true);
        }
        if(save) 
            DataManager.Instance.playerData.SetRoomLevel(level, roomType);
    }

    // Every Room is made up of a different number of elements.
    // This enables or disables the elements of the current level.
    public void enableAllElements(bool enable) {
        if(currentLevel < 0) 
            return;

        foreach(GameObject obj in levelObjects[currentLevel].roomObjects)
            obj.SetActive(enable);
    }

    public void animateElements(List<GameObject> newObjects) {
        // Materials are keyed by instance ID, so a material shared by many renderers is copied and
        // swapped only once.
        var materials = new Dictionary<int, Material>();
        var gameObjectToOldMaterials = new Dictionary<GameObject, Material>();
        var newMaterials = new Dictionary<int, Material>();
        var shaders = new Dictionary<int, string>();
        foreach(var obj in newObjects) {
            obj.SetActive(true);
            fillMaterialDictionary(materials, shaders, obj);
        }

        {
            // Catch material Sharad input
            Shader animationShader = Shader.Find(RoomManager.instance.shaderToAnimate);

            foreach(var mat in materials)
                if(RoomManager.instance.animatableShadersNames.Contains(
                   mat.Value.shader.name)) {
                   // The copy keeps the original's properties, and only the copy gets the
                   // animation shader and glow mask, so the shared original is never altered.
                   newMaterials.Add(mat.Key, new Material(mat.Value));
                   newMaterials[mat.Key].shader = animationShader;
                   newMaterials[mat.Key].
                        SetTexture("_CutMask", RoomManager.instance.glowMask);
                }
        }
        foreach(var obj in newObjects) {
            changeMaterial(newMaterials, obj, gameObjectToOldMaterials); 
        }

        // Drives _Dissolve from 0 to 1 over glowTime, then puts the original shared materials
        // back and destroys the copies.
        var tween = new FloatTween(RoomManager.instance.glowTime, 0, 1, 
            value => {
                foreach(var mat in newMaterials)
                    mat.Value.SetFloat("_Dissolve", value);
            }, 
            () => {
                foreach(var obj in gameObjectToOldMaterials)
                    obj.Key.GetComponent<Renderer>().sharedMaterial = 
                        obj.Value;
                // The animated copies are unused once the originals are back.
                foreach(var mat in newMaterials)
                    Destroy(mat.Value);
            },
            RoomManager.instance.objectGlowAnimation);
        // The tween runs after this method returns, so the copies stay on the renderers until the
        // completion callback restores the originals.
        Tweener.instance.AddTween(tween);
    }

    private void changeMaterial(Dictionary<int, Material> newMaterials,
        GameObject obj, Dictionary<GameObject, Material> toPreserve) {

        var objRenderer = obj.GetComponent<Renderer>();

        // Particle systems are skipped, and only renderers whose shared material uses an
        // animatable shader get the copy, so the lookup by instance ID finds the copy made in
        // animateElements.
        if(objRenderer != null && obj.GetComponent<ParticleSystem>() == null 
           &&  RoomManager.instance.animatableShadersNames.Contains(
                        objRenderer.sharedMaterial.shader.name)) {
            // The original material is recorded per object so the tween's completion callback can
            // put it back.
            toPreserve.Add(objRenderer.gameObject, objRenderer.sharedMaterial);
            objRenderer.sharedMaterial = 
                newMaterials[
                    objRenderer.sharedMaterial.GetInstanceID()];
                
        }
        // Recurses into every child so nested meshes of one room object animate too.
        foreach(Transform child in obj.transform) 
            changeMaterial(newMaterials, child.gameObject, toPreserve);
   }

    private void fillMaterialDictionary(Dictionary<int, Material> marterials,
        Dictionary<int, string> shaders,
        GameObject obj) {

        var objRenderer = obj.GetComponent<Renderer>();

        if(objRenderer != null && obj.GetComponent<ParticleSystem>() == null) {
            // Assigning by index instead of Add lets a material seen on several renderers
            // overwrite its own entry rather than fail.
            marterials[objRenderer.sharedMaterial.GetInstanceID()] = objRenderer.sharedMaterial;
            shaders[objRenderer.sharedMaterial.GetInstanceID()] = 
                objRenderer.sharedMaterial.shader.name;
        }
        foreach(Transform child in obj.transform) 
            fillMaterialDictionary(marterials, shaders,
                                   child.gameObject);
    }
}
