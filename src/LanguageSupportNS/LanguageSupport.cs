using System;
using System.Globalization;
using System.Reflection;
//  ReSharper disable once RedundantUsingDirective
using System.Resources;
using System.Windows;

// ReSharper disable once RedundantUsingDirective

// ReSharper disable InconsistentNaming

namespace LanguageSupportNS
{
    /// <summary>
    /// This class implements, multiple language support.
    /// It loads a class system, for each language so there is no need for dll's 
    /// </summary>
    public class LanguageSupport : LanguageBase
    {
        /// <summary>
        /// Probes every language by loading its resources and checking for the "Z_Loaded" key. Only
        /// languages that pass are enabled, then the requested one is selected or English is used.
        /// </summary>
        public LanguageSupport(string baseName, Assembly assembly, string language, Type formType, bool internalLookupEnabled = true)
        {
            mBaseName = baseName;
            mAssembly = assembly;
            mFormType = formType;
            _mInternalLookupEnabled = internalLookupEnabled;

            //figure out what languages are supported by testing the resource files
                for (int i = 0; i < Enum.GetNames(typeof(LanguageE)).Length - 1; i++)
                {
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                    if (i >= 0)
                    {
                        string langTest = CurrentSelected(i);
                        bool supported = false;
                        try
                        {
                            // TestSwitchLanuages skips ValidSelection, which is needed here
                            // because no language is enabled yet while probing.
                            TestSwitchLanuages(langTest);
                            supported = GetStringTest("Z_Loaded");
                        }
                        // ReSharper disable once EmptyGeneralCatchClause
                        catch
                        {
                        }
                        // Any exception during a probe leaves that language disabled.
                        if (supported)
                        {
                            MSupportedLanguages.SetEnabled(i);
                        }
                    }
                }

            //  sanity check 
            if (!ValidSelection((int)String2Language(language)))
            {
                language = CurrentSelected(LanguageE.English);
            }

            // After probing, MyLanguageE holds the last probed language, so this switch reloads
            // only when the choice differs from it.
            SwitchLanuages(language);
        }
        //---------------------------------------------------------
        //---------------------------------------------------------
        // ReSharper disable once RedundantOverload.Global
        public LanguageSupport(string baseName, Assembly assembly, Type formType, bool internalLookupEnabled = true) :
            this(baseName, assembly, LanuagePick, formType, internalLookupEnabled)
        {
        }
        /// <summary>
        /// index is a position among enabled languages, not a LanguageE value. With flags [true,
        /// false, true], index 1 selects enum value 2.
        /// </summary>
        public bool SwitchLanuages(int index)
        {
            // zero based testing 
            int loopIndex = 0;
            int languageIndex = 0;
            bool bFound = false;
            foreach (bool supported in MSupportedLanguages.LanguageSupported)
            {
                if (supported)
                {
                    if (loopIndex == index)
                    {
                        bFound = true;
                        break;
                    }
                    loopIndex++;
                }
                languageIndex++;
            }
            if (!bFound)
            {
                // An index past the enabled count falls back to enum value 0.
                languageIndex = 0;
            }
            LanguageE language = (LanguageE) languageIndex;
            return SwitchLanuages(language);
        }

        /// <summary>
        /// This loads the resource file for the selected language
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public bool SwitchLanuages(LanguageE language)
        {
            // Returns false without rebuilding the resource manager when the language is already
            // current.
            if (language == MyLanguageE)
            {
                return false;
            }
            // Set before loading, which reads it; a failed LoadResource puts the previous language
            // back, so the switch reports false and a later switch tries again.
            var previous = MyLanguageE;
            MyLanguageE = language;
            if (!LoadResource())
            {
                MyLanguageE = previous;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Constructs a resource manager for a given language without checking that it is supported
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public bool TestSwitchLanuages(string language)
        {
            return SwitchLanuages(String2Language(language));
        }
        public bool SwitchLanuages(string language)
        {
            //  sanity check 
            if (!ValidSelection((int) String2Language(language)))
            {
                language = CurrentSelected(LanguageE.English);
            }

            return SwitchLanuages(String2Language(language));
        }

        public bool ValidSelection(int pick)
        {
            return MSupportedLanguages.Supported(pick);
        }

        public string CurrentLanugae()
        {
            return CurrentSelected((int) MyLanguageE); 
        }
        public CultureInfo GetCultureInfo()
        {
            return Cul;
        }

        private bool LoadResource()
        {
            try
            {
                // CreateSpecificCulture turns a neutral name such as "fr" into a specific culture.
                Cul = CultureInfo.CreateSpecificCulture(CurrentLanugae());
                ResMan = new MyResourceManager(mFormType, mBaseName, mAssembly, _mInternalLookupEnabled);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// A null ResMan, missing resources or any other exception all count as not found.
        /// </summary>
        public bool GetStringTest(string key)
        {
            try
            {
                string translation = ResMan.GetString(key, Cul);
                if (translation != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Missing or empty translations return defaultString, so callers always pass an English
        /// fallback.
        /// </summary>
        public string GetString(string key, string defaultString)
        {
            try
            {
                string translation = ResMan.GetString(key, Cul);
                if (string.IsNullOrEmpty(translation))
                {
                    return defaultString;
                }
                return translation;
            }
            catch (Exception)
            {
            }
            return defaultString;
        }
        protected MyResourceManager ResMan;
        protected CultureInfo Cul;
        private readonly string mBaseName;
        private readonly Assembly mAssembly;
        private readonly Type mFormType;
        private readonly bool _mInternalLookupEnabled;
        protected LanguageE MyLanguageE = LanguageE.NotSet;
        /// <summary>
        /// Read once when the class is first used; later changes to CurrentCulture do not affect
        /// it.
        /// </summary>
        protected static string LanuagePick = CultureInfo.CurrentCulture.Name;
    }
}
