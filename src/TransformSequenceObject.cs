/*
 * Moves a level transform, found by ID, through a DOTween sequence built from TransformTween
 * entries. A state machine in Update drives it: start delay, forward play, end delay, rewind, then
 * another start delay for automatic objects or a stop for manual ones. Activating a manual
 * object's activeCode starts a cycle, and deactivating it rewinds. Automatic objects cycle by
 * themselves; activation pauses them and deactivation resumes them. Settings arrive through
 * Initialize, the sequence is built only when the level broadcasts its transforms, and SaveObject
 * writes the settings back into the level data.
 */
using BRIVONOR;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TransformSequenceObject : ActivableObject
{
    #region Properties declear
    [Header("Transform Tweens")]
    public Vector2 startPosition;
    public float startRotation;
    public TransformTween[] transformTweens;
    public float startSequenceDelay;
    public float endSequenceDelay;
    /// <summary>
    /// One counter serves both the start and end delays, since only one runs at a time.
    /// </summary>
    private float delayTimeCount;

    [Space]
    [Header("Sequence properties")]
    public bool isAutomatic;
    public bool isIncrementMovement;

    [Space]
    [Header("Transform is controlled")]
    public Transform controlTransform;
    /// <summary>
    /// Filled only by Initialize, then matched against CustomTransform.transformID when the level's
    /// transforms are broadcast.
    /// </summary>
    private int controlTransformID;

    //-----------Private property-------------
    private Sequence t_sequence;
    /// <summary>
    /// Update does nothing until the sequence exists, so this first state waits for the build.
    /// </summary>
    private SequenceState currentState = SequenceState.START_DELAY;
    private bool isPaused;
    public float forwardSequenceSpeed = 1f;
    /// <summary>
    /// Used as the sequence timeScale while rewinding. For example, a 2-second sequence rewinds in
    /// about 0.5 s at a speed of 4.
    /// </summary>
    public float backwardSequenceSpeed = 4f;
    #endregion

    #region Enum declear
    private enum SequenceState : int
    {
        STOP = 0,
        START_DELAY = 1,
        PLAYING_FORWARD = 2,
        PLAYING_BACKWARD = 3,
        END_DELAY = 4
    }
    #endregion

    #region Init
    public override void Awake()
    {
        base.Awake();
        Messenger.AddListener<List<CustomTransform>>(GameEvent.Data_AllTransformInLevel, OnGetAllTransform);
    }

    private void OnGetAllTransform(List<CustomTransform> allTransform)
    {
        // OnEnable is the only place that clears controlTransform, so only the first broadcast
        // after enabling can build the sequence.
        if (controlTransform != null) return;
        foreach (CustomTransform t in allTransform)
        {
            // The first match wins. With no match, no sequence is built and the object stays idle.
            if (t.transformID == controlTransformID)
            {
                controlTransform = t.transform;
                break;
            }
        }

        if (controlTransform != null)
        {
            InitializeTweenMovement();
        }
    }

    private void InitializeTweenMovement()
    {
        // Kills any earlier sequence without jumping it to its end, so a rebuild does not leave
        // the old one running on the transform.
        t_sequence.Kill(false);
        t_sequence = DOTween.Sequence();
        // A zero startPosition keeps the current position. Rotation is always set, so a
        // startRotation of 0 still applies.
        if (startPosition != Vector2.zero)
        {
            controlTransform.localPosition = startPosition;
        }
        controlTransform.ResetLocalRotation();
        controlTransform.SetLocalRotationZ(startRotation);
        
        for (int i = 0; i < transformTweens.Length; i++)
        {
            // Append places a tween after everything added so far, and Join runs it alongside the
            // tween added before it. Any other connect type adds nothing.
            if (transformTweens[i].tweenConnectType == TweenConnectType.Append)
            {
                t_sequence.Append(transformTweens[i].DoTween(controlTransform));
            }
            else if (transformTweens[i].tweenConnectType == TweenConnectType.Join)
            {
                t_sequence.Join(transformTweens[i].DoTween(controlTransform));
            }
        }
        // Keeping the finished sequence alive and paused lets the state machine restart and rewind
        // it later.
        t_sequence.SetAutoKill(false);
        t_sequence.Pause();
        if (isAutomatic)
        {
            StartSequence();
            if (isIncrementMovement)
            {
                // Infinite incremental loops never complete, so such an object stays in
                // PLAYING_FORWARD and moves further on each loop.
                t_sequence.SetLoops(-1, LoopType.Incremental);
            }
        }
        else
        {
            // Manual objects wait here until OnActiveObject starts a cycle.
            currentState = SequenceState.STOP;
        }
    }

    /// <summary>
    /// Only copies the settings. The sequence is built later, when the level's transforms are
    /// broadcast.
    /// </summary>
    public void Initialize(TransformSequenceObjectData data)
    {
        //Initialize
        transformTweens = data.tweens.ToArray();
        activeCode = data.activeCode;
        controlTransformID = data.controlTransformID;
        isAutomatic = data.isAutomatic;
        isIncrementMovement = data.isIncrementMovement;
        startPosition = data.startPosition;
        startRotation = data.startRotation;
        startSequenceDelay = data.startDelay;
        endSequenceDelay = data.endDelay;
        forwardSequenceSpeed = data.forwardSpeed;
        backwardSequenceSpeed = data.backwardSpeed;
    }

    private void OnEnable()
    {
        // Forces a fresh lookup and rebuild on the next transform broadcast after the object is
        // re-enabled.
        controlTransform = null;
    }

    private void OnDisable()
    {
        t_sequence.Kill(false);
    }
    #endregion

    #region callback active - deactive
    public override void OnActiveObject(int activeCode)
    {
        base.OnActiveObject(activeCode);
        //Check if the control code is correct
        if (activeCode != this.activeCode)
            return;
        // Events that arrive before the sequence is built are ignored.
        if (t_sequence == null) return;
        //Move depending on if it's automatic or not
        if (isAutomatic)
        {
            // Pausing also freezes the delays, because Update returns early while isPaused is set.
            isPaused = true;
            t_sequence.Pause();
            return;
        }
        else
        {
            // After the start delay, play restarts from the beginning, even if an earlier cycle
            // was midway.
            StartSequence();
        }
    }

    public override void OnDeactiveObject(int activeCode)
    {
        base.OnDeactiveObject(activeCode);
        //Check if the control code is correct
        if (activeCode != this.activeCode)
            return;
        if (t_sequence == null) return;
        //Move depending on if it's automatic or not
        if (isAutomatic)
        {
            isPaused = false;
            t_sequence.Play();
            return;
        }
        else
        {
            // Rewinds from wherever the sequence is, including the middle of forward play.
            PlaySequenceBackward();
        }
    }
    #endregion

    #region Save
    public override void SaveObject()
    {
        base.SaveObject();
        // Inactive objects are left out of the saved level.
        if (!t_gameObject.activeInHierarchy) return;
        TransformSequenceObjectData data = new TransformSequenceObjectData(t_transform, activeCode, this);
        LevelEditHelper.GetCurrentLevelData().sequenceMovementData.AddNew(data);
    }
    #endregion

    #region Play sequence
    private void StartSequence()
    {
        currentState = SequenceState.START_DELAY;
        delayTimeCount = startSequenceDelay;
    }

    private void PlaySequenceForward()
    {
        currentState = SequenceState.PLAYING_FORWARD;
        // Restart rewinds to the start before playing, so each forward run begins from the first
        // tween.
        t_sequence.Restart();
        t_sequence.Play();
        t_sequence.timeScale = forwardSequenceSpeed;
    }

    private void PlaySequenceBackward()
    {
        currentState = SequenceState.PLAYING_BACKWARD;
        t_sequence.SmoothRewind();
        t_sequence.timeScale = backwardSequenceSpeed;
    }

    private void Update()
    {
        // A paused automatic object also holds its delays.
        if (t_sequence == null || isPaused) return;

        // For example, a start delay of 1, 2 s of tweens at speed 1, an end delay of 0.5 and
        // backward speed 4 give: wait 1 s, move 2 s, hold 0.5 s, rewind about 0.5 s.
        switch (currentState)
        {
            case SequenceState.STOP:
                break;
            case SequenceState.START_DELAY:
                StartDelay();
                break;
            case SequenceState.PLAYING_FORWARD:
                PlayingForward();
                break;
            case SequenceState.PLAYING_BACKWARD:
                PlayingBackward();
                break;
            case SequenceState.END_DELAY:
                EndDelay();
                break;
            default:
                break;
        }
    }

    private void StartDelay()
    {
        // Counts down by frame time. Forward play starts on the first frame at or below zero.
        if (delayTimeCount > 0)
        {
            delayTimeCount -= Time.deltaTime;
        }
        else
        {
            PlaySequenceForward();
        }
    }

    private void PlayingBackward()
    {
        // ElapsedPercentage(true) counts loops and reaches exactly 0 only once the rewind is back
        // at the start.
        if (t_sequence.ElapsedPercentage(true) == 0)
        {
            if (isAutomatic)
            {
                StartSequence();
            }
            else
            {
                currentState = SequenceState.STOP;
            }
        }
    }

    private void PlayingForward()
    {
        if (t_sequence.IsComplete())
        {
            t_sequence.Pause();
            // Manual objects also reach the end delay, so after activation they go forward, hold
            // for endSequenceDelay, then rewind by themselves.
            currentState = SequenceState.END_DELAY;
            delayTimeCount = endSequenceDelay;
        }
    }

    private void EndDelay()
    {
        if (delayTimeCount > 0)
        {
            delayTimeCount -= Time.deltaTime;
        }
        else
        {
            currentState = SequenceState.PLAYING_BACKWARD;
            PlaySequenceBackward();
        }
    }

    private void OnSequenceComplete()
    {
        Debug.Log("Complete");
    }
    #endregion
}

[Serializable]
public class TransformTween
{
    public TweenConnectType tweenConnectType;
    public TweenType tweenType;
    public Vector3 endValue;
    public float duration;
    public float delayTime;
    public Ease easeType;

    /// <summary>
    /// Builds one tween. Move and Rotate are relative, so endValue is added to the transform's
    /// local value when the tween starts: a Move of (0, 2, 0) lifts the object 2 units locally.
    /// Scale goes to endValue as an absolute scale. RotateMode.Fast takes the shortest route.
    /// </summary>
    public Tween DoTween(Transform t)
    {
        Tween tween = null;
        switch (tweenType)
        {
            case TweenType.Move:
                tween = t.DOLocalMove(endValue, duration);
                tween.SetRelative(true);
                break;
            case TweenType.Rotate:
                tween = t.DOLocalRotate(endValue, duration, RotateMode.Fast);
                tween.SetRelative(true);
                break;
            case TweenType.Scale:
                tween = t.DOScale(endValue, duration);
                break;
            default:
                break;
        }

        tween.SetEase(easeType);
        tween.SetDelay(delayTime);
        return tween;
    }
}
