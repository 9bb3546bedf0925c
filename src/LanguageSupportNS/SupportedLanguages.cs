using System;

// ReSharper disable InvalidXmlDocComment

namespace LanguageSupportNS
{
    /// <summary>
    /// This class keeps track of which languages are supported.
    /// When creating a resource file for a new language, make sure you change
    /// the supported items and the enumerated type 
    /// <see cref="LanguageE"/>
    /// </summary>
    public class SupportedLanguages
    {
        /// <summary>
        /// One flag per LanguageE name, so adding an enum value grows this array without other
        /// changes here.
        /// </summary>
        public bool[] LanguageSupported = new bool[Enum.GetNames(typeof (LanguageE)).Length];
        /// <summary>
        /// Sets up all the languages to not supported, this would be the default, as ralviVo_ER8_UI only supports English out of the box.
        /// </summary>
        public SupportedLanguages()
        {
            for (int i = 0; (i < LanguageSupported.Length); i++)
            {
                LanguageSupported[i] = false;
            }

        }
        /// <summary>
        /// Enables a new language to be used and selected
        /// </summary>
        /// <param name="index"> Index usually comes from <see cref="LanguageE"/></param>
        public void SetEnabled(int index)
        {
            // Out-of-range indexes are ignored rather than throwing.
            if ((index >= 0) && (index < LanguageSupported.Length))
            {
                LanguageSupported[index] = true;
            }
        }
        /// <param name="index">Zero base based index</param>
        /// <returns>True if langauge is supported</returns>
        public bool Supported(int index)
        {
            // Out-of-range indexes report false instead of throwing.
            return ((index >= 0) && (index < LanguageSupported.Length)) && LanguageSupported[index];
        }
    }
}
