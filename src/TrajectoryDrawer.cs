using UnityEngine;
using DG.Tweening;
using BRIVONOR;

/// <summary>
/// Keeps two line renderers: the real one follows the current drag, and on release its points,
/// widths and circle are copied to the ghost, which stays visible as the faded last shot.
/// </summary>
public class TrajectoryDrawer : MonoBehaviour {

    public float maxStrenghtWithMaxLineScale; //when fireStrenght equal or greater than this value, trajectory and round circle will have minimum width (minLineScale)
    public float maxLineScale, minLineScale;

    [Space]
    [Header ("Line renderer sorting layer")]
    public string sortingLayerName;
    public int sortingOrder;


    [Space]
    [Header ("Object references")]
    public LineRenderer ghost_lineRenderer; //reference to the ghost line renderer game object   
    public LineRenderer real_lineRenderer; //reference to the real line renderer game object
    public Rigidbody2D ball_rigidbody2D; //reference to the ball rigidbody2D
    public Transform fadeBall_transform; 
    SpriteRenderer fadeBall_spriteRenderer;
    public Transform real_roundCircle; //reference trasform of the round circle, attach to the trajectory line
    public Transform ghost_roundCircle; //reference trasform of the round circle, attach to the trajectory line
    SpriteRenderer real_roundCircle_spriteRenderer;
    SpriteRenderer ghost_roundCircle_spriteRenderer;
    float roundCircleSize;

    [Header ("Trajectory properties")]
    public float segmentScale = 0.5f; //default 0.5 - higher=more space between the points, but less accurate collision        
    private int numVertices = 10;
    Vector2 lastShootPosition;

