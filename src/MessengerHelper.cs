/*
 * Survives scene loads and calls Messenger.Cleanup on each scene unload, leaving its singleton
 * instance set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BRIVONOR;

public sealed class MessengerHelper : Singleton<MessengerHelper>
{
    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public override void OnSceneUnloaded(Scene scene)
    {
        Debug.Log("Clean Message");
        Messenger.Cleanup();
    }
}
