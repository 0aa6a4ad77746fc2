/*
 * Scrolls groups of background sprites sideways to give a parallax effect. BackgroundParallax
 * listens for the Game_SceneMoveX event and moves every layer by the event's delta. Each frame it
 * also moves every layer that has its own moveSpeed. Each BackGroundLayer caches its root's
 * children in Initialize, which Awake calls before any move. When a child crosses the horizontal
 * bound, the layer jumps it to the opposite side so the background loops.
 */
using BRIVONOR;
using UnityEngine;

/// <summary>
/// This scripts is responsible for move the backgrounds in game.
/// </summary>

public class BackgroundParallax : MonoBehaviour {
    public BackGroundLayer[] backgroundLayers;

    private void Awake () {
        // The listener is registered before the layers are initialised. No matching removal
        // appears here.
        Messenger.AddListener<float>(GameEvent.Game_SceneMoveX, OnMoveBackground);
        foreach (BackGroundLayer item in backgroundLayers) {
            item.Initialize();
        }
    }

    private void OnMoveBackground (float deltaX) {
        foreach (var item in backgroundLayers) {
            item.MoveBackground(deltaX);
        }
    }

    private void Update () {
        foreach (var item in backgroundLayers) {
            // Layers with a moveSpeed of zero scroll only when the scene-move event fires. Other
            // layers also drift every frame at moveSpeed units per second, before moveRatio is
            // applied.
            if (item.moveSpeed != 0)
                item.MoveBackground(item.moveSpeed * Time.deltaTime);
        }
    }
}

/// <summary>
/// This class helps us move each group of background with specific parameters.
/// </summary>
[System.Serializable]
public class BackGroundLayer {
    public Transform root;
    public float horizontalBound;
    public float moveRatio;
    public float moveSpeed;

    float loopDistance;
    Transform[] backgroundChilds;

    public void Initialize () {
        backgroundChilds = new Transform[root.childCount];
        for (int i = 0; i < root.childCount; i++) {
            backgroundChilds[i] = root.GetChild(i);
        }
        // The wrap jump spans the whole band from -bound to +bound. For example, with
        // horizontalBound 10 the jump is 20.
        loopDistance = horizontalBound * 2;
    }

    public void MoveBackground (float deltaX) {
        foreach (var item in backgroundChilds) {
            // The delta is scaled by moveRatio, so a layer with ratio 0.5 moves half as far as the
            // scene and seems farther away.
            item.TranslateX(deltaX * moveRatio);
            // The test uses world position.x. A child at x 10.5 with bound 10 is moved by -19 to x
            // -8.5.
            if (item.position.x > horizontalBound) {
                item.TranslateX(-loopDistance + 1);
            } else if (item.position.x < -horizontalBound) {
                item.TranslateX(loopDistance - 1);
            }
        }
    }
}
