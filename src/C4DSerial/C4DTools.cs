/*
 * Defines an abstract base with shared constants for building device command text, such as
 * keywords, head type names and sentinel integers. It also holds an invariant NumberFormatInfo for
 * culture-independent number formatting and an AssertError helper that forwards to
 * DebugAssertError.Assert0.
 */
using System.Globalization;
using ralviVo;

namespace C4DSerial
{
    //! Contains the minumum tools needed to control the outside device
    public abstract class C4DTools
    {
        protected void AssertError(string msg)
        {
            DebugAssertError.Assert0(msg);
        }

        protected C4DTools()
        {
            
        }
        // To remove culture behavior
         public static NumberFormatInfo cultureInfo = CultureInfo.InvariantCulture.NumberFormat;
    
        // keywords and values
        public const int EchoReply = 0;

        // Macroshortcuts
        public const int InValid = -9999;
        public const int DonotCheck = -9998;


        // defines
        public const string SP = " ";
		public const string ER825 = "ER825"; //-V1037

	    /// <summary>
	    /// These lower-case on/off and get/set words are protected, so only derived classes can use
	    /// them.
	    /// </summary>
	    protected const string ON = "on";
	    protected const string OFF = "off";
	    protected const string GET_Command = "get";
	    protected const string SET_Command = "set";

        // 1.0.0.5 Change
        public const string Head_Normal = "Normal";
        public const string Head_ET128 = "ET128";
        public const string Head_EA010 = "EA010";
        public const string Head_EA025 = "EA025";

        public const int Version_SysGainAdded = 19;
    }
}
