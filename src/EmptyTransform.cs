/*
 * Saves its transform as ObjectData during editor saves and, whenever it is disabled, deactivates
 * every direct child so grouped objects vanish with it.
 */
using UnityEngine;
using BRIVONOR;

public class EmptyTransform : BaseObject
{
    public override void SaveObject()
    {
        base.SaveObject();
		if(!t_gameObject.activeInHierarchy)
			return;

		ObjectData data = new ObjectData(t_transform);
		LevelEditHelper.GetCurrentLevelData().emptyTransformData.AddNew(data);
    }

    void OnDisable()
    {
        for(int i = 0; i < t_transform.childCount; i++)
        {
            t_transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
