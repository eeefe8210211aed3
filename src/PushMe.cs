/*
 * Returns its GameObject to the given pool after a delay, then removes only this component and
 * leaves the object pooled.
 */
using UnityEngine;

public class PushMe : MonoBehaviour
{
    ObjectPool poolToPush;

    public void Init(ObjectPool poolToPush, float time)
    {
        this.poolToPush = poolToPush;
        Invoke("PushToPool", time);
    }

    void PushToPool()
    {
        poolToPush.Push(gameObject);
        Destroy(this);
    }
}
