/*
 * Fades a full-screen UI image between clear and a set colour by handing colour tweens to the
 * shared Tweener. Fade raises the image above its siblings and makes it block raycasts for the
 * length of the fade. When the fade finishes, its callback clears menus if asked, runs the
 * caller's action, and lets input through again. HideFade fades from the colour to clear over half
 * a second without those steps.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Common.Managers;

public class Fadder : MonoBehaviour
{
		public AnimationCurve animationValues;
		public Image fadeImage;
		public Color fadeColor;
	
		// Use this for initialization
		void Start ()
		{
				// The image starts hidden, and Fade enables it.
				fadeImage.enabled = false;
		}
	
		public void HideFade ()
		{
				Color target = this.fadeColor;
		
				Color off = Color.clear;
		
				GenericTween<Color> fadeTween = new GenericTween<Color> (0.5f, target, off, delegate(Color color) {
			
						if (this.fadeImage != null)
								this.fadeImage.color = color;
					
				}, delegate(Color first, Color sec, float value) {
					
						return Color.Lerp (first, sec, value);
					
				}, null, this.animationValues);
			
				Tweener.instance.AddTween (fadeTween);
		}
	
		public void Fade (Action onFinish, bool enable, bool clearAllMenu, float fadeTime = 0.5f)
		{
		
				this.fadeImage.enabled = true;
			
				if (Tweener.instance == null)
						return;

				fadeImage.transform.SetAsLastSibling ();

				fadeImage.raycastTarget = true;

				// With enable true the fade goes from fadeColor to clear and reveals the scene;
				// with enable false it goes from clear to fadeColor and covers it.
				Color start = !enable ? Color.clear : this.fadeColor;
		
				Color end = !enable ? this.fadeColor : Color.clear;

				GenericTween<Color> fadeTween = new GenericTween<Color> (fadeTime, start, end, delegate(Color color) {
			
						if (this.fadeImage != null)
								this.fadeImage.color = color;
					
				}, delegate(Color first, Color sec, float value) {
					
						return Color.Lerp (first, sec, value);
					
				}, delegate() {
						// Menus are cleared first, then onFinish runs, and only then are raycasts
						// released, so input stays blocked while onFinish runs.
						if (clearAllMenu)
								ClearCanvasFromMenus ();
		
						if (onFinish != null)
								onFinish ();

						if (fadeImage != null)
								fadeImage.raycastTarget = false;
					
				}, this.animationValues);
			
				Tweener.instance.AddTween (fadeTween);
		}
	
		public void ClearCanvasFromMenus ()
		{
		}
}
