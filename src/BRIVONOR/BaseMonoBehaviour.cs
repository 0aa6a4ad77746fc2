/*
 * Caches the component's Transform and GameObject in private fields, filled in Awake or lazily on
 * the first read of t_transform or t_gameObject, so subclasses reuse one reference.
 */
using UnityEngine;

namespace BRIVONOR
{
public class BaseMonoBehaviour : MonoBehaviour
    {
        private Transform t;
        private GameObject g;
        
        [HideInInspector]
        public Transform t_transform
        {
            get 
            {
                if(t == null)
                {
                    t = transform;
                }
                return t;
            }
            // Assignments are ignored; the cache only ever holds this component's own Transform.
            set
            { }
        }

        [HideInInspector]
        public GameObject t_gameObject
        {
            get
            {
                if(g == null)
                {
                    g = gameObject;
                }
                return g;
            }
            set
            { }
        }

        public virtual void Awake()
        {
            if(g == null)
            {
                g = gameObject;
            }
            if(t == null)
            {
                t = transform;
            }
        }
    }
}
