// Plain stand-in for the Unity engine's UnityEngine.Events and UnityEngine.UI: only what FrameworkUI calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction m_listeners;

        public void AddListener(UnityAction call)
        {
            m_listeners += call;
        }

        public void Invoke()
        {
            m_listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Button : Component
    {
        public UnityEvent onClick { get; private set; } = new UnityEvent();

        // A copied button has an onClick of its own, with no listeners.
        internal override Component CopyTo(GameObject owner)
        {
            Button copy = (Button)base.CopyTo(owner);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }
}
