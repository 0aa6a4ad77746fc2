/*
 * Defines a rectangular shooting area of width × height rotated by areaRotation, with every
 * instance added to a shared static list. It can test whether a point is inside, clamp a point to
 * the rectangle, and cut a segment against the cached world corners ca, cb, cc and cd. The corners
 * are computed on Initialize, when the level is ready (if the area is active) and in OnValidate.
 * Initialize also scales the background sprite and redraws the outline.
 */
using System.Collections.Generic;
using UnityEngine;
using BRIVONOR;

public class ShootArea : BaseObject {

	/// <summary>
	/// Each instance adds itself in Awake, and nothing here removes entries.
	/// </summary>
	public static List<ShootArea> listAllShootArea = new List<ShootArea>();

	[Header("Shoot area size and rotation")]
	public float width;
	public float height;
	[Range(0f, 180f)] public float areaRotation;

	/// <summary>
	/// Before rotation, ca is top-left, cb top-right, cc bottom-right and cd bottom-left.
	/// </summary>
	Vector2 ca, cb, cc, cd;

	float backgroundSpriteSize;

	Transform backgroundTransform;

	ShootAreaOutline shootAreaOutline;

    public override void Awake()
    {
        base.Awake();

		SpriteRenderer backGround = GetComponentInChildren<SpriteRenderer>();
        backgroundTransform = backGround.transform;
        backgroundSpriteSize = backGround.sprite.bounds.size.x;

        shootAreaOutline = GetComponent<ShootAreaOutline>();

		listAllShootArea.Add(this);
		Messenger.AddListener(GameEvent.LevelControl_ReadyLevel, OnLevelReady);
	}

	void OnLevelReady()
	{
		if(!t_gameObject.activeInHierarchy)
			return;

		Get4CornerPoints();
	}

	void OnStartChangeLevel()
	{
		ca = Vector2.zero;
		cb = Vector2.zero;
		cc = Vector2.zero;
		cd = Vector2.zero;
	}

	public void Initialize(ShootAreaData shootAreaData)
	{
		this.width = shootAreaData.width;
		this.height = shootAreaData.height;
		this.areaRotation = shootAreaData.areaRotation;

		Get4CornerPoints();

		// The scale is size over sprite size, so width 3 with a 1.5-unit sprite gives x scale 2.
		backgroundTransform.SetScaleXY(width / backgroundSpriteSize, height / backgroundSpriteSize);
		t_transform.SetRotationZ(areaRotation);        
		shootAreaOutline.DrawOutline();
	}

	public override void SaveObject()
	{
		base.SaveObject();
		if(!t_gameObject.activeInHierarchy)
			return;

		ShootAreaData data = new ShootAreaData(t_transform, width, height, areaRotation);
		LevelEditHelper.GetCurrentLevelData().shootAreaData.AddNew(data);
	}

	public bool CheckIfPointInArea(Vector2 point, float extendSize = 0f)
	{
		Vector2 localPoint = t_transform.InverseTransformPoint(point);
		float halfHeight = height / 2f + extendSize;
		float halfWidth = width / 2f + extendSize;
		// The comparisons are strict, so a point exactly on an edge counts as outside. extendSize
		// grows both half-sizes.
		if (localPoint.y < halfHeight && localPoint.y > -halfHeight && localPoint.x < halfWidth && localPoint.x > -halfWidth)
		{
			return true;
		}

		return false;
	}

	public Vector2 GetNearestPoint(Vector2 point)
	{
		Vector2 localPoint = t_transform.InverseTransformPoint(point);
		float halfWidth = width / 2f;
		float halfHeight = height / 2f;
		// Each axis is clamped on its own in local space. With width 4 and height 2, local (3,
		// 0.5) becomes (2, 0.5).
		if(localPoint.x > halfWidth)
		{
			localPoint.Set(halfWidth, localPoint.y);
		}
		else if(localPoint.x < -halfWidth)
		{
			localPoint.Set(-halfWidth, localPoint.y);
		}
		if(localPoint.y > halfHeight)
		{
			localPoint.Set(localPoint.x, halfHeight);
		}
		else if(localPoint.y < -halfHeight)
		{
			localPoint.Set(localPoint.x, -halfHeight);
		}

		return t_transform.TransformPoint(localPoint);
	}

	public Vector2 GetIntersectionPoint(Vector2 startPos, Vector2 endPos)
	{
		// An end point inside the area is returned as is. Otherwise the edges are tried in the
		// order top, right, bottom, left, the first hit wins, and startPos is returned if none is
		// hit.
		if(CheckIfPointInArea(endPos))
			return endPos;

		// Check 2 intersection point
		Vector2 intersectPoint = endPos;
		if(VectorExtensions.Is2LinesIntersection(startPos, endPos, ca, cb, ref intersectPoint))
		{
			return intersectPoint;
		}

		if(VectorExtensions.Is2LinesIntersection(startPos, endPos, cc, cb, ref intersectPoint))
		{
			return intersectPoint;
		}

		if(VectorExtensions.Is2LinesIntersection(startPos, endPos, cc, cd, ref intersectPoint))
		{
			return intersectPoint;
		}

		if(VectorExtensions.Is2LinesIntersection(startPos, endPos, ca, cd, ref intersectPoint))
		{
			return intersectPoint;
		}

		Debug.Log("No intersection point" + ca + " " + cb + " " + gameObject.name);
		return startPos;
	}

	void OnValidate()
	{
		SpriteRenderer backGround = GetComponentInChildren<SpriteRenderer>();
		float backgroundSpriteSize = backGround.sprite.bounds.size.x;
		backGround.transform.SetScaleXY(width / backgroundSpriteSize, height / backgroundSpriteSize);
		t_transform.SetRotationZ(areaRotation);

		if(shootAreaOutline != null)
		{
			shootAreaOutline.DrawOutline();
		}

		Get4CornerPoints();
	}

	void Get4CornerPoints()
	{
		// Example: at rotation 0 with position (1,1), width 4 and height 2, the corners are ca
		// (−1,2), cb (3,2), cc (3,0) and cd (−1,0).
		ca = new Vector2(t_transform.position.x, t_transform.position.y) + new Vector2(-width / 2f, height / 2f).Rotate(areaRotation);
		cb = new Vector2(transform.position.x, transform.position.y) + new Vector2(width / 2f, height / 2f).Rotate(areaRotation);
		cd = new Vector2(transform.position.x, transform.position.y) + new Vector2(-width / 2f, -height / 2f).Rotate(areaRotation);
		cc = new Vector2(transform.position.x, transform.position.y) + new Vector2(width / 2f, -height / 2f).Rotate(areaRotation);
	}
}
