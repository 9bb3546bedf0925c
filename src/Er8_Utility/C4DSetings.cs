using System;
using VelveZo.Helpers;

namespace Er8_Utility
{
    /// <summary>
    /// This class is used to keep track of changes to the c4d P inputs
    /// </summary>
    [Serializable]
    public class C4DSetings : ICloneable
    {
        /// <summary>
        /// These limits are published for callers. None of the setters below clamp values to them.
        /// </summary>
        public const int MinFreqencyValueKhz = 2;
        public const int MaxFreqencyValueKhz = 2000;
        public const int MinAmplitudeValue = 1;
        public const int MaxAmplitudeValue = 100;

        #region Private Variables

        /// <summary>
        /// Frequency and full-scale output are static, so their values and changed flags are shared
        /// by every instance. Clearing the flag on one instance clears it for all.
        /// MarkAllForUpdate, Clone and UpdateAllSettings never touch them.
        /// </summary>
        private static bool _mFreqencyChanged = true;
        private static bool _mFullScaleOutputChanged = true;

        private int _mChannel;
        private int _mAmplitudeValue;
        private int _mRangeValue;

        /// <summary>
        /// Float fields start at 1000 and are compared within 0.01, so a change smaller than that
        /// is ignored and raises no flag.
        /// </summary>
        private static float _mFreqencyValue = 1000f;
        private static float _mFullScaleOutputValue = 1000f;

        private bool _mHeadGain;
        private bool _mEt126Mk2Gain;
        private float _mOffSet;
        private bool _mChannelChanged;
        private bool _mAmplitudeChanged;
        private bool _mHeadChanged;
        private bool _mFilterChanged;
        private bool _mOffSetChanged;
        private bool _mRangeChanged;
        private bool _mEt126Mk2GainChanged;

        /// <summary>
        ///  Headtype is the head that is currently selected for output.  
        /// </summary>
        private readonly C4DInterface.HeadType mHeadType;

		// Filter values are Enum values
		public enum FilterE { F1, F10, FOff}
        private FilterE _mFilter;
        #endregion
        /// <summary>
        /// Flags every per-instance setting for sending. The static frequency and full-scale flags
        /// are not included.
        /// </summary>
        private void MarkAllForUpdate()
        {
            _mChannelChanged = _mAmplitudeChanged = _mHeadChanged =
                   _mFilterChanged = _mOffSetChanged = _mRangeChanged = _mEt126Mk2GainChanged = true;
        }

        /// <summary>
        /// Every new instance starts with all per-instance flags set, so the first transfer sends
        /// the full state.
        /// </summary>
        public C4DSetings(int myChannel, C4DInterface.HeadType headType)
		{
            mHeadType = headType;
            _mChannel = myChannel;
            _mAmplitudeValue = 50; // Defualt amplitude is assigned to 50.  This means it starts halfway on the range from 0-100 percents.
			_mHeadGain = false;
            _mEt126Mk2Gain = false;
			_mFilter = FilterE.F10;
			_mOffSet = 0f;
            // Default range is 5. The filter starts at F10, which FilterValue maps to 10.
            _mRangeValue = 5;
            MarkAllForUpdate();
        }

        /// <summary>
        /// Channel, offset and head type are not copied, so the target keeps its own channel. All
        /// flags are raised even when the values are equal.
        /// </summary>
        public void UpdateAllSettings(C4DSetings newSettings)
        {
            _mAmplitudeValue = newSettings._mAmplitudeValue;
            _mHeadGain = newSettings._mHeadGain;
            _mFilter = newSettings._mFilter;
            _mRangeValue = newSettings._mRangeValue;
            _mEt126Mk2Gain = newSettings._mEt126Mk2Gain;

            // We will consider all channel updated, should I add something to channel, which is editable, 
            // I will adjust this.
            MarkAllForUpdate();
        }
        /// <summary>
        /// The clone gets channel -1 and keeps this head type. The constructor already raises all
        /// of the clone's flags.
        /// </summary>
        public object Clone()
        {
            C4DSetings newSetting=new C4DSetings(-1, mHeadType)
                {
                    // set the current values to base.  Why not just clone the new settings?  Don't know
                    _mChannel = -1,

                    //amplitude clone//
                    _mAmplitudeValue = _mAmplitudeValue,

                    //Headgain clone, raw and ET126//
                    _mHeadGain = _mHeadGain,

                    //Filter clone//
                    _mFilter = _mFilter,

                    // Range clone//
                    _mRangeValue = _mRangeValue,

                    //Offset clone//
                    _mOffSet = _mOffSet,
                    _mEt126Mk2Gain = _mEt126Mk2Gain
                };
            //For the clone we want the state, which cause output based on relative value.  Channel of course should not be updated for such a move.

