using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using BRIVONOR;

/// <summary>
/// The SceneController. This class handle transition between scene. Use fade in out style and use loading scene async for loading between
/// scene. This class is singleton, essential for use in game.
/// </summary>
public class SceneController : Singleton<SceneController>
{
    #region PARAMETERS

	[Header("Scene transition")]
    public float fadeInTime;	// Time for fadein
	public float fadeOutTime;   // Time for fadeout
	private Image imgCover;

	private AsyncOperation loadLevelAsync;
	#endregion

	/// <summary>
	/// Needs an Image on the same object. The cover starts out letting clicks through.
	/// </summary>
	public override void Awake()
    {
		imgCover = GetComponent<Image>();
		imgCover.raycastTarget = false;
    }

	/// <summary>
	/// Left empty so the instance is not cleared when a scene unloads.
	/// </summary>
	public override void OnSceneUnloaded(Scene scene)
	{
		
	}

	// Using this method to load a new scene, parsing and index of scene
	public void LoadScene(int sceneIndex)
	{
		// Loading scene from index
		loadLevelAsync = SceneManager.LoadSceneAsync(sceneIndex);

		// Disable automatic activation of scene
		loadLevelAsync.allowSceneActivation = false;

		// Start coroutine for fadein
		StartCoroutine(IEFadeInScene());
	}

	/// <summary>
	/// Blocks input while the cover fades in. The new scene is activated only after the cover is
	/// fully opaque.
	/// </summary>
	private IEnumerator IEFadeInScene()
    {
		// Enable image raycast
		imgCover.raycastTarget = true;

		float fadeInProcess = 0;

		// Fade-in image alpha
		while (imgCover.color.a < 1)
		{
			float alpha = Mathf.Lerp(0, 1, fadeInProcess);

			imgCover.color = new Color(imgCover.color.r, imgCover.color.g, imgCover.color.b, alpha);

			// A fadeInTime of 0 gives infinity here, and Lerp clamps it, so alpha jumps to 1. At
			// 0.5 s and 60 fps the fade takes about 30 frames.
			fadeInProcess += Time.deltaTime / fadeInTime;
			yield return new WaitForEndOfFrame();
		}

		// Loading scene
		while (loadLevelAsync.progress < 0.9f)
		{
			yield return new WaitForEndOfFrame();
		}
		loadLevelAsync.allowSceneActivation = true;
		StartCoroutine(IEFadeOutScene());
	}

	// Fade out and disable raycast
	private IEnumerator IEFadeOutScene()
    {
		float fadeOutProcess = 0;
		while (imgCover.color.a > 0)
		{
			float alpha = Mathf.Lerp(1, 0, fadeOutProcess);

			imgCover.color = new Color(imgCover.color.r, imgCover.color.g, imgCover.color.b, alpha);

			fadeOutProcess += Time.deltaTime / fadeOutTime;
			yield return new WaitForEndOfFrame();
		}
		imgCover.raycastTarget = false;
	}
}
