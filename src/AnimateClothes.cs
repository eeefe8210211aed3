using UnityEngine;

public class AnimateClothes : MonoBehaviour
{
    bool animate;
    float timeSpan;
    float currentTime;
    float endValue;
    float startValue;
    System.Action onFinish;
    Material[] toAnimate;
    string paramName;
    public void InitAnimation(float timeSpan, float startValue, float endValue,  Material[] toAnimate, string paramName,  System.Action onfinish)
    {
        this.timeSpan = timeSpan;
        this.endValue = endValue;
        this.startValue = startValue;
        this.toAnimate = toAnimate;
        this.paramName = paramName;
        onFinish = onfinish;
        currentTime = 0;
        animate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (animate)
        {
            // The component sets endValue and removes itself when done; onFinish must not be null.
            if (currentTime >= timeSpan)
            {
                for (int i = 0; i < toAnimate.Length; i++)
                {
                    toAnimate[i].SetFloat(paramName, endValue);
                }
                animate = false;
                Destroy(this);
                onFinish();
                return;
            }
            for (int i = 0; i < toAnimate.Length; i++)
            {
                // Example: timeSpan 2, currentTime 0.5 gives a quarter of the way from start to
                // end.
                toAnimate[i].SetFloat(paramName, Mathf.Lerp(startValue, endValue, currentTime / timeSpan));
            }
            currentTime += Time.deltaTime;
        }
    }
}