    #region MonoBehaviour
    void Start () {
        fadeBall_spriteRenderer = fadeBall_transform.GetComponent<SpriteRenderer>();
        //limit visibility until initialize drawing
        real_lineRenderer.enabled = false; 
        real_lineRenderer.positionCount = numVertices;
        ghost_lineRenderer.enabled = false;
        ghost_lineRenderer.positionCount = numVertices;

        real_lineRenderer.sortingLayerName = sortingLayerName;
        real_lineRenderer.sortingOrder = sortingOrder;
        ghost_lineRenderer.sortingLayerName = sortingLayerName;
        // One below the real line so the live trajectory always renders over the ghost.
        ghost_lineRenderer.sortingOrder = sortingOrder - 1;

        real_roundCircle_spriteRenderer = real_roundCircle.GetComponent<SpriteRenderer>();
        ghost_roundCircle_spriteRenderer = ghost_roundCircle.GetComponent<SpriteRenderer>();

        roundCircleSize = real_roundCircle_spriteRenderer.sprite.bounds.size.y;

        Messenger.AddListener (GameEvent.LevelControl_StartMoveLevel, ResetTrajectoryLine);
    }
    #endregion
    void ResetTrajectoryLine () {
        //deactivate real_trajectory
        real_lineRenderer.enabled = false;
        real_roundCircle.gameObject.SetActive(false);
        //deactivate ghost_trajectory
        ghost_lineRenderer.enabled = false;
        ghost_roundCircle.gameObject.SetActive(false);
        fadeBall_transform.gameObject.SetActive(false);
    }
    #region Draw trajectory line
    public void StartDrawTrajectoryLine () {
        // Parks the circle far off screen so it does not flash at a stale position before the
        // first DrawTrajectoryLine call.
        real_roundCircle.position = Vector2.one * 100;
        real_roundCircle.gameObject.SetActive(true);
	}
    public void DrawTrajectoryLine (Vector3 shootPosition, Vector3 dragPosition, Vector3 direction, float fireStrenght) {
        real_lineRenderer.enabled = true;

        // Mathf.Lerp clamps t to 0..1, so strength at or above maxStrenghtWithMaxLineScale gives
        // minLineScale. Example: max 1, min 0.2, limit 10, strength 5 gives 0.6.
        float trajectoryLineWidth = Mathf.Lerp (maxLineScale, minLineScale, fireStrenght / maxStrenghtWithMaxLineScale); //Get trajectory line width by fire strenght
        real_lineRenderer.startWidth = trajectoryLineWidth;
        real_lineRenderer.endWidth = trajectoryLineWidth;

        real_roundCircle.position = dragPosition;
        // Divides by the sprite's height so the circle's world size equals the line width, e.g.
        // width 0.6 and sprite height 1.2 gives scale 0.5.
        real_roundCircle.SetScaleXY(trajectoryLineWidth / roundCircleSize, trajectoryLineWidth / roundCircleSize);
        real_roundCircle.right = dragPosition - shootPosition;
        
        Vector3 shootVelocity = direction * fireStrenght; //get velocity of shoot
		float velocity = Mathf.Sqrt((shootVelocity.x * shootVelocity.x) + (shootVelocity.y * shootVelocity.y)); //get force of shoot
		float angle = Mathf.Rad2Deg * (Mathf.Atan2 (shootVelocity.y, shootVelocity.x)); //get angle of shoot
		float time = 0;

        // Point 0 sits at the drag position while the rest start from shootPosition, so the line
        // runs from the finger back through the launch point.
        real_lineRenderer.SetPosition (0, dragPosition);
        for (int i = 1; i < numVertices; i++) {
			//physical progress for x pos
            float x = velocity * time * Mathf.Cos (angle * Mathf.Deg2Rad);
            //phisical progress for y pos
            float y = (velocity * time * Mathf.Sin (angle * Mathf.Deg2Rad)) - ((Physics2D.gravity.magnitude * ball_rigidbody2D.gravityScale * time * time) / 2);
            //new position
            Vector3 pos = new Vector3 (shootPosition.x + x, shootPosition.y + y, 0);

            real_lineRenderer.SetPosition (i, pos);

			// Time step per vertex: with 10 vertices and 0.5 the arc covers 4.5 seconds of flight.
			time += segmentScale;

        }
        lastShootPosition = shootPosition;
    }
    #endregion
    public void EndDrawTrajectoryLine () {
        //deactivate real_trajectory
        real_lineRenderer.enabled = false;
        real_roundCircle.gameObject.SetActive(false);

        //activate ghost_trajectory
        ghost_lineRenderer.enabled = true;
        // Must run before the real line is next drawn, since the ghost copies whatever positions
        // the real renderer holds now.
        for (int i = 0; i < numVertices; i++) {
            ghost_lineRenderer.SetPosition(i, real_lineRenderer.GetPosition(i));
        }
        ghost_lineRenderer.startWidth = real_lineRenderer.startWidth;
        ghost_lineRenderer.endWidth = real_lineRenderer.endWidth;

        ghost_roundCircle.gameObject.SetActive(true);
        ghost_roundCircle.position = real_roundCircle.position;
        ghost_roundCircle.rotation = real_roundCircle.rotation;
        ghost_roundCircle.localScale = real_roundCircle.localScale;

        fadeBall_transform.gameObject.SetActive(true);
        // The fade ball marks the start point of the shot that was just released.
        fadeBall_transform.position = lastShootPosition;
    }
    public void SetRealTrajectoryColor(Color newColor) {
        real_lineRenderer.startColor = newColor;
        // The end colour keeps the RGB with alpha 0, so the line fades out towards its tip.
        real_lineRenderer.endColor = new Color(newColor.r, newColor.g, newColor.b, 0);
        real_roundCircle_spriteRenderer.color = newColor;
    }
    public void SetGhostTrajectoryColor(Color newColor) {
        ghost_lineRenderer.startColor = newColor;
        ghost_lineRenderer.endColor = new Color(newColor.r, newColor.g, newColor.b, 0);
        ghost_roundCircle_spriteRenderer.color = newColor;
        fadeBall_spriteRenderer.color = newColor;
    }
}
