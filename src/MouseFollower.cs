/*
 * Each frame moves the object to the pointer, projected into the world through RoomManager's
 * cameraToRotate; subclasses reuse getTouchPosition.
 */
using Common.Managers;
using UnityEngine;

public class MouseFollower : MonoBehaviour
{
    public virtual void Update()
    {
        transform.position = getTouchPosition();
    }

    public Vector3 getTouchPosition()
    {
        Vector3 screenPos = Input.mousePosition.WithZ(1.5f);
        return RoomManager.instance.cameraToRotate.ScreenToWorldPoint(screenPos);
    }

}
