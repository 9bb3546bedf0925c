/*
 * Simulates a device for testing. TestingMode keeps one C4DSettings record per channel, numbered 0
 * to 7, and each setter stores its value in that channel's record for the matching getter to read
 * back. Readings come from each record's own Random instance, giving doubles in [0, 1) or whole
 * numbers from 0 to 10 instead of measurements. The source kind is fixed at Serial, so the status
 * calls report a serial device on every channel. Sampling, connection and front-end calls do
 * nothing, and DeviceSelected only records the device for GetDevice.
 */
using System.Collections.Generic;
using System;
using ralviVo;
using GarreRa;
using Gain = GarreRa.Gain;
using ObjectFactory;
using HardWareNS = ObjectFactory.HardWareNS;

namespace C4DInterface
{
    #region class C4DSettings
    /// <summary>
    /// Holds one channel's configuration as plain properties, plus a random generator that supplies
    /// fake readings for that channel.
    /// </summary>
    internal class C4DSettings
    {
        #region Private Members
        public int Amplitude { get; set; }
        public float Offset { get; set; }
        public double Frequency { get; set; }
        public bool Headgain { get; set; }
        public bool Et126Mk2Gain { get; set; }
        public Gain.GainValueE Gain { get; set; }
        public int Filter { get; set; }
        public double ScaleOutput { get; set; }

        /// <summary>
        /// All three DataSource properties draw from this one generator, so every read advances the
        /// channel's single sequence.
        /// </summary>
        private readonly Random _rnd1 = new Random();
        #endregion
        #region Accessor Functions

        public float DataSource
        {
            get
            {
                // Narrows NextDouble's [0, 1) value to float; a value close enough to 1 rounds to
                // exactly 1.0f.
                return (float) _rnd1.NextDouble();
            }
        }

        public double DataSourceD
        {
            get
            {
                return _rnd1.NextDouble();
            }
        }

        public long DataSourceL
        {
            get
            {
                // Scales [0, 1) to [0, 10) and rounds to the nearest whole number, so 0.37 becomes
                // 3.7 and then 4. Math.Round rounds halves to even, so 2.5 gives 2, and the end
                // values 0 and 10 each cover only half as wide a range as the middle values.
                return (long) Math.Round(_rnd1.NextDouble()*10.0);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Gain starts at G1 and the numeric settings start at zero; ScaleOutput keeps its default
        /// of 0.0.
        /// </summary>
        public C4DSettings()
        {
            Amplitude = 0;
            Frequency = 0.0;
            Offset = 0.0f;
            Headgain = false;
            Et126Mk2Gain = false;
            Gain = GarreRa.Gain.GainValueE.G1;
            Filter = 0;
        }
        #endregion
    }
    #endregion
    public class TestingMode : IDevInterface
    {
        /// <summary>
        /// Sets the number of channel records, so valid channel numbers run from 0 to Maxunits - 1.
        /// </summary>
        private const int Maxunits=8;

        #region Private Members
        private readonly C4DSettings[] _mC4DSettings;

        /// <summary>
        /// Readonly and not assigned in the constructor, so the source stays Serial.
        /// </summary>
        private readonly Source _mMode=Source.Serial;

        #endregion

        #region Accesor functions

        /// <summary>
        /// Indexes the array directly, so a channel below 0 or above 7 throws
        /// IndexOutOfRangeException; every per-channel method goes through this lookup.
        /// </summary>
        private C4DSettings GetChan(int chan)
        {
            return _mC4DSettings[chan];
        }

        #endregion

        #region Public Members

        /// <summary>
        /// The device that DeviceSelected stored.
        /// </summary>
        public C4DSharedStruct GetDevice{ get { return MDevice; } }

        #endregion

        #region Protected Members

        protected C4DSharedStruct Mc4DSharedStruct;
        protected C4DSharedStruct MDevice;

        #endregion

        #region Constructor
        /// <summary>
        /// Fills every slot up front, so GetChan never returns null for channels 0 to 7.
        /// </summary>
        public TestingMode(Source mode)
        {
            _mC4DSettings=new C4DSettings[Maxunits];
            for (int i = 0; i < Maxunits; i++)
            {
                _mC4DSettings[i]=new C4DSettings();
            }
        }
        #endregion

        #region IDevInterface Members

        //Only used for status button health
        public bool IsUsbSource() { return _mMode == Source.Usb; }

        public bool IsSerialSource() { return _mMode == Source.Serial; }

        /// <summary>
        /// True for any channel, because the fixed Serial source makes IsSerialSource true.
        /// </summary>
        public bool IsThereAc4D(int channel) { return IsUsbSource() || IsSerialSource(); }

        public bool SupportEt126Mk2(int channel, string debugString) { return false; }

        //Cleanup
        public int MaxSamplePerSecondsIn() { return -1; }

        public void SetMonitorMode(bool modeMode) { }

        public long GetCountSamples() { return 0; }

        public int Samples2Drop() { return 0; }

        #region Sampled data information
        public double GetAvgSampleValue(out bool okResult)
        {
            okResult = false;
            return 0.0;
        }

        /// <summary>
        /// Draws all three values from channel 0's generator: v and rms each get a fresh value in
        /// [0, 1), the return is a whole number from 0 to 10, and okResult stays false.
        /// </summary>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            okResult = false;
            v = GetChan(0).DataSourceD;
            rms = GetChan(0).DataSourceD;
            return GetChan(0).DataSourceL;
        }

        /// <summary>
        /// Each call draws a new value from the channel's generator, so repeated reads of the same
        /// channel differ.
        /// </summary>
        public double GetSingleValue(int channel, string debugString)
        {
            return GetChan(channel).DataSourceD;
        }
        #endregion

        #region Config Get/Set
        public void SetAmplitude(int channel, int amp, string debugString)
        {
            GetChan(channel).Amplitude = amp;
        }

        public void SetOffset(int channel, float offset, string debugString)
        {
            GetChan(channel).Offset = offset;
        }

        public void SetFrequency(int channel, double frequency, string debugString)
        {
            GetChan(channel).Frequency = frequency;
        }

        public void SetHeadgain(int channel, bool gain, string debugString)
        {
            GetChan(channel).Headgain = gain;
        }

        public void SetGain(int channel, Gain.GainValueE gain, string debugString)
        {
            GetChan(channel).Gain = gain;
        }

        public void SetEt126Mk2Gain(int channel, bool gain, string debugString)
        {
            GetChan(channel).Et126Mk2Gain = gain;
        }

        public void SetOptionFilter(int channel, int filterNum, string debugString)
        {
            GetChan(channel).Filter = filterNum;
        }

        /// <summary>
        /// Returns whatever SetOptionFilter last stored for the channel, or 0 if it was never set.
        /// </summary>
        public int GetOptionFilter(int channel)
        {
            return GetChan(channel).Filter;
        }
        #endregion

        #region Intialization Members

        public void ConnectUsb()
        {

        }

        public void StartSampling(int c4DChan, int speedIndex, int numSam, CallBackWhenDone callBack)
        {

        }

        public void CollectSamples(int c4DChan, short speedIndex, int numSam, CallBackWhenDone callBack)
        {

        }

        public string GetHeadInfo(int channel, string debugString)
        {
            return "";
        }

        public List<C4DSharedStruct> GetListOfDevices()
        {
            return null;
        }

        #endregion

        #region Open/Close
        public ulong NumberOfOffsetSteps(int channel) { return 0; }

        public void UpdateFE(int channel, bool onlyIfSampling)
        {

        }

        public void SaveDeviceState(int channel)
        {

        }

        public void RestoreState(int channel)
        {

        }

        public bool NoErrorsDetected()
        {
            return true;
        }

        public void ResetErrors()
        {

        }

        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.TraceStringE, debug);
        }
        #endregion