            newSetting.MarkAllForUpdate();
			return newSetting;
        }

		public void PreSampling()
		{
			// Note: to ensure values are set correctly, we need to update all depended values and they will be called
			MarkAllForUpdate();
		}
        #region Get/Sets

		/// <summary>
		/// My channel is the current channel of the
		/// system.  When changed to a new channel
		/// we need to reset the whole state of the channel settings.
		/// </summary>
		public int Channel
		{
			get { return _mChannel; }
			// The setter is private and nothing here calls it. Changing the channel raises every
			// flag and resets the offset to 0 without raising a separate offset change.
			private set
			{
				if (value != _mChannel)
				{
					_mChannel = value;
					PreSampling();
					_mOffSet = 0f;
				}
			}
		}

		/// <summary>
		/// Amplitude Value
		/// </summary>
	    public int AmplitudeValue
	    {
			//Get amplitude current value set
			get{return _mAmplitudeValue;}

			//Set amplitude, after validating range
	        set
	        {
	            //Check to insure that the value has been changed
	            if (value == _mAmplitudeValue) return;
	            
                // The value is not checked against Min/MaxAmplitudeValue, so anything outside 1 to
                // 100 is stored as given.
                _mAmplitudeValue = value;
	            _mAmplitudeChanged = true;

            }
	    }

		/// <summary>
		/// Current Value for Output frequency.
		/// </summary>
        public float FreqencyValue
		{
            get
            {
                return _mFreqencyValue;
            }
            set
            {
               // Changes within 0.01 count as no change. For example, 1000 to 1000.005 is ignored.
               // The new value is shared across all instances.
               if (Math.Abs(value - _mFreqencyValue) <= 0.01)
					return;
			    _mFreqencyValue = value;
			    _mFreqencyChanged = true;
			}
		}

        /// <summary>
		/// Current Value for Full Scale Output.
		/// </summary>
        public float FullScaleOutputValue
        {
            get
            {
                return _mFullScaleOutputValue;
            }
            set
            {
               // Uses the same 0.01 tolerance and shared static state as FreqencyValue.
               if (Math.Abs(value - _mFullScaleOutputValue) <= 0.01)
					return;
			    _mFullScaleOutputValue = value;
			    _mFullScaleOutputChanged = true;
			}
		}

		/// <summary>
		/// Headgain for raw head input.
		/// </summary>
		public bool HeadGain
		{
			// Headgain get, return Headgain
			get
			{
				return _mHeadGain;
			}

			// Headgain set, set the C4D into Headgain
			set
			{
				if (value == _mHeadGain)
					return;
				_mHeadGain = value;
				_mHeadChanged = true;
			}
		}

        /// <summary>
        /// ET126Mk2 for MK2 head input input.
        /// </summary>
        public bool Et126Mk2Gain
        {
            // Et126Mk2 get, return Et126Mk2
            get
            {
                return _mEt126Mk2Gain;
            }

            // Et126Mk2 set, set the C4D into Et126Mk2
            set
            {
                if (value == _mEt126Mk2Gain)
                    return;
                _mEt126Mk2Gain = value;
                _mEt126Mk2GainChanged = true;
            }
        }

        /// <summary>
        /// Filter of the C4D
        /// </summary>
        public FilterE Filter
		{
			// Returns the current filter value
			get
			{
				return _mFilter;
			}

			/// <summary>
			///  On filter value change it validates the new value before assignment
			///  and calling the update of filter
			/// </summary>
			set
			{
				// Equal values return early, so the flag is raised only on a real change and a
				// redundant hardware write is avoided.
				if (value == _mFilter)
					return;
				_mFilter = value;
				_mFilterChanged = true;
			}
		}
		/// <summary>
		/// Off set is the current offset added to C4Ds final value.
		/// </summary>
		public float OffSet
		{
			/// <summary>
			/// This is the expression for return off set state
			/// </summary>
			get
			{
				return _mOffSet;
			}

			/// <summary>
			/// This is the set expression of the offset.
			/// </summary>
			set
			{
				// An offset step of 0.01 or less is dropped. To reach the target, set a value that
				// differs by more than that.
				if (Math.Abs(value - _mOffSet) <= 0.01)
					return;
				_mOffSet = value;
				_mOffSetChanged = true;
			}
		}

		/// <summary>
		///  Returns the current range setting of the C4D
		/// </summary>
		public int Range
		{
			get
			{
				return _mRangeValue;
			}
			set
			{
				if (value == _mRangeValue)
					return; // No change in range, return
				_mRangeValue = value;
				_mRangeChanged = true;
			}
		}
        #endregion


