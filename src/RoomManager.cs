using System.Collections.Generic;
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public static RoomManager instance;

    public Camera cameraToRotate;
    public float normalFieldOfView = 60;
    public float zoomTime = 0.5f;
    public AnimationCurve zoomAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);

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

    void Awake()
    {
        instance = this;
        if (cameraToRotate != null)
            originalCameraPosition = cameraToRotate.transform.position;
    }

    public void Init()
    {
    }

    public void GoToFakeRoom(RoomsEnum room, int level)
    {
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
