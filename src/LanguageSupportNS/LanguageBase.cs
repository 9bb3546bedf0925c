/*
 * Fills language pickers and converts between language identities. A picker lists only languages
 * flagged in MSupportedLanguages, so a menu position is a rank among supported languages, while a
 * disk index is a LanguageE value; MenuIndex2DiskIndex and DiskIndex2MenuIndex translate between
 * the two. CurrentSelected gives a culture name for a LanguageE, and String2Language maps that
 * name back. MSupportedLanguages must be filled first, as the LanguageSupport constructor does.
 */
using System;
using System.Windows;
using System.Windows.Forms;

//  ReSharper disable InconsistentNaming
namespace LanguageSupportNS
{
    /// <summary>
    /// This class defines common functions shared between the Language support class and the UtilityLanguageClass
    /// </summary>
    public class LanguageBase
    {
        /// <summary>
        /// Both overloads share one routine because ToolStripComboBox.Items is also a
        /// ComboBox.ObjectCollection.
        /// </summary>
        public void AddItems(ComboBox comboBox)
        {
            AddItems(comboBox.Items);
        }
        public void AddItems(ToolStripComboBox comboBox)
        {
            AddItems(comboBox.Items);
        }

        private void AddItems(ComboBox.ObjectCollection items)
        {
            // Clearing first keeps repeated calls from duplicating entries. List positions line up
            // with MenuIndex2DiskIndex only while these checks follow LanguageE value order.
            items.Clear();
            if (MSupportedLanguages.Supported((int) LanguageE.English))
            {
                items.Add("English");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.Chinese))
            {
                items.Add("简体中文");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.French))
            {
                items.Add("Français");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.Japanese))
            {
                items.Add("日本語");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.Korean))
            {
                items.Add("한국어");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.German))
            {
                items.Add("Deutsch");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.Portuguese))
            {
                items.Add("Português");
            }
            if (MSupportedLanguages.Supported((int) LanguageE.Indonesian))
            {
                items.Add("Indonesia\u202C");
            }
        }
        /// <summary>
        /// Counts supported LanguageE values upward and returns the one whose count reaches
        /// menuIdex; with only 0 and 2 supported, menu index 1 gives 2. An index past the supported
        /// count falls back to English.
        /// </summary>
        public int MenuIndex2DiskIndex(int menuIdex)
        {
            int enabledId = -1;
            // The bound excludes the last LanguageE name, so that member is never mapped.
            for (int i = 0; i < (Enum.GetNames(typeof (LanguageE)).Length - 1); i++)
            {
                if (MSupportedLanguages.Supported(i))
                {
                    enabledId++;
                }
                if (menuIdex == enabledId)
                {
                    return i;
                }
            }
            return (int) LanguageE.English;
        }

        /// <summary>
        /// Takes a LanguageE value and returns its rank among supported values; with only 0 and 2
        /// supported, 2 gives 1. An unsupported value gives the rank of the nearest supported value
        /// below it, or -1 if there is none.
        /// </summary>
        public int DiskIndex2MenuIndex(int menuIdex)
        {
            int enabledId = -1;
            for (int i = 0; i < (Enum.GetNames(typeof (LanguageE)).Length - 1); i++)
            {
                if (MSupportedLanguages.Supported(i))
                {
                    enabledId++;
                }
                if (i == menuIdex)
                {
                    return enabledId;
                }
            }
            return (int) LanguageE.English;
        }

        public static string CurrentSelected(LanguageE index)
        {
            return CurrentSelected((int) index);
        }
        /// <summary>
        /// Any other value gives plain "en", which String2Language maps back to English.
        /// </summary>
        public static string CurrentSelected(int index)
        {
            switch (index)
            {
                case ((int) LanguageE.English):
                {
                    return "en-AU";
                }
                case ((int) LanguageE.Chinese):
                {
                    return "zh-CN";
                }
                case ((int) LanguageE.French):
                {
                    return "fr";
                }
                case ((int)LanguageE.Japanese):
                    {
                        return "ja-JP";
                    }
                case ((int)LanguageE.Korean):
                    {
                        return "ko-KR";
                    }
                case ((int)LanguageE.German):
                    {
                        return "de-DE";
                    }
                case ((int)LanguageE.Portuguese):
                    {
                        return "pt-BR";
                    }
                case ((int)LanguageE.Indonesian):
                    {
                        return "id-ID";
                    }
                default:
                {
                    return "en";
                }
            }
        }
        /// <summary>
        /// Substring tests run in this order, so any name containing "fr" or "zh", such as "fr-CA",
        /// matches, while the other languages need the exact pair. Everything else, including
        /// "en-AU", is English. A null argument throws.
        /// </summary>
        public static LanguageE String2Language(string languageString)
        {
            if (languageString.Contains("fr"))
            {
                return LanguageE.French;
            }
            if (languageString.Contains("zh"))
            {
                return LanguageE.Chinese;
            }
            if (languageString.Contains("ja-JP"))
            {
                return LanguageE.Japanese;
            }
            if (languageString.Contains("ko-KR"))
            {
                return LanguageE.Korean;
            }
            if (languageString.Contains("de-DE"))
            {
                return LanguageE.German;
            }
            if (languageString.Contains("pt-BR"))
            {
                return LanguageE.Portuguese;
            }
            if (languageString.Contains("id-ID"))
            {
                return LanguageE.Indonesian;
            }
            return LanguageE.English;
        } 
        
        /// <summary>
        /// Starts with no language enabled; LanguageSupport enables each language whose resources
        /// load.
        /// </summary>
        public SupportedLanguages MSupportedLanguages = new SupportedLanguages();
    }
}
