/*
 * Scrolls a ring of LevelRoot slots one screen width apart, keeping the focused slot at x = 0.
 * Drags move every slot; a slot passing either bound jumps to the other end and loads the level
 * that many slots further on. After a drag, Update slides the strip until the focused slot is at
 * 0, then disables itself and broadcasts LevelControl_ReadyLevel, so enabled also means a snap is
 * running.
 */
using UnityEngine;
using System.Collections.Generic;
using BRIVONOR;

[RequireComponent (typeof(LevelBuilder))]
public class LevelTransition : Singleton<LevelTransition> {

	[Header ("Root level transforms")]
	public List<LevelRoot> rootLevels;

	[Space]
	[Header ("Level transition properties")]
	public float focusSpeed;
	public float distanceAllowChangeLevel, timeAllowChangeLevel;
	public float levelDistanceExtend;

	float levelDistance, mostLeftLevelPosition, mostRightLevelPosition;
	public float maxDragMagnitude, minDragMagnitude, maxDragDistance;

	int focusRootIndex;
	int numTotalLevel;
	float totalDragDistance, totalDragTime;

	public override void Awake ()
	{
		base.Awake ();
		Messenger.AddListener (GameEvent.LevelControl_StartMoveLevel, OnStartMoveLevel);
		Messenger.AddListener<Vector2> (GameEvent.LevelControl_MoveLevel, DragBetweenLevels);
		Messenger.AddListener (GameEvent.LevelControl_EndMoveLevel, OnEndMoveLevel);
		Messenger.AddListener (GameEvent.Game_UnlockNextLevel, RefreshNextLevel);
	}

	public override void Start ()
	{
		base.Start ();
		// Screen width in world units plus a gap; orthographic size 5, aspect 1.6 and a gap of 2
		// give 18.
		levelDistance = 2 * Camera.main.orthographicSize * Camera.main.aspect + levelDistanceExtend;
		// (Count - 1) / 2 is integer division; with 5 slots the bounds become -38 and -38 + 90 + 2
		// = 54, and slots sit at -36, -18, 0, 18 and 36.
		mostLeftLevelPosition = (rootLevels.Count - 1) / 2 * -levelDistance - levelDistanceExtend;
		mostRightLevelPosition = mostLeftLevelPosition + rootLevels.Count * levelDistance + levelDistanceExtend;
		focusRootIndex = rootLevels.Count / 2;
		numTotalLevel = LevelDataHelper.GetNumTotalevel ();
		int lastestLevel = DataManager.GetLastestLevel ();

		LoadAllRootLevels (lastestLevel);

		// Slots start centred, so the level is reported ready at once.
		enabled = false;
		Messenger.Broadcast (GameEvent.LevelControl_ReadyLevel);
	}

	void ArrangeRootLevels ()
	{
		focusRootIndex = rootLevels.Count / 2;
		for (int i = 0; i < rootLevels.Count; i++) {
			rootLevels [i].rootTransform.localPosition = new Vector2 (mostLeftLevelPosition + levelDistanceExtend + i * levelDistance, 0);
		}
	}

	void Update ()
	{
		// On overshoot the strip shifts back by the remaining offset so the slot lands exactly on
		// 0; a slot already at 0 takes the else branch and snaps back in the same frame.
		if (rootLevels [focusRootIndex].rootTransform.position.x < 0) {
			MoveBetweenLevels (new Vector2 (focusSpeed * Time.deltaTime, 0));
			if (rootLevels [focusRootIndex].rootTransform.position.x > 0) {
				MoveBetweenLevels (new Vector2 (-rootLevels [focusRootIndex].rootTransform.position.x, 0));
				enabled = false;
				Messenger.Broadcast (GameEvent.LevelControl_ReadyLevel);
			}
		} else {
			MoveBetweenLevels (new Vector2 (-focusSpeed * Time.deltaTime, 0));
			if (rootLevels [focusRootIndex].rootTransform.position.x < 0) {
				MoveBetweenLevels (new Vector2 (-rootLevels [focusRootIndex].rootTransform.position.x, 0));
				enabled = false;
				Messenger.Broadcast (GameEvent.LevelControl_ReadyLevel);
			}
		}
	}

