/*
 * Lists eight languages plus NotSet, which is -1 so English gets 0.
 */
using System.Windows.Forms;

namespace LanguageSupportNS
{
    public enum LanguageE
    {
        NotSet = -1,
        English,
        Chinese,
        French,
        Japanese,
        Korean,
        German,
        Portuguese,
        Indonesian
    }
}
