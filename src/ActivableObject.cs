/*
 * Subscribes on Awake to button activate and deactivate messages carrying an int code; subclasses
 * override the two empty handlers to react.
 */
using UnityEngine;

public class ActivableObject : BaseObject {
	[Header ("Active code")]
	public int activeCode;

	public override void Awake ()
	{
		base.Awake ();
		Messenger.AddListener<int> (GameEvent.Object_ButtonActive, OnActiveObject);
		Messenger.AddListener<int> (GameEvent.Object_ButtonDeactive, OnDeactiveObject);
	}

	public virtual void OnActiveObject (int activeCode)
	{

	}

	public virtual void OnDeactiveObject (int activeCode)
	{

	}
}
