/*
 * Base task for GlobalInvoker: time is the interval, and lastTimeInvoked is its last firing.
 */
using System;

public class ToInvoke
{
    public float time;
    public float lastTimeInvoked;
    public Boolean repeating;
    public Boolean toRemove;

    virtual public void toInvoke()
    {
    }
}
