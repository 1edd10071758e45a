// Stand-in for the Unity engine (a host, not rebuilt): UnityEngine.Events and the few UnityEngine.UI components
// the game uses (Button with onClick, Image with a sprite).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour { }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        // UICamera.Click sends OnClick; an enabled button then runs its listeners.
        void OnClick() { if (isActiveAndEnabled) m_OnClick.Invoke(); }
    }
}
