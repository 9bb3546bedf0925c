/*
 * Exercises the libraries around the main window: the recent-files list and both welcome centers,
 * the update check against a local HTTP listener, and log folder rotation. It also covers the
 * testing-mode device, gain conversion, language lookup, parsing of device replies, and the serial
 * reply wait. Non-public constructors and handlers are reached by name, and reply objects are
 * given canned lines through SetResult before their parsing methods run. Files made by TempFile
 * share one folder under the temp path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C4DInterface;
using C4DSerial;
using GarreRa.Gain;
using HelpMenu;
using LanguageSupportNS;
using ralviVo;
using SoftwareUpdateLibrary;
using SolmeZa.Dialogs;
using Xunit;

namespace Er8_Utility.Tests
{
    public class FileAndLibraryTests
    {
        /// <summary>
        /// The same name always maps to the same path, and the file is rewritten on each call with
        /// a small settings root element.
        /// </summary>
        private static string TempFile(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), "c4dtests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<ER815Settings/>");
            return path;
        }

        /// <summary>
        /// Adding first again after second should move it back to the top instead of listing it
        /// twice, so the list reads first, second.
        /// </summary>
        [Fact]
        public void RecentFilesAreNewestFirstEachOnceAndTheWelcomeCenterListsAndClearsThem()
        {
            Ui.Run(() =>
            {
                RecentsToolStripMenuItem.ClearItems();
                var first = TempFile("first.c4dconf");
                var second = TempFile("second.c4dconf");
                RecentsToolStripMenuItem.AddRecentItem(first);
                RecentsToolStripMenuItem.AddRecentItem(second);
                RecentsToolStripMenuItem.AddRecentItem(first);
                Assert.Equal(new[] { first, second }, RecentsToolStripMenuItem.RecentList());

                // The grid shows an image column first and each file's name in column 1. Open is
                // expected to start disabled.
                var settings = new WelComeCenterSettings(SystemIcons.Application, SystemIcons.Application, "c4dconf", true, "");
                var welcome = new SimpleWelcomeCenter(settings);
                var grid = Ui.Find<DataGridView>(welcome, "RecenlyLayoutPanel");
                Assert.IsType<DataGridViewImageColumn>(grid.Columns[0]);
                Assert.Equal(new[] { "first.c4dconf", "second.c4dconf" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                Assert.False(Ui.Find<Button>(welcome, "buttonOpen").Enabled);

                // Unticking the start-up box is expected to write through to the settings object
                // passed in.
                Ui.Find<CheckBox>(welcome, "checkBox1").Checked = false;
                Assert.False(settings.ShowWelcomeCenterOnStartUp);
                // Selecting row 1 and running the double-click handler with a null event argument
                // should ask to load the second file.
                grid.CurrentCell = grid.Rows[1].Cells[1];
                Ui.Call(welcome, "RecenlyLayoutPanel_MouseDoubleClick", grid, null);
                Assert.Equal(SimpleWelcomeCenter.ActionE.LoadE, welcome.LoadFile);
                Assert.Equal(second, welcome.File2Open);

                // A fresh welcome center over the same settings is used for the clear step. Clear
                // List must empty both the shared recent list and the new grid.
                welcome = new SimpleWelcomeCenter(settings);
                Ui.Raise(welcome, "buttonClearList_Click");
                Assert.Empty(RecentsToolStripMenuItem.RecentList());
                Assert.Equal(0, Ui.Find<DataGridView>(welcome, "RecenlyLayoutPanel").Rows.Count);
                welcome.Dispose();
            });
        }

        [Fact]
        public void TheLibraryWelcomeCenterListsTheProjectFolderAndReturnsTheChosenFile()
        {
            Ui.Run(() =>
            {
                RecentsToolStripMenuItem.ClearItems();
                var draft = TempFile("{draft}.c4dconf");
                RecentsToolStripMenuItem.AddRecentItem(draft);
                // The project folder is the shared test folder, so it can hold files from other
                // tests; the row is therefore found by name rather than assumed.
                var project = Path.GetDirectoryName(TempFile("project.c4dconf"));
                var settings = new WelComeCenterSettings(SystemIcons.Application, SystemIcons.Application, "c4dconf", true, project);
                var welcome = new WelcomeCenter(settings);
                // The tooltip event args have no public constructor, so the single non-public one
                // is invoked with empty strings and zeros. The recent list holds only the draft
                // file, so its full path is the expected tooltip.
                var constructor = typeof(DataGridViewCellToolTipTextNeededEventArgs).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
                var tip = (DataGridViewCellToolTipTextNeededEventArgs)constructor.Invoke(constructor.GetParameters().Select(p => p.ParameterType == typeof(string) ? (object)"" : 0).ToArray());
                Ui.Call(welcome, "RecenlyLayoutPanel_CellToolTipTextNeeded", null, tip);
                Assert.Equal(draft, tip.ToolTipText);
                var grid = Ui.Find<DataGridView>(welcome, "DemoFilesLayoutPanel");
                var names = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToList();
                Assert.Contains("project.c4dconf", names);

                grid.CurrentCell = grid.Rows[names.IndexOf("project.c4dconf")].Cells[1];
                Ui.Call(welcome, "DemoFilesLayoutPanel_MouseDoubleClick", grid, null);
                Assert.Equal(WelcomeCenter.ActionE.LoadE, welcome.LoadFile);
                Assert.Equal(Path.Combine(project, "project.c4dconf"), welcome.File2Open);
            });
        }

        /// <summary>
        /// Serves one product list on 127.0.0.1 for the update check.
        /// </summary>
        private static HttpListener Serve(int port, string version)
        {
            // Each request, whatever its path, gets the same product list carrying the given
            // version. The serving loop ends when Stop makes GetContext throw
            // HttpListenerException, which is swallowed.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var list = "<Products><Product><GUID>guid-1</GUID><ProductName>Er8_Utility</ProductName>" +
                       "<Version>" + version + "</Version><Info>notes</Info></Product></Products>";
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        var context = listener.GetContext();
                        var bytes = Encoding.UTF8.GetBytes(list);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// With an up-to-date version, CheckForUpdate returns false, shows No Updates found, and
        /// moves the last-checked time forward. Against an unreachable address it also returns
        /// false, but reports the failure and leaves the time as it was.
        /// </summary>
        [Fact]
        public void AnUpdateCheckSaysLatestWhenUpToDateAndReportsAnUnreachableServer()
        {
            Ui.Run(() =>
            {
                var lastChecked = new DateTime(2020, 1, 1);
                using (var dialogs = new DialogCloser())
                {
                    var listener = Serve(47321, "1.0.0.0");
                    var upToDate = new SoftwareUpdate("guid-1", "1.0.0.0", "http://127.0.0.1:47321/Updates.plist",
                        new CheckForUpDatesParameters(true, lastChecked, 2), SystemIcons.Application);
                    Assert.False(upToDate.CheckForUpdate(null, true));
                    // The listener is stopped once the check returns, freeing its port.
                    listener.Stop();
                    Assert.Equal("No Updates found.", dialogs.Captions.Last());
                    Assert.True(upToDate.UpdateParameterI().LastCheckedDate > lastChecked);

                    // No listener was started on this port, so the request cannot be answered.
                    var unreachable = new SoftwareUpdate("guid-1", "1.0.0.0", "http://127.0.0.1:47322/Updates.plist",
                        new CheckForUpDatesParameters(true, lastChecked, 2), SystemIcons.Application);
                    Assert.False(unreachable.CheckForUpdate(null, true));
                    Assert.Equal("Failed to connect to the ralviVo server.", dialogs.Captions.Last());
                    Assert.Equal(lastChecked, unreachable.UpdateParameterI().LastCheckedDate);
                }
            });
        }

        /// <summary>
        /// Eleven logs with increasing write times are created. Constructing DebugLogging on the
        /// folder should delete only the oldest, keeping ten, and add its own log, so the count is
        /// eleven again.
        /// </summary>
        [Fact]
        public void TheLogFolderKeepsTenOldLogs()
        {
            Ui.Run(() =>
            {
                var folder = Path.Combine(Path.GetTempPath(), "c4dlogs-" + Guid.NewGuid());
                Directory.CreateDirectory(folder);
                for (var i = 0; i < 11; i++)
                {
                    var old = Path.Combine(folder, "log-" + i + ".log");
                    File.WriteAllText(old, "");
                    File.SetLastWriteTime(old, new DateTime(2020, 1, 1).AddDays(i));
                }
                // The folder-taking constructor is non-public and is picked out by its single
                // string parameter.
                var constructor = typeof(DebugLogging).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                var logging = (DebugLogging)constructor.Invoke(new object[] { folder });
                var names = Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
                Assert.DoesNotContain("log-0.log", names);
                Assert.Contains("log-1.log", names);
                Assert.Equal(11, names.Count);

                // Each entry reaches the file as it is written, with no clean-up at exit; another
                // process reads it, as the open log is not shared within this one.
                logging.DebugWriteLine2Disk(EventE.NoSetE, IssueLevelE.Information, "entry {0}", 1);
                // The new log is the only file whose write time is later than the year given to
                // the old ones.
                var log = Directory.GetFiles(folder).Single(f => File.GetLastWriteTime(f).Year > 2020);
                using (var cat = Process.Start(new ProcessStartInfo("cat", "\"" + log + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                    Assert.Contains("NoSetE - Information: entry 1", cat.StandardOutput.ReadToEnd());
            });
        }

        /// <summary>
        /// Values set on channel 2 read back unchanged, and channel 3, never set, reports gain G1.
        /// </summary>
        [Fact]
        public void TheTestingModeReadsBackWhatWasSet()
        {
            Ui.Run(() =>
            {
                var device = new TestingMode(Source.Testing);
                device.SetAmplitude(2, 35, "");
                device.SetGain(2, GainValueE.G5e1, "");
                device.SetFrequency(2, 750, "");
                Assert.Equal(35, device.GetAmplitude(2, ""));
                Assert.Equal(GainValueE.G5e1, device.GetGain(2));
                Assert.Equal(750, device.GetFrequency(2, ""));
                Assert.Equal(GainValueE.G1, device.GetGain(3));
            });
        }

        [Fact]
        public void GainStepsConvertToVoltsAndBack()
        {
            Ui.Run(() =>
            {
                // The test expects 0.1000001 to be accepted as the step at index 11 despite the
                // small excess, while 0.3 matches no step and gives -1. The comparison operators
                // order gains by value.
                Assert.Equal(0.5, new GainValue(GainValueE.G5e1).GainDoubleValue());
                Assert.Equal(11, ralviVoGains.IndexFromGain(0.1000001));
                Assert.Equal(-1, ralviVoGains.IndexFromGain(0.3));
                Assert.Equal(1u, new GainValue(GainValueE.G1e6).MicroGainValue());
                Assert.True(new GainValue(GainValueE.G500) > new GainValue(GainValueE.G200));
                Assert.False(new GainValue(GainValueE.G500) < new GainValue(GainValueE.G200));
            });
        }

        [Fact]
        public void LanguageSupportFallsBackToEnglishText()
        {
            Ui.Run(() =>
            {
                var language = new LanguageSupport("SolmeZa.Dialogs.SimpleWelcomeCenter", typeof(SimpleWelcomeCenter).Assembly, "en", null);
                Assert.Equal("Clear list", language.GetString("buttonClearList.Text", "fallback"));
                Assert.Equal("fallback", language.GetString("NoSuchKey", "fallback"));
            });
        }

        /// <summary>
        /// Gives a command canned reply lines as if the device had sent them, then returns it with
        /// its own type so a parse call can follow in one expression.
        /// </summary>
        private static T Replied<T>(T command, params string[] lines) where T : C4DCommands
        {
            command.SetResult(lines.ToList());
            return command;
        }

        [Fact]
        public void RepliesAreReadAsTheDeviceSendsThem()
        {
            Ui.Run(() =>
            {
                // An eleven-line channel info reply yields three channels, with channel 4 third in
                // order. A two-line reply is too short and gives null.
                var info = Replied(new ChanInfo(), "C4D", "Frequency 500", "Overload none", "Channel 1 3 x 4", "HeadGain", "Range", "Filter", "Offset", "Excite", "Reading", "Status").ProcessReplyChannelInfo();
                Assert.Equal(3, info.SerialChannelCount);
                Assert.Equal(3, info.LookupChannel(4).mChannelOrder);
                Assert.Null(Replied(new ChanInfo(), "too", "short").ProcessReplyChannelInfo());

                // Head types are matched to the listed channels in order, so channel 3 gets ET128
                // and channel 4 gets EA010.
                Replied(new HInfoChan(), "Head", "Channel 1 3 4", "Type Normal ET128 EA010", "SysGain", "HeadGain").ProcessReplyChannelInfo(info);
                Assert.Equal(HeadType.ET128, info.LookupChannel(3).ChannelType);
                Assert.Equal(HeadType.EA010, info.LookupChannel(4).ChannelType);
                // For an EA010 head, range V005 is written as 0.10 and parsed back from 0.10, so
                // the wire text depends on the head type.
                Assert.Equal("0.10", new Range(4, true, HeadType.EA010, Range.RangeE.V005).SetArgumentString());
                Assert.Equal(Range.RangeE.V005, Replied(new Range(4, true, HeadType.EA010), "channel 4 range = 0.10").ProcessReplyRange());
                Assert.Equal(Range.RangeE.V05, Replied(new Range(1, true, HeadType.Normal), "channel 1 range = 0.5").ProcessReplyRange());
                Assert.Equal(Filter.FilterE.fOFF, Replied(new Filter(1, true), "channel 1 filter = off").ProcessReplyFilter());

                Assert.Equal("get channel 2 excite", new Excite(2, true).GetCommand());
                Assert.Equal("set excite 40", new Excite(1, false, 40).SetCommand());
                // For reference replies, off gives -1, a number gives that number, and an empty
                // value gives C4DTools.InValid. An empty frequency value gives -9999.
                Assert.Equal(-1, Replied(new ET128Reference(-1), "reference = off").ProcessReplyInt());
                Assert.Equal(2, Replied(new ET128Reference(-1), "reference = 2").ProcessReplyInt());
                Assert.Equal(C4DTools.InValid, Replied(new ET128Reference(-1), "reference =").ProcessReplyInt());
                // Channel 3 is second in order, so from a three-value sample reply the second
                // value, 0.25, is expected.
                Assert.Equal(0.25, Replied(new GetOneSample(info, 3), "0.5 0.25 0.125").ProcessReplyDouble());
                Assert.Equal(-9999.0, Replied(new Frequency(), "frequency =").ProcessReplyDouble());
                Assert.Equal("ER825", Replied(new C4DSerial.Version(), "version ER825 20.0").GetDeviceName());
            });
        }

        [Fact]
        public void AReplyWaitEndsWhenThePortIsClosed()
        {
            // The data-received handler runs on a background thread with a new, unopened port. It
            // must return within three seconds and leave mReadyLock signalled.
            var serial = new SerialThread { mC4DCommands = new ChanInfo() };
            typeof(SerialThread).GetField("mEcorderSerial", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(serial, new SerialPort());
            var receiving = new Thread(() => Ui.Call(serial, "spSerial_DataReceived", null, null)) { IsBackground = true };
            receiving.Start();
            var ended = receiving.Join(3000);
            // Controller.mWaitTillDone is reached through the type and so is shared; it is reset
            // before the asserts so later tests start from a cleared state.
            serial.aborted = true;
            Controller.mWaitTillDone.Reset();
            Assert.True(ended);
            Assert.True(serial.mReadyLock.WaitOne(0));
        }

        /// <summary>
        /// Setting up a port that no Detector uses is expected to return false rather than throw.
        /// </summary>
        [Fact]
        public void APortThatCannotOpenFailsTheSetUp()
        {
            Ui.Run(() =>
            {
                var device = new SerialInterfaceC4D();
                device.DeviceSelected(new C4DSharedStruct("/dev/ttyUSB99", "none", true, "/dev/ttyUSB99"));
                Assert.False(device.SetUpComPort());
            });
        }
    }
}
