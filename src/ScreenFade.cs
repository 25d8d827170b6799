/*
 * Covers the screen with a colour using a child camera, panel and sprite. FadeTo takes the
 * sprite's alpha from 0 to 1, and FadeFrom from 1 to 0. Both use HOTween on time-scale-independent
 * updates, so a paused time scale does not stall them. The object deactivates after a FadeFrom
 * finishes but keeps covering after a FadeTo. WaitForFade yields frames until the current tween
 * completes.
 */
using Holoville.HOTween;
using UnityEngine;

public class ScreenFade : MonoBehaviour {

	private static ScreenFade _instance;
	private bool _isInitialized;
	private Camera _fadeCamera;
	private UIPanel _fadePanel;
	private UISprite _fadeSprite;	
	private TweenParms _tweenParms;
	private Tweener _tweener;
	private bool _isFadeTo;	

	public const float DefaultFadeDuration = 0.5f;
	
	public static ScreenFade Instance {
		get { return _instance; }
	}
	
	public bool IsFading {
		// _tweener is assigned only in Fade, so a fade must have started before this is read.
		get { return !_tweener.isComplete; }
	}
	
	private void Initialize() {		
		_instance = this;
		gameObject.SetActiveRecursively(true);
		_fadeCamera = GetComponentInChildren<Camera>();
		_fadeCamera.enabled = true;
		_fadePanel = GetComponentInChildren<UIPanel>();
		_fadePanel.enabled = true;
		_fadeSprite = GetComponentInChildren<UISprite>();
		_fadeSprite.enabled = true;
		_tweenParms = new TweenParms();
		// One TweenParms is reused; each Fade replaces its property through NewProp but keeps this
		// completion callback.
		_tweenParms.OnComplete(FadeComplete);
		_isInitialized = true;
	}
	
	private void Awake() {
		if(!_isInitialized) {
			Initialize();
		}
	}
	
	public void FadeToBlack() {
		FadeTo(Color.black, DefaultFadeDuration);
	}

	public void FadeFromBlack() {
		FadeFrom(Color.black, DefaultFadeDuration);
	}
	
	public void FadeFrom(Color color) {
		FadeFrom(color, DefaultFadeDuration);
	}
	
	public void FadeTo(Color color) {
		FadeTo(color, DefaultFadeDuration);
	}
	
	public void FadeFrom(Color color, float duration) {
		_isFadeTo = false;
		Fade(color, 1.0f, 0.0f, duration);
	}
	
	public void FadeTo(Color color, float duration) {
		_isFadeTo = true;
		Fade(color, 0.0f, 1.0f, duration);
	}

	private void Fade(Color color, float startAlpha, float endAlpha, float duration) {
		// Fade initializes on demand too, so calls arriving before Awake still work.
		if(!_isInitialized) {
			Initialize();
		}
		// _isFadeTo already holds the new direction here, so a previous fade completed now runs
		// FadeComplete with that new direction.
		HOTween.Complete(_fadeSprite);
		// Reactivates in case an earlier FadeFrom deactivated the object.
		gameObject.SetActiveRecursively(true);
		_fadeSprite.color = UnityUtil.ApplyColorAlpha(color, startAlpha);
		_tweener = HOTween.To(_fadeSprite, duration, _tweenParms.NewProp("color", UnityUtil.ApplyColorAlpha(color, endAlpha)).Ease(EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
	
	private void FadeComplete() {
		if(!_isFadeTo) {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public System.Collections.IEnumerator WaitForFade() {	
		while(IsFading) {
			yield return null;
		}
	}
	
	public void Enable() {
		gameObject.SetActiveRecursively(true);				
	}
	
	public void Disable() {
		gameObject.SetActiveRecursively(false);
	}
}
