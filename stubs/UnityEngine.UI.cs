// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): only the
// members that the game calls. Nothing is drawn; Engine.Click invokes a button's onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();

        public void AddListener(Action listener) => listeners.Add(listener);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : EventSystems.UIBehaviour
    {
        public Texture texture;
    }

    public class GridLayoutGroup : EventSystems.UIBehaviour
    {
    }

    public class Button : EventSystems.UIBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public Image image => GetComponent<Image>();
    }
}
