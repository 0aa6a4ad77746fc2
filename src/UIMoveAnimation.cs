/*
 * Moves a RectTransform back and forth between its starting anchored position and that position
 * plus moveDelta, taking moveTime seconds each way. OnEnable copies progress and direction from
 * synchronizeUI, so linked elements move in step; that reference must be assigned, as OnEnable
 * reads it unconditionally.
 */
using UnityEngine;
using BRIVONOR;

public class UIMoveAnimation : MonoBehaviour {
	
	public float moveTime;
	public Vector2 moveDelta;
	Vector2 startPos, endPos;

	RectTransform t_rectTransform;

	float moveProgress;
	public UIMoveAnimation synchronizeUI;

	void OnEnable()
	{
		// OnEnable runs before Start, so only progress and state are copied here; the positions
		// are set in Start.
		moveProgress = synchronizeUI.moveProgress;
		currentState = synchronizeUI.currentState;
	}

	MoveState currentState = MoveState.MoveStart;
	enum MoveState
	{
		MoveStart,
		MoveEnd
	}

	void Start()
	{
		t_rectTransform = GetComponent<RectTransform> ();
		startPos = t_rectTransform.anchoredPosition;
		endPos = startPos + moveDelta;
	}

	void Update ()
	{
		switch(currentState)
		{
		case MoveState.MoveStart:
			MoveStart ();
			break;
		case MoveState.MoveEnd:
			MoveEnd ();
			break;
		}
	}

	void MoveStart()
	{
		if(moveProgress < 1)
		{
			// With moveTime 2, each second adds 0.5, so one leg takes 2 seconds before the
			// direction flips.
			moveProgress += Time.deltaTime / moveTime;
		}
		else
		{
			moveProgress = 1;
			currentState = MoveState.MoveEnd;
		}

		t_rectTransform.anchoredPosition = Vector2.Lerp (startPos, endPos, moveProgress);
	}

	void MoveEnd()
	{
		if (moveProgress > 0) {
			moveProgress -= Time.deltaTime / moveTime;
		} else {
			moveProgress = 0;
			currentState = MoveState.MoveStart;
		}

		t_rectTransform.anchoredPosition = Vector2.Lerp (startPos, endPos, moveProgress);
	}
}
