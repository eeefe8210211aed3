/*
 * Plays a cover or uncover animation on a screen-covering prefab and runs a callback once that
 * animation is expected to be done. The cover instance is created lazily under the CanvasManager
 * canvas and moved to the top of its siblings on every access. The component finds itself through
 * a static lookup and survives scene loads. Callbacks run after a fixed 0.63-second Invoke rather
 * than on an animation event.
 */
using System;
using UnityEngine;
using Common.Managers;

public class TransitionScreen : MonoBehaviour
{
	public GameObject coverScreenPrefab;
	GameObject _coverScreenInstance;

	GameObject coverScreenInstance
	{ 
		get 
		{
			if (_coverScreenInstance == null)
			{
				_coverScreenInstance = Instantiate(coverScreenPrefab);
				_coverScreenInstance.transform.SetParent(Manager.Get<CanvasManager>().canvas.transform);
				_coverScreenInstance.transform.localScale = coverScreenPrefab.transform.localScale;
				_coverScreenInstance.transform.localPosition = coverScreenPrefab.transform.position;
			}
			
			// Raised on each access so that it draws over any UI added since it was made.
			_coverScreenInstance.transform.SetAsLastSibling();
			return _coverScreenInstance;
		}
	}
	
	static TransitionScreen _instance;
	public static TransitionScreen Instance
	{
		get
		{
			if (_instance == null)
			{
				// Searched once and then cached, and it stays null if no such component exists.
				_instance = FindObjectOfType<TransitionScreen>();
			}
			
			return _instance;
		}
	}

	Action afterCover;
	Action afterUncover;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

	public void Uncover(Action afterUncover = null)
	{
		Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("tranission"));
		// The callback is kept in a field that the delayed RunAfterUncover reads, so a second
		// Uncover within 0.63 seconds makes both pending Invokes run the newer callback.
		this.afterUncover = afterUncover;
		coverScreenInstance.GetComponent<Animator>().SetTrigger("uncover");
		Invoke("RunAfterUncover", 0.63f);
	}

	public void Cover(Action afterCover)
	{
		Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("tranission"));
		this.afterCover = afterCover;
		coverScreenInstance.GetComponent<Animator>().SetTrigger("cover");
		Invoke("RunAfterCover", 0.63f);
	}

	void RunAfterCover()
	{
		if(afterCover != null)
			afterCover();
	}

	void RunAfterUncover()
	{
		if(afterUncover != null)
			afterUncover();
	}
	
	public void GoToMusicMinigame()
	{
		// The state switch is delayed 0.1 seconds through Invoke.
		Invoke("changeStateToMusicMinigame", 0.1f);
	}

	void changeStateToMusicMinigame()
	{
		Common.Managers.Manager.Get<Common.Managers.StateMachineManager>().SetState<MusicMinigameState>(null);
	}
}
