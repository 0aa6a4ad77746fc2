/*
 * Colours the lines drawn by the sibling TrajectoryDrawer. The live aim line uses the shoot
 * colour, and after a shot the ghost line's alpha fades toward maxFadeAlpha over fadeTime seconds.
 * Starting a new aim stops any fade still running.
 */
using UnityEngine;
using System.Collections;

public class SlingshotColor : MonoBehaviour
{
    public Color slingshotShootColor;
    public Color slingshotFadeColor;
    public float fadeTime;
    [Range(0, 1f)]
    public float maxFadeAlpha;

    private TrajectoryDrawer trajectory;

    private void Start()
    {
        trajectory = GetComponent<TrajectoryDrawer>();
    }

    public void SetupSlingshotLine()
    {
        // Stops a running fade so it cannot keep rewriting the ghost colour during the new aim.
        StopAllCoroutines();
        trajectory.SetRealTrajectoryColor(slingshotShootColor);
    }

    public void FadeSlingshot(Vector3 shootPosition)
    {
        trajectory.SetRealTrajectoryColor(slingshotFadeColor);
        StartCoroutine(IEFadeSlingshot());
    }

    IEnumerator IEFadeSlingshot()
    {
        float progress = 0;
        while (progress < 1f)
        {
            // Lerp clamps progress above 1, so the last frame lands exactly on maxFadeAlpha. For
            // example, fadeTime 0.5 at 60 fps takes about 30 frames.
            progress += Time.deltaTime / fadeTime;
            Color newColor = new Color(slingshotFadeColor.r, slingshotFadeColor.g, slingshotFadeColor.b, Mathf.Lerp(slingshotFadeColor.a, maxFadeAlpha, progress));
            trajectory.SetGhostTrajectoryColor(newColor);
            yield return new WaitForEndOfFrame();
        }
    }
}
