/*
 * Drives the level's goal: two door sprites that swing shut when the ball enters, plus a result
 * grade for the current attempt. The grade starts at PERFECT on Initialize or a level reset, drops
 * to GOOD when the ball collides with the box, and rises to INCREDIBLE when every incredible point
 * is collected without that collision. Entering the trigger saves the grade if it beats the stored
 * one, unlocks the next level, spawns a grade effect and broadcasts Game_Win. Update runs a door
 * state machine and disables the component once the doors settle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoalBox : BaseObject, ICollideObject
{
	/// <summary>
	/// Per-grade look: box and door sprites plus the level number colour, applied together by
	/// ChangeBoxSprite.
	/// </summary>
	[Serializable]
	public struct BoxSprite
	{
		public Sprite box;
		public Sprite door;
		public Color textColor;
	}

	[Header ("Box component references")]
	public Transform leftBoxDoor;
	public Transform rightBoxDoor;
	public Transform boxTranform;
	public TextMesh tmLevelNumber;

	[Header ("Level Text Color")]

	[Space ()]

	[Header ("Level state box")]
	public BoxSprite normalBoxSprite;
	public BoxSprite goodBoxSprite;
	public BoxSprite perfectBoxSprite;
	public BoxSprite incredibleBoxSprite;

	private SpriteRenderer boxSpriteRenderer;
	private SpriteRenderer leftDoorSpriteRenderer;
	private SpriteRenderer rightDoorSpriteRenderer;

	/// <summary>
	/// Open angles in degrees. The left door turns to +angle and the right to -angle so the two
	/// mirror each other, and both reach 0 when closed.
	/// </summary>
	[Space ()]

	[Range (0, 270)]
	public float leftDoorAngle;

	[Range (0, 270)]
	public float rightDoorAngle;

	public float reverseTime;
	public float closeTime;

	/// <summary>
	/// 0 means fully open at the configured angles and 1 fully closed at 0. Both animations move it
	/// from its current value, so reversing mid-swing continues from the same pose.
	/// </summary>
	private float doorProgress;

	private int levelIndex;

	private enum GoalBoxState
	{
		Closing,
		Openning,
		Openned,
		Closed,
	}

	private GoalBoxState currentBoxState;

	/// <summary>
	/// currentLevelState is this attempt's grade; savedLevelState is the best stored grade, kept
	/// for comparison before saving.
	/// </summary>
	private LevelState currentLevelState;
	private LevelState savedLevelState;

	[HideInInspector]
	public List<IncrediblePoint> incrediblePoints = new List<IncrediblePoint> ();

	private GoalBoxFlash goalBoxFlash;


	public override void Awake ()
	{
		goalBoxFlash = GetComponent<GoalBoxFlash> ();
		//Get component
		leftDoorSpriteRenderer = leftBoxDoor.GetComponent<SpriteRenderer> ();
		rightDoorSpriteRenderer = rightBoxDoor.GetComponent<SpriteRenderer> ();
		boxSpriteRenderer = boxTranform.GetComponent<SpriteRenderer> ();

		base.Awake ();
	}
	// Use this for initialization
	private void Start ()
	{
		Messenger.AddListener (GameEvent.Game_LevelReset, OnGameReset);
		Messenger.AddListener (GameEvent.Object_CheckIncredible, CheckIncredible);
	}

	public void Initialize (GoalBoxData goalBoxData)
	{
		leftDoorAngle = goalBoxData.leftDoorAngle;
		rightDoorAngle = goalBoxData.rightDoorAngle;

		leftBoxDoor.SetLocalRotationZ (leftDoorAngle);
		rightBoxDoor.SetLocalRotationZ (-rightDoorAngle);

		// Marking the doors as open lets the next Update see Openned and disable the component.
		currentBoxState = GoalBoxState.Openned;
		ChangeGoalBoxState (LevelState.PERFECT);
	}

	public void SetLevel (int levelIndex)
	{
		this.levelIndex = levelIndex;
		tmLevelNumber.text = levelIndex.ToString ();
		// Levels below 100 use size 70 and 100 to 999 use 50; 1000 and above keep the current
		// size.
		if (levelIndex < 10)
		{
			tmLevelNumber.fontSize = 70;
		}
		else if (levelIndex < 100)
		{
			tmLevelNumber.fontSize = 70;
		}
		else if (levelIndex < 1000)
		{
			tmLevelNumber.fontSize = 50;
		}
		savedLevelState = DataManager.LoadLevelState (levelIndex);
		SetBoxSpriteState (savedLevelState);




		// Points are hidden when the stored grade ranks at or below UNLOCKED and shown when it
		// ranks above it.
		if (DataManager.GetLevelState (savedLevelState) <= DataManager.GetLevelState (LevelState.UNLOCKED))
		{
			foreach (var point in incrediblePoints)
			{
				point.HidePoint ();
			}
		}
		else
		{
			foreach (var point in incrediblePoints)
			{
				point.ShowPoint ();
			}
		}
	}

	public override void SaveObject ()
	{
		base.SaveObject ();

		// An inactive box writes no goal data.
		if (t_gameObject.activeInHierarchy == false)
			return;

		// Re-applies the door angles so the transforms match the fields before GoalBoxData is
		// built from the transform and this component.
		OnValidate ();

		GoalBoxData goalBoxData = new GoalBoxData (t_transform, this);

		LevelEditHelper.GetCurrentLevelData ().goalBoxData = goalBoxData;
	}

	private void OnGameReset ()
	{
		// A reset reopens the doors and restores PERFECT, the starting grade for a new attempt.
		OpenDoors ();
		ChangeGoalBoxState (LevelState.PERFECT);
	}

	// Update is called once per frame
	private void Update ()
	{
		switch (currentBoxState)
		{
			case GoalBoxState.Closing:
				BoxClosing ();
				break;
			case GoalBoxState.Openning:
				BoxOpenning ();
				break;
			case GoalBoxState.Closed:
				BoxClosed ();
				break;
			case GoalBoxState.Openned:
				BoxOpenned ();
				break;
		}
	}

	/// <summary>
	/// Behaviour for box when it was fully closed
	/// </summary>
	private void BoxClosed ()
	{
		// Disabling stops Update until OpenDoors or CloseDoors enables the component again.
		enabled = false;
	}

	/// <summary>
	/// Behaviour for box when it was fully openned
	/// </summary>
	private void BoxOpenned ()
	{
		enabled = false;
	}

	/// <summary>
	/// Behaviour for box when it's openning
	/// </summary>
	private void BoxOpenning ()
	{
		if (doorProgress > 0)
		{
			// With reverseTime 0.5 and a 0.02 s frame, progress falls by 0.04 per frame, so a
			// fully closed box opens in about 25 frames.
			doorProgress -= Time.deltaTime / reverseTime;
			leftBoxDoor.SetLocalRotationZ (Mathf.Lerp (leftDoorAngle, 0, doorProgress));
			rightBoxDoor.SetLocalRotationZ (Mathf.Lerp (-rightDoorAngle, 0, doorProgress));
		}

		// A separate check instead of an else lets the state change in the same frame that
		// progress crosses 0. Mathf.Lerp clamps its t, so an overshoot below 0 still lands on the
		// open angle.
		if (doorProgress <= 0)
		{
			currentBoxState = GoalBoxState.Openned;
		}
	}

	/// <summary>
	/// Behaviour for box when it's closing
	/// </summary>
	private void BoxClosing ()
	{
		if (doorProgress < 1)
		{
			doorProgress += Time.deltaTime / closeTime;
			// With leftDoorAngle 90 and progress 0.5, the left door sits at 45 degrees; the right
			// door moves from -rightDoorAngle toward 0.
			leftBoxDoor.SetLocalRotationZ (Mathf.Lerp (leftDoorAngle, 0, doorProgress));
			rightBoxDoor.SetLocalRotationZ (Mathf.Lerp (-rightDoorAngle, 0, doorProgress));
		}

		if (doorProgress >= 1)
		{
			currentBoxState = GoalBoxState.Closed;
		}
	}

	public void OpenDoors ()
	{
		// Both lines are needed because a settled box has disabled its own Update.
		currentBoxState = GoalBoxState.Openning;
		enabled = true;
	}

	public void CloseDoors ()
	{
		currentBoxState = GoalBoxState.Closing;
		enabled = true;
	}

	private void ChangeGoalBoxState (LevelState state)
	{
		// Only the grade changes here; the sprites follow the saved grade, not the live one.
		currentLevelState = state;
	}

	private void SetBoxSpriteState (LevelState levelState)
	{
		switch (levelState)
		{
			case LevelState.UNLOCKED:
				ChangeBoxSprite (normalBoxSprite);
				break;
			case LevelState.GOOD:
				ChangeBoxSprite (goodBoxSprite);
				break;
			case LevelState.PERFECT:
				ChangeBoxSprite (perfectBoxSprite);
				break;
			case LevelState.INCREDIBLE:
				ChangeBoxSprite (incredibleBoxSprite);
				break;
			default:
				// LOCKED and any other value fall back to the normal look.
				ChangeBoxSprite (normalBoxSprite);
				break;
		}
	}

	private void ChangeBoxSprite (BoxSprite boxSprite)
	{
		leftDoorSpriteRenderer.sprite = boxSprite.door;
		rightDoorSpriteRenderer.sprite = boxSprite.door;
		boxSpriteRenderer.sprite = boxSprite.box;
		tmLevelNumber.color = boxSprite.textColor;
	}

	private void SaveLevelState ()
	{
		int savedLevelStateInt = DataManager.GetLevelState (savedLevelState);
		// Only a better grade is stored, so replaying a level never lowers its saved result or
		// sprite.
		if (savedLevelStateInt < DataManager.GetLevelState (currentLevelState))
		{
			SetBoxSpriteState (currentLevelState);
			DataManager.SaveLevelState (levelIndex, currentLevelState);
			savedLevelState = currentLevelState;

			if (DataManager.GetLevelState (savedLevelState) >= DataManager.GetLevelState (LevelState.GOOD))
			{
				foreach (var point in incrediblePoints)
				{
					point.ShowPoint ();
				}
			}
		}
		// Runs even when the grade did not improve, so clearing any level makes sure the next one
		// is open.
		UnlockNextLevel ();
	}

	/// <summary>
	/// Call the next level for unlocking
	/// </summary>
	private void UnlockNextLevel ()
	{
		// Only a LOCKED next level is changed, so a graded one is not reset to UNLOCKED, and the
		// event is broadcast only when that change happens.
		if (DataManager.LoadLevelState (levelIndex + 1) == LevelState.LOCKED)
		{
			DataManager.SaveLevelState (levelIndex + 1, LevelState.UNLOCKED);
			Messenger.Broadcast (GameEvent.Game_UnlockNextLevel);
		}
	}

	#region Interface functions

	public void CollisionEnter (BallScript ball)
	{
		// Touching the box body marks the attempt GOOD, which also blocks CheckIncredible for the
		// rest of the attempt.
		ChangeGoalBoxState (LevelState.GOOD);

		goalBoxFlash.CollideFlash ();
	}

	public void TriggerEnter (BallScript ball)
	{
		AudioHelper.PlayAudio (AudioID.Win);

		goalBoxFlash.WinFlash ();

		// The save and unlock run before Game_Win is broadcast with the grade.
		CloseDoors ();

		ball.HideBall ();

		SaveLevelState ();

		PlayGoalEffect (currentLevelState);

		//Callback to UI Control
		Messenger.Broadcast<LevelState> (GameEvent.Game_Win, currentLevelState);
	}

	private void PlayGoalEffect (LevelState levelState)
	{
		ObjectPoolID objectPoolID = ObjectPoolID.None;
		// This class only sets currentLevelState to GOOD, PERFECT or INCREDIBLE, so one of these
		// cases picks the effect. The effect takes the box's position and rotation and is placed
		// under the box's parent.
		switch (levelState)
		{
			case LevelState.GOOD:
				objectPoolID = ObjectPoolID.FX_GoalGood;
				break;
			case LevelState.PERFECT:
				objectPoolID = ObjectPoolID.FX_GoalPerfect;
				break;
			case LevelState.INCREDIBLE:
				objectPoolID = ObjectPoolID.FX_GoalIncredible;
				break;
		}
		Transform effectTransform = PoolingHelper.SpawnObject (objectPoolID).transform;
		effectTransform.position = t_transform.position;
		effectTransform.rotation = t_transform.rotation;
		effectTransform.parent = t_transform.parent;
	}

	private void CheckIncredible ()
	{
		// A collision rules out INCREDIBLE; otherwise any uncollected point stops the upgrade, and
		// an empty list passes the check.
		if (currentLevelState == LevelState.GOOD)
			return;
		foreach (var point in incrediblePoints)
		{
			if (point.IsCollected () == false)
			{
				return;
			}
		}
		ChangeGoalBoxState (LevelState.INCREDIBLE);
	}

	#endregion

	#region Inspector tasks

	/// <summary>
	/// Unity calls this when Inspector values change, so edited angles show on the doors at once;
	/// SaveObject also calls it.
	/// </summary>
	private void OnValidate ()
	{
		leftBoxDoor.SetLocalRotationZ (leftDoorAngle);
		rightBoxDoor.SetLocalRotationZ (-rightDoorAngle);
	}

	#endregion
}
