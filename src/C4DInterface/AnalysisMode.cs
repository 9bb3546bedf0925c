/*
 * Stands in for a device interface with no hardware behind it. Status checks report no USB, serial
 * or channel device. Sample queries return zeros and set okResult to false. Configuration setters
 * and sampling calls do nothing, and the device list and hardware details come back null. The only
 * state is the device passed to DeviceSelected, which GetDevice returns unchanged. Several
 * getters, and both ET128 reference calls, call DebugAssertError.Assert0 before returning a
 * default value.
 */
using System.Collections.Generic;
using ralviVo;
using GarreRa;
using Gain = GarreRa.Gain;
using ObjectFactory;
using HardWareNS = ObjectFactory.HardWareNS;

namespace C4DInterface
{
    #region class AnalysisMode
    public class AnalysisMode : IDevInterface
    {
        #region Protected Members

        protected C4DSharedStruct Mc4DSharedStruct;
        /// <summary>
        /// Holds whatever DeviceSelected last stored and is null until then; GetDevice returns it
        /// as is.
        /// </summary>
        protected C4DSharedStruct MDevice;

        #endregion

        #region Public Members
        public C4DSharedStruct GetDevice { get { return MDevice; } }
        #endregion

        #region IDevInterface Members
        #region unused Info Members
        public AnalysisMode()
        {

        }
        //Only used for status button health
        public bool IsUsbSource() { return false; }

        public bool IsSerialSource() { return false; }

        /// <summary>
        /// Reports no device for any channel number, including ones outside the usual range.
        /// </summary>
        public bool IsThereAc4D(int channel) { return false; }
        //Cleanup
        public int MaxSamplePerSecondsIn() { return -1; }

        public void SetMonitorMode(bool modeMode) { }

        public int Samples2Drop() { return 0; }

        public bool SupportEt126Mk2(int channel, string debugString) { return false; }

        #endregion

        #region Sampled data information
        /// <summary>
        /// okResult is always false here, so callers that check it will ignore the 0.0 return.
        /// </summary>
        public double GetAvgSampleValue(out bool okResult)
        {
            okResult = false;
            return 0.0;
        }

        /// <summary>
        /// The returned count and both out values are zero, and okResult is false.
        /// </summary>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            okResult = false;
            v = 0.0;
            rms = 0.0;
            return 0;
        }

        public double GetSingleValue(int channel, string debugString) { return 0.0; }

        public long GetCountSamples() { return 0; }
        #endregion

        #region Config Get/Set
        public void SetAmplitude(int channel, int amp, string debugString) { }

        public void SetOffset(int channel, float offset, string debugString) { }

        public void SetFrequency(int channel, double frequency, string debugString) { }

        public void SetHeadgain(int channel, bool gain, string debugString) { }

        public void SetGain(int channel, Gain.GainValueE gain, string debugString) { }

        public void SetEt126Mk2Gain(int channel, bool gain, string debugString) { }

        /// <summary>
        /// Reports G10 whatever the channel, because SetGain stores nothing for it to read back.
        /// </summary>
        public Gain.GainValueE GetGain(int channel) { return Gain.GainValueE.G10; }

        public void SetOptionFilter(int channel, int filterNum, string debugString) { }

        public int GetOptionFilter(int channel) { return 0; }
        #endregion
        #region Intialization Members
        public void ConnectUsb() { }

        public void StartSampling(int c4DChan, int speedIndex, int numSam, CallBackWhenDone callBack) { }

        public void CollectSamples(int c4DChan, short speedIndex, int numSam, CallBackWhenDone callBack) { }

        public string GetHeadInfo(int channel, string debugString) { return ""; }

        /// <summary>
        /// Returns null rather than an empty list, so a caller that enumerates the result needs a
        /// null check first.
        /// </summary>
        public List<C4DSharedStruct> GetListOfDevices() { return null; }

        #endregion
        #region Open/Close
        public ulong NumberOfOffsetSteps(int channel) { return 0; }

        public void UpdateFE(int channel, bool onlyIfSampling) { }

        public void SaveDeviceState(int channel) { }

        public void RestoreState(int channel) { }

        /// <summary>
        /// Always reports success because nothing here records errors, which also leaves
        /// ResetErrors with nothing to clear.
        /// </summary>
        public bool NoErrorsDetected() { return true; }

        public void ResetErrors() { }

        /// <summary>
        /// Writes the text to DebugLogging at trace-string level; Zero routes its debug string
        /// through here.
        /// </summary>
        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.TraceStringE, debug);
        }
        #endregion

        #region Debugging commands

        /// <summary>
        /// No zeroing takes place; the call logs debugString and returns 0.0.
        /// </summary>
        public double Zero(int chan, string debugString)
        {
            TraceString(debugString);
            return 0.0;
        }

        public void StopSampling() { }

        public void DisConnectUsb() { }

        #region  Un-Used
        /// <summary>
        /// Asserts with an empty message, whereas the neighbouring getters pass "Assert0()".
        /// </summary>
        public double GetAmplitude(int channel, string debugString) { DebugAssertError.Assert0(""); return 0.0; }

        public float GetOffset(int channel, string debugString) { DebugAssertError.Assert0("Assert0()"); return 0.0f; }

        public virtual double GetFrequency(int channel, string debugString) { DebugAssertError.Assert0("Assert0()"); return 0.0; }

        public double GetScaleOutput(int channel, string debugString) { DebugAssertError.Assert0("Assert0()"); return 0.0; }

        public void SetScaleOutput(int channel, double volatage, string debugString) { DebugAssertError.Assert0("Assert0()"); }

        public bool GetHeadgain(int channel, string debugString) { DebugAssertError.Assert0("Assert0()"); return false; }

        public bool GetEt126Mk2Gain(int channel, string debugString) { DebugAssertError.Assert0("Assert0()"); return false; }
        #endregion
        #endregion
        #region Help functions

        /// <summary>
        /// Keeps the reference so GetDevice can return it; passing null clears the stored device.
        /// </summary>
        public void DeviceSelected(C4DSharedStruct dev)
        {
            MDevice = dev;
        }

        /// <summary>
        /// No hardware details exist in this mode, so callers must handle null.
        /// </summary>
        public HardWareNS.HardWareDetailsI GetHardWareDetails()
        {
            return null;
        }

        /// <summary>
        /// Asserts and stores nothing; GetET128Reference likewise asserts and then returns 0.
        /// </summary>
        public void SetET128Reference(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
        }

        public int GetET128Reference(string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return 0;
        }
        #endregion
        #endregion
    } //class AnalysisMode 
    #endregion
}
