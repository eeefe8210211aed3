using System;
using UnityEngine;

/// <summary>
/// Runs the callback and destroys its object once the time is up; destroying this component
/// first cancels both.
/// </summary>
public class DestroyMe : MonoBehaviour
{
    private float timeLeft;
    private Action onDestroy;
    private bool done;

    public void Init(float seconds, Action onDestroy)
    {
        timeLeft = seconds;
        this.onDestroy = onDestroy;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0 || done)
            return;

        done = true;
        if (onDestroy != null)
            onDestroy();
        Destroy(gameObject);
    }
}