	void MoveRootTransforms (float moveDeltaX)
	{
		Messenger.Broadcast (GameEvent.Game_SceneMoveX, moveDeltaX);

		foreach (LevelRoot level in rootLevels) {
			level.rootTransform.TranslateX (moveDeltaX);
			if (level.rootTransform.position.x < mostLeftLevelPosition) {
				// With 5 slots, a slot holding level 3 that leaves on the left reappears on the
				// right holding level 8.
				level.rootTransform.TranslateX (rootLevels.Count * levelDistance);
				level.LoadLevel (level.levelContain + rootLevels.Count);
			} else if (level.rootTransform.position.x > mostRightLevelPosition) {
				level.rootTransform.TranslateX (-rootLevels.Count * levelDistance);
				level.LoadLevel (level.levelContain - rootLevels.Count);
			}
		}
	}

	#region EventListener

	void OnStartMoveLevel ()
	{
		enabled = false;
		// Starting from the focused slot's offset makes a drag that interrupts a snap count the
		// displacement still left.
		totalDragDistance = rootLevels [focusRootIndex].rootTransform.position.x;
		totalDragTime = 0;
	}

	public void DragBetweenLevels (Vector2 moveDelta)
	{
		totalDragDistance += moveDelta.x;
		totalDragTime += Time.deltaTime;

		// Resistance grows with drag length: max 1, min 0.2 and maxDragDistance 10 with a total
		// drag of 5 move the strip 0.6 times the finger.
		float magnitude = Mathf.Lerp (maxDragMagnitude, minDragMagnitude,
			                  Mathf.Clamp ((Mathf.Abs (totalDragDistance) / maxDragDistance), 0, 1));
		MoveRootTransforms (moveDelta.x * magnitude);
	}

	void MoveBetweenLevels (Vector2 moveDelta)
	{
		MoveRootTransforms (moveDelta.x);
	}

	public void OnEndMoveLevel ()
	{
		enabled = true;
		// Only a short, slow drag snaps back; a long drag or quick flick changes level, rightward
		// to the previous one and leftward to the next.
		if (Mathf.Abs (totalDragDistance) <= distanceAllowChangeLevel) {
			if (totalDragTime >= timeAllowChangeLevel) {
				return;
			}
		}


		if (totalDragDistance > 0) {
			MovePreviousLevel ();
		} else if (totalDragDistance < 0) {
			MoveNextLevel ();
		}
		totalDragDistance = 0;
	}

	#endregion

	public void MoveNextLevel ()
	{
		enabled = true;
		// Before the last level the next must not be LOCKED; on the last level the move is refused
		// while it is UNLOCKED. Focus then advances, wrapping to slot 0.
		if (rootLevels [focusRootIndex].levelContain != numTotalLevel) {
			if (DataManager.LoadLevelState (rootLevels [focusRootIndex].levelContain + 1) == LevelState.LOCKED) {
				return;
			}
		} else if (DataManager.LoadLevelState (rootLevels [focusRootIndex].levelContain) == LevelState.UNLOCKED) {
			return;
		}
			
		focusRootIndex++;
		if (focusRootIndex > rootLevels.Count - 1) {
			focusRootIndex = 0;
		}
	}

	public void MovePreviousLevel ()
	{
		enabled = true;
		if (rootLevels [focusRootIndex].levelContain <= 0) {
			return;
		}

		focusRootIndex--;
		if (focusRootIndex < 0) {
			focusRootIndex = rootLevels.Count - 1;
		}
	}

	void LoadAllRootLevels (int centerLevelIndex)
	{
		enabled = false;
		ArrangeRootLevels ();

		int midRootIndex = rootLevels.Count / 2;
		// Needs an odd slot count to stay in range; centre 7 with 5 slots loads levels 5 to 9.
		for (int i = -midRootIndex; i <= midRootIndex; i++) {
			rootLevels [i + midRootIndex].LoadLevel (centerLevelIndex + i);
		}
	}

	void RefreshNextLevel ()
	{
		int focusNextLevelIndex = focusRootIndex + 1;
		if (focusNextLevelIndex >= rootLevels.Count) {
			focusNextLevelIndex = 0;
		}

		// -1 matches no valid level, so LoadLevel rebuilds the next slot even if it already holds
		// that level.
		rootLevels [focusNextLevelIndex].levelContain = -1;
		rootLevels [focusNextLevelIndex].LoadLevel (rootLevels [focusRootIndex].levelContain + 1);
	}

	public void ChangeLevel (int level)
	{
		LoadAllRootLevels (level);
	}

	public int GetCurrentLevelIndex ()
	{
		return rootLevels [focusRootIndex].levelContain;
	}
}
