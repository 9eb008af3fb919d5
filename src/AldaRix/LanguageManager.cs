using UnityEngine;

namespace AldaRix
{
    /// <summary>
    /// The chosen language, kept in PlayerPrefs; English until one is chosen.
    /// </summary>
    public static class LanguageManager
    {
        public static SystemLanguage ActiveLanguage
        {
            get { return (SystemLanguage)PlayerPrefs.GetInt("ActiveLanguage", (int)SystemLanguage.English); }
            set { PlayerPrefs.SetInt("ActiveLanguage", (int)value); }
        }
    }
}
