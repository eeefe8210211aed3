using System.Collections.Generic;
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public static RoomManager instance;

    public Camera cameraToRotate;
    public float normalFieldOfView = 60;
    public float zoomTime = 0.5f;
    public AnimationCurve zoomAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public float rotateTime = 0.5f;
    public AnimationCurve rotateAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public List<Room> rooms = new List<Room>();

    // Names of the objects that get the "Action" trigger when tapped.
    public List<string> clicableElements = new List<string>();

    #region upgrade glow
    public string shaderToAnimate;
    public List<string> animatableShadersNames = new List<string>();
    public Texture glowMask;
    public float glowTime = 1;
    public AnimationCurve objectGlowAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public float timeBetweeenObjectsGlowAnim = 0.3f;
    #endregion

    private Vector3 originalCameraPosition;
    private Room currentRoom;
    private bool isRotating;
    // The catalogue's items are prefabs, kept across scene loads, so it is filled once.
    private static bool clothesAdded;

    void Awake()
    {
        instance = this;
        if (cameraToRotate != null)
            originalCameraPosition = cameraToRotate.transform.position;
    }

    /// <summary>
    /// Creates and dresses the pet and enters the saved room at once.
    /// </summary>
    public void Init()
    {
        MainMenu.currentPet = FindObjectOfType<PetCreator>().CreateNewPet().GetComponent<PetInfo>();
        if (!clothesAdded)
        {
            clothesAdded = true;
            SharedItemsCollection.Instance.AddItemsToTheList(FindObjectOfType<GameObjectList>());
        }
        MainMenu.currentPet.SetClothes(DataManager.Instance.playerData.currentClothes, false);

        currentRoom = getRoom(DataManager.Instance.playerData.currentRoom);
        currentRoom.prepareRoomForEnter();
        // A room stands turned to the Y angle from which the camera faces it.
        cameraToRotate.transform.eulerAngles = cameraToRotate.transform.eulerAngles.WithY(currentRoom.transform.eulerAngles.y);
        currentRoom.onRoomEnter();
    }

    /// <summary>
    /// Refused while the camera turns or the current room's menu keeps the player in it.
    /// </summary>
    public void GoToRoom(RoomsEnum room)
    {
        if (isRotating || !MainMenu.Instance.roomMenu.CanChangeRoom())
            return;

        currentRoom.onRoomLeave();
        currentRoom = getRoom(room);
        currentRoom.prepareRoomForEnter();
        // The Upgrade button shows again with the new room's menu, after the turn.
        MainMenu.Instance.upgradeButton.gameObject.SetActive(false);
        turnToCurrentRoom(() =>
        {
            currentRoom.onRoomEnter();
            MainMenu.Instance.UpdateData();
        });
    }

    /// <summary>
    /// Turns the camera to face the current room, the shortest way round (e.g. from 270 to 360
    /// rather than to 0), then runs onTurned.
    /// </summary>
    private void turnToCurrentRoom(System.Action onTurned)
    {
        isRotating = true;
        float startAngle = cameraYRot();
        float targetAngle = startAngle + (currentRoom.transform.eulerAngles.y - startAngle + 540) % 360 - 180;
        Tweener.instance.AddTween(new CameraRotateTween(cameraToRotate, targetAngle, startAngle, rotateTime, rotateAnimation, () =>
        {
            isRotating = false;
            onTurned();
        }));
    }

    private Room getRoom(RoomsEnum room)
    {
        return rooms.Find(r => r.roomType == room);
    }

    /// <summary>
    /// A visited pet's room at its level, saving neither; the room's menu stays hidden.
    /// </summary>
    public void GoToFakeRoom(RoomsEnum room, int level)
    {
        if (isRotating || !MainMenu.Instance.roomMenu.CanChangeRoom())
            return;

        currentRoom.onRoomLeave();
        currentRoom = getRoom(room);
        currentRoom.setLevel(level, false);
        turnToCurrentRoom(() => { });
    }

    public Room getCurrentRoom()
    {
        return currentRoom;
    }

    public void SpawnPackage()
    {
        if (currentRoom != null)
            currentRoom.SpawnPackage();
    }

    #region camera
    public Vector3 getOrignalCameraPosition()
    {
        return originalCameraPosition;
    }

    public float cameraYRot()
    {
        return cameraToRotate.transform.eulerAngles.y;
    }

    public Vector3 RotateVectorToCamer(Vector3 vector)
    {
        return Quaternion.Euler(0, cameraYRot(), 0) * vector;
    }

    public void CameraZoomAnimation(float startFieldOfView, Vector3 startPosition, float endFieldOfView, Vector3 endPosition)
    {
        Tweener.instance.AddTween(new FloatTween(zoomTime, startFieldOfView, endFieldOfView,
            value => cameraToRotate.fieldOfView = value, null, zoomAnimation));
        Tweener.instance.AddTween(new PositionTween(zoomTime, startPosition, endPosition,
            value => cameraToRotate.transform.position = value, null, zoomAnimation));
    }
    #endregion
}
