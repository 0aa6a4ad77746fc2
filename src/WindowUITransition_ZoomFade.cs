/*
 * Animates a window in and out by scaling it and fading its CanvasGroup with two reusable DOTween
 * sequences. Initialize must run first: it finds the CanvasGroup, hides the window and builds both
 * sequences paused. Interaction stays off during either animation and is turned back on only when
 * the fade-in completes. When the fade-out completes, the window and background are hidden and the
 * optional callback runs.
 */
using DG.Tweening;
using BRIVONOR;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class WindowUITransition_ZoomFade : BaseMonoBehaviour, IWindowTransition {

	[Header ("Transition Properties")]
	public float fadeInSize;
	public float fadeOutSize;
    [Space]
	public float fadeInTime;
    public float fadeOutTime;
    public GameObject bgObject;

	private Sequence fadeIn_sequence;
	private Sequence fadeOut_sequence;
    private CanvasGroup t_canvasGroup;

	private Callback fadedOutCallback;

    private void InitializeTween () {
		fadeIn_sequence = DOTween.Sequence ();
		fadeIn_sequence.OnComplete(OnFadedIn);
		fadeIn_sequence.Append (t_transform.DOScale (Vector3.one, fadeInTime));
		fadeIn_sequence.Join (t_canvasGroup.DOFade (1, fadeInTime));
        // Runs on unscaled time, so the transition still plays while Time.timeScale is 0.
        fadeIn_sequence.SetUpdate (true);
        // The sequence is kept after it completes, so Restart can replay it each time.
        fadeIn_sequence.SetAutoKill (false);
        fadeIn_sequence.Pause ();

		fadeOut_sequence = DOTween.Sequence ();
		fadeOut_sequence.OnComplete(OnFadedOut);
		// The fade-out scales from the current size toward fadeOutSize, while the fade-in always
		// ends at scale 1.
		fadeOut_sequence.Append (t_transform.DOScale (Vector3.one * fadeOutSize, fadeOutTime));
		fadeOut_sequence.Join (t_canvasGroup.DOFade (0, fadeOutTime));
        fadeOut_sequence.SetUpdate (true);
        fadeOut_sequence.SetAutoKill (false);
        fadeOut_sequence.Pause ();
    }

	public void Initialize () {
		t_canvasGroup = GetComponent<CanvasGroup> ();
        SetActive(false);
        InitializeTween();
    }

	public void FadeIn () {
		t_canvasGroup.interactable = false;
		t_canvasGroup.alpha = 0f;
		// The window starts at alpha 0 and fadeInSize. For example, with fadeInSize 0.8 it grows
		// to 1 while it fades to full alpha.
		t_transform.localScale = Vector3.one * fadeInSize;
		fadeIn_sequence.Restart ();
		fadeIn_sequence.Play ();
        SetActive(true);
    }

	public void FadeOut () {
		t_canvasGroup.interactable = false;
		fadeOut_sequence.Restart ();
		fadeOut_sequence.Play ();
	}

	public void SetActive (bool isActive) {
		t_gameObject.SetActive (isActive);
        bgObject.SetActiveIfExist(isActive);
	}

	public void SetFadedOutCallback (Callback callback) {
		this.fadedOutCallback = callback;
	}

	private void OnFadedOut () {
        SetActive (false);
		// The callback stays set for later fade-outs until it is replaced.
		if (fadedOutCallback != null)
			fadedOutCallback();
	}

	private void OnFadedIn () {
		t_canvasGroup.interactable = true;
	}
}
