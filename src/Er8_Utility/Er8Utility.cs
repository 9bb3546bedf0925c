/*
 * Runs the main window of a configurator for a serial detector. At construction it finds a device
 * and binds either a serial interface or an analysis-mode object, builds one channel control per
 * device channel in a flow panel, and prepares a live chart. Two WinForms timers do the ongoing
 * work: one copies the interface's text buffer into a log box, and the other samples one channel
 * into a scrolling chart. Frequency and full-scale output live in one settings object shared by
 * all channels, and the apply button pushes it to the device. Settings files are XML, written and
 * read by walking the channel controls in panel order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using Er8_Utility.Forms;
using Microsoft.Win32;
using SoftwareUpdateLibrary;
using C4DInterface;
using System.Linq;
using SolmeZa;
using SolmeZa.Dialogs;
using System.Xml;
using ralviVo;
using WelcomeCenterSettings = SolmeZa.Dialogs.WelComeCenterSettings;

namespace Er8_Utility
{
    public sealed partial class Er8Utility : CommonFormHelpers
    {

        /// <summary>
        /// Spacing, in seconds, between X axis labels. FindMinMaxPointsAndSet applies it each time
        /// it sets the time window.
        /// </summary>
        private readonly int _axisInterval = 5;
        /// <summary>
        /// The Y span is split into this many label intervals. A span of 0.4 to 2.4 V gives an
        /// interval of about 0.667.
        /// </summary>
        private readonly int _numberOfYIntervals = 3;
        /// <summary>
        /// After the tick counter passes this value, each tick drops the oldest point, so the chart
        /// settles at 51 points.
        /// </summary>
        private readonly int _maxSamples = 50;
        /// <summary>
        /// Counts sample ticks and sets the X value of each point. Nothing in this class resets it,
        /// so a restarted run carries on along the time axis.
        /// </summary>
        private int _samplerCounterTick;
        /// <summary>
        /// Seconds per tick. It matches the designer's 200 ms SampleTimer interval, so tick 25 is
        /// plotted at 5 s.
        /// </summary>
        private readonly float _timeXInterval = 0.2f;
        /// <summary>
        /// Zero-based channel that sampling reads. The value -1 means none is chosen, and
        /// SampleAndRun does nothing while it stays negative.
        /// </summary>
        private int _mSamplingChannel = -1;
        /// <summary>
        /// Path of the last settings file opened or saved. UpdateAppName shows its file part in the
        /// title, and the Shown handler skips the welcome center when it is set.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Invariant number format used to parse command-line values and full-scale text, so the
        /// decimal mark is a period whatever the user's locale.
        /// </summary>
        public static NumberFormatInfo CultureInfo = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
        /// <summary>
        /// Full-scale choices in volts. Their order matches combo indexes 0 to 2, which StartUp
        /// selects by comparing against these entries.
        /// </summary>
        readonly float[] FullScaleOutputLevels = { 1f, 2.5f, 5f };
        /// <summary>
        /// One of the two device names StartUp accepts as known, compared case-insensitively.
        /// </summary>
        private const string Er815 = "ER815";
        private const string Er825 = "ER825";
        /// <summary>
        /// Root element name of a settings file, shared by writeFile and loadFile.
        /// </summary>
        private const string Er815SettingsString = "ER815Settings";
        /// <summary>
        /// The element names on this line and the next two are shared by writeFile and loadFile, so
        /// renaming one stops existing files from being read.
        /// </summary>
        private const string mVersionString = "Version";
        private const string ChannelCountString = "ChannelCount";
        private const string ZeroOnStartupString = "ZeroAndRunOnStartupString";

        /// <summary>
        /// Command-line arguments are kept until the Shown event, when dialogs can open over the
        /// visible form.
        /// </summary>
        private string[] fileName2LoadOnStartup = null;
        private int totalArgsOnStartup = 0;

        /// <summary>
        /// Either a serial interface bound to the chosen device or an analysis-mode object. It
        /// stays null when the user quits the device selector.
        /// </summary>
        private C4DInterface.IDevInterface _mDeviceInterface;
        /// <summary>
        /// Created in StartUp after device selection unless the user quits. It supplies the channel
        /// count and the per-index channel data.
        /// </summary>
        private DeviceManager _mDeviceManager;
        /// <summary>
        /// One frequency and full-scale settings object for all channels, built from the first
        /// channel's number and head type. FreqApply_Click sends it to the device.
        /// </summary>
        private C4DSetings _mFreqency;
        /// <summary>
        /// True while SampleTimer runs. SampleAndRun flips it together with the timer.
        /// </summary>
        private bool _mSampling;
      
       
        /// <summary>
        /// Set when the serial device reports the ET128 head type. It hides the full-scale controls
        /// and shows the reference selector.
        /// </summary>
        private bool ET128Mode { get; set; }

        /// <summary>
        /// Small progress window shown during device search and configuration. CloseLoadingWindow
        /// closes it and clears this field.
        /// </summary>
        private Forms.DeviceLoading _deviceLoading;
        
        /// <summary>
        /// Holds the values parsed from command-line arguments. The matching channel control
        /// receives the whole object.
        /// </summary>
        private readonly LastPointSeen _loadPoints = new LastPointSeen();

        /// <summary>
        /// True while ReferenceMenuSetup fills and selects the reference list. This stops the
        /// change handler from sending those programmatic selections to the device.
        /// </summary>
        private bool referenceSetup;

        /// <summary>
        /// Channel, frequency, amplitude and gain passed on the command line. OkValues turns true
        /// only when all four parse.
        /// </summary>
        public class LastPointSeen
        {
            public int Amp;
            public float Freqency;
            public bool GainOn;
            public bool OkValues;
            public int Channel;
            public LastPointSeen()
            {
                OkValues = false;
            }
        }
        #region Constructor

        /// <summary>
        /// The order matters here: designer controls first, then list contents, then device
        /// discovery (which may show blocking dialogs), then the chart, the update check and the
        /// drag-drop hooks. File arguments wait for the Shown event.
        /// </summary>
        public Er8Utility(string[] fileName, int totalArgs)
        {
            InitializeComponent();

			if(Properties.Settings.Default.UpdateSettings)
			{
                // After an application upgrade, this copies the previous version's user settings
                // forward once, then clears the flag so later starts skip it.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
			}
            FreqListCombo.Items.Clear();
            // Frequencies are in kHz, matching the "Frequency(kHz)" label.
            double[] freqs = { 50, 250, 500, 750, 1000, 1250, 1500, 1750, 2000 };
            foreach (var t in freqs)
            {
                string form = "N1";
                // Values up to 100 get one decimal and larger ones none, both in the current
                // culture. For example, 50 shows as "50.0" and 1250 as "1,250" under a comma group
                // separator; rounding to 3 significant digits leaves these values unchanged.
                if (t > 100)
                    form = "N0";

                FreqListCombo.Items.Add(double.Parse(RoundToSignificantDigits(t, 3).ToString(System.Globalization.CultureInfo.InvariantCulture)).ToString(form));
            }
            
            FullScaleOutputComboBox.Items.Clear();

            foreach (var t in FullScaleOutputLevels)
            {
                // Added as invariant text, so the entries read "1", "2.5" and "5".
                FullScaleOutputComboBox.Items.Add(t.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "StartUp");
            StartUp();
            // Replaces the designer's chart area and removes its sample series, so only the live
            // Response series is ever plotted.
            SetUpGraph();
            OnStartUpSoftwareUpdates();

            // Only drops whose effect Form1_DragEnter has set to Copy reach Form1_DragDrop.
            AllowDrop = true;
            DragEnter += Form1_DragEnter;
            DragDrop += Form1_DragDrop;

            // Er8Utility_Shown uses both values once the window is visible.
            totalArgsOnStartup = totalArgs;
            fileName2LoadOnStartup = fileName;
        }
        #endregion


        /// <summary>
        /// Reads one channel's start values from command-line arguments shaped as a marker followed
        /// by channel, frequency, amplitude and gain, then passes them to that channel's control.
        /// </summary>
        private void CheckForValuesFromC4DProfilerV2(string[] data)
        {
            NumberStyles style = NumberStyles.Number;
            var n = data.Length;
            // Only exactly five tokens with the literal marker first are accepted. Any other shape
            // is ignored silently.
            if (n == 5)
            {
                if ((data[0].Equals("C4DProfilerV2")))
                {
                    var result = true;
                    // Each TryParse writes its field even when it fails, leaving zero or false.
                    // The chain stops at the first failure, and OkValues records the overall
                    // result.
                    result = int.TryParse(data[1], style, CultureInfo, out _loadPoints.Channel);
                    if (result)
                    {
                        result = float.TryParse(data[2], style, CultureInfo, out _loadPoints.Freqency);
                    }
                    if (result)
                    {
                        result = int.TryParse(data[3], style, CultureInfo, out _loadPoints.Amp);
                    }

                    if (result)
                    {
                        result = bool.TryParse(data[4], out _loadPoints.GainOn);
                    }

                    _loadPoints.OkValues = result;
                    if (result)
                    {

                        // Only the first control whose raw channel number matches gets the values.
                        // The frequency combo is then refreshed from the shared settings.
                        for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
                        {
                            var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                            if (ch != null && ch.RawChannelNumber() == _loadPoints.Channel)
                            {
                                ch.SetUserValuesOnStartUp(_loadPoints);
                                SetDropDownBox();
                                break;
                            }
                        }
                    }
                }


            }
        }

        #region Drag and Drop

        private void Form1_DragEnter(Object sender, DragEventArgs e)
        {
            // Check if the Dataformat of the data can be accepted
            // (we only accept file drops from Explorer, etc.)
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy; // Okay
        }

        /// <summary>
        /// The extension test is case-sensitive: "a.c4dconf" passes and "a.C4DCONF" does not.
        /// </summary>
        private bool FileTest(string file)
        {
            var ext = Path.GetExtension(Path.GetFileName(file));
            return (ext != null && ext.Equals(".c4dconf"));
            
        }

        /// <summary>
        /// A drop opens a file only when it holds exactly one file with the settings extension.
        /// Dropping several files does nothing.
        /// </summary>
        private void Form1_DragDrop(Object sender, DragEventArgs e)
        {
            // Extract the data from the DataObject-Container into a string list
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Do something with the data...
            if (fileList.Length == 1)
                if (FileTest(fileList[0]))
                    OpenFile(fileList[0]);
        }

        #endregion
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The USB link is released before the base closing logic runs. There is none when the
            // device selector was left without a choice.
            _mDeviceInterface?.DisConnectUsb();
            base.OnFormClosing(e);
        }

        #region Channel Functions
        /// <summary>
        /// Stacks the channel controls top-down at full panel width with a 1-pixel gap. Three
        /// 60-pixel controls land at y = 0, 61 and 122.
        /// </summary>
        private void ResizeChannels()
        {
            SuspendLayout();
            var offset = 0;
            var itemGap = 1;// this is a gap between the controls

            for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                var e = flowLayoutPanel1.Controls[i] as ChannelsControl;
                // Stops at the first control that is not a channel control, so anything after it
                // is not positioned.
                if (e == null)
                    break;

                var size = e.Size;
                flowLayoutPanel1.Controls[i].Location = new Point(3, offset);
                flowLayoutPanel1.Controls[i].Size = new Size(flowLayoutPanel1.Size.Width, size.Height);
                offset += size.Height + itemGap;
            }
            ResumeLayout(false);
            PerformLayout();

        }


        #endregion
        #region Graph

        /// <summary>
        /// Returns false for a missing or empty series collection before matching names exactly.
        /// </summary>
        private bool SeriesAlreadyExist(Chart chart, string newSeries)
        {
            if (chart.Series == null)
                return false;

            if (chart.Series.Count == 0)
                return false;

            return chart.Series.Any(t => t.Name == newSeries);
        }

        /// <summary>
        /// The sampled series is a plain line of double values, with no markers and no legend
        /// entry.
        /// </summary>
        private void NewSeries(string ampS)
        {
            monitorChart.Series.Add(ampS);
            var series = monitorChart.Series[ampS];
            series.ChartType = SeriesChartType.Line;
            series.XValueType = ChartValueType.Double;
            series.YValueType = ChartValueType.Double;
            series.MarkerStyle = MarkerStyle.None;
            series.IsVisibleInLegend = false;
        }

        /// <summary>
        /// Each tick checks for a lost connection, reads one value for the sampling channel, and
        /// adds it to the chart, keeping a rolling window. The axes are then rescaled to the
        /// visible points.
        /// </summary>
        private void SampleTimer_Tick(object sender, EventArgs e)
        {
            // The cast assumes the serial interface. Sampling can only start after
            // ChannelMenuSetup has set a channel, and StartUp reaches that only on the serial
            // path.
            var errorHappened = (_mDeviceInterface as C4DInterface.SerialInterfaceC4D).HasErrorHappened();
            if (errorHappened)
            {
                // Sampling is on whenever this timer ticks, so this toggle stops it and resets the
                // Run button and controls.
                SampleAndRun(true);
                bufferWindow.AppendText("\nDetector has been disconnected\n");
                bufferWindow.AppendText("Please check your detector and restart this application.\n");
                bufferWindow.ScrollToCaret();
                return;
            }

            var value = _mDeviceInterface.GetSingleValue(_mSamplingChannel, "Sampling, channel: " + _mSamplingChannel);
            const string seriesName = "Response";
            if (!SeriesAlreadyExist(monitorChart, seriesName))
                NewSeries(seriesName);

            // An exact zero on the very first tick is stored as 1e-6.
            if (_samplerCounterTick == 0 && value == 0)
                value = 1e-06;
            if (value > 100000)
                value = 100000;
            if (value < -100000)
                value = -100000;
            // InValid is inside the clamp range, so it reaches this check unchanged. It stops the
            // timer, but _mSampling and the Run button state are left unchanged.
            if (value == C4DSerial.C4DTools.InValid)
            {
                value = 0;
                SampleTimer.Enabled = false;
            }
            if (double.IsNaN(value))
                value = 0;

            // X is the tick index times 0.2 s, so tick 10 is plotted at 2.0 s.
            var point = new DataPoint(_samplerCounterTick * _timeXInterval, value);
            monitorChart.Series[seriesName].Points.Add(point);
            // The first removal happens on tick 51, when the series reaches 52 points. This holds
            // the series at 51 points.
            if (_samplerCounterTick > _maxSamples)
                monitorChart.Series[seriesName].Points.RemoveAt(0);

            var area = monitorChart.ChartAreas[0];
            // The axes are rescaled from the remaining points on every tick, so the Y limits
            // follow the visible window.
            FindMinMaxPointsAndSet(monitorChart, seriesName, area.AxisY, area.AxisX, _samplerCounterTick);
            _samplerCounterTick++;
        }

        /// <summary>
        /// Builds the single chart area that the sample code reads as ChartAreas[0]. It has time
        /// and response titles, Navy cursors and no grid lines.
        /// </summary>
        private void SetUpGraph()
        {
            var area = new ChartArea("C4DRun");
            area.AxisX.Title = "Time(s)";
            area.AxisY.Title = "Response(V)";
            monitorChart.ChartAreas.Clear();
            monitorChart.ChartAreas.Add(area);
            monitorChart.Series.Clear();

            var cursorY = monitorChart.ChartAreas[0].CursorY;
            var cursorX = monitorChart.ChartAreas[0].CursorX;
            cursorY.LineWidth = 2;
            cursorY.LineDashStyle = ChartDashStyle.DashDot;
            cursorY.LineColor = Color.Red;
            cursorY.SelectionColor = Color.Yellow;
            cursorX.LineWidth = 2;
            cursorX.LineDashStyle = ChartDashStyle.DashDot;
            cursorX.LineColor = Color.Red;

            area.AxisX.IsLogarithmic = false;
            area.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.CursorX.IsUserEnabled = true;
            area.CursorX.IsUserSelectionEnabled = false;
            area.CursorY.IsUserEnabled = true;
            area.CursorY.IsUserSelectionEnabled = false;
            area.CursorX.LineColor = Color.Navy;
            area.CursorX.LineWidth = 1;
            area.CursorY.LineDashStyle = ChartDashStyle.Solid;
            area.CursorX.Interval = 0;
            area.CursorY.LineColor = Color.Navy;
            area.CursorY.LineWidth = 1;
            area.CursorY.LineDashStyle = ChartDashStyle.Solid;
            area.CursorY.Interval = 0;
            area.AxisX.LineWidth = 2;
            area.AxisY.LineWidth = 2;
            area.AxisY.MajorGrid.LineColor = Color.Transparent;
            area.AxisX.MajorGrid.LineColor = Color.Transparent;
            area.AxisY2.Enabled = AxisEnabled.False;
            area.AxisY2.LabelStyle.Enabled = false;
        }

        /// <summary>
        /// Rounds to a count of significant digits by scaling the value into [0.1, 1). For 1234
        /// with 3 digits, the scale is 10^4, giving 0.1234 → 0.123 → 1230. Zero is returned
        /// directly because Log10(0) has no finite value.
        /// </summary>
        private double RoundToSignificantDigits(double d, int digits)
        {
            if (d == 0)
                return 0;

            var scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            return scale * Math.Round(d / scale, digits);
        }

        /// <summary>
        /// Sets the Y limits from the points' min and max with a 1% margin, snapped outward to an
        /// even step. The X limits come from the tick counter, giving a sliding window of
        /// _maxSamples ticks.
        /// </summary>
        private void FindMinMaxPointsAndSet(Chart chart, string seriesName, Axis axisY, Axis axisX, int counter)
        {
            // Sentinel starting values. They stay unchanged only when the series holds no points.
            double maxX = -100000009.0;
            double maxY = -100000009.0;
            double minX = 100000009.0;
            double minY = 100000009.0;

            foreach (var point in chart.Series[seriesName].Points)
            {
                for (var i = 0; i < point.YValues.Length; i++)
                {
                    var x = point.XValue;
                    var y = point.YValues[i];
                    if (x > maxX)
                        maxX = x;
                    if (y > maxY)
                        maxY = y;
                    if (x < minX)
                        minX = x;
                    if (y < minY)
                        minY = y;
                }
            }

            // With no points, the sentinels survive, and the method returns without touching
            // either axis.
            if (maxX < -1e8 || maxY < -1e8 || minX > 1e8 || minY > 1e8)
                return;

            int scale;
            int digits;
            var range = maxY - minY;
            // The rounding step depends on the Y range. For example, a range of 1.8 uses steps of
            // 0.1 and 2 significant digits, while a range of 0.05 uses steps of 0.001 and 4
            // digits.
            if (range > 1)
            {
                scale = 10;
                digits = 2;
            }
            else if (range > 0.1)
            {
                scale = 100;
                digits = 3;
            }
            else if (range > 0.01)
            {
                scale = 1000;
                digits = 4;
            }
            else
            {
                scale = 10000;
                digits = 5;
            }

            // Worked case: minY 0.5 and maxY 2.3 with scale 10 give floor(4.95) = 4 and
            // ceil(23.23) = 24, both even, so the limits become 0.4 and 2.4.
            var lowMargin = Math.Abs(minY * 0.01);
            var highMargin = Math.Abs(maxY * 0.01);
            var low = Math.Floor((minY - lowMargin) * scale);
            var high = Math.Ceiling((maxY + highMargin) * scale);
            // An odd step count is pushed one step outward, so -3 becomes -4 and 23 becomes 24.
            if (Math.Abs(low) % 2 > 0)
                low--;
            if (Math.Abs(high) % 2 > 0)
                high++;

            var lowScaled = low / scale;
            var highScaled = high / scale;
            minY = lowScaled;
            maxY = highScaled;

            if (axisX != null)
            {
                // Before 50 ticks the window is 0 to 10 s. At counter 60 it is ceil(2.0) = 2 to
                // ceil(12.0) = 12, so it always spans 10 s.
                double start = Math.Ceiling(counter - _maxSamples > 0 ? (counter - _maxSamples) * _timeXInterval : 0f);
                double end = Math.Ceiling(_maxSamples > counter ? _maxSamples * _timeXInterval : counter * _timeXInterval);
                if (start > end)
                {
                    var swap = end;
                    end = start;
                    start = swap;
                }
                // Equal limits would give the axis no span, so the end is widened by 0.5.
                if (start == end)
                    end += 0.5;

                axisX.Minimum = start;
                axisX.Maximum = end;
                axisX.Interval = _axisInterval;
                // The Y label spacing is set only when an X axis is passed. It uses the snapped
                // limits, for example (2.4 - 0.4) / 3.
                axisY.Interval = (highScaled - lowScaled) / _numberOfYIntervals;
            }

            // The snapped limits are rounded again to the chosen significant digits. Equal results
            // are widened by 0.5, just as on the X axis.
            var yMin = RoundToSignificantDigits(minY, digits);
            var yMax = RoundToSignificantDigits(maxY, digits);
            if (yMin > yMax)
            {
                var swap = yMax;
                yMax = yMin;
                yMin = swap;
            }
            if (yMin == yMax)
                yMax += 0.5;

            axisY.Minimum = yMin;
            axisY.Maximum = yMax;
            axisY.LabelStyle.Format = "0.####";
        }

        #endregion
        #region StartUpFuncs

        private enum DeviceState { ComPort, UsbPort, AnalysisMode,Quit}


        /// <summary>
        /// Safe to call repeatedly: it closes the window only if one exists and always clears the
        /// field.
        /// </summary>
        private void CloseLoadingWindow()
        {

            if (_deviceLoading != null)
                _deviceLoading.Close();
            _deviceLoading = null;

        }

        /// <summary>
        /// Runs device discovery behind a progress window and configures a serial device when one
        /// is chosen. It then builds one channel control per device channel and fills the
        /// frequency, full-scale, channel and reference selectors from the first channel's
        /// settings.
        /// </summary>
        private void StartUp()
        {
            
            _deviceLoading = new DeviceLoading();
            _deviceLoading.SetLabel("Looking for devices, please wait...");
            _deviceLoading.Show();
            _deviceLoading.Refresh();

            var result = FindAllDevicesDialog();

            CloseLoadingWindow();
            // On Quit this returns before any device manager exists, leaving the interface null.
            if (result == DeviceState.Quit)
                return;

            _mDeviceManager = new DeviceManager();
            

            //Start up port
            if(result == DeviceState.ComPort &&_mDeviceInterface.IsSerialSource() && _mDeviceInterface is SerialInterfaceC4D)
            {
                _deviceLoading = new DeviceLoading();
                _deviceLoading.SetLabel("Configuring device, please wait...");
                _deviceLoading.Show();
                _deviceLoading.Refresh();
                var isKnown = false;

                // Opens and configures the port. Every branch below keys off whether this
                // succeeded.
                var setup = ((SerialInterfaceC4D)_mDeviceInterface).SetUpComPort();

                DebugLogging.DebugWriteLine(IssueLevelE.Information, "Setup " + setup);
                CloseLoadingWindow();
                if (setup)
                {
                    var t = _mDeviceInterface as C4DInterface.SerialInterfaceC4D;
                    if (t != null)
                    {
                        t.TurnOnErrorMessage(this);
                    }


                    var devType = _mDeviceInterface as C4DInterface.SerialInterfaceC4D;
                    if (devType != null)
                    {
                        var devName = devType.DeviceName();
                        // The device counts as known only when its reported name equals one of the
                        // two constants, ignoring case.
                        isKnown = string.Compare(Er815, devName, StringComparison.OrdinalIgnoreCase) == 0 ||
                                  string.Compare(Er825, devName, StringComparison.OrdinalIgnoreCase) == 0;
                    }


                }

                // A configured but unknown device, or a failed setup, shows a message and falls
                // back to analysis mode, which the serial-only steps below then skip.
                if (setup && isKnown == false)
                {
                    MessageBox.Show(this, "Please try restarting your detector, and this application.", "No ER815 or ER825 Device found.", MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    _mDeviceInterface = new C4DInterface.AnalysisMode();
                }
                else if (setup)
                {
                    // The head type decides ET128Mode before the full-scale controls are shown or
                    // hidden just below.
                    ET128Mode = (_mDeviceInterface as C4DInterface.SerialInterfaceC4D).DeviceMode ==
                                    C4DInterface.HeadType.ET128;
                    bufferWindow.AppendText("Mode: "+ (ET128Mode?"ET128 Mode": "Normal Mode"));
                    _mDeviceManager.SetSerialChannels(((C4DInterface.SerialInterfaceC4D)_mDeviceInterface).GetChanList());
                }
                else
                {
                    MessageBox.Show(this, "Please check your C4D setup, another application may be using your device.", "No C4D Serial device available.", MessageBoxButtons.OK);
                    _mDeviceInterface = new C4DInterface.AnalysisMode();
                }
            }

            // In ET128 mode the full-scale selector and its label are hidden and disabled.
            FullScaleOutputComboBox.Enabled = ET128Mode == false;
            FullScaleOutputComboBox.Visible = ET128Mode == false;
            FullScaleOutputLabel.Visible = ET128Mode == false;
           

            // Analysis mode stops here, so no channel controls, channel menu or reference menu are
            // created.
            if (!_mDeviceInterface.IsSerialSource())
            {
                CloseLoadingWindow();
                bufferWindow.AppendText("Running in Analysis Mode");
                HardWareVersionLabel.Text = "Analysis Mode";
                return;
            }

            var ser = _mDeviceInterface as SerialInterfaceC4D;
            if (ser != null)
            {
                
                var hwVers = ser.Version();
                // Hardware below version 11.0 gets a warning, but setup continues.
                if (hwVers < 11.0)
                {
                    MessageBox.Show(this, "This hardware device is not supported by this software, please update your hardware.", "Unsupported hardware (Version " + hwVers.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")", MessageBoxButtons.OK,MessageBoxIcon.Warning);
                }
               
                HardWareVersionLabel.Text = "Hardware Ver: " + hwVers.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Turns on the interface's log buffer, which bufferTimer then polls every 500 ms.
                ser.TurnBufferOn(true);
                bufferTimer.Enabled = true;


                for(var i=0; i<_mDeviceManager.ChannelCount(); i++)
                {
                    // Each control gets the hardware version, its channel number, the shared
                    // interface, a single-channel flag, this form and a first-channel flag.
                    var tmp = new ChannelsControl(hwVers, _mDeviceManager.GetDeviceIndex(i).Chan, _mDeviceInterface,
                        _mDeviceManager.ChannelCount() == 1, this, i == 0, _mDeviceManager.GetDeviceIndex(i))
                    { Anchor = (AnchorStyles.Left | AnchorStyles.Right) };
                    flowLayoutPanel1.Controls.Add(tmp);

                    // The shared frequency settings are built from the first channel only. Later
                    // channels reuse the same object.
                    if (_mFreqency == null)
                        _mFreqency = new C4DSetings(_mDeviceManager.GetDeviceIndex(i).Chan, _mDeviceManager.GetDeviceIndex(i).Headtype);
                }
            }
            
            FreqListCombo.Text = _mFreqency.FreqencyValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (ET128Mode == false)
            {
               var outV = _mFreqency.FullScaleOutputValue;
                // The stored voltage picks the combo index with a 0.001 tolerance. 1 gives 0, 2.5
                // gives 1, and any other value gives index 2.
                if (Math.Abs(FullScaleOutputLevels[0] - outV) < 0.001)
                    FullScaleOutputComboBox.SelectedIndex = 0;
                else if (Math.Abs(FullScaleOutputLevels[1] - outV) < 0.001)
                    FullScaleOutputComboBox.SelectedIndex = 1;
                else
                    FullScaleOutputComboBox.SelectedIndex = 2;

                FullScaleOutputComboBox.Text = _mFreqency.FullScaleOutputValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            currentFreqLabel.Text = "Currently:" + _mFreqency.FreqencyValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "kHz";
            FullScaleOutputCurrentLabel.Text = "Currently:" + _mFreqency.FullScaleOutputValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "V";
            ChannelMenuSetup();
            ReferenceMenuSetup();

            // Runs after the channel controls have been added, so they are laid out at full width.
            ResizeChannels();
            CloseLoadingWindow();
        }

        /// <summary>
        /// Lists channels as 1-based labels and selects the first. The list is enabled only when
        /// more than one channel exists.
        /// </summary>
        private void ChannelMenuSetup()
        {
            channelComboBox.Items.Clear();

            var numberOfChannels = _mDeviceManager.ChannelCount();
            channelComboBox.Enabled = numberOfChannels > 1;
            if (numberOfChannels < 1)
                return;

            if (numberOfChannels == 1)
            {
                channelComboBox.Items.Add("1");
            }
            else
            {
                for (var i = 0; i < numberOfChannels; i++)
                {
                    // Labels are the zero-based channel number plus one, for example channel 0
                    // shows as "1".
                    channelComboBox.Items.Add((_mDeviceManager.GetDeviceIndex(i).Chan + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }


            // Selecting index 0 raises the change handler. For two or more channels it parses
            // "Chan+1" back to the same Chan set on this line.
            _mSamplingChannel = _mDeviceManager.GetDeviceIndex(0).Chan;
            channelComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// In ET128 mode this fills the reference list as "OFF" followed by 1-based channel labels,
        /// then selects the device's current reference. The list is hidden otherwise.
        /// </summary>
        private void ReferenceMenuSetup()
        {
            referenceSetup = true;
            referenceLabel.Visible = ET128Mode;
            referenceComboBox.Visible = ET128Mode;
            if (ET128Mode)
            {
                referenceComboBox.Items.Clear();
                var numberOfChannels = _mDeviceManager.ChannelCount();
                referenceComboBox.Enabled = numberOfChannels > 1;
                referenceComboBox.Items.Add("OFF");
                if (numberOfChannels < 1)
                    return;

                if (numberOfChannels == 1)
                {
                    referenceComboBox.Items.Add("1");
                }
                else
                {
                    for (var i = 0; i < numberOfChannels; i++)
                    {
                        referenceComboBox.Items.Add((_mDeviceManager.GetDeviceIndex(i).Chan + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }

                try
                {
                    // The device value maps to list position plus one: -1 selects "OFF" at index
                    // 0, and 0 selects "1". An index past the list throws, and the catch below
                    // logs it.
                    var current = _mDeviceInterface.GetET128Reference("Get ref");
                    if (current >= -1)
                        referenceComboBox.SelectedIndex = current + 1;

                }
                catch (Exception exception)
                {
                    DebugAssertError.AssertException(IssueLevelE.Warning,exception);
                }



            }
            referenceSetup = false;
        }

        /// <summary>
        /// Sends the chosen reference to the device, but only in ET128 mode, outside
        /// ReferenceMenuSetup, and with at least two channels.
        /// </summary>
        private void referenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ET128Mode)
            {
                if (referenceSetup)
                    return;

                if (_mDeviceManager == null || _mDeviceManager.ChannelCount() < 2)
                    return;
                var index = -999;
                // "OFF" is sent as -1. Otherwise the label number from 1 to 8 is sent as shown, so
                // "2" sends 2. Text that does not parse is ignored.
                if (referenceComboBox.Text.Equals("off", StringComparison.InvariantCultureIgnoreCase))
                {
                    index = -1;
                }
                else
                {
                    var done = int.TryParse(referenceComboBox.Text, out index);
                    if (!done)
                        return;
                    if (index < 1 || index > 8)
                        return;
                }

                if (index >= -1)
                    _mDeviceInterface.SetET128Reference(index,"set et128");


            }

        }

        /// <summary>
        /// Returns Quit when the selector reports QuitSelection, and AnalysisMode when it reports
        /// AnalysisModeSelection with no device. Otherwise a serial interface is bound to the
        /// chosen device.
        /// </summary>
        private DeviceState FindAllDevicesDialog()
        {
            
            var retVal = DeviceState.AnalysisMode;
            var dev = new DeviceSelector(this);
             FindAllDevices(dev);
            C4DInterface.C4DSharedStruct usbdev = null;
            // With a single device found, the selector dialog is skipped and that device is used
            // directly.
            if (dev.OnlyOneDevice())
            {
                usbdev = dev.ReturnFirstDevice();
            }
            else
            {
                dev.ShowDialog();
                usbdev = dev.PickedDevice();
            }

            if (usbdev == null)
            {
                if (dev.SelectionPicked() == DeviceSelector.QuitSelection)
                    return DeviceState.Quit;

                if (usbdev == null && dev.SelectionPicked() == DeviceSelector.AnalysisModeSelection)
                {
                    _mDeviceInterface = new C4DInterface.AnalysisMode();
                    return DeviceState.AnalysisMode;
                }

            }

            // This is also reached when no device was picked and the selection is neither of those.
            // The interface then receives a null device.
            _mDeviceInterface = new C4DInterface.SerialInterfaceC4D();
            retVal = DeviceState.ComPort;
            _mDeviceInterface.DeviceSelected(usbdev);

            return retVal;

        }


        /// <summary>
        /// Finds all devices
        /// </summary>
        public void FindAllDevices(DeviceSelector dialog)
        {
            // Enumerates devices through a new serial interface object and hands the list to the
            // selector dialog.
            DebugLogging.DebugWriteLine(IssueLevelE.Information,"FindAllDevices Stating");
            var sp = new C4DInterface.SerialInterfaceC4D();

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "FindAllDevices Getting list {0}", sp == null);
            if (sp != null)
            {
                DebugLogging.DebugWriteLine(IssueLevelE.Information, "Get list");
                var devices = sp.GetListOfDevices();
                DebugLogging.DebugWriteLine(IssueLevelE.Information, "Found list");
                dialog.AddDevices(devices);
            }

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "FindAllDevices going");
        }

        #endregion
        #region Run

        private void RunButton_Click(object sender, EventArgs e)
        {
            SampleAndRun(true);
        }

        /// <summary>
        /// Toggles sampling on or off, so callers that need a stop and a restart call it twice.
        /// Stopping also tells the device to stop sampling. Passing ui as true refreshes the
        /// controls to match.
        /// </summary>
        private void SampleAndRun(bool ui)
        {
            if (_mSamplingChannel < 0)
                return;


            if (!_mSampling)
            {
                _mSampling = true;
                SampleTimer.Enabled = true;
            }
            else
            {
                SampleTimer.Enabled = false;
                _mSampling = false;
                _mDeviceInterface.StopSampling();
            }

            if (ui)
                UI_SetUp(_mSampling);
        }

        /// <summary>
        /// While sampling runs, the channel choice, welcome center and zero-on-load option are
        /// locked. Run is enabled only when a device manager exists and reports an attached device.
        /// </summary>
        private void UI_SetUp(bool sampling)
        {
            channelComboBox.Enabled = !sampling;
            RunButton.Enabled = _mDeviceManager != null && _mDeviceManager.C4DAttached();
            RunButton.Image = !sampling ? Properties.Resources.Go : Properties.Resources.Stop;
            welcomeCenterToolStripMenuItem.Enabled = !sampling; 
            checkBoxZeroOnLoad.Enabled = !sampling;
        }



        /// <summary>
        /// Shows the shared settings' frequency in kHz and full scale in V, as invariant text.
        /// </summary>
        public void SetFreqencyLabel()
        {

            currentFreqLabel.Text = "Currently:" + _mFreqency.FreqencyValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "kHz";
            FullScaleOutputCurrentLabel.Text = "Currently:" + _mFreqency.FullScaleOutputValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "V";
        }
        /// <summary>
        /// Sets the Drop down box , when a user load a setting file.
        /// </summary>
        public void SetDropDownBox()
        {
            // Makes sure the current frequency appears in the list, matching by exact text against
            // its invariant form, then shows it. In ET128 mode the full-scale text is left alone.
            var value = _mFreqency.FreqencyValue;
            var stringToFind = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

            var found = false;
            foreach (string item in FreqListCombo.Items)
            {
                if (item.Equals(stringToFind))
                {
                    found = true;
                }
            }

            if (!found)
                FreqListCombo.Items.Add(stringToFind);


            FreqListCombo.Text = _mFreqency.FreqencyValue.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (ET128Mode == false)
                FullScaleOutputComboBox.Text = _mFreqency.FullScaleOutputValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Serial-only. It sends the frequency and full-scale values only when the shared settings
        /// flag them as changed, marks each one applied, and then notifies every channel control.
        /// </summary>
        private void FreqApply_Click(object sender, EventArgs e)
        {

            if (!_mDeviceInterface.IsSerialSource())
                return;



            
            if (_mFreqency.UpdateFreqency)
            {
                _mDeviceInterface.SetFrequency(_mFreqency.Channel, _mFreqency.FreqencyValue, "set freq " + _mFreqency.FreqencyValue);
                _mFreqency.AppliedFreqency();
            }

            if (_mFreqency.UpdateFullScaleOutputChanged)
            {
                _mDeviceInterface.SetScaleOutput(_mFreqency.Channel,_mFreqency.FullScaleOutputValue, "set fullScale "+ _mFreqency.FullScaleOutputValue);
                _mFreqency.AppliedFullScaleOutput();
            }

            // Stops at the first control that is not a channel control, like the other panel
            // walks.
            for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                var e1 = flowLayoutPanel1.Controls[i] as ChannelsControl;
                if (e1 == null)
                    break;
                e1.FreqencyHasBeenUpdates();
            }
            SetFreqencyLabel();

        }

        /// <summary>
        /// Runs when the combo loses focus. A value inside the settings' min and max kHz is stored
        /// but not sent until Apply; anything else reverts the text.
        /// </summary>
        private void FreqListCombo_Validating(object sender, CancelEventArgs e)
        {
            if (!_mDeviceInterface.IsSerialSource())
                return;

            float v;
            // Parsed in the current culture, unlike the invariant text this form writes into the
            // box.
            var done = float.TryParse(FreqListCombo.Text, out v);
            if (done && v >= C4DSetings.MinFreqencyValueKhz && v <= C4DSetings.MaxFreqencyValueKhz)
            {
                _mFreqency.FreqencyValue = v;
            }
            else
            {
                FreqListCombo.Text = _mFreqency.FreqencyValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion

       

        #region Events

        private void flowLayoutPanel1_Resize(object sender, EventArgs e)
        {
            ResizeChannels();
        }

        /// <summary>
        /// Clearing the log also clears the full flag, so bufferTimer_Tick resumes copying.
        /// </summary>
        private void ClearLogButton_Click(object sender, EventArgs e)
        {
            bufferWindow.Clear();
            _mBufferFull = false;

        }
        private bool _mBufferFull;
        /// <summary>
        /// Copies new text from the serial interface's buffer into the log box every 500 ms.
        /// Polling stops once the box is near its maximum length, until Clear is pressed.
        /// </summary>
        private void bufferTimer_Tick(object sender, EventArgs e)
        {
            if(_mBufferFull)
                return;
            if (_mDeviceInterface == null)
                return;

            if (!_mDeviceInterface.IsSerialSource())
                return;


            var chip = _mDeviceInterface as SerialInterfaceC4D;
            if (chip != null)
            {
                var be = chip.GetBuffer();
                // When the new text would come within 1000 characters of the limit, a notice is
                // added and the flag set. This tick's text is still appended, and later ticks
                // return early.
                if (be.Length + bufferWindow.Text.Length > bufferWindow.MaxLength - 1000)
                {
                    bufferWindow.AppendText("Buffer full, please clear");
                    bufferWindow.ScrollToCaret();
                    _mBufferFull = true;
                }

                if (be.Length > 0)
                {
                    bufferWindow.AppendText(be);
                    // Scrolls to the end only when Auto Scroll is checked.
                    if(AutoScrollCheckBox.Checked)
                        bufferWindow.ScrollToCaret();
                }

            }
        }


        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The About dialog receives the device manager, which is null when the device selector
            // was quit.
            new About(_mDeviceManager).ShowDialog();
        }

        #endregion







        #region Load and File Settings

        /// <summary>
        /// If there are args on the comman line it attemps to load these.
        /// </summary>
        /// <param name="args"></param>
        public void AppendArgs(string[] args)
        {
            if (args == null)
                return;

            // Expects exactly two arguments, with the settings file path second.
            if (args.Length == 2)
            {
                if (FileTest(args[1]))
                    OpenFile(args[1]);
            }

        }
        private void openToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Clearing FileName makes the dialog open with an empty name box. Cancelling leaves
            // everything unchanged.
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;


            OpenFile(openFileDialog1.FileName);
            fileName = openFileDialog1.FileName;
        }
        /// <summary>
        /// Reads a settings file element by element. Each channel block goes to the next channel
        /// control in panel order, and only when the file's channel count equals the number of
        /// controls. Afterwards the channels are zeroed and sampling started if the file asks for
        /// it.
        /// </summary>
        private void loadFile( XmlReader reader)
        {
            var count = flowLayoutPanel1.Controls.Count;
            var i = 0;
            var c = "";
            // Reset first, so a file without the zero-on-load element leaves it unchecked.
            checkBoxZeroOnLoad.Checked = false;
            var messageDone = false;
            var retain = false;

            // ReadFromDisk leaves the reader already on the next node, so retain skips one Read to
            // avoid passing over that node.
            while (retain || reader.Read())
            {

                retain = false;
                if (reader.IsStartElement())
                {
                    //return only when you have START tag 
                    switch (reader.Name)
                    {
                        case Er815SettingsString:
                            break;

                        case "ChannelStart":
                            // ChannelCount must come before ChannelStart in the file. Otherwise c
                            // is still empty, int.Parse throws, and OpenFile reports a failed
                            // load.
                            if (count != int.Parse(c))
                            {
                                // A count mismatch warns once per file, and every channel block is
                                // then skipped.
                                if (!messageDone)
                                {
                                    messageDone = true;
                                    MessageBox.Show(this, "This hardware unit supports " + count + " channel(s). The setting file was made with a unit with " + c.ToString() + " channel(s).", "Incompatible setting.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            else
                            {
                                var tmp = flowLayoutPanel1.Controls[i] as ChannelsControl;
                                if (tmp != null)
                                {
                                    i++;
                                    tmp.ReadFromDisk(reader);
                                    retain = true;
                                }
                            }
                            break;

                        case mVersionString:
                            // Steps into the version text without using it.
                            reader.Read();
                            break;

                        case ChannelCountString:
                            reader.Read();
                            c = reader.Value;

                            break;
                        case ZeroOnStartupString:
                            reader.Read();
                            // bool.Parse accepts "True" or "False" in any case. Other text throws,
                            // and OpenFile catches it.
                            checkBoxZeroOnLoad.Checked = bool.Parse(reader.Value);

                            break;
                    }
                }
            }
            if (checkBoxZeroOnLoad.Checked)
            {
                for (var j = 0; j < flowLayoutPanel1.Controls.Count; j++)
                {
                    var e1 = flowLayoutPanel1.Controls[j] as ChannelsControl;
                    // Zeroes every control before the single toggle below. OpenFile has already
                    // stopped sampling, so that toggle starts it.
                    e1.ZeroAction();
                }
                SampleAndRun(true);
            }
        }

        /// <summary>
        /// Stops any running sample first, then reads the file. On success it records the file as
        /// recent and puts its name in the title. Any exception shows one generic message, and
        /// settings applied before the failure stay in place.
        /// </summary>
        private void OpenFile(string filename)
        {
   
            if (_mSampling)
                SampleAndRun(true);
            try
            {
                using (var reader = XmlReader.Create(filename))
                {
                    loadFile(reader);
                    HelpMenu.RecentsToolStripMenuItem.AddRecentItem(filename);
                    fileName = filename;
                    UpdateAppName();
                }
            }
            catch
            {
                MessageBox.Show(this, "Failed to load settings file.", "Incompatible setting.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Writes the root, the assembly version, the zero-on-load flag as "True" or "False", and
        /// the channel count. Then each channel control writes its block in panel order, the same
        /// order loadFile consumes.
        /// </summary>
        private void writeFile(XmlWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement(Er815SettingsString);


            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            writer.WriteElementString(mVersionString, version);

            writer.WriteElementString(ZeroOnStartupString, checkBoxZeroOnLoad.Checked.ToString());

            writer.WriteElementString(ChannelCountString, _mDeviceManager.ChannelCount().ToString());
            for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                var e = flowLayoutPanel1.Controls[i] as ChannelsControl;
                if (e == null)
                    break;

                e.WriteToDisk(writer);

            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void saveToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // With no channels there is nothing to save, so the dialog is not shown.
            if (_mDeviceManager.ChannelCount() < 1)
                return;

            var previousFilename = saveFileDialog1.FileName;
            if (previousFilename != string.Empty)
            {
                // Reuses the last file name without its folder, so the dialog offers the same
                // name.
                saveFileDialog1.FileName = Path.GetFileName(previousFilename);
            }

            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            using (var writer = XmlWriter.Create(saveFileDialog1.FileName))
            {
                writeFile(writer);
                HelpMenu.RecentsToolStripMenuItem.AddRecentItem(saveFileDialog1.FileName);
                fileName = saveFileDialog1.FileName;
                UpdateAppName();
            }
        }

        #endregion
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        //Software Updates
        #region Software Updates
        private SoftwareUpdateI _softwareUpdateI;

        /// <summary>
        /// Builds the update client once, from the app version and the three stored check
        /// preferences. Later calls reuse it.
        /// </summary>
        private void SetUpSoftwareUpdates()
        {
            if (_softwareUpdateI == null)
            {
                const string scriptURL = @"http://updatecheck.example/Updates.plist";
                var icon = Properties.Resources.App;
                var versionS = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                const string appID = "00000000-0000-0000-0000-000000000000";
                
                var checkparam = new CheckForUpDatesParameters(
                    Properties.Settings.Default.CheckForUpdates,
                    Properties.Settings.Default.LastCheckedDate,
                    Properties.Settings.Default.FreqencyOfChecking);

                _softwareUpdateI = new SoftwareUpdate(appID,versionS,scriptURL, checkparam,icon,"en");


            }
        }

        /// <summary>
        /// Copies the update client's check flag, last-checked date and check frequency back into
        /// user settings, saving only if one of them differs.
        /// </summary>
        private void SaveSoftwareUpdatesSettings()
        {

            if (_softwareUpdateI != null)
            {
                if (_softwareUpdateI.UpdateParameterI() != null)
                {
                    bool changed = false;
                    if (Properties.Settings.Default.CheckForUpdates != _softwareUpdateI.UpdateParameterI().CheckForUpdates)
                    {
                        changed = true;
                        Properties.Settings.Default.CheckForUpdates = _softwareUpdateI.UpdateParameterI().CheckForUpdates;
                    }
                    if (Properties.Settings.Default.LastCheckedDate != _softwareUpdateI.UpdateParameterI().LastCheckedDate)
                    {
                        changed = true;
                        Properties.Settings.Default.LastCheckedDate = _softwareUpdateI.UpdateParameterI().LastCheckedDate;
                    }
                    if (Properties.Settings.Default.FreqencyOfChecking != (int)_softwareUpdateI.UpdateParameterI().Frequency2Check)
                    {
                        changed = true;
                        Properties.Settings.Default.FreqencyOfChecking = (int)_softwareUpdateI.UpdateParameterI().Frequency2Check;
                    }

                    if(changed)
                        Properties.Settings.Default.Save();
                }
            }

        }

        private void softwareUpdatesOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The client is created on demand, and any preference changes are persisted right
            // after the window closes.
            SetUpSoftwareUpdates();

            if (_softwareUpdateI != null)
            {
                _softwareUpdateI.ShowPreferenceWindow(this);
                SaveSoftwareUpdatesSettings();
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUpSoftwareUpdates();

            if (_softwareUpdateI != null)
            {
                // A check started from the menu passes true, unlike the startup check, which
                // passes false.
                _softwareUpdateI.CheckForUpdate(this, true);
                SaveSoftwareUpdatesSettings();
            }
        }

        /// <summary>
        /// At startup, a check runs only when the client reports one is due. The settings are
        /// persisted either way, keeping the last-checked date current.
        /// </summary>
        private void OnStartUpSoftwareUpdates()
        {
            SetUpSoftwareUpdates();

            if (_softwareUpdateI != null)
            {
                var time = _softwareUpdateI.TimeToCheckForUpdates(this);
                if (time)
                {
                    _softwareUpdateI.CheckForUpdate(this, false);
                }
                SaveSoftwareUpdatesSettings();
            }
        }
        #endregion

        /// <summary>
        /// With two or more channels, the chosen 1-based label from 1 to 8 becomes the zero-based
        /// sampling channel, so "3" selects 2. Other text is ignored.
        /// </summary>
        private void channelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_mDeviceManager == null || _mDeviceManager.ChannelCount() < 2)
                return;

            var index = _mSamplingChannel;
            // TryParse always overwrites index, so the value assigned above never takes effect.
            var done = int.TryParse(channelComboBox.Text, out index);
            if (!done)
                return;
            if ((index < 1) || (index > 8))
                return;


            _mSamplingChannel = index - 1;
        }

        /// <summary>
        /// Skipped in analysis and ET128 modes. A parsed value from 0 to 5 V is stored for the next
        /// Apply, for example "2.5"; anything else, such as "7", reverts the text.
        /// </summary>
        private void FullScaleOutputComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (!_mDeviceInterface.IsSerialSource())
                return;
            if (ET128Mode)
                return;
            float v;
            // Parsed in the invariant format that the list and the stored value are shown in.
            var done = float.TryParse(FullScaleOutputComboBox.Text, NumberStyles.Float, CultureInfo, out v);
            if (done && v >= 0 && v <= 5)
            {
                _mFreqency.FullScaleOutputValue = v;
            }
            else
            {
                FullScaleOutputComboBox.Text = _mFreqency.FullScaleOutputValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Copies the log line by line with newlines. Nothing is copied when the log is empty,
        /// since Clipboard.SetText rejects empty text.
        /// </summary>
        private void CopyBufferButton_Click(object sender, EventArgs e)
        {
            var buffer = new StringBuilder();

            foreach (string s in bufferWindow.Lines)
            {
                buffer.AppendLine(s);
            }
            if(buffer != null && buffer.Length > 0)
                Clipboard.SetText(buffer.ToString());
        }

        /// <summary>
        /// Opens Explorer on the Documentation folder next to the executable, quoting the path so
        /// spaces survive. It does nothing when the folder is missing.
        /// </summary>
        private void OpenHardwareManualFolderMenu_Click(object sender, EventArgs e)
        {
            var app = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            if (app != null)
            {
                var path = Path.Combine(app, "Documentation");
                if (!Directory.Exists(path))
                    return;

                var winDir = Environment.GetEnvironmentVariable("WINDIR");
                var prc = new System.Diagnostics.Process { StartInfo = { FileName = winDir + @"\explorer.exe", Arguments = "\"" + path + "\"" } };
                prc.Start();
            }
            else
            {
                DebugAssertError.Assert0("Path 'Application.ExecutablePath' was null ");
            }
        }


        


        #region Linking All Channels
        /// <summary>
        /// When true, a setting change on one channel is pushed to all channel controls through
        /// UpdateAllChannel.
        /// </summary>
        private bool _mLinkAllChannels;
        
        public bool AreAllChannelsLinked()
        {
            return _mLinkAllChannels;
        }

        /// <summary>
        /// Records the link state and mirrors it into every channel control.
        /// </summary>
        public void SetLinkStatus(bool linked)
        {
            _mLinkAllChannels = linked;
            for(var i =0; i<flowLayoutPanel1.Controls.Count; i++)
            {
                var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                if(ch !=null)
                {
                    ch.SetLinkedState(_mLinkAllChannels);
                }
            }
        }

        /// <summary>
        /// Only acts when channels are linked. An apply or zero during sampling stops sampling,
        /// updates every control, then starts it again, using two toggles.
        /// </summary>
        public void UpdateAllChannel(ChannelsControl.SettingValues setting)
        {
            if(!_mLinkAllChannels)
                return;

            var restart = _mSampling && (setting.Settings==ChannelsControl.SettingsE.ApplyButton || setting.Settings==ChannelsControl.SettingsE.ZeroButton);

            if(restart)
                SampleAndRun(true);
            for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                if (ch != null)
                {
                    ch.UpdateValue(setting);
                }
            }

            if (restart)
                SampleAndRun(true);
        }

        /// <summary>
        /// Copies the settings of the first control whose raw channel number matches and applies
        /// them to every channel control, including the source.
        /// </summary>
        public void CloneSettings(int channel)
        {
            C4DSetings copySettings = null;

            for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                if (ch != null && ch.RawChannelNumber() == channel)
                {
                    copySettings = ch.CopySettings();
                    break;
                }
            }

            if (copySettings != null)
            {
                for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
                {
                    var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                    ch?.UpdateSettings(copySettings);
                }
            }
        }

        #endregion

        /// <summary>
        /// Called at end of start up to after all the windows have opened.
        /// This is a show event and will be called after the largest, last windows has been shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Er8Utility_Shown(object sender, EventArgs e)
        {
            // A single argument naming a settings file opens it. Any other argument set is tried
            // as command-line channel values.
            if (fileName2LoadOnStartup != null)
            {
                if(totalArgsOnStartup == 1 && FileTest(fileName2LoadOnStartup[0]))
                {
                    OpenFile(fileName2LoadOnStartup[0]);
                }
                else
                {
                    CheckForValuesFromC4DProfilerV2(fileName2LoadOnStartup);
                }
            }

            Text = WindowVersionString(Assembly.GetExecutingAssembly().GetName().Version, Assembly.GetExecutingAssembly().GetName().Name);
            UI_SetUp(_mSampling);
            // Replaces the title set just above with the app name, version and any loaded file
            // name.
            UpdateAppName();
            // The welcome center appears only when enabled in settings and no file was loaded from
            // the arguments.
            if (Properties.Settings.Default.ShowWelcomeCenterOnStartUp && fileName == null)
            {
                ShowWelcomeCentre();
            }
            

        }

        private void getHeadInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {



            // The text is built inside a function the dialog calls. Each channel gets a 1-based
            // heading, and the loop stops after the first channel whose head read reports failure.
            Func<string> headInfo = () =>
            {
                var full = new StringBuilder();
                for (var i = 0; i < flowLayoutPanel1.Controls.Count; i++)
                {
                    var ch = flowLayoutPanel1.Controls[i] as ChannelsControl;
                    if (ch == null)
                        break;

                    full.AppendLine("Head data for channel :" + (ch.RawChannelNumber() + 1));

                    bool ok;
                    full.AppendLine(ch.GetHeadInfo(out ok));
                    full.AppendLine("-----------");
                    if (ok == false)
                        break;
                }
                return full.ToString();

            };
            new C4DHeadInfo(Properties.Resources.App, headInfo).ShowDialog();



        }

        private void zeroOnStartUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UI_SetUp(_mSampling);
        }

        /// <summary>
        /// Raised from base.OnFormClosing, so user settings are saved after the USB link has been
        /// released.
        /// </summary>
        private void Er8Utility_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Opens the welcome dialog with the stored preferences and saves whatever it changed. Then
        /// it either opens a chosen settings file that has the right extension or shows the open
        /// dialog.
        /// </summary>
        private void ShowWelcomeCentre()
        {
             var sett =
                            new WelcomeCenterSettings(this.Icon, this.Icon, "c4dconf",
                                Properties.Settings.Default.ShowWelcomeCenterOnStartUp,
                                Properties.Settings.Default.WelcomeCenterProjectHome);



            var wc = new SimpleWelcomeCenter(sett);
            wc.ShowDialog();

            Properties.Settings.Default.ShowWelcomeCenterOnStartUp = sett.ShowWelcomeCenterOnStartUp;
            Properties.Settings.Default.WelcomeCenterProjectHome = sett.WelcomeCenterProjectHome;
            Properties.Settings.Default.Save();

            if (wc.LoadFile == SimpleWelcomeCenter.ActionE.LoadE && wc.File2Open!=String.Empty)
            {
                if (FileTest(wc.File2Open))
                    OpenFile(wc.File2Open);
            }
            else if (wc.LoadFile == SimpleWelcomeCenter.ActionE.OpenE)
            {
                openToolStripMenuItem_Click_1(this, null);
            }
        }
        private void welcomeCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowWelcomeCentre();
        }

        public static string AppAndVersionString()
        {
            // The title prefix is the assembly name followed by its version in parentheses.
            var appname = Assembly.GetExecutingAssembly().GetName().Name;
            return appname + " (" + VersionString(Assembly.GetExecutingAssembly().GetName().Version) + ")";
        }

        /// <summary>
        /// Only the file name part of the loaded file follows the prefix, with nothing added when
        /// no file is loaded.
        /// </summary>
        public void UpdateAppName()
        {
            Text = AppAndVersionString() + (fileName!=null?" "+ Path.GetFileName(fileName):"");
           
                
        }

        /// <summary>
        /// Finds the profiler executable through its uninstall registry entry, falling back to two
        /// fixed install folders. If found, it closes this window and starts it; otherwise it shows
        /// an error.
        /// </summary>
        private void c4DProfilerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            const string appName = "C4D Profiler V2.exe";
            var valid = false;

            var register = Registry.LocalMachine;

            string uninstallString = null;
            register = register.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\ralviVo_C4DProfilerV2");
            if (register != null)
            {
                // The executable is looked for in the folder of the uninstall command, with the
                // executable name appended.
                uninstallString = (string)register.GetValue("UninstallString");
            }

            var fileLocation = string.Empty;
            if (uninstallString != null)
            {
                var path = Path.GetDirectoryName(uninstallString);
                if (path == null)
                {
                    DebugAssertError.Assert0("c4DProfilerToolStripMenuItem_Click, GetDirectoryName returned  null");
                    return;
                }
                fileLocation = Path.Combine(path, appName);
                valid = File.Exists(fileLocation);
            }


            if (!valid)
            {
                fileLocation = @"C:\Program Files (x86)\ralviVo\C4D Profiler V2\C4D Profiler V2.exe";
                valid = File.Exists(fileLocation);
                if (!valid)
                {
                    fileLocation = @"C:\Program Files\ralviVo\C4D Profiler V2\C4D Profiler V2.exe";
                    valid = File.Exists(fileLocation);
                }

            }



            if (valid)
            {

                try
                {
                    // Closing first runs OnFormClosing, so the USB link is released before the
                    // other program starts.
                    Close();
                    System.Diagnostics.Process.Start(fileLocation);
                }
                catch (Exception ex)
                {
                    DebugAssertError.AssertException(IssueLevelE.Warning,ex);
                }

            }
            else
            {
                MessageBox.Show(this, "C4D Profiler V2, was not found on this computer.", "C4D Profiler V2 not found.", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        private void UserManualMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the manual PDF from the Documentation folder with the shell's default handler.
            // A missing file does nothing, and launch errors are only logged.
            var pdfLoc = System.Windows.Forms.Application.StartupPath + "\\Documentation\\C4D Configurator User Manual.pdf";
            if (File.Exists(pdfLoc))
            {
                try
                {
                    System.Diagnostics.Process.Start(pdfLoc);
                }
                catch (Exception ex)
                {
                    DebugAssertError.Assert0EventMessage(EventE.NoSetE, IssueLevelE.Debug, $"Exception: {ex.Message}");
                }
            }
        }
    }
}
