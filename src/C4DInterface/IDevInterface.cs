using System;
using System.Collections.Generic;
using GarreRa.Gain;
using ObjectFactory.HardWareNS;

namespace C4DInterface
{
    /// <summary>
    /// Called once a run started by StartSampling or CollectSamples has finished.
    /// </summary>
    public delegate void CallBackWhenDone();

    /// <summary>
    /// IsUsbSource and IsSerialSource report the first two of these.
    /// </summary>
    public enum Source { Usb, Serial, AnalysisMode, Testing };

    /// <summary>
    /// ET128 heads have their own reference calls, SetET128Reference and GetET128Reference.
    /// </summary>
    public enum HeadType { Normal, EA010, EA025, ET128 };

    /// <summary>
    /// The contract every device backend implements. Most calls take a channel number and a
    /// debugString label that the caller passes through.
    /// </summary>
    public interface IDevInterface
    {
        #region Interface Methods
        C4DSharedStruct GetDevice { get; } 
        bool NoErrorsDetected();

        void ResetErrors();

        bool IsUsbSource();

        bool IsSerialSource();

        void TraceString(String debug);  // Debugging for (UNIX)

        bool IsThereAc4D(int channel);

        double Zero(int chan, string debugString);

        void StopSampling(); //Will stop current run

        void DisConnectUsb();

        /// <summary>
        /// okResult reports whether a value was obtained. Check it before using the return value.
        /// </summary>
        double GetAvgSampleValue(out bool okResult);

        // Return current Value and Rms value
        Int64 GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms);

        /// <summary>
        /// Reads one value on the given channel, as against the averaged reads above.
        /// </summary>
        double GetSingleValue(int channel, string debugString);

        // Change Gain
        void SetGain(int channel, GainValueE gain, string debugString);

        // Change filter
        void SetOptionFilter(int channel, int filterNum, string debugString);

        // Change Amplitude
        void SetAmplitude(int channel, int amp, string debugString);

        // Change Offset
        void SetOffset(int channel, float offset, String debugString);

        // Change Frequency
        void SetFrequency(int channel, double frequency, String debugString);

        // Change Headgain
        void SetHeadgain(int channel, bool gain, String debugString);
        // Get Connect State Gain

        GainValueE GetGain(int channel);

        // Get connect state Filter
        int GetOptionFilter(int channel);

        // Get current amplitude
        double GetAmplitude(int channel, string debugString);

        // Get current offset
        float GetOffset(int channel, string debugString);

        // Get current frequency
        double GetFrequency(int channel, string debugString);

        // Get Current Scale Output
        double GetScaleOutput(int channel, string debugString);

        // Set Scale output mv
        void SetScaleOutput(int channel, double volatage, string debugString);

        /// <summary>
        /// Head gain is a plain on/off flag, read back here and set through SetHeadgain.
        /// </summary>
        bool GetHeadgain(int channel, string debugString);

        void ConnectUsb();

        /******************************************************************
         * c4DChan - channel to sample on
         * speedIndex - speed setting
         * numSam - the number of samples to take before switching off
         * callBack - callBack to be called when sample is complete
         *****************************************************************/
        void StartSampling(int c4DChan, int speedIndex, int numSam, CallBackWhenDone callBack);

        // If you are going to "pendole" the sampling (grabbing the sampled data directedly) you
        // should call this function instead of the "StartSampling"
        void CollectSamples(int c4DChan, short speedIndex, int numSam, CallBackWhenDone callBack);

        // If you are going to Panendle sampled data (grab data directedly) you
        // should call this function instead of the "GetSingleSampledData"
        Int64 GetCountSamples();

        // The number of samples to drop
        int Samples2Drop();

        // Return the lists
        List<C4DSharedStruct> GetListOfDevices();

        void DeviceSelected(C4DSharedStruct dev);

        String GetHeadInfo(int channel, string debugString);

        /// <summary>
        /// The limit depends on the link in use, USB or serial.
        /// </summary>
        int MaxSamplePerSecondsIn(); // In limited by USB or Serial.

        void SetMonitorMode(bool modeMode);	//Monitor mode stops sync on Starts

        /// <summary>
        /// The number of offset steps is per channel and can exceed the int range, hence ulong.
        /// </summary>
        ulong NumberOfOffsetSteps(int channel);

        /// <summary>
        /// With onlyIfSampling true, the update applies only while a run is active.
        /// </summary>
        void UpdateFE(int channel, bool onlyIfSampling);

        /// <summary>
        /// Pair with RestoreState on the same channel to put settings back after temporary changes.
        /// </summary>
        void SaveDeviceState(int channel);

        void RestoreState(int channel);

        HardWareDetailsI GetHardWareDetails();

        void SetET128Reference(int channel, String debugString);

        /// <summary>
        /// Unlike the other getters, this one takes no channel.
        /// </summary>
        int GetET128Reference(String debugString);
        #endregion Interface Methods
    }
}
