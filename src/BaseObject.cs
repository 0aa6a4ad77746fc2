using UnityEngine;
using BRIVONOR;

public class BaseObject : BaseMonoBehaviour
{
	public override void Awake()
	{
		base.Awake();
		// The level editor's save and level change reach every level object.
		Messenger.AddListener(GameEvent.LevelEdit_Save, SaveObject);
		Messenger.AddListener(GameEvent.LevelEdit_ChangeLevel, OnChangeLevel);
	}

	/// <summary>
	/// Empty by default, so types that do not override it add nothing to the level data.
	/// </summary>
	public virtual void SaveObject()
	{

	}

	public virtual void OnChangeLevel()
	{
		// When the level changes, the object is only deactivated, not destroyed.
		t_gameObject.SetActive(false);
	}

	void OnDestroy()
	{
	}
}
