// Stand-in for the Unity engine: the UI components and the event system, as plain values.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// Setting isOn here only stores the flag; in Unity it also invokes onValueChanged.
        /// </summary>
        public bool isOn;
    }

    public class Slider : Behaviour
    {
        private float amount;
        public float value { get { return amount; } set { amount = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