        #region Debugging commands

        public double Zero(int chan, string debugString)
        {
            TraceString(debugString);
            return 0.0;
        }

        public void StopSampling()
        {

        }

        public void DisConnectUsb()
        {

        }

        /// <summary>
        /// Returns the channel's stored gain, which is G1 until SetGain changes it.
        /// </summary>
        public Gain.GainValueE GetGain(int channel)
        {
            return GetChan(channel).Gain;
        }

        /// <summary>
        /// The amplitude is stored as an int and widened to double on return.
        /// </summary>
        public double GetAmplitude(int channel, string debugString)
        {
            return GetChan(channel).Amplitude;
        }

        public float GetOffset(int channel, string debugString)
        {
            return GetChan(channel).Offset;
        }

        public virtual double GetFrequency(int channel, string debugString)
        {
            return GetChan(channel).Frequency;
        }

        public double GetScaleOutput(int channel, string debugString)
        {
            return GetChan(channel).ScaleOutput;
        }


        /// <summary>
        /// Stores the value as given, with no range check, for GetScaleOutput to return.
        /// </summary>
        public void SetScaleOutput(int channel, double volatage, string debugString)
        {
            GetChan(channel).ScaleOutput = volatage;
        }

        public bool GetHeadgain(int channel, string debugString)
        {
            return GetChan(channel).Headgain;
        }

        public bool GetEt126Mk2Gain(int channel, string debugString)
        {
            return GetChan(channel).Et126Mk2Gain;
        }
        #endregion
        #region Help functions

        /// <summary>
        /// Keeps the device so GetDevice can return it.
        /// </summary>
        public void DeviceSelected(C4DSharedStruct dev)
        {
            MDevice = dev;
        }

        public HardWareNS.HardWareDetailsI GetHardWareDetails()
        {
            return null;
        }

        public void SetET128Reference(int channel, string debugString)
        {
         }

        /// <summary>
        /// Returns -1, and SetET128Reference stores nothing, so no reference is ever reported.
        /// </summary>
        public int GetET128Reference(string debugString)
        {
            return -1;
        }
        #endregion
        #endregion
    } //class TestingMode

 }
