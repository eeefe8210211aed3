/*
 * Shows a value by setting the fill's X scale, clamped to 0..1.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public Transform fill;

    public void setValue(float value)
    {
        fill.localScale = fill.localScale.WithX(Mathf.Clamp01(value));
    }
}
