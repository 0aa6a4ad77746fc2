/*
 * Window transition contract: setup, fade in, fade out, faded-out callback and activation.
 */
using UnityEngine;

public interface IWindowTransition
{
	void Initialize ();
	void FadeIn ();
	void FadeOut ();
	void SetFadedOutCallback (Callback callback);
	void SetActive (bool isActive);
}
