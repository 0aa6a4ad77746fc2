/*
 * Runs a fan whose trapezoid wind zone, a PolygonCollider2D driven by an AreaEffector2D, pushes
 * objects. The wing spin eases through SpeedUp→Running or SlowDown→Stopped. Initialize loads
 * FanData, picks the starting state and rebuilds the zone's shape and force. Activation calls with
 * a matching activeCode toggle the fan. The wind zone switches on or off at once, while the wings
 * ease to the new speed.
 */
using UnityEngine;
using BRIVONOR;

public class FanScript : ActivableObject
{
	[Header("Fan properties")]
	public bool isAutomatic;
	public bool isDefaultOn;
	public float windForceMagnitude = 30f;
	public float windZoneWidth;
	public float windZoneHeight;

	[Header("Fan references")]
	public Transform fanWingsRoot;
	public GameObject fanWindZoneObj;
	PolygonCollider2D windZoneCollider;
	AreaEffector2D windZoneAreaEffector;

	[Space]
	[Header("Fan rotate properties")]
	public float rotateSpeed;
	public float speedUpTime;
	public float slowDownTime;
	float fanSpeedProgress;

	enum FanState
	{
		Running,
		SpeedUp,
		SlowDown,
		Stopped
	}

	/// <summary>
	/// A fan that is never initialized starts easing up from zero speed.
	/// </summary>
	FanState currentState = FanState.SpeedUp;

	public override void Awake()
	{
		base.Awake();

		windZoneCollider = fanWindZoneObj.GetComponent<PolygonCollider2D>();
		windZoneAreaEffector = fanWindZoneObj.GetComponent<AreaEffector2D>();
	}

	public void Initialize(FanData fanData)
	{
		this.isAutomatic = fanData.isAutomatic;
		this.isDefaultOn = fanData.isDefaultOn;
		this.activeCode = fanData.activeCode;
		this.windForceMagnitude = fanData.windForceMagnitude;
		this.windZoneWidth = fanData.windZoneWidth;
		this.windZoneHeight = fanData.windZoneHeight;
		if(isAutomatic || isDefaultOn)
		{
			SetFanActive(true);
		}
		else
		{
			currentState = FanState.Stopped;
			fanWindZoneObj.SetActive(false);
		}

		// The base spans x −1 to 1 at local y 0, and the top has width windZoneWidth at height
		// windZoneHeight. Width 4 and height 6 give (−1,0), (1,0), (2,6), (−2,6).
		Vector2[] path = new Vector2[4];
		path[0] = new Vector2(-1f, 0);
		path[1] = new Vector2(1f, 0);
		path[2] = new Vector2(windZoneWidth / 2f, windZoneHeight);
		path[3] = new Vector2(-windZoneWidth / 2f, windZoneHeight);
		windZoneCollider.SetPath(0, path);
		windZoneAreaEffector.forceMagnitude = windForceMagnitude;
	}

	public override void SaveObject()
	{
		base.SaveObject();
		if(!t_gameObject.activeInHierarchy)
			return;

		FanData fanData = new FanData(t_transform, this);
		LevelEditHelper.GetCurrentLevelData().fanData.AddNew(fanData);
	}

	private void SetFanActive(bool isActive)
	{
		if(isActive)
		{
			currentState = FanState.SpeedUp;
		}
		else
		{
			currentState = FanState.SlowDown;
		}
		// Progress is not reset here, so a change of direction mid-ramp continues from the current
		// speed.
		fanWindZoneObj.SetActive(isActive);
	}

	void Update()
	{
		switch(currentState)
		{
			case FanState.Running:
				OnFanRunning();
				break;

			case FanState.SpeedUp:
				OnFanSpeedUp();
				break;

			case FanState.SlowDown:
				OnFanSlowDown();
				break;

			case FanState.Stopped:
				OnFanStopped();
				break;
		}
	}

	void OnFanSpeedUp()
	{
		if(fanSpeedProgress >= 1f)
		{
			currentState = FanState.Running;
			fanSpeedProgress = 1f;
			return;
		}

		// The spin rate scales with progress. At progress 0.5 the wings turn at rotateSpeed/2 per
		// second, and with speedUpTime 1 that point is reached after half a second.
		fanSpeedProgress += Time.deltaTime / speedUpTime;
		fanWingsRoot.RotateAroundZ(Mathf.Lerp(0f, rotateSpeed, fanSpeedProgress) * Time.deltaTime);
	}

	void OnFanSlowDown()
	{
		if(fanSpeedProgress <= 0)
		{
			currentState = FanState.Stopped;
			fanSpeedProgress = 0f;
			return;
		}

		fanSpeedProgress -= Time.deltaTime / slowDownTime;
		fanWingsRoot.RotateAroundZ(Mathf.Lerp(0, rotateSpeed, fanSpeedProgress) * Time.deltaTime);
	}

	void OnFanRunning()
	{
		fanWingsRoot.RotateAroundZ(rotateSpeed * Time.deltaTime);
	}

	void OnFanStopped()
	{

	}

	public override void OnActiveObject(int activeCode)
	{
		if(this.activeCode != activeCode)
			return;

		// A default-on fan stops while its code is active, and any other fan starts.
		if(isDefaultOn)
		{
			SetFanActive(false);
		}
		else
		{
			SetFanActive(true);
		}
	}

	public override void OnDeactiveObject(int activeCode)
	{
		if(this.activeCode != activeCode)
			return;

		// A fan that is automatic or default-on returns to running on deactivation, so an
		// automatic fan without default-on runs in both cases.
		if(isDefaultOn || isAutomatic)
		{
			SetFanActive(true);
		}
		else
		{
			SetFanActive(false);
		}
	}

	void OnValidate()
	{
		// Components are fetched directly because Awake may not have run while editing.
		fanWindZoneObj.GetComponent<AreaEffector2D>().forceMagnitude = windForceMagnitude;
		Vector2[] path = new Vector2[4];
		path[0] = new Vector2(-1f, 0);
		path[1] = new Vector2(1f, 0);
		path[2] = new Vector2(windZoneWidth / 2f, windZoneHeight);
		path[3] = new Vector2(-windZoneWidth / 2f, windZoneHeight);
		fanWindZoneObj.GetComponent<PolygonCollider2D>().SetPath(0, path);
	}
}
