// Stand-in for UnityEngine.UI graphics (Graphic, Text, Image): they hold their values, nothing is drawn.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
    }

    public class Text : Graphic
    {
        const int FontSize = 14;
        [SerializeField] string m_Text = "";

        public TextAnchor alignment { get; set; }
        public string text { get => m_Text; set => m_Text = value ?? ""; }

        // No font here: an estimate of half the font size per character and 1.15 font sizes per line,
        // rich-text tags not counted.
        public float preferredWidth
        {
            get
            {
                int max = 0;
                foreach (string l in Lines()) max = Math.Max(max, l.Length);
                return max * FontSize * 0.5f;
            }
        }
        public float preferredHeight => m_Text.Length == 0 ? 0 : Lines().Length * FontSize * 1.15f;

        string[] Lines() => Regex.Replace(m_Text, "<[^>]*>", "").Split('\n');
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
}
