using UnityEngine;
using BRIVONOR;

public class BaseObject : BaseMonoBehaviour
{
	public override void Awake()
	{
		base.Awake();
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
