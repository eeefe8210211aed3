/*
 * Rotates a camera about its Y axis from a start angle to a target angle over a set time, eased by
 * an animation curve. Do is called once per step with the elapsed time and returns true on the
 * step that reaches the target.
 */
using System;
using UnityEngine;

public class CameraRotateTween : Tween
{
	Camera cameraToRotate;
	
	float angleTarget;
	float startAngle;
	
	AnimationCurve animationValues;

	public CameraRotateTween(Camera cameraToRotate, float angleTarget, float startAngle, float tweenTime,
		AnimationCurve animationValues, System.Action onFinish)
	{
		this.cameraToRotate = cameraToRotate; 
		this.angleTarget = angleTarget;
		this.startAngle = startAngle; 
		this.animationValues = animationValues;
		this.onFinish = onFinish;
		this.tweenTime = tweenTime;

		this.haveEnded = false;
	}
	
	public override bool Do (float timeStep)
	{
		// Progress is a fraction of tweenTime; for example, a timeStep of 0.25 with a tweenTime of
		// 1 reaches 1 on the fourth call.
		currentProgress += timeStep / tweenTime;
		
		if(currentProgress >= 1.0f)
		{
			// Snaps straight to angleTarget instead of evaluating the curve, so the last
			// overshooting step still lands exactly; X and Z are kept.
			cameraToRotate.transform.eulerAngles = 
				cameraToRotate.transform.eulerAngles.WithY(angleTarget);
			
			haveEnded = true;
			
			if(onFinish != null)
				onFinish();
		}
		else
		{
			haveEnded = false;
			
			cameraToRotate.transform.eulerAngles = cameraToRotate.transform.eulerAngles.WithY(
				Mathf.Lerp(startAngle, angleTarget, animationValues.Evaluate(currentProgress)));
		}
		
		return haveEnded;
	}
}
