/*
 * Pops up a win banner whose text, colours and panel sprite match the level rating, then fades it
 * in, holds it and fades it out through CanvasGroup alpha before deactivating. OnWin activates the
 * object, restarts the Appear animation and sets FadeIn; reset and level move events force FadeOut
 * from the current alpha. Update runs only while the object is active, and Awake starts it hidden.
 */
using UnityEngine;
using DG.Tweening.Plugins.Options;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using BRIVONOR;

public class WinWindows : BaseMonoBehaviour {
	[Header("UI Reference")]
	public Text txtWin;
	Outline textWinOutline;
	public Image panelImage;

	[Space]
	[Header("Panel Image")]
	public Sprite goodPanel;
	public Sprite perfectPanel;
	public Sprite incrediblePanel;

	[Space]
	[Header("Win Text Properties")]
	public WinText goodText;
	public WinText perfectText;
	public WinText incredibleText;

	public float fadeInTime;
	public float idleTime;
	public float fadeOutTime;
	float idleTimeCD;
    int animID_appear = Animator.StringToHash("Appear");

	WindowsState currentState;
	enum WindowsState
	{
		FadeIn,
		Idle,
		FadeOut
	}

	Animator t_animator;
	CanvasGroup t_canvasGroup;

	public override void Awake()
	{
		base.Awake ();

		t_animator = GetComponent<Animator> ();
		t_canvasGroup = GetComponent<CanvasGroup> ();

		textWinOutline = txtWin.GetComponent<Outline> ();

		Messenger.AddListener<LevelState> (GameEvent.Game_Win, OnWin);
		Messenger.AddListener (GameEvent.Game_LevelReset, OnReset);
        Messenger.AddListener(GameEvent.LevelControl_StartMoveLevel, OnReset);
        Messenger.AddListener(GameEvent.LevelControl_EndMoveLevel, OnReset);

        // Narrower screens get the banner moved down, e.g. 4:3 (about 1.33) moves, while 16:9
        // (about 1.78) keeps its layout position.
        if (Camera.main.aspect <= 1.4f)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -100f);
        }

        t_gameObject.SetActive (false);
	}
    #region State Change
    void OnReset()
	{
		currentState = WindowsState.FadeOut;
	}
	void OnWin(LevelState result)
	{
		t_gameObject.SetActive (true);
        t_animator.Play (animID_appear, 0, 0);
		currentState = WindowsState.FadeIn;

		// Any other LevelState value leaves the text, colours and sprite from the previous win.
		switch (result) {
		case LevelState.GOOD:
			txtWin.text = "GOOD";
			txtWin.color = goodText.textColor;
			textWinOutline.effectColor = goodText.outlineColor;
			panelImage.sprite = goodPanel;
			break;
		case LevelState.PERFECT:
			txtWin.text = "PERFECT";
			txtWin.color = perfectText.textColor;
			textWinOutline.effectColor = perfectText.outlineColor;
			panelImage.sprite = perfectPanel;
			break;
		case LevelState.INCREDIBLE:
			txtWin.text = "INCREDIBLE";
			txtWin.color = incredibleText.textColor;
			textWinOutline.effectColor = incredibleText.outlineColor;
			panelImage.sprite = incrediblePanel;
			break;
		}
	}
    #endregion
    #region Update State
    /// <summary>
    /// One progress value serves both fades, so a fade-out that starts during a fade-in goes down
    /// from the current alpha.
    /// </summary>
    float fadeCanvasProgress;

	void Update()
	{
		switch (currentState) 
		{
		case WindowsState.FadeIn:
			FadeIn ();
			break;
		case WindowsState.Idle:
			Idle ();
			break;
		case WindowsState.FadeOut:
			FadeOut ();
			break;
		}
	}

	void FadeIn()
	{
		if(fadeCanvasProgress < 1)
		{
			// With fadeInTime 0.5 at 60 fps, each frame adds about 0.033 and alpha reaches 1 after
			// about 30 frames.
			fadeCanvasProgress += Time.deltaTime / fadeInTime;
		}
		else
		{
			fadeCanvasProgress = 1;
			currentState = WindowsState.Idle;
			// The hold countdown starts only once the fade-in finishes.
			idleTimeCD = idleTime;
		}

		t_canvasGroup.alpha = fadeCanvasProgress;
	}

	void Idle()
	{
		if (idleTimeCD > 0) {
			idleTimeCD -= Time.deltaTime;
		} else {
			currentState = WindowsState.FadeOut;
		}
	}

	void FadeOut()
	{
		if(fadeCanvasProgress > 0)
		{
			fadeCanvasProgress -= Time.deltaTime / fadeOutTime;
		}
		else
		{
			fadeCanvasProgress = 0;
			// Deactivating stops Update; the state stays FadeOut until the next OnWin sets FadeIn.
			t_gameObject.SetActive (false);
		}

		t_canvasGroup.alpha = fadeCanvasProgress;
	}
    #endregion
    [System.Serializable]
	public struct WinText
	{
		public Color textColor;
		public Color outlineColor;
	}
}
