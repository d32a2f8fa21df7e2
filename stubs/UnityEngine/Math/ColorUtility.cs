// Stand-in for UnityEngine.ColorUtility (Unity engine colour parsing).
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        // "#RRGGBB" or "#RRGGBBAA"; on failure color is transparent black
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            string h = htmlString != null && htmlString.StartsWith("#") ? htmlString.Substring(1) : "";
            if (h.Length != 6 && h.Length != 8 || !uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (h.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }
}
