/*
 * Tweens a value of any type by pairing a setter with a caller-supplied interpolation function.
 * Each Do call advances progress by timeStep over tweenTime and eases it through the curve. The
 * eased factor is handed to the lerper until progress reaches 1; at that point end is set exactly
 * and onFinish is called.
 */
using System;
using UnityEngine;

public class GenericTween<T> : Tween
{
	System.Action<T> setter;
	System.Func<T,T,float,T> lerper;
	
	T end;
	T start;
	
	AnimationCurve animationValues;
	
	/// <summary>
	/// The lerper receives curve-eased progress, not raw time.
	/// </summary>
	public GenericTween (float tweenTime, T start, T end, System.Action<T> setter, 
        System.Func<T,T,float,T> lerper, System.Action onFinish, AnimationCurve animationValues)
	{
       this.tweenTime = tweenTime;
       this.setter = setter;

       this.start = start;
       this.end = end;
       this.animationValues = animationValues;
       this.onFinish = onFinish;
       this.lerper = lerper;

       currentProgress = 0.0f;

	}
	
	public override bool Do (float timeStep)
	{
       currentProgress += timeStep / tweenTime;

       if (currentProgress >= 1.0f)
       {
           haveEnded = true;
           setter(end);

           if (onFinish != null)
                onFinish();
           
       }
       else
       {
           haveEnded = false;
           // The eased factor reaches the lerper as is, so a curve going outside 0 to 1 is clamped
           // only if the lerper clamps, as Color.Lerp in Fadder does.
           setter(lerper(start,end,animationValues.Evaluate(currentProgress)));
       }
		
		return haveEnded;

	}
}
