/*
 * Contract for types that take an ObjectData through LoadObject.
 */
using UnityEngine;

public interface IObjectData
{
	void LoadObject (ObjectData data);
}
