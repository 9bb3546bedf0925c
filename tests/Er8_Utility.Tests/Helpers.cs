using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Er8_Utility;
using Xunit;

// The program's serial code shares static wait handles, so one device conversation at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Er8_Utility.Tests
{
    /// <summary>
    /// The stand-in C4D detector of stubs/, started on its own port for one test.
    /// </summary>
    public sealed class Detector : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _log = new StringBuilder();

        public Detector(string port, string options = "")
        {
            var exe = Path.Combine(Ui.RepoRoot, "stubs", "C4DDetector", "bin", "C4DDetector.exe");
            _process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port + " " + options)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            _process.OutputDataReceived += (s, e) => { lock (_log) _log.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            for (var i = 0; i < 200 && !Log.Contains(" on " + port); i++)
                Thread.Sleep(50);
            Assert.Contains(" on " + port, Log);
        }

        public string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        public void Dispose()
        {
            if (_process.HasExited)
                return;
            _process.StandardInput.WriteLine("quit");
            _process.WaitForExit(10000);
        }
    }

    /// <summary>
    /// Closes every message box, and every window of the types named, that opens while it lives,
    /// keeping its caption and the text of its controls; a window with a button reading answer
    /// gets that button pressed instead.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        public readonly List<string> Captions = new List<string>();
        public readonly StringBuilder Texts = new StringBuilder();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

        public DialogCloser(string answer = null, params string[] windows)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") || windows.Contains(f.GetType().Name)).ToList())
                {
                    Captions.Add(form.Text);
                    foreach (Control control in form.Controls)
                        Texts.AppendLine(control.Text);
                    var button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer);
                    if (button != null)
                        button.PerformClick();
                    else
                        form.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    public static class Ui
    {
        /// <summary>
        /// Run as a program of its own, for a test that ends the process: the program's own start,
        /// with the device selector answered by the button that the first argument names.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            using (new DialogCloser(args[0], "DeviceSelector"))
                typeof(Er8Utility).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        public static readonly string RepoRoot = FindRoot();
        private static readonly BlockingCollection<Action> Work = StartThread();

        /// <summary>
        /// Every test's windows live on one thread, as in the program.
        /// </summary>
        private static BlockingCollection<Action> StartThread()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        /// <summary>
        /// Runs a test on the windows' thread, in the culture named, if any.
        /// </summary>
        public static void Run(Action test, string culture = null)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    var previous = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        if (culture != null)
                            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                        test();
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    Thread.CurrentThread.CurrentCulture = previous;
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        private static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Starts the program as a user would, with update checks and the welcome center answered.
        /// </summary>
        public static Er8Utility Start(params string[] args)
        {
            var settings = Properties.Settings.Default;
            settings.UpdateSettings = false;
            settings.CheckForUpdates = false;
            settings.FreqencyOfChecking = 3;
            settings.ShowWelcomeCenterOnStartUp = false;
            settings.Save();
            var program = new Er8Utility(args, args.Length);
            program.Show();
            Application.DoEvents();
            return program;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First();
        }

        public static List<ChannelsControl> Channels(Er8Utility program)
        {
            return Find<FlowLayoutPanel>(program, "flowLayoutPanel1").Controls.OfType<ChannelsControl>().ToList();
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static object Field(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Runs the event handler a control's event would run.
        /// </summary>
        public static void Raise(object target, string handler)
        {
            Call(target, handler, target, null);
        }
    }
}
