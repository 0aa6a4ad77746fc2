/*
 * Stretches its sprite to exactly fill the main orthographic camera view, then places the lock
 * icon paddingLeft in from the left edge at a fixed world size.
 */
using UnityEngine;

public class CoverImageScript : MonoBehaviour {
	[Header ("Lock Icon Properties")]
	public Transform lockIcon_transform;
	public float paddingLeft;
	public float lockIconSize;

	// Use this for initialization
	void Start () {
		SpriteRenderer sprRen = GetComponent<SpriteRenderer> ();
		float camSizeY = Camera.main.orthographicSize * 2;
		float camSizeX = camSizeY * Camera.main.aspect;

		transform.localScale = new Vector2 (camSizeX / sprRen.sprite.bounds.size.x,
			camSizeY / sprRen.sprite.bounds.size.y);

		// Unparenting first makes lockIconSize a world size rather than one multiplied by the
		// stretched parent scale.
		lockIcon_transform.SetParent (null);
		lockIcon_transform.localScale = new Vector2 (lockIconSize, lockIconSize);
		lockIcon_transform.SetParent (transform);
		// Local offsets are divided by the parent's scale; e.g. view width 16, padding 1 and
		// scale.x 4 give (-8 + 1) / 4 = -1.75.
		lockIcon_transform.localPosition = new Vector2 ((-camSizeX / 2 + paddingLeft) / transform.localScale.x, 0);
	}
}
