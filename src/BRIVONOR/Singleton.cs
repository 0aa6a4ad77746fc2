/*
 * Gives each subclass T a single static instance: the property searches the scene on first use,
 * Awake keeps the first instance and destroys the GameObject of any later duplicate, and by
 * default a scene unload clears the reference so the next read searches again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BRIVONOR
{
[AddComponentMenu("BRIVONOR/Singleton")]
public class Singleton<T> : BaseMonoBehaviour where T : BaseMonoBehaviour
{
    public static T s_instance;

    public static T instance
    {
        get
        {
            if(s_instance == null)
            {
                // FindObjectOfType yields null when no active T is loaded.
                s_instance = FindObjectOfType(typeof(T)) as T;
            }
            return s_instance;
        }
    }

    public override void Awake()
    {
        base.Awake();

        // If gameobject is exiting 1 script
        if (s_instance != null && s_instance != this as T)
        {
            Destroy(t_gameObject);
        }
        else
        {
            s_instance = this as T;
        }
    }

    public virtual void Start()
    {
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }

    /// <summary>
    /// This method is called when any scene is unloaded
    /// </summary>
    public virtual void OnSceneUnloaded(Scene scene)
    {
        s_instance = null;
    }
    
}
}
