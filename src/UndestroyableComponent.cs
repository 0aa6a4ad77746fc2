using BRIVONOR;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// This manager does nothing.
/// Just to keep the gameobject undestroy event when new scene loaded.
/// </summary>

public class UndestroyableComponent : Singleton<UndestroyableComponent> {
    /// <summary>
    /// Keeps this object across scene loads.
    /// </summary>
    public override void Start () {
        base.Start ();
        DontDestroyOnLoad (t_gameObject);
    }

    /// <summary>
    /// The empty override means the base handling does not run when a scene unloads.
    /// </summary>
    public override void OnSceneUnloaded (Scene scene) {
    }
}
