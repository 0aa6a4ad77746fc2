/*
 * Serializable model of one level: a LevelData asset holding one goal box, one ground and lists of
 * every other object kind. Each ObjectData subclass is captured from a live Transform and its
 * component in its constructor. ApplyObjectData replays it by setting position and rotation, then
 * passing the data to the matching component's Initialize. Objects refer to each other by instance
 * IDs taken at capture time: transformID, parentID, a sequence's controlTransformID and a portal's
 * partner ID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is responsible for hold data about an specific level.
/// With the data, LevelBuilder can instantiate the level in game ingame.
/// </summary>

[System.Serializable]
public class LevelData : ScriptableObject {

    public int levelID;
    public GoalBoxData goalBoxData;
    public GroundData groundData;
    public List<ObjectData> emptyTransformData;
    public List<ShootAreaData> shootAreaData;
    public List<FanData> fanData;
    public List<ButtonData> buttonData;
    public List<TransformSequenceObjectData> sequenceMovementData;
    public List<PortalData> portalData;
    public List<WallData> wallData;
    public List<ObjectData> incrediblePointData;

    /// <summary>
    /// Only the lists are emptied, and each must be non-null. levelID, goalBoxData and groundData
    /// are left as they are and get overwritten on the next capture.
    /// </summary>
    public void ClearData () {
        shootAreaData.Clear();
        emptyTransformData.Clear();
        fanData.Clear();
        buttonData.Clear();
        sequenceMovementData.Clear();
        portalData.Clear();
        wallData.Clear();
        incrediblePointData.Clear();
    }
}

/// <summary>
/// This is a base class for ALL object in the game. 
/// Each of these object store all transform information of the gameobject
/// </summary>
[System.Serializable]
public class ObjectData {
    public Vector3 position;
    public Vector3 rotation;
    public int transformID;
    public int parentID;

    public ObjectData (Transform transform) {
        // With a null transform every field keeps its default: zero vectors, and transformID and
        // parentID both 0, not -1.
        if (transform == null)
            return;
        position = transform.localPosition;
        rotation = transform.localRotation.eulerAngles;
        // Instance IDs are used only to link objects to one another inside the saved data.
        // LevelBuilder matches parentID against these values.
        transformID = transform.GetInstanceID();
        if (transform.parent != null)
            parentID = transform.parent.GetInstanceID();
        else
            parentID = -1;
    }

    /// <summary>
    /// Subclasses call this first, then hand the data to their own component.
    /// </summary>
    public virtual void ApplyObjectData (Transform transform) {
        transform.localPosition = position;
        transform.eulerAngles = rotation;
    }
}

/// <summary>
/// Each object that can be active/inactive will have this base class. 
/// </summary>
[System.Serializable]
public class ActivableObjectData : ObjectData {
    /// <summary>
    /// FanData and TransformSequenceObjectData inherit this code. ButtonData keeps its own
    /// activeCode field instead.
    /// </summary>
    public int activeCode;

    public ActivableObjectData(Transform trans, int activeCode) : base(trans) {
        this.activeCode = activeCode;
    }
}

[System.Serializable]
public class ShootAreaData : ObjectData {
    public float width;
    public float height;
    public float areaRotation;

    public ShootAreaData (Transform transform, float width, float height, float areaRotation) : base(transform) {
        this.width = width;
        this.height = height;
        this.areaRotation = areaRotation;
    }

    public override void ApplyObjectData (Transform transform) {
        base.ApplyObjectData (transform);
        // The spawned object must carry a ShootArea component for this call to find it.
        transform.GetComponent<ShootArea>().Initialize(this);
    }
}

[System.Serializable]
public class GoalBoxData : ObjectData {
    public float leftDoorAngle;
    public float rightDoorAngle;

    public GoalBoxData(Transform transform, GoalBox goalBox) : base(transform) {
        // Only the two door angles are stored from the GoalBox component. Its incredible points
        // are linked separately by LevelBuilder.
        this.leftDoorAngle = goalBox.leftDoorAngle;
        this.rightDoorAngle = goalBox.rightDoorAngle;
    }

    public override void ApplyObjectData(Transform transform) {
        base.ApplyObjectData(transform);
        transform.GetComponent<GoalBox>().Initialize(this);
    }
}

[System.Serializable]
public class FanData : ActivableObjectData {
    public bool isDefaultOn;
    public bool isAutomatic;
    public float windZoneWidth;
    public float windZoneHeight;
    public float windForceMagnitude;

    /// <summary>
    /// The active code is taken from the fan component itself rather than passed in separately.
    /// </summary>
    public FanData (Transform transform, FanScript fan) : base(transform, fan.activeCode) {
        this.isDefaultOn = fan.isDefaultOn;
        this.isAutomatic = fan.isAutomatic;
        this.windZoneHeight = fan.windZoneHeight;
        this.windZoneWidth = fan.windZoneWidth;
        this.windForceMagnitude = fan.windForceMagnitude;
    }

    public override void ApplyObjectData(Transform transform) {
        base.ApplyObjectData(transform);
        transform.GetComponent<FanScript>().Initialize(this);
    }
}

[System.Serializable]
public class ButtonData : ObjectData {
    public float activeTime;
    public int activeCode;

    public ButtonData (Transform transform, float activeTime, int activeCode) : base(transform) {
        this.activeTime = activeTime;
        this.activeCode = activeCode;
    }

    public override void ApplyObjectData (Transform transform) {
        base.ApplyObjectData (transform);
        transform.GetComponent<ButtonScript>().Initialize(this);
    }
}

[System.Serializable]
public class TransformSequenceObjectData : ActivableObjectData {
    public Vector2 startPosition;
    public float startRotation;
    public List<TransformTween> tweens;
    public float startDelay;
    public float endDelay;
    public bool isAutomatic;
    public bool isIncrementMovement;
    public int controlTransformID;
    /// <summary>
    /// The speeds default to 1, which remains when no sequence object is given.
    /// </summary>
    public float forwardSpeed = 1f;
    public float backwardSpeed = 1f;

    public TransformSequenceObjectData (Transform trans, int activeCode, TransformSequenceObject sequenceObj) : base (trans, activeCode) {
        // Without a sequence object, tweens stays null and the other fields keep their defaults.
        if (sequenceObj == null)
            return;
        startPosition = sequenceObj.startPosition;
        startRotation = sequenceObj.startRotation;
        tweens = new List<TransformTween>();
        // A new list is filled, so adding or removing tweens on the component afterwards does not
        // change the saved list.
        tweens.AddRange(sequenceObj.transformTweens);
        startDelay = sequenceObj.startSequenceDelay;
        endDelay = sequenceObj.endSequenceDelay;
        forwardSpeed = sequenceObj.forwardSequenceSpeed;
        backwardSpeed = sequenceObj.backwardSequenceSpeed;
        isAutomatic = sequenceObj.isAutomatic;
        isIncrementMovement = sequenceObj.isIncrementMovement;
        // Stored in the same instance-ID space as transformID, so it can be matched against other
        // objects in the level.
        controlTransformID = sequenceObj.controlTransform.GetInstanceID();
    }

    public override void ApplyObjectData (Transform transform) {
        base.ApplyObjectData (transform);
        transform.GetComponent<TransformSequenceObject>().Initialize(this);
    }
}

[System.Serializable]
public class PortalData : ObjectData {
    public int otherPortalTransformID;
    public float portalWidth;

    public PortalData (Transform transform, Portal portal) : base (transform) {
        this.portalWidth = portal.wallSize;
        // The partner portal is recorded by its transform's instance ID, not by a direct
        // reference.
        this.otherPortalTransformID = portal.otherPortal.t_transform.GetInstanceID();
    }

    public override void ApplyObjectData(Transform transform) {
        base.ApplyObjectData(transform);
        transform.GetComponent<Portal>().Initialize(this);
    }
}

[System.Serializable]
public class WallData : ObjectData {
    public float wallSize;

    public WallData (Transform transform, float wallWidth) : base (transform) {
        this.wallSize = wallWidth;
    }

    public override void ApplyObjectData(Transform transform) {
        base.ApplyObjectData(transform);
        transform.GetComponent<WallScript>().Initialize(this);
    }
}

[System.Serializable]
public class GroundData : ObjectData {
    public GroundPlatform[] groundPlatforms;

    public GroundData (Transform transform, GameGround ground) : base (transform) {
        // The same array object that the ground component holds is assigned here, not a copy.
        this.groundPlatforms = ground.groundPlatforms;
    }

    public override void ApplyObjectData(Transform transform) {
        base.ApplyObjectData(transform);
        transform.GetComponent<GameGround>().Initialize(this);
    }
}
