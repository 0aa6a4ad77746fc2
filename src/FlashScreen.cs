using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BRIVONOR;

/// <summary>
/// Full-screen flash. The image fades in, the callback runs while the screen is covered, then the
/// image fades out. Clicks are blocked until the flash ends.
/// </summary>
public class FlashScreen : Singleton<FlashScreen>
{
	[Header("Flash transition")]
	public float fadeInTime;
	public float fadeOutTime;
	private Image imgFlash;

	/// <summary>
	/// Needs an Image on the same object. The image starts out letting clicks through.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		imgFlash = GetComponent<Image>();
		imgFlash.raycastTarget = false;
	}

	public void Flash(Callback onCovered)
	{
		StartCoroutine(IEFlash(onCovered));
	}

	private IEnumerator IEFlash(Callback onCovered)
	{
		imgFlash.raycastTarget = true;

		float fadeInProcess = 0;
		while (imgFlash.color.a < 1)
		{
			float alpha = Mathf.Lerp(0, 1, fadeInProcess);
			imgFlash.color = new Color(imgFlash.color.r, imgFlash.color.g, imgFlash.color.b, alpha);
			fadeInProcess += Time.deltaTime / fadeInTime;
			yield return new WaitForEndOfFrame();
		}

		// The screen is fully covered here.
		if (onCovered != null)
			onCovered();

		float fadeOutProcess = 0;
		while (imgFlash.color.a > 0)
		{
			float alpha = Mathf.Lerp(1, 0, fadeOutProcess);
			imgFlash.color = new Color(imgFlash.color.r, imgFlash.color.g, imgFlash.color.b, alpha);
			fadeOutProcess += Time.deltaTime / fadeOutTime;
			yield return new WaitForEndOfFrame();
		}
		imgFlash.raycastTarget = false;
	}
}
