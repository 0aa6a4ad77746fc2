/*
 * Animates a shader flash on the goal box through the _FlashColor and _FlashAmount properties. It
 * ramps the amount 0→1 over the in-time, holds, ramps back, and then disables itself so Update
 * stops. CollideFlash and WinFlash set the colour and timings and restart from zero. The
 * properties are written on the first sprite's shared material, so every renderer sharing that
 * material flashes too.
 */
using UnityEngine;

public class GoalBoxFlash : MonoBehaviour
{
	[Header("References")]
	public SpriteRenderer[] goalBoxSprites;

	[Space]
	[Header("Flash properties")]
	public Color collideFlashColor;
	public Color winFlashColor;

	public float collideFlashTimeIn;
	public float collideFlashTime;
	public float collideFlashTimeOut;

	public float winFlashTimeIn;
	public float winFlashTime;
	public float winFlashTimeOut;

	int proID_flashColor;
	int proID_flashAmount;

	float progress;

	float flashTimeIn;
	float flashTime;
	float flashTimeOut;

	enum FlashState
	{
		FlashIn,
		FlashIdle,
		FlashOut
	}

	FlashState currentState = FlashState.FlashOut;

	void Start()
	{
		proID_flashColor = Shader.PropertyToID("_FlashColor");
		proID_flashAmount = Shader.PropertyToID("_FlashAmount");

		// The component stays disabled, and so skips Update, until a flash is requested.
		enabled = false;
	}

	public void CollideFlash()
	{
		// A new flash restarts from 0 even if one is already running.
		progress = 0f;
		currentState = FlashState.FlashIn;
		SetFlashColor(collideFlashColor);
		flashTimeIn = collideFlashTimeIn;
		flashTime = collideFlashTime;
		flashTimeOut = collideFlashTimeOut;
		enabled = true;
	}

	public void WinFlash()
	{
		progress = 0f;
		currentState = FlashState.FlashIn;
		SetFlashColor(winFlashColor);
		flashTimeIn = winFlashTimeIn;
		flashTime = winFlashTime;
		flashTimeOut = winFlashTimeOut;
		enabled = true;
	}

	void Update()
	{
		switch(currentState)
		{
			case FlashState.FlashIn:
				FlashIn();
				break;

			case FlashState.FlashIdle:
				FlashIdle();
				break;

			case FlashState.FlashOut:
				FlashOut();
				break;
		}
	}

	void FlashIn()
	{
		if(progress < 1f)
		{
			// Example: flashTimeIn 0.25 at 60 fps reaches 1 in about 15 frames.
			progress += Time.deltaTime / flashTimeIn;
			SetFlashAmount(progress);
		}
		else
		{
			progress = 1f;
			SetFlashAmount(progress);
			currentState = FlashState.FlashIdle;
		}
	}

	void FlashIdle()
	{
		// flashTime counts down in place, which is why each flash copies its timings in fresh.
		if(flashTime > 0f)
			flashTime -= Time.deltaTime;
		else
			currentState = FlashState.FlashOut;
	}

	void FlashOut()
	{
		if(progress > 0f)
		{
			progress -= Time.deltaTime / flashTimeOut;
			SetFlashAmount(progress);
		}
		else
		{
			progress = 0f;
			SetFlashAmount(progress);
			enabled = false;
		}
	}

	void SetFlashAmount(float amount)
	{
		goalBoxSprites[0].sharedMaterial.SetFloat(proID_flashAmount, amount);
	}

	void SetFlashColor(Color color)
	{
		goalBoxSprites[0].sharedMaterial.SetColor(proID_flashColor, color);
	}
}
