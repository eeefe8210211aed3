using System.Collections.Generic;
using UnityEngine;

public class Tweener : MonoBehaviour
{
    public static Tweener instance;

    private List<Tween> tweens = new List<Tween>();

    void Awake()
    {
        instance = this;
    }

    public void AddTween(Tween tween)
    {
        tweens.Add(tween);
    }

    void Update()
    {
        // A copy is walked, so an onFinish may add a new tween.
        foreach (Tween tween in tweens.ToArray())
        {
            if (tween.Do(Time.deltaTime))
            {
                tweens.Remove(tween);
            }
        }
    }
}
