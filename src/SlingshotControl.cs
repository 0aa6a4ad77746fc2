/*
 * Turns drag events into either level panning or a slingshot shot. A drag that starts outside
 * every shoot area is passed on as level-move messages. A drag that starts in an area fixes a
 * start point, draws a clamped aim line on each move, and on release fires the ball with an
 * impulse opposite the pull. The three drag handlers share currentShootArea, startDragPos,
 * lastDragPos and isDraggingInShootArea, so each drag must begin with BeginDrag.
 */
using UnityEngine;
using BRIVONOR;

public class SlingshotControl : Singleton<SlingshotControl>
{
    #region Properties declear
    [Header("Slingshot control properties")]
    public float maxForce;
    public float maxDragDistance;
    public float extendShootAreaSizeDetect;

    private TrajectoryDrawer trajectoryDrawer;
    private SlingshotColor slingshotColor;
    private BallScript ballScript;

    //--------------Private--------------
    
    private ShootArea currentShootArea;
    /// <summary>
    /// Set only by a BeginDrag that passes the allow check, and cleared by EndDrag. While it is
    /// false, move and release events pan the level instead.
    /// </summary>
    private bool isDraggingInShootArea;
    private Vector2 lastDragPos;
    private Vector2 startDragPos = Vector2.zero;
    private bool isAllowSlingshot = true;
    #endregion

    #region Initialize
    public override void Awake()
    {
        base.Awake();
        trajectoryDrawer = GetComponent<TrajectoryDrawer>();
        slingshotColor = GetComponent<SlingshotColor>();
        ballScript = GetComponentInChildren<BallScript>();
        Messenger.AddListener(GameEvent.LevelControl_StartMoveLevel, DeactiveSlingshot);
        Messenger.AddListener(GameEvent.LevelControl_ReadyLevel, ActiveSlingshot);
        Messenger.AddListener<Vector2>(GameEvent.Input_BeginDrag, BeginDrag);
        Messenger.AddListener<Vector2>(GameEvent.Input_OnDrag, OnDrag);
        Messenger.AddListener<Vector2>(GameEvent.Input_EndDrag, EndDrag);
    }
    #endregion
    public void DeactiveSlingshot()
    {
        isAllowSlingshot = false;
    }

    public void ActiveSlingshot()
    {
        isAllowSlingshot = true;
    }

    #region Draggin Event
    private void BeginDrag(Vector2 dragPos)
    {
        //Far away point from level
        if ((currentShootArea = GetShootArea(dragPos)) == null)
        {
            // This broadcast also reaches this object's own DeactiveSlingshot listener, so panning
            // blocks aiming until LevelControl_ReadyLevel arrives.
            Messenger.Broadcast(GameEvent.LevelControl_StartMoveLevel);
            lastDragPos = dragPos;
            return;
        }

        //Check if it is in control event
        if (!isAllowSlingshot) return;

        //In shoot area
        Messenger.Broadcast(GameEvent.Game_LevelReset);

        isDraggingInShootArea = true;
        // The area was found using an enlarged margin, so a touch can land just outside its real
        // bounds.
        if (currentShootArea.CheckIfPointInArea(dragPos))
        {
            startDragPos = dragPos;
        }
        else
        {
            startDragPos = currentShootArea.GetNearestPoint(dragPos);
            // A touch in the margin is snapped to the nearest border point, then moved 0.01 units
            // toward the area's transform position.
            startDragPos = Vector2.MoveTowards(startDragPos, currentShootArea.t_transform.position, 0.01f);
        }
        
        trajectoryDrawer.StartDrawTrajectoryLine();
        slingshotColor.SetupSlingshotLine();
        // Drawing with zero velocity at a single point starts the line with no aim.
        trajectoryDrawer.DrawTrajectoryLine(startDragPos, startDragPos, startDragPos.normalized, 0);

        ballScript.PutBallInGameField(startDragPos);
    }

    private void OnDrag(Vector2 dragPos)
    {
        if (!isDraggingInShootArea)
        {
            Messenger.Broadcast(GameEvent.LevelControl_MoveLevel, dragPos - lastDragPos);
            lastDragPos = dragPos;
            return;
        }

        //Check if it is in control event
        if (!isAllowSlingshot) return;

        // A finger that leaves the area is pulled back through GetIntersectionPoint with the start
        // point before the pull is measured.
        if (!currentShootArea.CheckIfPointInArea(dragPos))
        {
            dragPos = currentShootArea.GetIntersectionPoint(startDragPos, dragPos);
        }
        //Caculate distance
        float pullDistance = Vector2.Distance(startDragPos, dragPos);
        if (pullDistance > maxDragDistance)
        {
            // Shortens the pull along the same direction. With maxDragDistance 2 and a pull of 3,
            // the factor 2/3 leaves the point 2 units from the start.
            dragPos = Vector2.Lerp(startDragPos, dragPos, maxDragDistance / pullDistance);
            pullDistance = maxDragDistance;
        }

        //Calculate velocity
        float velocity = Mathf.Lerp(0, maxForce, pullDistance / maxDragDistance);

        ballScript.t_gameObject.SetActive(true);
        // The direction is start minus drag, opposite the pull. Speed grows linearly with the
        // pull: maxForce 20 with a pull of 1 out of 2 gives 10.
        trajectoryDrawer.DrawTrajectoryLine(startDragPos, dragPos, (startDragPos - dragPos).normalized, velocity);
    }

    private void EndDrag(Vector2 dragPos)
    {
        if (!isDraggingInShootArea)
        {
            Messenger.Broadcast(GameEvent.LevelControl_EndMoveLevel);
            return;
        }

        // The release point gets the same area clamp as during the drag.
        if (!currentShootArea.CheckIfPointInArea(dragPos))
        {
            dragPos = currentShootArea.GetIntersectionPoint(startDragPos, dragPos);
        }
        //Shoot ball
        float pullDistance = Vector2.Distance(startDragPos, dragPos);
        //Caculate velocity
        float velocity = Mathf.Lerp(0, maxForce, pullDistance / maxDragDistance);
        // The release is not trimmed to maxDragDistance, but Mathf.Lerp clamps its factor, so
        // speed still tops out at maxForce.
        ballScript.ShootBall((startDragPos - dragPos).normalized * velocity, ForceMode2D.Impulse);

        AudioHelper.PlayAudio(AudioID.Slingshot);
        slingshotColor.FadeSlingshot(startDragPos);

        
        Messenger.Broadcast(GameEvent.Game_ShootBall);
        // Cleared only after the shot, so the next touch makes a fresh choice between panning and
        // aiming.
        isDraggingInShootArea = false;
        trajectoryDrawer.EndDrawTrajectoryLine();
    }

    private ShootArea GetShootArea(Vector2 pos)
    {
        // The first active area, in list order, whose bounds widened by extendShootAreaSizeDetect
        // hold the point is returned. Null means the drag pans the level.
        foreach (ShootArea shootArea in ShootArea.listAllShootArea)
        {
            if (!shootArea.isActiveAndEnabled) continue;
            if (shootArea.CheckIfPointInArea(pos, extendShootAreaSizeDetect))
            {
                return shootArea;
            }
        }
        return null;
    }
    #endregion
}
