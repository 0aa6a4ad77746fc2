/*
 * Slides a button panel in from the right when the next level unlocks and back out when a drag
 * starts or the level resets; clicking it moves to the next level. Update runs only while
 * animating.
 */
using UnityEngine;
using UnityEngine.UI;
using BRIVONOR;

public class NextLevelStatusPanel : MonoBehaviour {
	enum StatusPanelState {
		Appear,
		Hide
	}

	public float appearTime;
	public float hideTime;
	RectTransform t_rectTransform;
	Button btnUnlock;
	float panelWidth;
	StatusPanelState currentState;
	/// <summary>
	/// Shared progress from 0 to 1, 1 fully shown, so reversing halfway resumes from the current
	/// position.
	/// </summary>
	float panelProgress;

	void Start ()
	{
		t_rectTransform = GetComponent<RectTransform> ();
		btnUnlock = GetComponent<Button> ();

		btnUnlock.onClick.AddListener (OnClickUnlockButton);

		panelWidth = t_rectTransform.rect.width;
		// Starts hidden, offset to the right by its own width.
		t_rectTransform.anchoredPosition = new Vector2 (panelWidth, 0);

		Messenger.AddListener (GameEvent.Game_UnlockNextLevel, ShowStatusPanel);
		Messenger.AddListener (GameEvent.LevelControl_StartMoveLevel, HideStatusPanel);
		Messenger.AddListener (GameEvent.Game_LevelReset, HideStatusPanel);
		enabled = false;
	}

	void OnClickUnlockButton ()
	{
		// The drag-start message hides this panel and resets LevelTransition's drag totals before
		// the move.
		Messenger.Broadcast (GameEvent.LevelControl_StartMoveLevel);
		LevelTransition.instance.MoveNextLevel ();
	}

	void ShowStatusPanel ()
	{
		enabled = true;
		currentState = StatusPanelState.Appear;
	}

	public void HideStatusPanel ()
	{
		enabled = true;
		currentState = StatusPanelState.Hide;
	}

	void Update ()
	{
		switch (currentState)
		{
		case StatusPanelState.Appear:
			PanelAppear ();
			break;
		case StatusPanelState.Hide:
			PanelHide ();
			break;
		}
	}

	void PanelAppear ()
	{
		if (panelProgress < 1) {
			// Progress rises by deltaTime / appearTime, so an appearTime of 0.5 slides in over
			// about half a second.
			panelProgress += Time.deltaTime / appearTime;
			t_rectTransform.anchoredPosition = new Vector2 (Mathf.Lerp (panelWidth, 0, panelProgress), 0); 
		}
		if (panelProgress >= 1) {
			panelProgress = 1;
			enabled = false;
		}
	}

	void PanelHide ()
	{
		if (panelProgress > 0) {
			panelProgress -= Time.deltaTime / hideTime;
			t_rectTransform.anchoredPosition = new Vector2 (Mathf.Lerp (panelWidth, 0, panelProgress), 0); 
		}
		if (panelProgress < 0) {
			panelProgress = 0;
			enabled = false;
		}
	}
}
