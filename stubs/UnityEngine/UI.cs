// Stand-in for Unity's UI, events, event system and scene manager, written for this project.
// Nothing is drawn: the UI components keep their values; a click goes through
// EventSystem.Click (pointer down, up, then click), which a full-screen Image that catches rays
// on a canvas drawn above the target blocks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// The event system is ignored and the data carries no position or button, unlike Unity's
        /// pointer data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>Hands pointer events to the UI. The pointer is over the topmost full-screen Image
    /// that catches rays (the highest canvas order, then the last made); it gets enter and exit.</summary>
    public class EventSystem : MonoBehaviour
    {
        GameObject hovered;

        void Update()
        {
            GameObject top = Topmost();
            if (top == hovered) return;
            PointerEventData data = new PointerEventData(this);
            if (hovered != null) foreach (IPointerExitHandler h in hovered.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
            hovered = top;
            if (top != null) foreach (IPointerEnterHandler h in top.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
        }

        /// <summary>Presses and releases the pointer on a live object, as a tap on it would.
        /// Returns false when the object is not live or a full-screen graphic above it blocks.</summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            GameObject top = Topmost();
            if (top != null && Order(top) > Order(target)) return false;
            PointerEventData data = new PointerEventData(null);
            // Down, up and click go to the target's own components only, whereas Unity's event
            // system also looks up the parent chain for the first handler.
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
            return true;
        }

        static int Order(GameObject go)
        {
            Canvas c = go.GetComponentInParent<Canvas>();
            return c != null ? c.sortingOrder : 0;
        }

        static GameObject Topmost()
        {
            GameObject top = null;
            foreach (GameObject go in Host.AllObjects())
            {
                Image g = go.GetComponent<Image>();
                RectTransform rect = go.transform as RectTransform;
                if (g == null || !g.enabled || !g.raycastTarget || rect == null || rect.sizeDelta.x < 1920 || rect.sizeDelta.y < 1080) continue;
                if (top == null || Order(go) >= Order(top)) top = go;
            }
            return top;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Outline : Behaviour { public Color effectColor = Color.black; }

    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
        Image targetImage;
        public Image image { get { return targetImage != null ? targetImage : GetComponent<Image>(); } set { targetImage = value; } }

        /// <summary>Interactable itself and under no CanvasGroup that is not.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEngine.Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) isOn = !isOn;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        internal static void RaiseUnloaded(Scene scene) { if (sceneUnloaded != null) sceneUnloaded(scene); }
        internal static void ClearHandlers() { sceneUnloaded = null; }

        /// <summary>Loads in the background; the scene becomes active on the first frame after
        /// loading ends (progress 0.9) and allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Host.pendingLoad = op;
            Debug.Log("[Scene] loading scene " + sceneBuildIndex);
            return op;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress;
        public bool allowSceneActivation = true;
    }
}
