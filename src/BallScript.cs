/*
 * Drives a ball that waits kinematically, is launched by a force with matching spin, and hides
 * itself once it leaves the camera-derived bounds on either side or below. Awake caches components
 * and subscribes HideBall to two level events; Start then computes the bounds and deactivates the
 * ball until PutBallInGameField shows it again. While the ball is above the top bound, an
 * indicator follows its x along that edge. Tagged triggers and collisions are passed to the
 * ICollideObject on the other object.
 */
using UnityEngine;
using BRIVONOR;

public class BallScript : BaseMonoBehaviour
{
	[Header("Ball properties")]
	public float rotationScale;
	/// <summary>
	/// Margin added beyond each camera edge before the ball counts as gone.
	/// </summary>
	public float boundExtend;
	public Transform ballIndicator;

	[Space]
	[Header("Ball Skin")]
	public Sprite[] ballSprites;
	public int numDefaultSkin;

	Rigidbody2D t_rigidbody2D;
	SpriteRenderer t_spriteRenderer;

	float ballSize;

	float boundHorizontal, boundVerticle, boundBottom;

	public override void Awake()
	{
		base.Awake();

		t_rigidbody2D = GetComponent<Rigidbody2D>();
		t_spriteRenderer = GetComponent<SpriteRenderer>();
		// The renderer's bounds are in world units, so the ball's scale is already included in
		// this size.
		ballSize = GetComponentInChildren<SpriteRenderer>().bounds.size.x;

		Messenger.AddListener(GameEvent.LevelControl_StartMoveLevel, HideBall);
		Messenger.AddListener(GameEvent.LevelControl_ReadyLevel, HideBall);
	}

	void Start()
	{
		CalculateBound();
		// Bounds are computed only here, so they reflect the main camera as it is at Start.
		t_gameObject.SetActive(false);
	}

	void CalculateBound()
	{
		// Example: orthographicSize 5, aspect 0.5625 and camera y 0 give height 10 and width
		// 5.625, so boundHorizontal is 2.8125 + boundExtend.
		float cameraHeight = 2f * Camera.main.orthographicSize;
		float cameraWidth = cameraHeight * Camera.main.aspect;
		boundHorizontal = cameraWidth / 2f + boundExtend;
		// Both vertical bounds follow the camera's y offset.
		boundVerticle = cameraHeight / 2f + boundExtend + Camera.main.transform.position.y;
		boundBottom = Camera.main.transform.position.y - cameraHeight / 2f - boundExtend;
	}

	void Update()
	{
		if (t_transform.position.y > boundVerticle)
		{
			ballIndicator.position = new Vector2(t_transform.position.x, boundVerticle);
		}
		else
		{
			ballIndicator.position = new Vector2(0, 100);
		}
		// Only the sides and the bottom hide the ball, so a ball that rises past the top can still
		// fall back into play.
		if (t_transform.position.x > boundHorizontal || t_transform.position.x < -boundHorizontal)
		{
			HideBall();
			return;
		}
		if (t_transform.position.y < boundBottom)
		{
			HideBall();
			return;
		}
	}

	public void PutBallInGameField(Vector3 position)
	{
		ChangeBallSkin();
		t_transform.position = position;
		// Kinematic keeps gravity from moving the ball until ShootBall switches it to Dynamic.
		t_rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
		t_gameObject.SetActive(true);
	}

	public void ShootBall(Vector2 force, ForceMode2D forceMode2D)
	{
		t_rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
		t_rigidbody2D.AddForce(force, forceMode2D);
		// Spin is set against the horizontal push: force.x 4 with rotationScale 10 gives
		// angularVelocity −40.
		t_rigidbody2D.angularVelocity = -force.x * rotationScale;
	}

	public void HideBall()
	{
		t_gameObject.SetActive(false);
		ballIndicator.position = new Vector2(0, 100);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// These tags look up the ICollideObject on the collider or its parents; a portal's
		// ICollideObject must be on the collider's own object.
		if (other.tag == GameTag.Goal || other.tag == GameTag.Button || other.tag == GameTag.Incredible)
		{
			other.GetComponentInParent<ICollideObject>().TriggerEnter(this);
			return;
		}

		if (other.tag == GameTag.Portal)
		{
			other.GetComponent<ICollideObject>().TriggerEnter(this);
			return;
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider.tag == GameTag.Goal)
		{
			other.collider.GetComponentInParent<ICollideObject>().CollisionEnter(this);
		}
		// The hit sound plays on every collision, not only on goals.
		AudioHelper.PlayAudio(AudioID.BallHit);
	}

	void ChangeBallSkin()
	{
		// The integer Random.Range excludes its upper value, so with numDefaultSkin 3 the ball
		// picks from indices 0–2 only.
		t_spriteRenderer.sprite = ballSprites[Random.Range(0, numDefaultSkin)];
	}

	public Rigidbody2D GetBallRigidbody2D()
	{
		return t_rigidbody2D;
	}

	public float GetBallSize()
	{
		return ballSize;
	}
}
