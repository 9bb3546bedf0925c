/*
 * Carries one device's id, COM port, display name, USB flag and availability in public fields, and
 * returns the id, name and port through the IC4DSharedStructI accessors.
 */
using ralviVo;
using GarreRa;
using ObjectFactory;

namespace C4DInterface
{
    /// <summary>
    /// To create shared public interface between C4D and RalvivoEvents.
    /// </summary>
    public class C4DSharedStruct : IC4DSharedStructI
    {
        #region Members
        public string MId;
        public string MComPort;
        public string MFriendlyName;
        /// <summary>
        /// Set to false by the constructor and not changed by any code in this class.
        /// </summary>
        public bool MAvailable;
        public bool MUsb;
        #endregion

        #region Constructor
        public C4DSharedStruct(string port, string friendlyName, bool usb, string id)
        {
            MComPort = port;
            MFriendlyName = friendlyName;
            MUsb = usb;
            MId = id;
            MAvailable = false;
        }
        #endregion

        #region IC4DSharedStructI Members

        public string Id()
        {
            return MId;
        }

        public string Name()
        {
            return MFriendlyName;
        }

        public string ComPort()
        {
            return MComPort;
        }
        #endregion
    }
}
