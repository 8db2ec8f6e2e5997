// Stand-in for Unity's UI controls (UnityEngine.UI): they hold their values, and a Button, Toggle or Slider
// carries the scene's wiring as a scene file would: target, method name and optional argument.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Object target;
        public string method;
        public object argument;

        /// <summary>
        /// Stand-in only: a tap. It acts only while the control is shown and interactable.
        /// </summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !interactable) return false;
            if (this is Toggle toggle) toggle.isOn = !toggle.isOn;
            if (target && method != null)
                Engine.Call((MonoBehaviour)target, method, argument == null ? new object[0] : new[] { argument });
            return true;
        }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float value;
        public float minValue;
        public float maxValue = 1f;

        /// <summary>
        /// Stand-in only: a drag to the value, kept within the slider's range.
        /// </summary>
        public bool Slide(float to)
        {
            if (!gameObject.activeInHierarchy || !interactable) return false;
            value = System.Math.Clamp(to, minValue, maxValue);
            if (target && method != null) Engine.Call((MonoBehaviour)target, method);
            return true;
        }
    }
}
