/*
 * Rebuilds a level from its LevelData under a root transform. For each kind of object it spawns
 * one through PoolingHelper and lets the data apply itself. It then links the goal box to its
 * incredible points and re-parents objects whose saved data named a parent. LoadObjects and
 * LoadObject record every spawned object in allTransform. Objects with a parent ID are also added
 * to transformHaveNoParentYet. ApplyTransformParent runs last, so every possible parent already
 * exists when children are attached. Both lists are cleared at the start of each load, so they
 * describe only the latest level.
 */
using System.Collections.Generic;
using BRIVONOR;
using UnityEngine;

/// <summary>
/// This class is responsible for create objects in level from LevelData
/// </summary>

public class LevelBuilder : Singleton<LevelBuilder> {
	public LevelData[] allLevelData;
    public List<CustomTransform> allTransform = new List<CustomTransform>();
    public List<CustomTransform> transformHaveNoParentYet = new List<CustomTransform>();

    /// <summary>
    /// Goalbox can have many incredible points, so we need these for call method in GoalBox.
    /// </summary>
    private void ApplyIncrediblePointToGoalBox(List<Transform> incrediblePoints, Transform goalBoxTrans) {
        // A null list means the level stored no incredible points. In that case the goal box keeps
        // whatever points it already holds.
        if (incrediblePoints == null)
            return;

        var goalBox = goalBoxTrans.GetComponent<GoalBox>();
        // The list is cleared before filling so points from an earlier level are not kept.
        goalBox.incrediblePoints.Clear();
        foreach (var point in incrediblePoints) {
            goalBox.incrediblePoints.Add(point.GetComponent<IncrediblePoint>());
        }
    }

    /// <summary>
    /// We apply parent transform for these after load all objects 
    /// because we have to make sure that the parent transform is loaded successfully.
    /// </summary>
    private void ApplyTransformParent () {
        // Listeners receive the full list of spawned objects before any re-parenting happens.
        Messenger.Broadcast(GameEvent.Data_AllTransformInLevel, allTransform);

        // Each waiting child's entry holds its parent's ID in the transformID field. A linear
        // search over allTransform finds the first object with that ID. If no object matches, the
        // child stays under the root.
        foreach (var transform in transformHaveNoParentYet) {
            foreach (var parentTrans in allTransform) {
                if (parentTrans.transformID == transform.transformID) {
                    transform.transform.SetParent(parentTrans.transform);
                    // The local position and rotation are reapplied after SetParent. SetParent
                    // keeps world position by default, which changes the local values that were
                    // saved relative to the parent.
                    transform.transform.localPosition = transform.localPosition;
                    transform.transform.SetLocalRotationZ(transform.localRotation.z);
                    break;
                }
            }
        }
    }

    public void LoadLevelObjectsIntoRootTransform(int level, Transform rootTransform) {
        allTransform.Clear();
        transformHaveNoParentYet.Clear();
        LevelData levelData;
        // Level numbers are 1-based, so level 1 reads index 0. An out-of-range level returns after
        // the lists are cleared and spawns nothing.
        if (level <= allLevelData.Length && level >= 1)
            levelData = allLevelData[level - 1];
        else
            return;

        // Spawn order does not matter for parenting, because parents are resolved only after
        // everything has loaded.
        this.LoadObjects(ObjectPoolID.ShootArea, levelData.shootAreaData, rootTransform);
        this.LoadObjects(ObjectPoolID.EmptyTransform, levelData.emptyTransformData, rootTransform);
        this.LoadObjects(ObjectPoolID.Fan, levelData.fanData, rootTransform);
        this.LoadObjects(ObjectPoolID.Button, levelData.buttonData, rootTransform);
        this.LoadObjects(ObjectPoolID.SequenceTransform, levelData.sequenceMovementData, rootTransform);
        this.LoadObjects(ObjectPoolID.Portal, levelData.portalData, rootTransform);
        this.LoadObjects(ObjectPoolID.Wall, levelData.wallData, rootTransform);
        this.LoadObject(ObjectPoolID.GameGround, levelData.groundData, rootTransform);
        var goalBox = this.LoadObject(ObjectPoolID.Box, levelData.goalBoxData, rootTransform);
        var incrediblePoints = this.LoadObjects(ObjectPoolID.IncrediblePoint, levelData.incrediblePointData, rootTransform);
        // Incredible points are attached before SetLevel. Transform parents are applied last,
        // after all spawning is done.
        ApplyIncrediblePointToGoalBox(incrediblePoints, goalBox);
        goalBox.GetComponent<GoalBox>().SetLevel(level);
        ApplyTransformParent();
    }

    /// <summary>
    /// For object in LevelData, which is list, we use this method to return a list of loaded objects
    /// </summary>
    private List<Transform> LoadObjects<T> (ObjectPoolID poolID, List<T> listObjectData, Transform root) where T : ObjectData {
        // A null list returns null rather than an empty list. The caller only uses the result for
        // incredible points, and that path checks for null.
        if (listObjectData == null)
            return null;

        List<Transform> result = new List<Transform>();
        foreach (var data in listObjectData) {
            var trans = PoolingHelper.SpawnObject(poolID).transform;
            trans.SetParent(root);
            result.Add(trans);
            data.ApplyObjectData(trans);
            // Each object is registered under its own ID so children can later find it as a
            // parent.
            allTransform.Add(new CustomTransform(trans, data.transformID, data.position, data.rotation));
            // A parentID of -1 is the value ObjectData stores for objects that had no parent when
            // captured.
            if(data.parentID != -1)
                transformHaveNoParentYet.Add(new CustomTransform(trans, data.parentID, data.position, data.rotation));
        }
        return result;
    }

    /// <summary>
    /// For object in LevelData, which is IS NOT list, we use this method to return the loaded object
    /// </summary>
    private Transform LoadObject<T> (ObjectPoolID poolID, T data, Transform rootTransform) where T : ObjectData {
        if (data == null)
            return null;

        var trans = PoolingHelper.SpawnObject(poolID).transform;
        trans.SetParent(rootTransform);
        data.ApplyObjectData(trans);
        allTransform.Add(new CustomTransform(trans, data.transformID, data.position, data.rotation));
        if (data.parentID != -1)
            transformHaveNoParentYet.Add(new CustomTransform(trans, data.parentID, data.position, data.rotation));

        return trans;
    }

    /// <summary>
    /// Unity calls OnValidate in the editor. If the count stored in the Resources text asset
    /// "Count" differs from the array length, every level is reloaded. int.Parse throws if that
    /// text is not an integer.
    /// </summary>
    public void OnValidate () {
        var levelAsset = Resources.Load<TextAsset>("Count");
        var numTotalLevel = int.Parse(levelAsset.text);
        if(allLevelData.Length != numTotalLevel) {
            allLevelData = LevelDataHelper.LoadAllLevelData();
        }
    }
}

/// <summary>
/// Pairs a spawned transform with an ID and its saved local position and rotation. The ID is the
/// object's own ID in allTransform, or its parent's ID in transformHaveNoParentYet.
/// </summary>
public class CustomTransform {
    public Transform transform;
    public int transformID;
    public Vector3 localPosition;
    public Vector3 localRotation;

    public CustomTransform (Transform transform, int transformID, Vector3 localPosition, Vector3 localRotation) {
        this.transform = transform;
        this.transformID = transformID;
        this.localPosition = localPosition;
        this.localRotation = localRotation;
    }
}
