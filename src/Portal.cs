/*
 * Pairs two portals so a ball entering one trigger leaves the partner at a mirrored local
 * position, with its velocity carried over into the partner's frame. The partner comes from the
 * field or is resolved by ID when the Data_AllTransformInLevel list is broadcast. ComeThrough
 * marks the arrival portal so the ball's immediate re-entry there is ignored once, and the mark
 * clears after 0.05 s or on level reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BRIVONOR;

public class Portal : WallScript, ICollideObject
{
	public Portal otherPortal;
	/// <summary>
	/// Matched against CustomTransform.transformID to find the partner.
	/// </summary>
	int otherPortalTransformID;

	bool isComeThroughThisPortal;

	public override void Awake()
	{
		base.Awake();
		Messenger.AddListener<List<CustomTransform>>(GameEvent.Data_AllTransformInLevel, OnGetAllTransform);
		Messenger.AddListener(GameEvent.Game_LevelReset, OnLevelReset);
	}

	private void OnLevelReset()
	{
		isComeThroughThisPortal = false;
	}

	void OnGetAllTransform(List<CustomTransform> allTransform)
	{
		if(otherPortal != null)
			return;

		foreach(CustomTransform customTransform in allTransform)
		{
			if(customTransform.transformID == otherPortalTransformID)
			{
				otherPortal = customTransform.transform.GetComponent<Portal>();
				break;
			}
		}
	}

	public void ComeThrough()
	{
		isComeThroughThisPortal = true;
		StartCoroutine(IEComeThrough());
	}

	IEnumerator IEComeThrough()
	{
		// The arrival mark lasts only 0.05 s.
		yield return new WaitForSeconds(.05f);
		isComeThroughThisPortal = false;
	}

	public void Initialize(PortalData data)
	{
		// Clearing the link lets the next transform broadcast resolve the partner from the new ID.
		otherPortal = null;
		this.wallSize = data.portalWidth;
		this.otherPortalTransformID = data.otherPortalTransformID;
		SetupWall();
	}

	public override void SaveObject()
	{
        // base.SaveObject is not called, so the portal is saved only as PortalData.
        if(!t_gameObject.activeInHierarchy)
			return;

		PortalData portalData = new PortalData(t_transform, this);
		LevelEditHelper.GetCurrentLevelData().portalData.AddNew(portalData);
	}

	public void CollisionEnter(BallScript ball)
	{
		
	}

	public void TriggerEnter(BallScript ball)
	{
		if(isComeThroughThisPortal)
		{
			isComeThroughThisPortal = false;
			return;
		}

		otherPortal.ComeThrough();
		//Change ball position to other portal
		Vector3 ballLocalPos = t_transform.InverseTransformPoint(ball.t_transform.position);
		// Local y is mirrored and x kept: a ball at local (0.2, 0.3) here appears at local (0.2,
		// −0.3) on the partner.
		ballLocalPos = new Vector3(ballLocalPos.x, -ballLocalPos.y, ballLocalPos.z);
		Vector3 ballGlobalPos = otherPortal.t_transform.TransformPoint(ballLocalPos);
		ball.t_transform.position = ballGlobalPos;

		float angle = Vector2.Angle(t_transform.right, otherPortal.t_transform.right);

		Vector2 v = ball.GetBallRigidbody2D().velocity;
		// The velocity is converted to this portal's local frame and then out of the partner's, so
		// its direction relative to the portal is kept.
		v = t_transform.InverseTransformDirection(v);
		v = otherPortal.t_transform.TransformDirection(v);
		ball.GetBallRigidbody2D().velocity = v;
	}
}
