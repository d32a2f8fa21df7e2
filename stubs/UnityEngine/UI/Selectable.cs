// Stand-in for UnityEngine.UI controls (Button, Toggle, InputField, Dropdown): their values, no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        // what a click does (the console: call BUTTON Press)
        void Press() => onClick.Invoke();
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Text m_Placeholder; // a Text (a Graphic in Unity), so placeholder objects get one

        public Graphic placeholder => m_Placeholder;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public void ActivateInputField() { }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text { get; }
            public OptionData(string text) { this.text = text; }
        }

        [SerializeField] Text m_CaptionText;
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();   // a scene's options (m_Options=A|B)

        public List<OptionData> options => m_Options;
        public Text captionText => m_CaptionText;

        // as Unity: the caption shows the chosen option's text
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                if (m_CaptionText != null) m_CaptionText.text = options[m_Value].text ?? "";
            }
        }
    }
}