        #region External status read of changes

		/// <summary>
		///  Returns the status of the amplitude changed
		/// </summary>
		public bool UpdateAmplitude
        {
			// The Update* properties only report flags. Each flag stays set until the matching
			// Applied* method clears it after the hardware write.
			get { return _mAmplitudeChanged; }
        }

		/// <summary>
		/// Returns the status of the channel change
		/// </summary>
	    public bool UpdateChannel
        {
		    get { return _mChannelChanged; }
        }

        /// <summary>
        /// Returns the status of the full scale output change
        /// </summary>
        public bool UpdateFullScaleOutputChanged
        {
            get { return _mFullScaleOutputChanged; }
        }

		/// <summary>
		/// Report the status of the current frequency
		/// </summary>
	    public bool UpdateFreqency
        {
            get { return _mFreqencyChanged; }
        }

		/// <summary>
		/// Checkbox of the head gain changed
		/// </summary>
	    public bool UpdateHeadGain
        {
            get { return _mHeadChanged; }
        }

        /// <summary>
        /// Checkbox of the headgain changed
        /// </summary>
        public bool UpdateEt126Mk2Gain
        {
            get { return _mEt126Mk2GainChanged; }
        }

        /// <summary>
        /// Checkbox for the filter changed
        /// </summary>
	    public bool UpdateFilter
        {
            get { return _mFilterChanged; }
        }

		/// <summary>
		/// Report the status of the off set change state
		/// </summary>
	    public bool UpdateOffSet
        {
            get { return _mOffSetChanged; }
        }

		/// <summary>
		/// Report the status of the range value changed
		/// </summary>
	    public bool UpdateRange
        {
            get { return _mRangeChanged; }
        }

        #endregion

        #region External Settings Reset
        /// <summary>
        /// Reset the amplitude
        /// </summary>
	    public void AppliedAmplitude()
        {
            _mAmplitudeChanged = false;
        }

        /// <summary>
        /// Reset the channel value
        /// </summary>
	    public void AppliedChannel()
        {
            _mChannelChanged = false;
        }

		 /// <summary>
		/// Reset frequency
		/// </summary>
	    public void AppliedFreqency()
        {
		    // This clears a static flag, so it clears the pending frequency change for every
		    // instance.
		    _mFreqencyChanged = false;
        }

        /// <summary>
        /// Reset full scale output
        /// </summary>
        public void AppliedFullScaleOutput()
        {
            // This is static as well, so it clears the full-scale change on every instance.
            _mFullScaleOutputChanged = false;
        }

		/// <summary>
		/// Reset head gain
		/// </summary>
	    public void AppliedHeadGain()
        {
            _mHeadChanged = false;
        }

        /// <summary>
        /// Reset et126 Mk2 gain
        /// </summary>
        public void AppliedEt126Mk2Gain()
        {
            _mEt126Mk2GainChanged = false;
        }

		/// <summary>
		/// Reset sensor input filter
		/// </summary>
	    public void AppliedFilter()
        {
            _mFilterChanged = false;
        }

		/// <summary>
		/// Reset off set changes
		/// </summary>
	    public void AppliedOffSet()
        {
            _mOffSetChanged = false;
        }

		/// <summary>
		/// Reset teh range value
		/// </summary>
	    public void AppliedRange()
        {
            _mRangeChanged = false;
        }

        #endregion

        /// <summary>
        /// Allows convenient access to compare the current filter value
        /// by the caller.
        /// </summary>
        /// <returns>This is the current value of the filter for internal switch in Filter_Changed</returns>
        public int FilterValue()
        {
            // FOff maps to 10000, which is the default branch, so any value other than F1 or F10
            // reads as 10000.
            switch (_mFilter)
            {
                case FilterE.F1: return Serial_C4D_Helpers.Filter_1_hz;
                case FilterE.F10: return Serial_C4D_Helpers.Filter_10_hz;
                default: return Serial_C4D_Helpers.Filter_OFF;
            }
        }
		/// <summary>
		/// This is the inverse of FilterValue(): 1 gives F1 and 10 gives F10. Any other number,
		/// including 10000, gives FOff.
		/// </summary>
		public FilterE FilterValue(int value)
		{
			switch (value)
			{
				case Serial_C4D_Helpers.Filter_1_hz: return FilterE.F1;
				case Serial_C4D_Helpers.Filter_10_hz: return FilterE.F10;
				default: return FilterE.FOff;
			}
		}

	}
}
