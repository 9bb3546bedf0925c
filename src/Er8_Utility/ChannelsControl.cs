/*
 * Shows one device channel's settings as a row of controls and keeps them in a per-channel
 * C4DSetings object that the controls write into and the device is read into. The constructor
 * fills the drop-downs for the head type, then reads the current values from the device over
 * IDevInterface. Apply (or Apply and Zero) sends the changed values, then reads the device back so
 * the controls and status line show what it now holds. When "Link all Channels" is checked, each
 * edit or button press goes to the parent Er8Utility as a SettingValues message instead.
 * UpdateValue applies such a message to both the settings object and the matching control.
 * WriteToDisk and ReadFromDisk save and restore the settings as one XML block.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using C4DInterface;
using VelveZo.Helpers;
using Er8_Utility.Forms;
using ralviVo;

namespace Er8_Utility
{
    public partial class ChannelsControl : UserControl
    {
        /// <summary>
        /// Says which setting or action a SettingValues message carries; UpdateValue switches on
        /// it, and the ApplyButton and ZeroButton members carry no value.
        /// </summary>
        public enum SettingsE
        {
            AmpValue,
            HgValue,
            RangeValue,
            FilterValue,
            ApplyButton,
            ZeroButton,
            LinkCheckBox,
            Et126Mk2Box
        }
        /// <summary>
        /// Copied from the FrontEndsDevice in the constructor; it enables the SG checkbox, adds the
        /// SG part to the status line and decides whether WriteToDisk writes the ET126MK2 element.
        /// </summary>
        private bool SysGainHeadExist
        {
            get;
            set;
        }
        /// <summary>
        /// A message passed to the parent when channels are linked. Each constructor sets Settings
        /// and at most one payload, and the other payloads keep their defaults (0, false, default
        /// FilterE), so a reader must pick the field that matches Settings.
        /// </summary>
        public class SettingValues
        {
            public SettingValues(SettingsE setting)
            {
                Settings = setting;
            }

            public SettingValues(SettingsE setting, int v)
            {
                Settings = setting;
                Int32Value = v;
            }

            public SettingValues(SettingsE setting, bool v)
            {
                Settings = setting;
                BooleanValue = v;
            }

            public SettingValues(SettingsE setting, C4DSetings.FilterE v)
            {
                Settings = setting;
                FilterValue = v;
            }

            public SettingsE Settings
            {
                get;
                private set;
            }

            public int Int32Value
            {
                get;
                private set;
            }

            public bool BooleanValue
            {
                get;
                private set;
            }

            public C4DSetings.FilterE FilterValue
            {
                get;
                private set;
            }

        }
        /// <summary>
        /// Wraps one channel's block in the XML; ReadFromDisk also stops when it meets the end tag
        /// with this name.
        /// </summary>
        public const string StartBlock="ChannelStart";
        /// <summary>
        /// Element names for each saved value; WriteToDisk writes them and ReadFromDisk matches on
        /// them, so renaming one stops older saved files from being read back.
        /// </summary>
        private const string AmplitudeString = "Amplitude";
        private const string FreqencyString="FreqencyValue";
        private const string FullScaleOutputString="FullScaleOutputValue";
        private const string HeadGainString="HeadGain";
        private const string FilterString="Filter";
        private const string RangeString="Range";
        private const string OffSetString="OffSet";
        private const string ChannelString="Channel";
        private const string Et126Mk2String="ET126MK2";
        /// <summary>
        /// Holds this channel's values; control handlers write into it, and UpdateSettings reads
        /// its Update flags to choose which device commands to send.
        /// </summary>
        private readonly C4DSetings _mCurrentSettings;
        private readonly IDevInterface _mInterface;
        private readonly Er8Utility _mParent;
        /// <summary>
        /// The last full status text built by StringUpdate; StringUpdate(true) only shows it again.
        /// </summary>
        private string _mCurrentStatus="";
        /// <summary>
        /// Hardware version given to the constructor; only GetHeadInfo reads it.
        /// </summary>
        private readonly double _mVersion;
        private readonly HeadType mHeadType;
        /// <summary>
        /// Re-entry guard: UpdateSettings returns at once while an earlier call is still sending
        /// commands.
        /// </summary>
        private bool _updatingSettings;
        private readonly bool sampling;


        /// <summary>
        /// Order matters here: the head type and SysGainHeadExist are taken before the controls are
        /// built and filled, and the drop-downs are filled before ReadSettingOnStartUp, because
        /// UpdateUi sets SelectedIndex on them and an index past the item count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ChannelsControl(double version, int channel, IDevInterface parentInterface, bool onlyChannel, Er8Utility parent,
            bool firstChannel, FrontEndsDevice frontEndsDevice)
        {
            _mVersion = version;
            SysGainHeadExist = frontEndsDevice.SysGainHeadExist;
            mHeadType = frontEndsDevice.Headtype;
            InitializeComponent();
            _mInterface = parentInterface;
            _mParent = parent;
            _mCurrentSettings = new C4DSetings(channel, mHeadType);
            // The channel number is zero-based and shown plus one, e.g. channel 2 on an EA010 head
            // gives "Channel 3 (EA010)"; a lone channel is always labelled 1.
            if (!onlyChannel)
            {
                ChannelLabel.Text = "Channel " + (channel + 1) +" ("+ mHeadType + ")" ;
            }
            else
            {
                ChannelLabel.Text = "Channel 1 ("+ mHeadType + ")" ;
            }
            // With a single channel there is nothing to link, so the checkbox is both hidden and
            // disabled.
            if (onlyChannel)
            {
                LinkedCheckBox.Enabled = false;
                LinkedCheckBox.Visible = false;
            }
            SetDefaultButton.Enabled = false;
            SetDefaultButton.Visible = false;
            // The SG checkbox is usable only when the front end reports the gain head; the
            // designer also starts it hidden.
            ET126MK2_CheckBox.Enabled = SysGainHeadExist;
            // The item index is cast straight to and from FilterE, so the item at index i stands
            // for the FilterE whose numeric value is i, and this order must match the enum.
            FilterComboBox.Items.Clear();
            
            FilterComboBox.Items.Add("1 Hz");
            FilterComboBox.Items.Add("10 Hz");
            FilterComboBox.Items.Add("OFF");

            // The index is the range index that Gain2Index and Index2Gain convert to and from a
            // device gain; the labels match those StringUpdate builds for the same head type.
            RangeComboBox.Items.Clear();
            if (mHeadType == HeadType.EA010)
            {
                RangeComboBox.Items.Add("0.10 V");
                RangeComboBox.Items.Add("1.0 V");
                RangeComboBox.Items.Add("10.0 V");
            }
            else
            {

                RangeComboBox.Items.Add("0.05 V");
                RangeComboBox.Items.Add("0.5 V");
                RangeComboBox.Items.Add("5.0 V");
            }
            // Offers 5 to 100 in steps of 5 (20 items); the box also accepts typed values, which
            // AmpComboBox_Validating checks against the C4DSetings bounds.
            AmpComboBox.Items.Clear();
            for (var i = 5; i <= 100; i = i + 5)
            {
                AmpComboBox.Items.Add(i.ToString());
            }
            
            ReadSettingOnStartUp();
            // Disabling happens after the read, so these controls still show the device values.
            // EA010 heads lock amplitude and HG, which ReadSettingOnStartUp also skips for them;
            // ET128 heads leave only the offset and SG controls enabled and show an amplitude of
            // 100.
            if (mHeadType == HeadType.EA010)
            {
                AmpComboBox.Enabled = false;
                AmplitudeLabel.Enabled = false;
                HG_ONCheckBox.Enabled = false;
            }
            else if (mHeadType == HeadType.ET128)
            {
                AmpComboBox.Enabled = false;
                AmplitudeLabel.Enabled = false;
                FilterComboBox.Enabled = false;
                HG_ONCheckBox.Enabled = false;
                RangeComboBox.Enabled = false;
                AmpComboBox.Text = "100";
            }

            // Builds the status line from the values just read from the device.
            StringUpdate(false);
        }


        /// <summary>
        /// Returns the zero-based channel number this control was built for.
        /// </summary>
        public int RawChannelNumber()
        {
            return _mCurrentSettings.Channel;
        }

        /// <summary>
        /// Only puts the cached status text back on the label; nothing is re-read or reformatted.
        /// </summary>
        public void FreqencyHasBeenUpdates()
        {
            StringUpdate(true);
        }


        /// <summary>
        /// Builds the status text, e.g. amplitude 50, offset 1.5, HG on, range index 2 on a
        /// non-EA010 head and filter F10 give "Device State: Amplitude(%): 50, Offset(%): 1.5,  HG
        /// On,  Range: 5.0 V,  Filter: 10 Hz".
        /// </summary>
        private void StringUpdate(bool freqOnly = false)
        {
            const string space = ",  ";

            if (freqOnly)
            {
                StatusLabel.Text = _mCurrentStatus;
                return;
            }
            //amplitude
            string ampString = "Amplitude(%): " + _mCurrentSettings.AmplitudeValue;

            //offset
            string offSet = ", Offset(%): " + _mCurrentSettings.OffSet.ToString(CultureInfo);


            //head gain
            string hgString = "HG " + ((!_mCurrentSettings.HeadGain) ? "Off" : "On");
            // The SG state joins the HG part, giving "HG On, SG Off" when the gain head exists.
            if (SysGainHeadExist)
            {
                hgString += ", SG " + ((!_mCurrentSettings.Et126Mk2Gain) ? "Off" : "On");
            }

            //range
            string temp;
            // An index outside 0–2 falls back to the top range label for the head type, e.g. index
            // 3 on an EA010 head shows "10.0 V".
            if (mHeadType == HeadType.EA010)
            {
                switch (_mCurrentSettings.Range) // 0 is 100mv, 1 is 1V, 2 is 10V
                {
                    case 0:
                        temp = "0.10 V";
                        break;
                    case 1:
                        temp = "1.0 V";
                        break;
                    case 2:
                        temp = "10.0 V";
                        break;
                    default:
                        temp = "10.0 V";
                        break;
                }
            }
            else
            {
                switch (_mCurrentSettings.Range) // 0 is 50mv, 1 is 500mV, 2 is 5V
                {
                    case 0:
                        temp = "0.05 V";
                        break;
                    case 1:
                        temp = "0.5 V";
                        break;
                    case 2:
                        temp = "5.0 V";
                        break;
                    default:
                        temp = "5.0 V";
                        break;
                }
            }
            string rangeString = "Range: " + temp;

            // A FilterE value other than the three listed leaves the text empty, giving "Filter:
            // ".
            string filtertemp="";
            switch (_mCurrentSettings.Filter)
            {
                case C4DSetings.FilterE.F1:
                    filtertemp = "1 Hz";
                    break;
                case C4DSetings.FilterE.F10:
                    filtertemp = "10 Hz";
                    break;
                case C4DSetings.FilterE.FOff:
                    filtertemp = "off";
                    break;
               
            }
            var filterString = "Filter: " + filtertemp;

             _mCurrentStatus = "Device State: " + ampString 
                + offSet + space + hgString + space + rangeString + space+
                filterString;
            StatusLabel.Text = _mCurrentStatus;
        }

        /// <summary>
        /// Copies the settings into the controls. Range must be 0–2 and Filter a valid item index,
        /// or setting SelectedIndex throws. Setting Checked or SelectedIndex can raise the
        /// controls' change handlers, which write the same value back and, when LinkedCheckBox is
        /// already checked, forward it to the parent.
        /// </summary>
        private void UpdateUi()
        {
            HG_ONCheckBox.Checked = _mCurrentSettings.HeadGain;
            AmpComboBox.Text = _mCurrentSettings.AmplitudeValue.ToString();
            FilterComboBox.SelectedIndex = (int)_mCurrentSettings.Filter;
            ZeroTextBox.Text = _mCurrentSettings.OffSet.ToString(CultureInfo);
            RangeComboBox.SelectedIndex = _mCurrentSettings.Range;
            // LinkedCheckBox is wired to Click, not CheckedChanged, so setting it here does not
            // call SetLinkStatus back on the parent.
            LinkedCheckBox.Checked = _mParent.AreAllChannelsLinked();
            ET126MK2_CheckBox.Checked = _mCurrentSettings.Et126Mk2Gain;
        }

        /// <summary>
        /// Works only when the interface is a SerialInterfaceC4D. ET128 heads read only frequency,
        /// offset and range; EA010 heads also read scale output and filter; other heads also read
        /// amplitude and head gain. Values read here replace any edits not yet applied.
        /// </summary>
        private void ReadSettingOnStartUp()
        {
            if (!(_mInterface is SerialInterfaceC4D))
            {
                DebugAssertError.Assert0("ReadSettingOnStartUp, mInterface was null");
                return;
            }
            // Switches the interface buffer off while reading; the buffer is switched back on at
            // the end only when this call returned true.
            var turnBufferOn = ((SerialInterfaceC4D)_mInterface).TurnBufferOn(false);
            if (mHeadType != HeadType.ET128)
            {
                if (mHeadType != HeadType.EA010)
                {
                    // The amplitude from the device is truncated to int by the cast.
                    _mCurrentSettings.AmplitudeValue = (int) _mInterface.GetAmplitude(_mCurrentSettings.Channel, "Get amp ");
                    _mCurrentSettings.HeadGain = _mInterface.GetHeadgain(_mCurrentSettings.Channel, "Get headgain ");
                }
                _mCurrentSettings.FullScaleOutputValue = (float) _mInterface.GetScaleOutput(
                    _mCurrentSettings.Channel, "Get Scale Output ");
                _mCurrentSettings.Filter =
                    _mCurrentSettings.FilterValue(_mInterface.GetOptionFilter(_mCurrentSettings.Channel));
            }
            _mCurrentSettings.FreqencyValue = (float) _mInterface.GetFrequency(_mCurrentSettings.Channel, "Get freq ");
            _mCurrentSettings.OffSet = _mInterface.GetOffset(_mCurrentSettings.Channel, "Get headgain ");
            // Turns the device gain into the 0–2 index the Range drop-down uses.
            _mCurrentSettings.Range =
                Serial_C4D_Helpers.Gain2Index(_mInterface.GetGain(_mCurrentSettings.Channel));
            UpdateUi();

            if (turnBufferOn)
            {
                ((SerialInterfaceC4D)_mInterface).TurnBufferOn(true);
            }
        }

        /// <summary>
        /// Copies only amplitude, frequency and head gain from the saved point into the settings
        /// and controls; nothing is sent to the device here. The buffer is switched off and back on
        /// as in ReadSettingOnStartUp.
        /// </summary>
        public void SetUserValuesOnStartUp(Er8Utility.LastPointSeen data)
        {
            if (!(_mInterface is SerialInterfaceC4D))
            {
                DebugAssertError.Assert0("ReadSettingOnStartUp, mInterface was null");
                return;
            }
            var turnBufferOn = ((SerialInterfaceC4D)_mInterface).TurnBufferOn(false);
            _mCurrentSettings.AmplitudeValue = data.Amp;
            _mCurrentSettings.FreqencyValue = data.Freqency;
            _mCurrentSettings.HeadGain = data.GainOn;

            UpdateUi();

            if (turnBufferOn)
            {
                ((SerialInterfaceC4D)_mInterface).TurnBufferOn(true);
            }
        }

        /// <summary>
        /// Sends the changed values, reads the device back so the controls show what it holds, then
        /// rebuilds the status text.
        /// </summary>
        public void ApplyButtonAction()
        {
            UpdateSettings();
            ReadSettingOnStartUp();
            StringUpdate();
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // When linked, this channel applies nothing itself; the request goes to the parent
            // instead.
            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.ApplyButton));
                return;
            }
            ApplyButtonAction();
        }

        /// <summary>
        /// Each Update flag picks one device command, and its Applied call runs before that
        /// command. ET128 heads skip amplitude, scale output, head gain and filter, but frequency,
        /// offset and range are still sent. UpdateFE runs once at the end and only if any command
        /// was sent, e.g. a change to the offset alone gives one SetOffset followed by one
        /// UpdateFE.
        /// </summary>
        private void UpdateSettings()
        {
            if (_updatingSettings)
            {
                return;
            }
            var skip = mHeadType == HeadType.ET128;
            _updatingSettings = true;
            var update = false;
            if (_mCurrentSettings.UpdateAmplitude&&(!skip))
            {
                _mCurrentSettings.AppliedAmplitude();
                _mInterface.SetAmplitude(_mCurrentSettings.Channel, _mCurrentSettings.AmplitudeValue,
                    "set amp " + _mCurrentSettings.AmplitudeValue);
                update = true;
            }
            
            // Frequency and scale output changes also refresh the parent's frequency label.
            if (_mCurrentSettings.UpdateFreqency )
            {
                _mCurrentSettings.AppliedFreqency();
                _mInterface.SetFrequency(_mCurrentSettings.Channel, _mCurrentSettings.FreqencyValue,
                    "set freq " + _mCurrentSettings.FreqencyValue);
                update = true;
                _mParent.SetFreqencyLabel();
            }
            if (_mCurrentSettings.UpdateFullScaleOutputChanged&&(!skip))
            {
                _mCurrentSettings.AppliedFullScaleOutput();
                _mInterface.SetScaleOutput(_mCurrentSettings.Channel, _mCurrentSettings.FullScaleOutputValue,
                    "set fullScale " + _mCurrentSettings.FullScaleOutputValue);
                update = true;
                _mParent.SetFreqencyLabel();
            }
            if (_mCurrentSettings.UpdateHeadGain&&(!skip))
            {
                _mCurrentSettings.AppliedHeadGain();
                _mInterface.SetHeadgain(_mCurrentSettings.Channel, _mCurrentSettings.HeadGain,
                    "set headgain " + ((_mCurrentSettings.HeadGain) ? "on" : "off"));
                update = true;
                
            }
            if (_mCurrentSettings.UpdateFilter&&(!skip))
            {
                _mCurrentSettings.AppliedFilter();
                _mInterface.SetOptionFilter(_mCurrentSettings.Channel, _mCurrentSettings.FilterValue(),
                    "set Filter " + _mCurrentSettings.Filter);
                update = true;
            }
            if (_mCurrentSettings.UpdateOffSet)
            {
                _mCurrentSettings.AppliedOffSet();
                _mInterface.SetOffset(_mCurrentSettings.Channel, _mCurrentSettings.OffSet,
                    "set Offset " + _mCurrentSettings.OffSet);
                update = true;
            }
            if (_mCurrentSettings.UpdateRange)
            {
                _mCurrentSettings.AppliedRange();
                // Converts the 0–2 range index back into the gain value the device takes.
                _mInterface.SetGain(_mCurrentSettings.Channel, 
                    Serial_C4D_Helpers.Index2Gain(_mCurrentSettings.Range), 
                    "set range " + _mCurrentSettings.Range);
             update = true;
            }
            if (update)
            {
                _mInterface.UpdateFE(_mCurrentSettings.Channel,sampling);
            }
            _updatingSettings = false;
        }

        /// <summary>
        /// Reuses the Validating handler with null arguments; that handler never reads e, so null
        /// is fine. The same pattern is used for the range and amplitude boxes.
        /// </summary>
        private void FilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterComboBox_Validating(sender, null);
        }

        private void FilterComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _mCurrentSettings.Filter = (C4DSetings.FilterE)FilterComboBox.SelectedIndex;
            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.FilterValue, _mCurrentSettings.Filter));
            }
        }

        private void RangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RangeComboBox_Validating(sender, null);
        }

        private void RangeComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _mCurrentSettings.Range = RangeComboBox.SelectedIndex;
            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.RangeValue, _mCurrentSettings.Range));
            }
        }

        /// <summary>
        /// Parses with the invariant format, so "1.5" is accepted and "1,5" is not. Values from
        /// -100 to 100 inclusive are stored; anything else, e.g. "150", restores the last accepted
        /// offset text. The offset is not forwarded to linked channels.
        /// </summary>
        private void ZeroTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float value;
            bool result = float.TryParse(ZeroTextBox.Text, NumberStyles.Float, CultureInfo, out value);
            if ((result) && (value >= -100 && value <= 100))
            {
                _mCurrentSettings.OffSet = value;
            }
            else
            {
                ZeroTextBox.Text = _mCurrentSettings.OffSet.ToString(CultureInfo);
            }
        }

        private void AmpComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            AmpComboBox_Validating(sender, null);
        }

        /// <summary>
        /// Enter commits a typed amplitude without leaving the box.
        /// </summary>
        private void AmpComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                AmpComboBox_Validating(sender, null);
            }
        }

        /// <summary>
        /// A typed value that is not a number or lies outside MinAmplitudeValue..MaxAmplitudeValue
        /// restores the stored amplitude. The linked forward runs either way, so typing "abc" still
        /// sends the current amplitude to the parent.
        /// </summary>
        private void AmpComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int num;
            bool result = int.TryParse(AmpComboBox.Text, out num);
            if (result && (num >= C4DSetings.MinAmplitudeValue && num <= C4DSetings.MaxAmplitudeValue))
            {
                _mCurrentSettings.AmplitudeValue = num;
            }
            else
            {
                AmpComboBox.Text = _mCurrentSettings.AmplitudeValue.ToString();
            }

            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.AmpValue, _mCurrentSettings.AmplitudeValue));
            }
        }

        /// <summary>
        /// Applies a message from the parent by setting both the settings object and the matching
        /// control. ApplyButton and ZeroButton run the actions directly, without the link check
        /// done in the click handlers.
        /// </summary>
        public void UpdateValue(SettingValues value)
        {
            // Int32Value is read up front, but only AmpValue and RangeValue messages fill it.
            var i = value.Int32Value;
            switch (value.Settings)
            {
                case SettingsE.AmpValue:
                    _mCurrentSettings.AmplitudeValue = i;
                    AmpComboBox.Text = i.ToString();
                    return;
                case SettingsE.HgValue:
                    _mCurrentSettings.HeadGain = value.BooleanValue;
                    HG_ONCheckBox.Checked = value.BooleanValue;
                    return;
                case SettingsE.RangeValue:
                    _mCurrentSettings.Range = value.Int32Value;
                    RangeComboBox.SelectedIndex = value.Int32Value;
                    return;
                case SettingsE.FilterValue:
                    _mCurrentSettings.Filter = value.FilterValue;
                    FilterComboBox.SelectedIndex = (int)value.FilterValue;
                    return;
                case SettingsE.ApplyButton:
                    ApplyButtonAction();
                    return;
                case SettingsE.ZeroButton:
                    ZeroAction();
                    return;
                case SettingsE.LinkCheckBox:
                    LinkedCheckBox.Checked = value.BooleanValue;
                    return;
                // The checkbox is still ticked without the gain head, but its CheckedChanged
                // handler then ignores the change, so the settings keep their SG value.
                case SettingsE.Et126Mk2Box:
                    if (!SysGainHeadExist)
                    {
                        ET126MK2_CheckBox.Enabled = false;
                    }
                    ET126MK2_CheckBox.Checked = value.BooleanValue;
                    return;

            }
        }

        /// <summary>
        /// Applies the settings with the filter forced off, then opens the zero dialog. The filter
        /// is restored and applied again only after OK, e.g. F10 becomes FOff for zeroing and goes
        /// back to F10; on cancel the filter stays off. The new offset goes into the settings and
        /// the text box, and this method sends no SetOffset for it itself.
        /// </summary>
        public void ZeroAction()
        {
            //turn of values if using 1Hz or 10 Hz
            _mCurrentSettings.PreSampling();
            var currentFilter = _mCurrentSettings.Filter;
            if (currentFilter != C4DSetings.FilterE.FOff)
            {
                _mCurrentSettings.Filter = C4DSetings.FilterE.FOff;
            }
            ApplyButtonAction();
            var form = new C4DZeroWindow(_mCurrentSettings.Channel, _mInterface, false);
            var dialogResult= form.ShowDialog();
            if (dialogResult != DialogResult.OK)
            {
                return;
            }
            if (currentFilter != C4DSetings.FilterE.FOff)
            {
                _mCurrentSettings.Filter = currentFilter;
                ApplyButtonAction();
            }
            ZeroTextBox.Text = form.Offset().ToString(CultureInfo);
            _mCurrentSettings.OffSet = (float)form.Offset();
            StringUpdate();
        }

        /// <summary>
        /// Same linked pattern as Apply: when linked, the parent receives the request and this
        /// channel does not zero itself.
        /// </summary>
        private void ZeroButton_Click(object sender, EventArgs e)
        {
            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.ZeroButton));
                return;
            }
            ZeroAction();
        }

        private void HG_ONCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _mCurrentSettings.HeadGain = HG_ONCheckBox.Checked;
            if (LinkedCheckBox.Checked)
            {
                _mParent.UpdateAllChannel(new SettingValues(SettingsE.HgValue, _mCurrentSettings.HeadGain));
            }
        }

        private void ET126MK2_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Without the gain head the SG checkbox is ignored, so the settings keep their SG
            // value and nothing is forwarded.
            if (SysGainHeadExist)
            {
                _mCurrentSettings.Et126Mk2Gain = ET126MK2_CheckBox.Checked;
                if (LinkedCheckBox.Checked)
                {
                    _mParent.UpdateAllChannel(new SettingValues(SettingsE.Et126Mk2Box, _mCurrentSettings.Et126Mk2Gain));
                }
            }
        }

        /// <summary>
        /// The invariant number format used for every text conversion, so saved XML and typed
        /// offsets use '.' on any locale; the field's name hides the CultureInfo type, hence the
        /// fully qualified name on the right.
        /// </summary>
        public static NumberFormatInfo CultureInfo = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Writes one block, e.g.
        /// &lt;ChannelStart&gt;&lt;Channel&gt;Channel2&lt;/Channel&gt;&lt;Amplitude&gt;50&lt;/Amplitude&gt;…&lt;/ChannelStart&gt;.
        /// Booleans are written as "True" or "False", which bool.Parse reads back; the filter is
        /// written as its enum number; the ET126MK2 element is written only when the gain head
        /// exists.
        /// </summary>
        public void WriteToDisk(XmlWriter writer)
        {
            writer.WriteStartElement(StartBlock);
            writer.WriteElementString(ChannelString,ChannelString+_mCurrentSettings.Channel.ToString(CultureInfo));
            writer.WriteElementString(AmplitudeString,_mCurrentSettings.AmplitudeValue.ToString(CultureInfo));
            writer.WriteElementString(FreqencyString,_mCurrentSettings.FreqencyValue.ToString(CultureInfo));
            writer.WriteElementString(FullScaleOutputString, _mCurrentSettings.FullScaleOutputValue.ToString(CultureInfo));
            writer.WriteElementString(HeadGainString, _mCurrentSettings.HeadGain.ToString());
            writer.WriteElementString(FilterString, ((int)_mCurrentSettings.Filter).ToString(CultureInfo));
            writer.WriteElementString(RangeString, _mCurrentSettings.Range.ToString(CultureInfo));
            writer.WriteElementString(OffSetString, _mCurrentSettings.OffSet.ToString(CultureInfo));
            if (SysGainHeadExist)
            {
                writer.WriteElementString(Et126Mk2String, _mCurrentSettings.Et126Mk2Gain.ToString());
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads forward from the reader's position: at each known start element it steps onto the
        /// text node and parses it. An unknown element or the StartBlock end tag ends the loop, and
        /// Read() runs once more before done is checked. A parse error, e.g. an empty element, is
        /// reported and stops reading, keeping the values already read; UpdateUi runs in every
        /// case.
        /// </summary>
        public void ReadFromDisk(XmlReader reader)
        {
            var done = false;
            try
            {
                while ((reader.Read()) && !done)
                {
                    if (reader.IsStartElement())
                    {
                        Console.WriteLine(reader.Name);
                        switch (reader.Name)
                        {
                            case AmplitudeString:
                                reader.Read();
                                _mCurrentSettings.AmplitudeValue = int.Parse(reader.Value, CultureInfo);
                                break;
                            case FreqencyString:
                                reader.Read();
                                _mCurrentSettings.FreqencyValue = float.Parse(reader.Value, CultureInfo);
                                // Loaded frequency and scale output values also make the parent
                                // refresh its drop-down.
                                _mParent.SetDropDownBox();
                                break;
                            case FullScaleOutputString:
                                reader.Read();
                                _mCurrentSettings.FullScaleOutputValue = float.Parse(reader.Value, CultureInfo);
                                _mParent.SetDropDownBox();
                                break;
                            case HeadGainString:
                                reader.Read();
                                _mCurrentSettings.HeadGain = bool.Parse(reader.Value);
                                break;
                            case Et126Mk2String:
                                reader.Read();
                                _mCurrentSettings.Et126Mk2Gain = bool.Parse(reader.Value);
                                break;
                            case FilterString:
                                reader.Read();
                                _mCurrentSettings.Filter = (C4DSetings.FilterE)(int.Parse(reader.Value, CultureInfo));
                                break;
                            case RangeString:
                                reader.Read();
                                _mCurrentSettings.Range = int.Parse(reader.Value, CultureInfo);
                                break;
                            case OffSetString:
                                reader.Read();
                                _mCurrentSettings.OffSet = float.Parse(reader.Value, CultureInfo);
                                break;
                            // The channel element is stepped over; a block is not matched to a
                            // channel by its saved number.
                            case ChannelString:
                                reader.Read();
                                break;
                            default:
                                done = true;
                                break;
                        }
                    }
                    else
                    {
                        if (reader.Name == StartBlock)
                        {
                            done = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugAssertError.Assert0("ReadFromDisk:," + e.Message);
            }
            UpdateUi();
        }

        /// <summary>
        /// Asks the parent to copy this channel's settings, passing only the channel number.
        /// </summary>
        private void SetDefaultButton_Click(object sender, EventArgs e)
        {
            _mParent.CloneSettings(_mCurrentSettings.Channel);
        }

        /// <summary>
        /// Returns a clone of the settings; the as-cast yields null if Clone returns some other
        /// type.
        /// </summary>
        public C4DSetings CopySettings()
        {
            return _mCurrentSettings.Clone() as C4DSetings;
        }

        /// <summary>
        /// Copies every setting from newSettings, sends the changes, reads the device back, then
        /// rebuilds the status text and refreshes the controls.
        /// </summary>
        public void UpdateSettings(C4DSetings newSettings)
        {
            _mCurrentSettings.UpdateAllSettings(newSettings);
            UpdateSettings();
            ReadSettingOnStartUp();
            StringUpdate();
            UpdateUi();
        }

        /// <summary>
        /// Click fires after the checkbox has toggled, so Checked already holds the new state
        /// passed to the parent.
        /// </summary>
        private void LinkedCheckBox_Click(object sender, EventArgs e)
        {
            _mParent.SetLinkStatus(LinkedCheckBox.Checked);
        }

        public void SetLinkedState(bool linkedState)
        {
            LinkedCheckBox.Checked = linkedState;
        }
        public string GetHeadInfo(out bool worked)
        {
            worked = false;
            var sb = new StringBuilder();
            // Below version 25 a notice line comes before the device's reply; the device is
            // queried in both cases.
            if (_mVersion < 25)
            {
                sb.AppendLine("This function is not available on this version of the hardware("+_mVersion+")");
            }
            worked = true;
            sb.AppendLine(_mInterface.GetHeadInfo(_mCurrentSettings.Channel,"Get headgain "));
            
            return sb.ToString();
        }
    }
}
