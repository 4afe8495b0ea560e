// Part of the plain stand-in for the Unity engine.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
    }

    public class Button : Selectable
    {
        // The listeners added in code are not serialized, so a copy starts with none, as in Unity.
        private readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => _onClick;

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
