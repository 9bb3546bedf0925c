/*
 * Keeps one FrontEndsDevice record per channel in a list. AddDevice adds a USB device and
 * SetSerialChannels adds serial channels, and both only append. Devices are looked up either by
 * list position (GetDeviceIndex) or by their Chan value (GetChannel, CheckChannel), and GetInfo
 * joins each device's Info text.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ralviVo;

namespace Er8_Utility
{
    /// <summary>
    /// This class is for the systems that can have multiple devices.
    /// </summary>
    public class DeviceManager
    {
        //This is storage for the list of possible front ends.//
        private readonly List<FrontEndsDevice> _mFrontEnds;

        //Here is the registration routine//
        public DeviceManager()
        {
           _mFrontEnds=new List<FrontEndsDevice>();
        }

        public void AddDevice(int ch, int v, C4DInterface.HeadType headType, Form window)
        {
            // USB devices get a minimum frequency of 2000, while serial channels get 20000.
            FrontEndsDevice newFDevice = new FrontEndsDevice
                {
                    Chan = ch, 
                    Ver = v, 
                    Headtype = headType,
                    SysGainHeadExist = false, 
                    ZeroedRun = false, 
                    UsbDevice = true, 
                    MinFrequencySupported = 2000
                };

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "DeviceManager:" + newFDevice.Info());
            // Nothing checks for an existing Chan, so on duplicates GetChannel returns the
            // earliest entry.
            _mFrontEnds.Add(newFDevice);
        }

        public void SetSerialChannels(C4DSerial.ChannelInfoController chanList)
        {
            for (int index = 0; index < chanList.SerialChannelCount; index++)
            {
                // Chan is stored zero-based, but LookupChannel is given the one-based channel for
                // the same index. Ver is 0 rather than NotSet, so Info still prints a version.
                FrontEndsDevice tmpFrontEndsDevice = new FrontEndsDevice
                    {
                        Chan = chanList.GetIndex2ChanBaseZero(index), 
                        SysGainHeadExist = chanList.LookupChannel(chanList.GetIndex2ChanBaseOne(index)).SysGainHeadExist, 
                        Ver = 0, 
                        Headtype = 
                            chanList.LookupChannel(chanList.GetIndex2ChanBaseOne(index)).ChannelType, 
                        ZeroedRun = false, 
                        UsbDevice = false, 
                        MinFrequencySupported = 20000
                    };
                _mFrontEnds.Add(tmpFrontEndsDevice);
            }
        }

        public int ChannelCount()
        {
            return _mFrontEnds?.Count ?? 0;
        }
		public bool C4DAttached()
		{
			return ChannelCount()>0;
		}
		public FrontEndsDevice GetDeviceIndex(int index)
        {
            // Valid positions run from 0 to ChannelCount()-1. Anything else is reported through
            // Assert0 before the list is read.
            if (index < 0 || index >= ChannelCount())
                DebugAssertError.Assert0("Assert0()");

            // now we are safe to retreve this values.
            return _mFrontEnds[index];
        }

        /// <summary>
        /// Chan is compared with the zero-based channel number. The first match in insertion order
        /// wins, and null means no match.
        /// </summary>
        public FrontEndsDevice GetChannel(int indexChan)
        {
            // Farily simple linear search for inscription//
            foreach (FrontEndsDevice search in _mFrontEnds)
            {
                if (search.Chan == indexChan)
                    return search;
            }
            return null;
        }

        /// <summary>
        /// Runs the same search as GetChannel but only reports whether a match exists.
        /// </summary>
        public bool CheckChannel(int indexChan)
        {
            foreach (FrontEndsDevice search in _mFrontEnds)
            {
                if (search.Chan == indexChan)
                    return true;
            }
            return false;
        }
        public string GetInfo()
        {
            if (_mFrontEnds == null) return "";

            StringBuilder stringBuilder = new StringBuilder();
            // Each device adds one line, in insertion order. An empty list gives an empty string.
            foreach (FrontEndsDevice search in _mFrontEnds)
            {
                stringBuilder.AppendLine(search.Info());
            }
            return stringBuilder.ToString();
        }
    }
}
