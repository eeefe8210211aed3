/*
 * TouchIt pushes the Rigidbody at pointToAddForce, given in local space. forceToAdd is taken in
 * local space, or turned by RoomManager.RotateVectorToCamer when isGlobal is set.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ForceObject : MonoBehaviour
{
    public Vector3 forceToAdd;
    public Vector3 pointToAddForce;
    public bool isGlobal;
    public void TouchIt()
    {
        if (!isGlobal)
        {
            GetComponent<Rigidbody>().AddForceAtPosition(transform.TransformVector(forceToAdd), transform.TransformPoint(pointToAddForce));
        }
        else
        {
            // The cyan ray is drawn for half a second as a debug line.
            Debug.DrawRay(transform.TransformPoint(pointToAddForce), RoomManager.instance.RotateVectorToCamer(forceToAdd),Color.cyan,0.5f);
            GetComponent<Rigidbody>().AddForceAtPosition(RoomManager.instance.RotateVectorToCamer(forceToAdd), transform.TransformPoint(pointToAddForce));

        }
    }
}
