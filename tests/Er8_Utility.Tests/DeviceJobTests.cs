/*
 * Drives the utility's main window and channel panels against a Detector opened on one port name.
 * The tests check three things: commands that appear in the Detector's Log, control texts, and
 * dialog captions gathered by DialogCloser. Most tests open the Detector, and sometimes a
 * DialogCloser, in using blocks. They then start the program, set named controls or run named
 * event handlers, and close the program before the using block ends. One test runs the test
 * assembly as a child process under mono and checks only how it exits. Device traits such as
 * channel count, head types, name and version are passed to Detector as a command-line style
 * option string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace Er8_Utility.Tests
{
    /// <summary>
    /// The program's jobs against the stand-in detector, driven through the program's own windows.
    /// </summary>
    public class DeviceJobTests
    {
        /// <summary>
        /// Every Detector in this class is created on this one name, and every test that creates
        /// one disposes it before the test ends or before it creates the next.
        /// </summary>
        private const string Port = "/dev/ttyUSB90";

        /// <summary>
        /// With three channels requested, the program is expected to build one panel per channel
        /// and number the channel selector 1 to 3. It should also hide the reference selector when
        /// the first head is not ET128, and query the device with both get info and get hinfo
        /// during start-up.
        /// </summary>
        [Fact]
        public void StartFindsTheOneDeviceAndBuildsAPanelPerChannel()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port, "--channels 3"))
                {
                    var program = Ui.Start();
                    Assert.Equal(3, Ui.Channels(program).Count);
                    Assert.Equal("Hardware Ver: 20", Ui.Find<Label>(program, "HardWareVersionLabel").Text);
                    Assert.Contains("Mode: Normal Mode", Ui.Find<RichTextBox>(program, "bufferWindow").Text);
                    Assert.Equal(new[] { "1", "2", "3" }, Ui.Find<ComboBox>(program, "channelComboBox").Items.Cast<string>());
                    Assert.False(Ui.Find<ComboBox>(program, "referenceComboBox").Visible);
                    // Log is a single string in which commands from the program carry a "> "
                    // prefix, so Contains only shows that each query was sent at least once.
                    Assert.Contains("> get info", detector.Log);
                    Assert.Contains("> get hinfo", detector.Log);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// No Detector is opened here. DialogCloser is given "Analysis Mode" and "DeviceSelector",
        /// and the test expects a selector dialog to have appeared and the program to run in
        /// Analysis Mode with no channel panels.
        /// </summary>
        [Fact]
        public void WithNoDetectorTheSelectorsAnalysisModeRunsWithoutHardware()
        {
            Ui.Run(() =>
            {
                using (var dialogs = new DialogCloser("Analysis Mode", "DeviceSelector"))
                {
                    var program = Ui.Start();
                    Assert.Contains("Select a C4D device", dialogs.Captions);
                    Assert.Contains("Running in Analysis Mode", Ui.Find<RichTextBox>(program, "bufferWindow").Text);
                    Assert.Equal("Analysis Mode", Ui.Find<Label>(program, "HardWareVersionLabel").Text);
                    Assert.Empty(Ui.Channels(program));
                    program.Close();
                }
            });
        }

        [Fact]
        public void QuitInTheSelectorEndsTheProgram()
        {
            // The test assembly is launched under mono with the argument Quit. Its path comes from
            // CodeBase, converted from a URI to a local path, and is quoted so a path with spaces
            // stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + new Uri(typeof(Ui).Assembly.CodeBase).LocalPath + "\" Quit") { UseShellExecute = false };
            using (var child = Process.Start(start))
            {
                // The wait is capped at 30 seconds and a process still running is killed, so it
                // cannot outlive the test. Assert.True(ended) comes before ExitCode is read, so a
                // hang is reported as a timeout.
                var ended = child.WaitForExit(30000);
                if (!ended)
                    child.Kill();
                Assert.True(ended);
                Assert.Equal(0, child.ExitCode);
            }
        }

        /// <summary>
        /// Closing the main window is expected to send prompt on to the device and persist
        /// Settings. The setting is changed after start-up, so only the save on close can have
        /// written it, and Reload rereads the stored value.
        /// </summary>
        [Fact]
        public void ClosingPutsTheDeviceInPromptModeAndSavesTheSettings()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port))
                {
                    var program = Ui.Start();
                    // A fresh GUID path makes the value unique, so a match after Reload cannot
                    // come from an earlier run.
                    var home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    Properties.Settings.Default.WelcomeCenterProjectHome = home;
                    Assert.DoesNotContain("> prompt on", detector.Log);
                    program.Close();
                    // The sleep gives the close path time to reach the Detector before its Log is
                    // read; it is a fixed margin, not a handshake.
                    Thread.Sleep(300);
                    Assert.Contains("> prompt on", detector.Log);
                    Properties.Settings.Default.Reload();
                    Assert.Equal(home, Properties.Settings.Default.WelcomeCenterProjectHome);
                }
            });
        }

        /// <summary>
        /// Each row gives Detector options, the dialog caption expected and the version label text.
        /// An unknown device name ends in Analysis Mode, while an old version still connects, shows
        /// its version, and is warned about.
        /// </summary>
        [Theory]
        [InlineData("--name XR900", "No ER815 or ER825 Device found.", "Analysis Mode")]
        [InlineData("--version 10.5", "Unsupported hardware (Version 10.5)", "Hardware Ver: 10.5")]
        public void AnUnknownNameFallsBackToAnalysisModeAndAnOldVersionIsWarned(string options, string warning, string label)
        {
            Ui.Run(() =>
            {
                // The Detector is left unnamed because only dialogs and the label are checked, not
                // its Log.
                using (new Detector(Port, options))
                using (var dialogs = new DialogCloser())
                {
                    var program = Ui.Start();
                    Assert.Contains(warning, dialogs.Captions);
                    Assert.Equal(label, Ui.Find<Label>(program, "HardWareVersionLabel").Text);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Two channels with ET128 as the first head. The reference selector should appear, offer
        /// OFF plus each channel number and start on OFF, while the full-scale output selector
        /// stays hidden.
        /// </summary>
        [Fact]
        public void AnEt128FirstHeadRunsInEt128ModeWithTheReference()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port, "--channels 2 --heads ET128,Normal"))
                {
                    var program = Ui.Start();
                    var reference = Ui.Find<ComboBox>(program, "referenceComboBox");
                    Assert.True(reference.Visible);
                    Assert.Equal(new[] { "OFF", "1", "2" }, reference.Items.Cast<string>());
                    Assert.Equal("OFF", reference.Text);
                    Assert.False(Ui.Find<ComboBox>(program, "FullScaleOutputComboBox").Visible);
                    // Index 2 is the item "2", so the expected command is set reference 2. The
                    // sleep allows the change to reach the Detector before its Log is searched.
                    reference.SelectedIndex = 2;
                    Thread.Sleep(200);
                    Assert.Contains("> set reference 2", detector.Log);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Out-of-range entries are expected to be put back when the panel's Validating handlers
        /// run: amplitude 0 becomes 100 and offset 150 becomes 0. Valid values are then entered,
        /// and one Apply must send only channel 2's settings.
        /// </summary>
        [Fact]
        public void ApplySendsTheChangedChannelSettingsAndBadTextIsPutBack()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port))
                {
                    var program = Ui.Start();
                    // Panel index 1 is the second panel, which the commands address as channel 2.
                    var channel = Ui.Channels(program)[1];
                    var amplitude = Ui.Find<ComboBox>(channel, "AmpComboBox");
                    amplitude.Text = "0";
                    Ui.Raise(channel, "AmpComboBox_Validating");
                    Assert.Equal("100", amplitude.Text);
                    var offset = Ui.Find<TextBox>(channel, "ZeroTextBox");
                    offset.Text = "150";
                    Ui.Raise(channel, "ZeroTextBox_Validating");
                    Assert.Equal("0", offset.Text);

                    amplitude.Text = "40";
                    Ui.Raise(channel, "AmpComboBox_Validating");
                    offset.Text = "-2.5";
                    Ui.Raise(channel, "ZeroTextBox_Validating");
                    // Per the asserts below, range index 1 goes out as range 0.5 and filter index
                    // 2 as filter off.
                    Ui.Find<ComboBox>(channel, "RangeComboBox").SelectedIndex = 1;
                    Ui.Find<ComboBox>(channel, "FilterComboBox").SelectedIndex = 2;
                    Ui.Find<CheckBox>(channel, "HG_ONCheckBox").Checked = true;
                    Ui.Find<Button>(channel, "ApplyButton").PerformClick();

                    Assert.Contains("> set channel 2 excite 40", detector.Log);
                    Assert.Contains("> set channel 2 offset -2.5", detector.Log);
                    Assert.Contains("> set channel 2 range 0.5", detector.Log);
                    Assert.Contains("> set channel 2 filter off", detector.Log);
                    Assert.Contains("> set channel 2 headgain on", detector.Log);
                    // Apply on one unlinked panel must leave channel 1 untouched.
                    Assert.DoesNotContain("> set channel 1", detector.Log);
                    // The status label is compared whole, so this test fixes its field order and
                    // its double spaces.
                    Assert.Equal("Device State: Amplitude(%): 40, Offset(%): -2.5,  HG On,  Range: 0.5 V,  Filter: off",
                        Ui.Find<Label>(channel, "StatusLabel").Text);
                    program.Close();
                }
            }, "de-DE");
        }

        /// <summary>
        /// Ticking Link on the first panel and running its click handler should tick Link on every
        /// panel. After that, one Apply on the first panel sends the new amplitude to channels 1
        /// through 3.
        /// </summary>
        [Fact]
        public void LinkedChannelsTakeEveryChange()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port, "--channels 3"))
                {
                    var program = Ui.Start();
                    var first = Ui.Channels(program)[0];
                    var link = Ui.Find<CheckBox>(first, "LinkedCheckBox");
                    link.Checked = true;
                    Ui.Raise(first, "LinkedCheckBox_Click");
                    Assert.All(Ui.Channels(program), c => Assert.True(Ui.Find<CheckBox>(c, "LinkedCheckBox").Checked));

                    Ui.Find<ComboBox>(first, "AmpComboBox").Text = "55";
                    Ui.Raise(first, "AmpComboBox_Validating");
                    Ui.Find<Button>(first, "ApplyButton").PerformClick();
                    for (var channel = 1; channel <= 3; channel++)
                        Assert.Contains("> set channel " + channel + " excite 55", detector.Log);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Auto-zero on channel 1 with a 10 Hz filter applied. ZeroAction should switch the filter
        /// off, send offset auto, then restore filter 10, and the panel's offset box should then
        /// hold the offset the device reported.
        /// </summary>
        [Fact]
        public void ZeroTurnsTheFilterOffMeanwhileAndShowsTheOffsetFound()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port))
                {
                    var program = Ui.Start();
                    var channel = Ui.Channels(program)[0];
                    Ui.Find<ComboBox>(channel, "FilterComboBox").SelectedIndex = 1;
                    Ui.Find<Button>(channel, "ApplyButton").PerformClick();

                    channel.ZeroAction();

                    var log = detector.Log;
                    // Log positions give the order of the three commands. LastIndexOf is used for
                    // filter 10 because the earlier Apply also sent it. If any command is missing
                    // its index is -1, and the chained comparison fails.
                    var filterOff = log.IndexOf("> set channel 1 filter off", StringComparison.Ordinal);
                    var zero = log.IndexOf("> set channel 1 offset auto", StringComparison.Ordinal);
                    var filterBack = log.LastIndexOf("> set channel 1 filter 10", StringComparison.Ordinal);
                    Assert.True(filterOff >= 0 && filterOff < zero && zero < filterBack);
                    // The line after the offset auto command is taken as the device's reply. Its
                    // trimmed text must end with "offset = " followed by the value now in the
                    // offset box.
                    var found = log.Substring(zero).Split('\n')[1];
                    Assert.EndsWith("offset = " + Ui.Find<TextBox>(channel, "ZeroTextBox").Text, found.Trim());
                    Assert.Contains("Filter: 10 Hz", Ui.Find<Label>(channel, "StatusLabel").Text);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// The Validating handlers should put frequency 1 back to 500 and full-scale output 6 back
        /// to 5. Then 750 and 2.5 are applied together with FreqApply and shown in the two
        /// Currently labels.
        /// </summary>
        [Fact]
        public void FrequencyAndFullScaleOutputAreCheckedThenApplied()
        {
            Ui.Run(() =>
            {
                using (var detector = new Detector(Port))
                {
                    var program = Ui.Start();
                    var frequency = Ui.Find<ComboBox>(program, "FreqListCombo");
                    var output = Ui.Find<ComboBox>(program, "FullScaleOutputComboBox");
                    frequency.Text = "1";
                    Ui.Raise(program, "FreqListCombo_Validating");
                    Assert.Equal("500", frequency.Text);
                    output.Text = "6";
                    Ui.Raise(program, "FullScaleOutputComboBox_Validating");
                    Assert.Equal("5", output.Text);

                    frequency.Text = "750";
                    Ui.Raise(program, "FreqListCombo_Validating");
                    output.Text = "2.5";
                    Ui.Raise(program, "FullScaleOutputComboBox_Validating");
                    Ui.Find<Button>(program, "FreqApply").PerformClick();
                    Assert.Contains("> set frequency 750", detector.Log);
                    Assert.Contains("> set fsoutput 2.5", detector.Log);
                    Assert.Equal("Currently:750kHz", Ui.Find<Label>(program, "currentFreqLabel").Text);
                    Assert.Equal("Currently:2.5V", Ui.Find<Label>(program, "FullScaleOutputCurrentLabel").Text);
                    program.Close();
                }
            }, "de-DE");
        }

        /// <summary>
        /// The Detector and DialogCloser are not in using blocks because the Detector is disposed
        /// midway through sampling and the dialogs are read afterwards.
        /// </summary>
        [Fact]
        public void RunPlotsTheChosenChannelAndALostDetectorIsReported()
        {
            Ui.Run(() =>
            {
                var detector = new Detector(Port);
                var dialogs = new DialogCloser();
                var program = Ui.Start();
                // Index 1 picks channel 2 for plotting.
                Ui.Find<ComboBox>(program, "channelComboBox").SelectedIndex = 1;
                Ui.Find<Button>(program, "RunButton").PerformClick();
                // Three sample timer ticks should add exactly three Response points. The test
                // checks the third point's Y range and X position, that the Y axis spans every
                // plotted value, and that the X axis ends at 10.
                for (var i = 0; i < 3; i++)
                    Ui.Raise(program, "SampleTimer_Tick");
                var chart = Ui.Find<Chart>(program, "monitorChart");
                var points = chart.Series["Response"].Points;
                Assert.Equal(3, points.Count);
                Assert.InRange(points[2].YValues[0], 0.25, 0.35);
                Assert.Equal(0.4, points[2].XValue, 5);
                var axisY = chart.ChartAreas[0].AxisY;
                Assert.True(axisY.Minimum <= points.Min(p => p.YValues[0]) && axisY.Maximum >= points.Max(p => p.YValues[0]));
                Assert.Equal(10, chart.ChartAreas[0].AxisX.Maximum);

                // The connection is cut while sampling. Up to three further ticks are allowed, and
                // the loop stops as soon as the disconnect text reaches the log window.
                detector.Dispose();
                var log = Ui.Find<RichTextBox>(program, "bufferWindow");
                for (var i = 0; i < 3 && !log.Text.Contains("Detector has been disconnected"); i++)
                    Ui.Raise(program, "SampleTimer_Tick");
                Assert.Contains("Detector has been disconnected", log.Text);
                Assert.Contains("Detector has been disconnected", dialogs.Captions);
                // After the disconnect the program's SampleTimer must be disabled, so sampling
                // stops.
                Assert.False(((System.Windows.Forms.Timer)Ui.Field(program, "SampleTimer")).Enabled);
                program.Close();
                dialogs.Dispose();
            });
        }

        /// <summary>
        /// After Apply, the buffer timer handler is run so the log window shows both the command
        /// and the Detector's reply. The Clear Log button must then leave the window empty.
        /// </summary>
        [Fact]
        public void TheDeviceLogShowsCommandsAndClears()
        {
            Ui.Run(() =>
            {
                using (new Detector(Port))
                {
                    var program = Ui.Start();
                    var channel = Ui.Channels(program)[0];
                    Ui.Find<ComboBox>(channel, "AmpComboBox").Text = "30";
                    Ui.Raise(channel, "AmpComboBox_Validating");
                    Ui.Find<Button>(channel, "ApplyButton").PerformClick();
                    Ui.Raise(program, "bufferTimer_Tick");
                    var log = Ui.Find<RichTextBox>(program, "bufferWindow");
                    Assert.Contains("Command:set channel 1 excite 30", log.Text);
                    Assert.Contains("Reply:channel 1 excite = 30", log.Text);
                    Ui.Find<Button>(program, "ClearLogButton").PerformClick();
                    Assert.Equal("", log.Text);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Round trip of a settings file. Amplitude 35 on channel 2 is written by writeFile and
        /// then changed to 80. OpenFile should restore 35, put the file first in the recent list
        /// and end the title with its name. A copy claiming three channels must be refused and
        /// leave 35 in place.
        /// </summary>
        [Fact]
        public void SettingsAreSavedAndOpenedAndAnotherChannelCountIsRefused()
        {
            Ui.Run(() =>
            {
                var file = Path.Combine(Path.GetTempPath(), "two.c4dconf");
                using (var detector = new Detector(Port))
                using (var dialogs = new DialogCloser())
                {
                    var program = Ui.Start();
                    var amplitude = Ui.Find<ComboBox>(Ui.Channels(program)[1], "AmpComboBox");
                    amplitude.Text = "35";
                    Ui.Raise(Ui.Channels(program)[1], "AmpComboBox_Validating");
                    using (var writer = XmlWriter.Create(file))
                        Ui.Call(program, "writeFile", writer);
                    amplitude.Text = "80";
                    Ui.Raise(Ui.Channels(program)[1], "AmpComboBox_Validating");

                    Ui.Call(program, "OpenFile", file);
                    Assert.Equal("35", amplitude.Text);
                    Assert.Equal(file, HelpMenu.RecentsToolStripMenuItem.RecentList()[0]);
                    Assert.EndsWith("two.c4dconf", program.Text);

                    var threeChannels = Path.Combine(Path.GetTempPath(), "three.c4dconf");
                    // The edit swaps only the ChannelCount element's text, so it relies on
                    // writeFile writing that element as <ChannelCount>2<.
                    File.WriteAllText(threeChannels, File.ReadAllText(file).Replace("<ChannelCount>2<", "<ChannelCount>3<"));
                    Ui.Call(program, "OpenFile", threeChannels);
                    Assert.Contains("Incompatible setting.", dialogs.Captions);
                    Assert.Equal("35", amplitude.Text);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// The first run saves a file with Zero On Load ticked. A second program started with that
        /// file should send set offset auto and start the sample timer.
        /// </summary>
        [Fact]
        public void AFileOnTheCommandLineIsOpenedAndZeroAndRunStartsSampling()
        {
            Ui.Run(() =>
            {
                var file = Path.Combine(Path.GetTempPath(), "zero.c4dconf");
                using (var detector = new Detector(Port, "--channels 1"))
                {
                    var program = Ui.Start();
                    Ui.Find<CheckBox>(program, "checkBoxZeroOnLoad").Checked = true;
                    using (var writer = XmlWriter.Create(file))
                        Ui.Call(program, "writeFile", writer);
                    program.Close();
                }
                // A new Detector is opened so its Log holds only the commands from the second
                // start-up.
                using (var detector = new Detector(Port, "--channels 1"))
                {
                    var program = Ui.Start(file);
                    Assert.Contains("> set offset auto", detector.Log);
                    Assert.True(((System.Windows.Forms.Timer)Ui.Field(program, "SampleTimer")).Enabled);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Start-up arguments in the profiler's form: a program name, then values. The channel
        /// argument 1 is expected to fill the second panel with amplitude 45 and head gain on,
        /// while the first panel keeps 100.
        /// </summary>
        [Fact]
        public void ValuesFromTheProfilerFillThatChannel()
        {
            Ui.Run(() =>
            {
                using (new Detector(Port))
                {
                    var program = Ui.Start("C4DProfilerV2", "1", "750", "45", "true");
                    var channel = Ui.Channels(program)[1];
                    Assert.Equal("45", Ui.Find<ComboBox>(channel, "AmpComboBox").Text);
                    Assert.True(Ui.Find<CheckBox>(channel, "HG_ONCheckBox").Checked);
                    Assert.Equal("100", Ui.Find<ComboBox>(Ui.Channels(program)[0], "AmpComboBox").Text);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// Two channels with head types Normal and EA025. About must name each head with its
        /// channel, and Head info must give channel 2 a section with its title, its type, and a
        /// dashed line as its 21st non-empty line.
        /// </summary>
        [Fact]
        public void AboutAndHeadInfoDescribeTheChannels()
        {
            Ui.Run(() =>
            {
                using (new Detector(Port, "--channels 2 --heads Normal,EA025 --version 25"))
                using (var dialogs = new DialogCloser(null, "About", "C4DHeadInfo"))
                {
                    var program = Ui.Start();
                    Ui.Raise(program, "aboutToolStripMenuItem_Click");
                    var text = dialogs.Texts.ToString();
                    Assert.Contains(Er8Utility.AppAndVersionString(), text);
                    Assert.Contains("Normal, Chan:1", text);
                    Assert.Contains("EA025, Chan:2", text);

                    Ui.Raise(program, "getHeadInfoToolStripMenuItem_Click");
                    // Captions holds the About caption and then the Head info caption, in the
                    // order the dialogs appeared.
                    Assert.Equal(new[] { "About", "Head info" }, dialogs.Captions);
                    var head = dialogs.Texts.ToString();
                    // The text is cut from the channel 2 heading onward, so anything before it,
                    // including the channel 1 section, does not shift the line indexes.
                    var channel2 = head.Substring(head.IndexOf("Head data for channel :2", StringComparison.Ordinal));
                    var lines = channel2.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    Assert.Equal("Head data, channel 2", lines[1]);
                    Assert.Equal("Type: EA025", lines[2]);
                    Assert.Equal("-----------", lines[20]);
                    program.Close();
                }
            });
        }

        /// <summary>
        /// With no uninstall registry entry, the profiler menu item must report the profiler
        /// missing and keep the program open. Once an entry exists, the profiler in its
        /// UninstallString folder is started and the program is closed.
        /// </summary>
        [Fact]
        public void TheProfilerIsStartedWhereItsUninstallEntryPointsElseReportedMissing()
        {
            Ui.Run(() =>
            {
                const string entry = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\ralviVo_C4DProfilerV2";
                // Any leftover entry is removed first; false suppresses the error when it is
                // absent.
                Registry.LocalMachine.DeleteSubKeyTree(entry, false);
                var folder = Path.Combine(Path.GetTempPath(), "profiler-" + Guid.NewGuid());
                Directory.CreateDirectory(folder);
                var ran = Path.Combine(folder, "ran");
                var profiler = Path.Combine(folder, "C4D Profiler V2.exe");
                // The profiler here is a shell script that only creates the ran file, so its
                // launch can be seen from the test.
                File.WriteAllText(profiler, "#!/bin/sh\ntouch '" + ran + "'\n");
                // chmod makes the script executable so it can be started directly.
                Process.Start("chmod", "+x \"" + profiler + "\"").WaitForExit();
                using (var dialogs = new DialogCloser("Analysis Mode", "DeviceSelector"))
                {
                    var program = Ui.Start();
                    Ui.Raise(program, "c4DProfilerToolStripMenuItem_Click");
                    Assert.Contains("C4D Profiler V2 not found.", dialogs.Captions);
                    Assert.False(program.IsDisposed);

                    using (var key = Registry.LocalMachine.CreateSubKey(entry))
                        key.SetValue("UninstallString", Path.Combine(folder, "uninstall.exe"));
                    Ui.Raise(program, "c4DProfilerToolStripMenuItem_Click");
                    // The entry is deleted straight after the click, before any assert can fail
                    // and leave it behind.
                    Registry.LocalMachine.DeleteSubKeyTree(entry);
                    Assert.True(program.IsDisposed);
                    // Polls up to 100 times at 50 ms, about five seconds, for the script to create
                    // its file.
                    for (var i = 0; i < 100 && !File.Exists(ran); i++)
                        Thread.Sleep(50);
                    Assert.True(File.Exists(ran));
                }
            });
        }
    }
}
