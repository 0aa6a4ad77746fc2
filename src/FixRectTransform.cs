/*
 * On narrow screens only, shifts each listed RectTransform once at Awake by its own deltaPos
 * through TranslateRectXY; wider layouts stay as authored.
 */
using UnityEngine;
using System;
using BRIVONOR;

public class FixRectTransform : MonoBehaviour {
    [Serializable]
    public struct FixRectTransformObj
    {
        public RectTransform rectTransform;
        public Vector2 deltaPos;
    }

    public FixRectTransformObj[] fixRectTransformObjs;

    private void Awake()
    {
        // A 4:3 screen (aspect 1.33) gets the shifts, while 16:9 (1.78) returns here.
        if (Camera.main.aspect > 1.5f) return;
        foreach (FixRectTransformObj obj in fixRectTransformObjs)
        {
            obj.rectTransform.TranslateRectXY(obj.deltaPos.x, obj.deltaPos.y);
        }
    }
}
