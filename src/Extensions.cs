using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shortcuts that change one part of a transform and keep the rest.
/// </summary>
public static class TransformExtensions
{
	public static void SetScaleX (this Transform t, float x)
	{
		t.localScale = new Vector3 (x, t.localScale.y, t.localScale.z);
	}

	public static void SetScaleXY (this Transform t, float x, float y)
	{
		t.localScale = new Vector3 (x, y, t.localScale.z);
	}

	public static void SetLocalX (this Transform t, float x)
	{
		t.localPosition = new Vector3 (x, t.localPosition.y, t.localPosition.z);
	}

	public static void SetLocalY (this Transform t, float y)
	{
		t.localPosition = new Vector3 (t.localPosition.x, y, t.localPosition.z);
	}

	public static void SetLocalXY (this Transform t, float x, float y)
	{
		t.localPosition = new Vector3 (x, y, t.localPosition.z);
	}

	/// <summary>
	/// World y.
	/// </summary>
	public static void SetY (this Transform t, float y)
	{
		t.position = new Vector3 (t.position.x, y, t.position.z);
	}

	/// <summary>
	/// World x moves by deltaX.
	/// </summary>
	public static void TranslateX (this Transform t, float deltaX)
	{
		t.position = new Vector3 (t.position.x + deltaX, t.position.y, t.position.z);
	}

	/// <summary>
	/// Angles are in degrees. The other two local angles are kept.
	/// </summary>
	public static void SetLocalRotationZ (this Transform t, float z)
	{
		Vector3 angles = t.localEulerAngles;
		t.localRotation = Quaternion.Euler (angles.x, angles.y, z);
	}

	public static void SetRotationZ (this Transform t, float z)
	{
		Vector3 angles = t.eulerAngles;
		t.rotation = Quaternion.Euler (angles.x, angles.y, z);
	}

	/// <summary>
	/// Turns the transform by this many degrees around its local z axis.
	/// </summary>
	public static void RotateAroundZ (this Transform t, float degrees)
	{
		t.localRotation = t.localRotation * Quaternion.Euler (0, 0, degrees);
	}

	public static void ResetLocalRotation (this Transform t)
	{
		t.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Moves the anchored position by the given amounts.
	/// </summary>
	public static void TranslateRectXY (this RectTransform t, float deltaX, float deltaY)
	{
		t.anchoredPosition = new Vector2 (t.anchoredPosition.x + deltaX, t.anchoredPosition.y + deltaY);
	}

	public static void SetRectX (this RectTransform t, float x)
	{
		t.anchoredPosition = new Vector2 (x, t.anchoredPosition.y);
	}
}

public static class GameObjectExtensions
{
	/// <summary>
	/// Does nothing when the object is missing.
	/// </summary>
	public static void SetActiveIfExist (this GameObject gameObject, bool isActive)
	{
		if (gameObject != null)
			gameObject.SetActive (isActive);
	}
}

/// <summary>
/// A List used as a set (AddNew) or as a stack whose top is the last entry.
/// </summary>
public static class ListExtensions
{
	public static void AddNew<T> (this List<T> list, T item)
	{
		if (!list.Contains (item))
			list.Add (item);
	}

	public static void Push<T> (this List<T> list, T item)
	{
		list.Add (item);
	}

	public static T Pop<T> (this List<T> list)
	{
		T last = list [list.Count - 1];
		list.RemoveAt (list.Count - 1);
		return last;
	}

	/// <summary>
	/// The top entry, left in place, or the default when the list is empty.
	/// </summary>
	public static T GetPop<T> (this List<T> list)
	{
		if (list.Count == 0)
			return default(T);
		return list [list.Count - 1];
	}
}

public static class VectorExtensions
{
	/// <summary>
	/// Turns the vector counter-clockwise by this many degrees.
	/// </summary>
	public static Vector2 Rotate (this Vector2 v, float degrees)
	{
		float radians = degrees * Mathf.Deg2Rad;
		float sin = Mathf.Sin (radians);
		float cos = Mathf.Cos (radians);
		return new Vector2 (v.x * cos - v.y * sin, v.x * sin + v.y * cos);
	}

	/// <summary>
	/// True when the segments a1-a2 and b1-b2 cross; point is then set to where they cross.
	/// Parallel segments never cross here.
	/// </summary>
	public static bool Is2LinesIntersection (Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, ref Vector2 point)
	{
		Vector2 a = a2 - a1;
		Vector2 b = b2 - b1;
		float denominator = a.x * b.y - a.y * b.x;
		if (denominator == 0)
			return false;

		Vector2 c = b1 - a1;
		float t = (c.x * b.y - c.y * b.x) / denominator;
		float u = (c.x * a.y - c.y * a.x) / denominator;
		if (t < 0 || t > 1 || u < 0 || u > 1)
			return false;

		point = a1 + a * t;
		return true;
	}
}
