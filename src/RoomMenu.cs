/*
 * A base room menu with empty overridable hooks; CanChangeRoom returns true unless it is
 * overridden.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomMenu : MonoBehaviour {
    public virtual void Initialize()
    {

    }

    public virtual void OnLeave()
    {

    }

    public virtual void OnPreEnter()
    {

    }

    public virtual bool CanChangeRoom()
    {
        return true;
    }
}
