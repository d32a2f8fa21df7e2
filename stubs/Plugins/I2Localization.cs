// Stand-in for the I2 Localization plugin (I2.Loc.LocalizationManager): no translation data here, a term reads as itself.
using System;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static readonly string[] languages = { "Vietnamese", "English", "Chinese" };
        static string current = languages[0];

        public static string CurrentLanguage
        {
            get => current;
            set { if (HasLanguage(value)) current = value; }
        }

        public static bool HasLanguage(string Language) => Array.IndexOf(languages, Language) >= 0;

        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null) => Term;
    }
}
