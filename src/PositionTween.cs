/*
 * Moves a Vector3 value from start to end over tweenTime through a setter, with progress eased by
 * an animation curve. Do returns true on the step where progress reaches 1.
 */
using System;
using UnityEngine;

public class PositionTween : Tween
{
	System.Action<Vector3> setter;
	Vector3 end;
	Vector3 start;
	
	AnimationCurve animationValues;
	
	public PositionTween (float tweenTime, Vector3 start, Vector3 end, System.Action<Vector3> setter, 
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
            // Sets end directly, so the final position is exact whatever the curve's last key is.
            setter(end);

            haveEnded = true;

            if (onFinish != null)
                onFinish();
           
		} 
		else 
		{
            haveEnded = false;
            // Vector3.Lerp clamps the eased factor, so overshooting curve values hold at start or
            // end.
            setter(Vector3.Lerp(start, end, animationValues.Evaluate(currentProgress)));
		}
		
		return haveEnded;

	}
}
