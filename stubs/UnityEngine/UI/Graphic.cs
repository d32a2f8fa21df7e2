// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image): they hold their values, nothing is drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material; set => m_Material = value; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public int fontSize = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }

        // No font here: an estimate of half the font size per character and 1.15 font sizes per line,
        // rich-text tags not counted.
        public virtual float preferredWidth
        {
            get
            {
                int max = 0;
                foreach (string l in Lines()) max = Math.Max(max, l.Length);
                return max * fontSize * 0.5f;
            }
        }
        public virtual float preferredHeight => m_Text.Length == 0 ? 0 : Lines().Length * fontSize * 1.15f;

        string[] Lines() => Regex.Replace(m_Text, "<[^>]*>", "").Split('\n');
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}
