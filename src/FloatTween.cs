/*
 * Drives a float from start to end over tweenTime through a setter delegate, with progress eased
 * by an animation curve. Do advances progress each step and returns true once it reaches 1, after
 * calling onFinish.
 */
using System;
using UnityEngine;

public class FloatTween : Tween
{
	System.Action<float> setter;
	float end;
	float start;
	
	AnimationCurve animationValues;
	
	public FloatTween (float tweenTime, float start, float end, System.Action<float> setter, 
        System.Action onFinish, AnimationCurve animationValues)
	{
       this.tweenTime = tweenTime;
       this.setter = setter;

       this.start = start;
       this.end = end;
       this.animationValues = animationValues;
       this.onFinish = onFinish;
	}
	
	public override bool Do (float timeStep)
	{
       currentProgress += timeStep / tweenTime;
       if (currentProgress >= 1.0f)
       {
            // The final value goes through the curve at 1 instead of setting end directly, so a
            // curve ending below 1 leaves the value short of end.
            setter(Mathf.Lerp(start, end, animationValues.Evaluate(1)));

            haveEnded = true;

            if (onFinish != null)
                onFinish();
		} 
		else 
		{
            haveEnded = false;
            setter(Mathf.Lerp(start, end, animationValues.Evaluate(currentProgress)));
		}
		
		return haveEnded;

	}
}
