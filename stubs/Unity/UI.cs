// Stand-in for Unity's UI and input modules (not Unity's code): the components' state, and button clicks, with
// only the members that the player and its host call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> oyentes = new List<UnityAction>();
        public void AddListener(UnityAction call) => oyentes.Add(call);
        public void RemoveAllListeners() => oyentes.Clear();
        public void Invoke()
        {
            foreach (UnityAction a in oyentes.ToArray())
            {
                try { a(); }
                catch (Exception e) { Motor.Imprimir(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // Los oyentes añadidos al ejecutar no se copian
        internal override Component Clonar()
        {
            Button copia = (Button)base.Clonar();
            copia.onClick = new ButtonClickedEvent();
            return copia;
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    public class InputField : Selectable
    {
        static InputField enfocado;
        public string text = "";
        public bool isFocused => enfocado == this;
        public void ActivateInputField() => enfocado = this;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
        public RectOffset padding = new RectOffset();
    }
}
