// Stand-in for Unity's UI basics in namespace UnityEngine (Unity engine): RectTransform, Canvas,
// CanvasGroup and the UnityEvent types; they hold their values and render nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>Local rectangle around the pivot: sizeDelta plus the anchors' share of the parent's size; a root Canvas spans the screen.</summary>
        public Rect rect
        {
            get
            {
                float pw = 0f, ph = 0f;
                RectTransform p = parent as RectTransform;
                if (p != null) { Rect pr = p.rect; pw = pr.width; ph = pr.height; }
                else if (GetComponent<Canvas>() != null) return new Rect(-pivot.x * Screen.width, -pivot.y * Screen.height, Screen.width, Screen.height);
                float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pw, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ph;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}
