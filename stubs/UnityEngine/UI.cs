// Stand-in for the Unity engine (UnityEngine.UI, Rendering, EventSystems): buttons and images without drawing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        public Animator animator => GetComponent<Animator>();

        /// Host: a tap; runs onClick when the button is enabled, shown and interactable.
        public bool Press()
        {
            if (!live || !interactable) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
