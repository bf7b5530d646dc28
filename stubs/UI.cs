// A plain stand-in for Unity's UI: events, text, buttons and sliders, with no drawing.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        public override string ToString() => $"Text \"{text}\"";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // Holds a value from 0 to 1 and tells its listeners when it changes.
    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        public float value
        {
            get => current;
            set
            {
                // The range is fixed at 0 to 1 here; Unity clamps to minValue and maxValue, which
                // only default to 0 and 1.
                float clamped = Mathf.Clamp(value, 0f, 1f);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public override string ToString() => $"Slider {current:0.##}";
    }
}
