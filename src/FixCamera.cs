/*
 * Sizes the main camera once at Awake so its view spans desireWidth world units across for any
 * screen aspect, and shifts it up by bottomAnchor.
 */
using UnityEngine;
using BRIVONOR;

public class FixCamera : MonoBehaviour
{
    public float desireWidth;
    public float bottomAnchor;

    private void Awake()
    {
        // Orthographic size is half the view height. For example, desireWidth 10 at aspect 0.5
        // gives a height of 20 and a size of 10.
        float newHeight = desireWidth / Camera.main.aspect;
        Camera.main.orthographicSize = newHeight / 2;

        Camera.main.transform.SetY(newHeight / 2 + bottomAnchor);
    }
}
