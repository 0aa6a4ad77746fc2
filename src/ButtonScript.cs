/*
 * Runs a pressure button as a four-state machine in Update. A ball trigger pushes the top down,
 * and once it is fully down the button broadcasts its activeCode as active and holds for
 * activeTime. When that time runs out it broadcasts deactivation and rises again. Level reset and
 * level-move events force it back up and also broadcast deactivation.
 */
using UnityEngine;
using BRIVONOR;

public class ButtonScript : BaseObject, ICollideObject
{
	[Header("Button references")]
	public Transform buttonTop;

	[Space]
	[Header("Button spring properties")]
	public float maxPressPosition;
	/// <summary>
	/// Local y of buttonTop at Awake, which is the raised position that progress 1 maps to.
	/// </summary>
	float minPressPosition;
	public float pushTime;

	[Header("Button active time")]
	public float activeTime;
	float activeTimeCD;

	[Space]
	[Header("Button active")]
	public int activeCode;

	enum ButtonState
	{
		PushedDown,
		PushingDown,
		PushingUp,
		PushedUp
	}

	ButtonState currentState = ButtonState.PushedUp;

	/// <summary>
	/// Progress 1 means fully up and 0 means fully down.
	/// </summary>
	float buttonPushProgress = 1f;

	public override void Awake()
	{
		base.Awake();
		minPressPosition = buttonTop.localPosition.y;

		Messenger.AddListener(GameEvent.Game_LevelReset, ResetButton);
		Messenger.AddListener(GameEvent.LevelControl_StartMoveLevel, ResetButton);
	}

	public void Initialize(ButtonData buttonData)
	{
		this.activeTime = buttonData.activeTime;
		this.activeCode = buttonData.activeCode;
		buttonPushProgress = 1f;
		// Progress is already 1, so the next Update settles the button in PushedUp with its top at
		// rest.
		currentState = ButtonState.PushingUp;
	}

	void ResetButton()
	{
		currentState = ButtonState.PushingUp;
		// Deactivation is broadcast even if the button was never pressed, and progress is kept, so
		// the top rises from wherever it is.
		DeactiveObjects();
	}

	public override void SaveObject()
	{
		base.SaveObject();
		if(!t_gameObject.activeInHierarchy)
			return;

		ButtonData buttonData = new ButtonData(t_transform, activeTime, activeCode);
		LevelEditHelper.GetCurrentLevelData().buttonData.AddNew(buttonData);
	}

	void Update()
	{
		switch(currentState)
		{
			case ButtonState.PushedDown:
				OnPushedDown();
				break;

			case ButtonState.PushedUp:
				OnPushedUp();
				break;

			case ButtonState.PushingDown:
				OnPushingDown();
				break;

			case ButtonState.PushingUp:
				OnPushingUp();
				break;
		}
	}

	void OnPushedUp()
	{
		
	}
	
	void OnPushingUp()
	{
		if(buttonPushProgress < 1f)
		{
			// Example: pushTime 0.2 at deltaTime 0.02 moves progress 0.1 per frame. Mathf.Lerp
			// clamps any overshoot past 1.
			buttonPushProgress += Time.deltaTime / pushTime;
		}
		else
		{
			buttonPushProgress = 1f;
			currentState = ButtonState.PushedUp;
		}
		buttonTop.SetLocalY(Mathf.Lerp(maxPressPosition, minPressPosition, buttonPushProgress));
	}

	void OnPushedDown()
	{
		if(activeTimeCD > 0f)
		{
			activeTimeCD -= Time.deltaTime;
		}
		else
		{
			currentState = ButtonState.PushingUp;
			DeactiveObjects();
		}
	}
	
	void OnPushingDown()
	{
		if(buttonPushProgress > 0f)
		{
			buttonPushProgress -= Time.deltaTime / pushTime;
		}
		else
		{
			buttonPushProgress = 0f;
			currentState = ButtonState.PushedDown;
			// The hold timer is armed before the broadcast, so the hold always lasts the full
			// activeTime.
			activeTimeCD = activeTime;
			ActiveObjects();
		}
		buttonTop.SetLocalY(Mathf.Lerp(maxPressPosition, minPressPosition, buttonPushProgress));
	}

	public void ActiveObjects()
	{
		Messenger.Broadcast(GameEvent.Object_ButtonActive, activeCode);
	}

	public void DeactiveObjects()
	{
		Messenger.Broadcast(GameEvent.Object_ButtonDeactive, activeCode);
	}

	public void CollisionEnter(BallScript ball)
	{

	}

	public void TriggerEnter(BallScript ball)
	{
		// A trigger while held does not restart the timer. While rising, it reverses the press
		// from the current progress.
		if(currentState != ButtonState.PushedDown)
			currentState = ButtonState.PushingDown;
	}
}
