// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image, Slider, Toggle and InputField store
// what scripts write; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string _text = "";

        public string text { get { return _text; } set { _text = value ?? ""; } }
        public Color color { get; set; } = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // value stays within minValue..maxValue, as Unity's Slider keeps it.
    public class Slider : Behaviour
    {
        float _value, _min, _max = 1f;

        public float minValue { get { return _min; } set { _min = value; this.value = _value; } }
        public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, _min, _max); } }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}
