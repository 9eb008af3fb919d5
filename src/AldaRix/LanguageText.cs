/*
 * Pairs a system language with the text shown for it.
 */
using UnityEngine;

namespace AldaRix
{
    [System.Serializable]
    public struct LanguageText
    {
        public SystemLanguage language;
        public string text;
    }
}
