/*
 * Builds the ground from GroundPlatform entries given as a centre x and a width. Each platform is
 * clipped to the camera's horizontal extent and spawned from a pool as a child at the shared
 * groundPosY. Start caches the camera width and builds. Initialize replaces the entries and
 * rebuilds, and every build first hides the existing children. SaveObject assigns one GroundData
 * rather than adding to a list.
 */
using UnityEngine;

[System.Serializable]
public class GroundPlatform
{
	public float posX;
	public float width;
}

public class GameGround : BaseObject
{
	public GroundPlatform[] groundPlatforms;
	public float groundPosY;

	float camWidth;

	public override void Awake()
	{
		base.Awake();
	}

	void Start()
	{
		// CreateGround clips against camWidth, so it must be set before a build uses it.
		camWidth = 2f * Camera.main.orthographicSize * Camera.main.aspect;
		SetupGround();
	}

	public override void SaveObject()
	{
		base.SaveObject();
		if(!t_gameObject.activeInHierarchy)
			return;

		GroundData groundData = new GroundData(t_transform, this);
		LevelEditHelper.GetCurrentLevelData().groundData = groundData;
	}

	public void Initialize(GroundData groundData)
	{
		this.groundPlatforms = groundData.groundPlatforms;
		SetupGround();
	}

	void SetupGround()
	{
		for(int i = 0; i < t_transform.childCount; i++)
		{
			t_transform.GetChild(i).gameObject.SetActive(false);
		}

		if(groundPlatforms == null)
			return;

		for(int i = 0; i < groundPlatforms.Length; i++)
		{
			CreateGround(groundPlatforms[i].posX, groundPlatforms[i].width);
		}
	}

	void CreateGround(float posX, float width)
	{
		#region Limit Ground By Camera Bounds
		// Create a ground with width equal a part of width 
		// of giving ground which displayed on the camera

		//Cal ground left bound x and right bound x
		float groundLeftBound_X = posX - width / 2;
		float camHalfWidth = camWidth / 2;
		// Example: camWidth 10 gives a half width of 5. Then posX 4 and width 4 give a left of 2
		// and a right of 6, clipped to 5, so width 3 and posX 3.5. A platform lying wholly beyond
		// one side returns without spawning.
		if(groundLeftBound_X < -camHalfWidth)
		{
			groundLeftBound_X = -camHalfWidth;
		}
		else if(groundLeftBound_X > camHalfWidth)
		{
			return;
		}

		float groundRightBound_X = posX + width / 2;

		if(groundRightBound_X > camHalfWidth)
		{
			groundRightBound_X = camHalfWidth;
		}
		else if(groundRightBound_X < -camHalfWidth)
		{
			return;
		}

		width = groundRightBound_X - groundLeftBound_X;
		posX = (groundRightBound_X + groundLeftBound_X) / 2f;
		#endregion

		GroundScript ground = PoolingHelper.SpawnObject(ObjectPoolID.GroundPlatform).GetComponent<GroundScript>();
		ground.t_transform.SetParent(t_transform);
		ground.t_transform.localPosition = new Vector2(posX, groundPosY);
		ground.SetupWall(width);
	}

	void OnValidate()
	{

	}
}
