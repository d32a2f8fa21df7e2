// Stand-in for UnityEngine.ColorUtility (Unity engine colour parsing).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        static readonly Dictionary<string, string> names = new Dictionary<string, string>
        {
            {"red","FF0000"},{"cyan","00FFFF"},{"blue","0000FF"},{"darkblue","0000A0"},{"lightblue","ADD8E6"},
            {"purple","800080"},{"yellow","FFFF00"},{"lime","00FF00"},{"fuchsia","FF00FF"},{"white","FFFFFF"},
            {"silver","C0C0C0"},{"grey","808080"},{"black","000000"},{"orange","FFA500"},{"brown","A52A2A"},
            {"maroon","800000"},{"green","008000"},{"olive","808000"},{"navy","000080"},{"teal","008080"},
            {"aqua","00FFFF"},{"magenta","FF00FF"},
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name; on failure color is transparent black
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            if (string.IsNullOrEmpty(htmlString)) return false;
            string h;
            if (htmlString[0] == '#') h = htmlString.Substring(1);
            else if (!names.TryGetValue(htmlString.ToLowerInvariant(), out h)) return false;
            if (h.Length == 3 || h.Length == 4)
            {
                string l = "";
                foreach (char c in h) l += new string(c, 2);
                h = l;
            }
            if (h.Length != 6 && h.Length != 8) return false;
            if (!uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (h.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }
}
