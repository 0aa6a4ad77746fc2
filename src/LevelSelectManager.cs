/*
 * Builds a paged grid of level buttons with one knob per page, and keeps the grid, page arrows,
 * knob highlight and a focus frame on the current level in step through SwitchPage. Awake creates
 * buttons and knobs once; each page change only relabels the same buttons. As a window listener it
 * hides the banner, status panel, slingshot and level scrolling while open and restores them on
 * close.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BRIVONOR;

public class LevelSelectManager : BaseMonoBehaviour, IWindowEventListener {
	[Header ("Level Select Prefabs")]
	public GameObject levelButton;
	public GameObject pageKnob;

	[Space]
	[Header ("Level Knobs Arrange")]
	public float knobHorizontalDistance;

	[Space]
	[Header ("List level Select Arrange")]
	public int numCol, numRow;
	public float horizontalDistance, verticleDistance;

	[Space]
	[Header ("Next/Previous Level Page Button")]
	public GameObject nextPageButton;
	public GameObject previousPageButton;
	public float swithPageButtonDistance;

	[Space]
	[Header ("UI References")]
	public Transform rootLevelButtons;
	public Transform rootLevelKnobs;
	public RectTransform pageKnobFocusImage;
	public RectTransform focusLevel;
	public Button btnOpenLevelSelect;
	public Button btnCloseLevelSelect;
	public NextLevelStatusPanel nextLevelStatusPanel;

	WindowUIScript t_windowUIScript;
	List<LevelButton> levelButtons = new List<LevelButton>();
	List<RectTransform> pageKnobs = new List<RectTransform>();
	int totalLevel;
	int totalPage;
	int currentPageIndex;

	public override void Awake ()
	{
		base.Awake ();
		t_windowUIScript = GetComponent<WindowUIScript> ();

		// Screens with an aspect of 1.5 or less, such as 4:3 at 1.33, get two fewer columns.
		if (Camera.main.aspect <= 1.5f) {
			numCol -= 2;
		}

		ArrageLevelButtons ();

		// totalLevel must be read before ArrangePageKnobs, and the knobs must exist before
		// SwitchPage indexes them.
		totalLevel = LevelDataHelper.GetNumTotalevel ();
		ArrangePageKnobs ();
		Messenger.AddListener (GameEvent.UIControl_CloseLevelSelectPanel, OnSwitchLevel);

		nextPageButton.GetComponent<Button> ().onClick.AddListener (MoveNextPage);
		previousPageButton.GetComponent<Button> ().onClick.AddListener (MovePreviousPage);
		// Arrows sit half the grid width plus swithPageButtonDistance either side of centre; 5
		// columns 100 apart with 20 extra give x = ±270.
		nextPageButton.GetComponent<RectTransform> ().SetRectX ((numCol / 2f) * horizontalDistance + swithPageButtonDistance);
		previousPageButton.GetComponent<RectTransform> ().SetRectX ((-numCol / 2f) * horizontalDistance - swithPageButtonDistance);

		int levelsPerPage = numRow * numCol;
		// The page containing the current level opens first. For example, level 17 with 15 levels
		// per page opens page 1. Before LevelTransition.Start the index is LevelRoot's placeholder
		// (-69), which has no page, so page 0 opens until the window is opened.
		SwitchPage (Mathf.Max (0, Singleton<LevelTransition>.instance.GetCurrentLevelIndex ()) / levelsPerPage);

		btnOpenLevelSelect.onClick.AddListener (OpenLevelSelect);
		btnCloseLevelSelect.onClick.AddListener (CloseLevelSelect);
	}

	public void RefreshLevelSelect ()
	{
		// Nothing to refresh before the buttons exist.
		if (levelButtons.Count <= 0) {
			return;
		}

		int levelsPerPage = numRow * numCol;

		SwitchPage (Singleton<LevelTransition>.instance.GetCurrentLevelIndex () / levelsPerPage);
	}

	public void MoveNextPage ()
	{
		if (currentPageIndex >= totalPage - 1) {
			return;
		}
		currentPageIndex++;
		SwitchPage (currentPageIndex);
	}

	public void MovePreviousPage ()
	{
		if (currentPageIndex <= 0) {
			return;
		}
		currentPageIndex--;
		SwitchPage (currentPageIndex);
	}

	void OnSwitchLevel ()
	{
		t_windowUIScript.DeactiveWindow ();
	}

	void SwitchPage (int page)
	{
		// Arrows hide on the first and last page; with a single page both hide.
		if (page <= 0) {
			previousPageButton.SetActive (false);
		} else {
			previousPageButton.SetActive (true);
		}

		if (page >= totalPage - 1) {
			nextPageButton.SetActive (false);
		} else {
			nextPageButton.SetActive (true);
		}

		currentPageIndex = page;

		// Buttons are in row-major order, so button i on page p shows level p * numCol * numRow +
		// i; with 15 per page, page 1 starts at level 15.
		int levelIndex = page * numCol * numRow;
		int currentLevelIndex = Singleton<LevelTransition>.instance.GetCurrentLevelIndex ();
		focusLevel.gameObject.SetActive (true);

		bool isFocus = false;
		for (int i = 0; i < levelButtons.Count; i++) {
			if (levelIndex + i == currentLevelIndex) {
				focusLevel.position = levelButtons [i].t_transform.position;
				isFocus = true;
			}
			levelButtons [i].SetLevelButton (levelIndex + i);
		}
		// The frame hides when the current level is not on this page.
		if (!isFocus) {
			focusLevel.gameObject.SetActive (false);
		}
		// page must be below totalPage, since pageKnobs holds one entry per page.
		pageKnobFocusImage.anchoredPosition = pageKnobs [page].anchoredPosition;
	}

	void ArrangePageKnobs ()
	{
		// For example, 30 levels with 15 per page give 31 / 15 + 1 = 3 pages.
		totalPage = ((totalLevel + 1) / (numCol * numRow)) + 1;
		// Knobs are centred on x = 0: three pages 40 apart sit at -40, 0 and 40.
		float firstX = (-(totalPage - 1) * (knobHorizontalDistance / 2f));
		for (int i = 0; i < totalPage; i++) {
			CreatePageKnob (new Vector2 (firstX + i * knobHorizontalDistance, 0));
		}
		// Reparenting puts the highlight in the knobs' coordinate space, so copying a knob's
		// anchoredPosition lines them up.
		pageKnobFocusImage.SetParent (rootLevelKnobs);
	}

	void ArrageLevelButtons ()
	{
		// The grid is centred with row 0 at the top; 3 rows 80 apart sit at y = 80, 0 and -80.
		float firstX = (-(numCol - 1) * (horizontalDistance / 2f));
		float firstY = ((numRow - 1) * (verticleDistance / 2f));
		for (int r = 0; r < numRow; r++) {
			for (int c = 0; c < numCol; c++) {
				CreateLevelButton (r, c, new Vector2 (firstX + c * horizontalDistance, firstY - r * verticleDistance));
			}
		}
	}

	void CreateLevelButton (int row, int col, Vector2 position)
	{
		RectTransform rectTransform = Instantiate (levelButton).GetComponent<RectTransform> ();
		rectTransform.SetParent (rootLevelButtons);
		rectTransform.anchoredPosition = position;
		rectTransform.localScale = Vector3.one;
		levelButtons.Add (rectTransform.GetComponent<LevelButton> ());
	}

	void CreatePageKnob (Vector2 position)
	{
		RectTransform rectTransform = Instantiate (pageKnob).GetComponent<RectTransform> ();
		rectTransform.SetParent (rootLevelKnobs);
		rectTransform.anchoredPosition = position;
		rectTransform.localScale = Vector2.one;
		pageKnobs.Add (rectTransform);
	}

	public void OnWindowOpened ()
	{
		AdsHelper.HideBanner ();
		nextLevelStatusPanel.HideStatusPanel ();
		RefreshLevelSelect ();
		Singleton<SlingshotControl>.instance.DeactiveSlingshot ();
		// Disabling LevelTransition stops its snapping Update while the window covers the levels.
		Singleton<LevelTransition>.instance.enabled = false;
	}

	public void OnWindowClosed ()
	{
		AdsHelper.ShowBanner ();
		Singleton<SlingshotControl>.instance.ActiveSlingshot ();
		// Re-enabling it lets Update re-centre the focused level and broadcast that it is ready.
		Singleton<LevelTransition>.instance.enabled = true;
	}

	void OpenLevelSelect ()
	{
		t_windowUIScript.ActiveWindow ();
	}

	void CloseLevelSelect ()
	{
		t_windowUIScript.DeactiveWindow ();
	}
}
