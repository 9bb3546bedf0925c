namespace Er8_Utility
{
    // This class describes a FrontEndsDevice, which is an abstraction of an data acquisition device
    // in this case a C4D device. 
    //
    // Once way of thinking is that it is the object that holds the hardware level(unmanaged) variables of the 
    // device. We great it similar to device-oriented architect.

    public class FrontEndsDevice
    {
        // Define an undefined for some properties that are the define the start state of some the properties.
        private const int NotSet = -1;

        /// <summary>
        /// Set to the channel used for the device object
        /// </summary>
        public int Chan { get; set; }

        /// <summary>
        /// Version assigned the underline hardware device version.
        /// </summary>
        public int Ver { get; set; }

        /// <summary>
        /// Head associated with the same device object
        /// </summary>
        public C4DInterface.HeadType Headtype { get; set; }

        /// <summary>
        /// I wish to ensure that the device
        /// is zero run so we perform a run
        /// when the device system initializes
        /// </summary>
        public bool ZeroedRun { get; set; }

        /// <summary>
        /// Check to see if we use a USB device or not. This is a distinguisher between USB device, which unitity is now, or a serialize device, which the C4D firmware provides for mixed USB and Serial device support.
        /// </summary>
        public bool UsbDevice { get; set; }

        /// <summary>
        /// For now it is assigned and is always stays false(till later version of the system), we reserve this for serial mdoel that use Middlebox computer that polled serial device for there Sysgain status, so this is incase in some future version of firmware, they may provide this option back.
        ///     For now used for C4D Serial devices
        /// </summary>
        public bool SysGainHeadExist { get; set; }
        /// <summary>
        /// Lowest output frequency this channel accepts. DeviceManager sets 2000 for USB channels
        /// and 20000 for serial channels. This class does not enforce it.
        /// </summary>
        public double MinFrequencySupported { get; set; }

        /// <summary>
        /// Chan and Ver start at NotSet (-1) so that Info() can leave out whichever was never
        /// assigned. Headtype keeps the enum's default value.
        /// </summary>
        public FrontEndsDevice()
        {
            Chan = NotSet;
            Ver = NotSet;
            ZeroedRun = false;

        }
        /// <summary>
        /// This is the info about the device.
        /// </summary>
        /// <returns>A string that identifies what the object describes. It includes headtype, chan, version, and zero state</returns>
        public string Info()
        {
            System.Text.StringBuilder myOutput = new System.Text.StringBuilder();
            myOutput.Append(Headtype.ToString() + ", ");

            // Chan is zero-based and shown one-based, so channel 0 prints as "Chan:1".
            if (Chan != NotSet)
            {
                myOutput.Append("Chan:" + (Chan + 1).ToString() + ", ");
            }

            if (Ver != NotSet)
            {
                myOutput.Append("Version:" + Ver.ToString() + ", ");
            }
            // Each part ends with ", ", so the result always has a trailing separator. ZeroedRun
            // is never included.
            return myOutput.ToString();

        }
    }
}
