/*
 * A point the ball collects by passing through it. Collecting it spawns a star the first time and
 * asks the goal to recheck the INCREDIBLE grade. Update paints the colour for the current state
 * and then disables itself, so it runs again only after TriggerEnter or OnReset enables it. Level
 * reset and level-ready events return the point to uncollected.
 */
using UnityEngine;

public class IncrediblePoint : BaseObject, ICollideObject
{
	private enum PointState
	{
		Collected,
		Normal,
	}

	[Header ("Incredible point properties")]
	public Color colorOn;
	public Color colorOff;
	public SpriteRenderer pointSpriteRenderer;
	public GameObject pointGameObject;

	private PointState currentState = PointState.Normal;

	// Use this for initialization
	private void Start ()
	{
		Messenger.AddListener (GameEvent.Game_LevelReset, OnReset);
		Messenger.AddListener (GameEvent.LevelControl_ReadyLevel, OnReset);
	}

	/// <summary>
	/// Removes the two listeners added in Start, so events sent after destruction do not reach this
	/// object.
	/// </summary>
	private void OnDestroy ()
	{
		Messenger.RemoveListener (GameEvent.Game_LevelReset, OnReset);
		Messenger.RemoveListener (GameEvent.LevelControl_ReadyLevel, OnReset);
	}

	public override void SaveObject ()
	{
		base.SaveObject ();

		if (t_gameObject.activeInHierarchy == false)
			return;

		ObjectData incrediblePointData = new ObjectData (t_transform);
		LevelEditHelper.GetCurrentLevelData ().incrediblePointData.AddNew (incrediblePointData);
	}

	// Update is called once per frame
	private void Update ()
	{
		switch (currentState)
		{
			case PointState.Collected:
				OnCollectedState ();
				break;
			case PointState.Normal:
				OnNormalState ();
				break;
		}
	}

	private void OnCollectedState ()
	{
		pointSpriteRenderer.color = colorOn;
		enabled = false;
	}

	private void OnNormalState ()
	{
		pointSpriteRenderer.color = colorOff;
		enabled = false;
	}

	#region Interface functions

	public void CollisionEnter (BallScript ball)
	{
	}

	public void TriggerEnter (BallScript ball)
	{
		enabled = true;

		// The star spawns only on the first pass, but the check event is broadcast on every pass.
		if (currentState != PointState.Collected)
		{
			PoolingHelper.SpawnObject (ObjectPoolID.FX_Star, t_transform.position);
		}

		currentState = PointState.Collected;

		Messenger.Broadcast (GameEvent.Object_CheckIncredible);
	}

	public bool IsCollected ()
	{
		if (currentState == PointState.Collected)
			return true;
		else
			return false;
	}

	public void OnReset ()
	{
		// Enabling lets the next Update repaint the point with colorOff.
		enabled = true;
		currentState = PointState.Normal;
	}

	#endregion

	public void HidePoint ()
	{
		pointGameObject.SetActive (false);
	}

	public void ShowPoint ()
	{
		pointGameObject.SetActive (true);
	}
}
