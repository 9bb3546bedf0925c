// Stand-in for a C4D detector (ER815/ER825, one to eight channels) on a serial line. It makes a
// pseudo-terminal, links it as a port that SerialPort.GetPortNames lists (e.g. /dev/ttyUSB0) and
// registers it as Windows registers a plugged-in USB serial device (VID 230E, PID 0301). It answers
// the commands of C4DSerial/commands.cs in the shapes their parsers read, keeps each channel's
// settings so that what is set reads back, and gives readings that follow each channel's
// amplitude, range and offset. Each command and its answer is printed. Ctrl+C or a line "quit" on
// its input stops it and removes the link.
//
//   mono C4DDetector.exe [--port /dev/ttyUSB0] [--channels 2] [--heads Normal,ET128]
//                        [--name ER825] [--version 20.0]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

internal static class C4DDetector
{
    private class Channel
    {
        public string Head = "Normal";
        public int Excite = 100;
        public bool HeadGain;
        public int Range;
        public string Filter = "1";
        public double Offset;
        public double Base;
    }

    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    private static readonly DateTime Started = DateTime.Now;
    private static readonly List<Channel> Channels = new List<Channel>();
    private static string port = "/dev/ttyUSB0", name = "ER825", version = "20.0";
    private static double frequency = 500, fsOutput = 5;
    private static int reference = -1;
    private static int master;

    [DllImport("libc")] private static extern int posix_openpt(int flags);
    [DllImport("libc")] private static extern int grantpt(int fd);
    [DllImport("libc")] private static extern int unlockpt(int fd);
    [DllImport("libc")] private static extern int ptsname_r(int fd, byte[] buffer, IntPtr length);
    [DllImport("libc")] private static extern int open(string path, int flags);
    [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
    [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
    [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
    [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
    [DllImport("libc")] private static extern int symlink(string target, string link);
    [DllImport("libc")] private static extern int unlink(string path);

    private static int Main(string[] args)
    {
        var heads = new[] { "Normal" };
        var count = 2;
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = args[i + 1]; break;
                case "--channels": count = int.Parse(args[i + 1], Invariant); break;
                case "--heads": heads = args[i + 1].Split(','); break;
                case "--name": name = args[i + 1]; break;
                case "--version": version = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        if (count < 1 || count > 8)
        {
            Console.Error.WriteLine("--channels takes 1 to 8");
            return 2;
        }
        for (var i = 0; i < count; i++)
            Channels.Add(new Channel { Head = heads[Math.Min(i, heads.Length - 1)], Base = 0.2 + 0.1 * i });

        master = posix_openpt(0x102); // O_RDWR | O_NOCTTY
        var slaveName = new byte[128];
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0 || ptsname_r(master, slaveName, (IntPtr)slaveName.Length) != 0)
        {
            Console.Error.WriteLine("no pseudo-terminal");
            return 1;
        }
        var slave = Encoding.ASCII.GetString(slaveName).TrimEnd('\0');
        // The slave stays open here too, raw, so the line keeps its settings between the program's opens.
        var slaveFd = open(slave, 0x102);
        var termios = new byte[128];
        tcgetattr(slaveFd, termios);
        cfmakeraw(termios);
        tcsetattr(slaveFd, 0, termios);
        unlink(port);
        if (symlink(slave, port) != 0)
        {
            Console.Error.WriteLine("cannot link " + port);
            return 1;
        }
        Register();
        Console.CancelKeyPress += (s, e) => Stop();
        new System.Threading.Thread(Serve) { IsBackground = true }.Start();
        Console.WriteLine("C4D " + name + " " + version + " with " + count + " channel(s) (" + string.Join(",", Channels.Select(c => c.Head)) + ") on " + port + " -> " + slave);
        string line;
        // With no input (started in the background) it runs until Ctrl+C.
        while ((line = Console.ReadLine()) == null || line.Trim() != "quit")
        {
            if (line == null)
                System.Threading.Thread.Sleep(1000);
        }
        Stop();
        return 0;
    }

    private static void Register()
    {
        var instance = Path.GetFileName(port);
        // Windows names this key after the device's instance ID. This stub uses the port's file
        // name instead, so /dev/ttyUSB0 gives ttyUSB0, and it writes only FriendlyName and the
        // PortName parameter, where Windows writes many more values.
        using (var key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\USB\VID_230E&PID_0301\" + instance))
        {
            key.SetValue("FriendlyName", "C4D " + name + " detector");
            using (var parameters = key.CreateSubKey("Device Parameters"))
                parameters.SetValue("PortName", port);
        }
    }

    private static void Stop()
    {
        unlink(port);
        Console.WriteLine("stopped, " + port + " removed");
        Environment.Exit(0);
    }

    private static void Serve()
    {
        var buffer = new byte[1024];
        var line = new StringBuilder();
        while (true)
        {
            var n = (long)read(master, buffer, (IntPtr)buffer.Length);
            if (n <= 0)
            {
                // No program has the line open: wait for the next one.
                System.Threading.Thread.Sleep(50);
                continue;
            }
            for (var i = 0; i < n; i++)
            {
                var c = (char)buffer[i];
                if (c == '\n' || c == '\r')
                {
                    var command = line.ToString().Trim();
                    line.Clear();
                    if (command.Length == 0)
                        continue;
                    var reply = Answer(command);
                    Console.WriteLine("> " + command + (reply.Count == 0 ? "   (no answer)" : ""));
                    foreach (var r in reply)
                        Console.WriteLine("< " + r);
                    var bytes = Encoding.ASCII.GetBytes(string.Concat(reply.Select(r => r + "\n")));
                    write(master, bytes, (IntPtr)bytes.Length);
                }
                else if (c != 27)
                {
                    line.Append(c);
                }
            }
        }
    }

    private static string Number(double value)
    {
        return value.ToString("0.#####", Invariant);
    }

    private static string[] RangeNames(Channel channel)
    {
        return channel.Head == "EA010" ? new[] { "10.0", "1.0", "0.10" } : new[] { "5.0", "0.5", "0.05" };
    }

    private static double RangeVolts(Channel channel)
    {
        return double.Parse(RangeNames(channel)[channel.Range], Invariant);
    }

    /// <summary>
    /// What the channel's head gives before the offset: it follows the amplitude, the head gain,
    /// and drifts slowly so a plot moves.
    /// </summary>
    private static double Signal(Channel channel)
    {
        var seconds = (DateTime.Now - Started).TotalSeconds;
        return channel.Excite / 100.0 * channel.Base * (channel.HeadGain ? 2 : 1) * (1 + 0.02 * Math.Sin(seconds * 2 * Math.PI / 5));
    }

    private static double Reading(Channel channel)
    {
        var volts = RangeVolts(channel);
        return Math.Max(-volts, Math.Min(volts, Signal(channel) - channel.Offset / 100 * volts));
    }

    private static List<string> Answer(string command)
    {
        var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        var none = new List<string>();
        switch (words[0])
        {
            case "prompt":
                return none;
            case "version":
                return new List<string> { "version " + name + " " + version };
            case "r":
                return new List<string> { string.Join(" ", Channels.Select(c => Reading(c).ToString("0.00000", Invariant))) };
            case "_hidump":
                int hidump;
                if (words.Length > 1 && int.TryParse(words[1], out hidump) && hidump >= 1 && hidump <= Channels.Count)
                    return HeadDump(hidump, Channels[hidump - 1]);
                break;
            case "get":
            case "set":
                var set = words[0] == "set";
                var rest = words.Skip(1).ToList();
                if (rest.Count == 1 && rest[0] == "info" && !set)
                    return Info();
                if (rest.Count == 1 && rest[0] == "hinfo" && !set && double.Parse(version, Invariant) >= 19)
                    return HeadInfo();
                if (rest.Count >= 1 && (rest[0] == "frequency" || rest[0] == "fsoutput" || rest[0] == "reference"))
                    return Device(rest[0], set ? rest.ElementAtOrDefault(1) : null);
                var number = 1;
                if (rest.Count >= 2 && rest[0] == "channel" && int.TryParse(rest[1], out number))
                    rest = rest.Skip(2).ToList();
                if (number >= 1 && number <= Channels.Count && rest.Count >= 1)
                {
                    var reply = ChannelSetting(number, Channels[number - 1], rest[0], set ? rest.ElementAtOrDefault(1) : null);
                    if (reply != null)
                        return new List<string> { reply };
                }
                break;
        }
        return new List<string> { "error: " + command };
    }

    private static List<string> Device(string setting, string value)
    {
        if (value != null)
        {
            if (setting == "frequency")
                frequency = double.Parse(value, Invariant);
            else if (setting == "fsoutput")
                fsOutput = double.Parse(value, Invariant);
            else
                reference = value == "off" ? -1 : int.Parse(value, Invariant);
        }
        // The reference is set as a one-based channel and reported zero-based, or off.
        var shown = setting == "frequency" ? Number(frequency)
            : setting == "fsoutput" ? Number(fsOutput)
            : reference < 0 ? "off" : (reference - 1).ToString(Invariant);
        return new List<string> { setting + " = " + shown };
    }

    private static string ChannelSetting(int number, Channel channel, string setting, string value)
    {
        string shown;
        switch (setting)
        {
            case "range":
                if (value != null)
                {
                    var volts = double.Parse(value, Invariant);
                    channel.Range = Array.FindIndex(RangeNames(channel), r => Math.Abs(double.Parse(r, Invariant) - volts) < 1e-9);
                    if (channel.Range < 0)
                        channel.Range = 0;
                }
                shown = RangeNames(channel)[channel.Range];
                break;
            case "filter":
                if (value != null)
                    channel.Filter = value;
                shown = channel.Filter;
                break;
            case "excite":
                if (value != null)
                    channel.Excite = (int)Math.Round(double.Parse(value, Invariant));
                shown = channel.Excite.ToString(Invariant);
                break;
            case "headgain":
            case "sysgain":
                if (value != null)
                    channel.HeadGain = value == "on";
                shown = channel.HeadGain ? "on" : "off";
                break;
            case "offset":
                if (value == "auto")
                    channel.Offset = Math.Max(-100, Math.Min(100, Math.Round(Signal(channel) / RangeVolts(channel) * 100, 3)));
                else if (value != null)
                    channel.Offset = double.Parse(value, Invariant);
                shown = Number(channel.Offset);
                break;
            default:
                return null;
        }
        return "channel " + number + " " + setting + " = " + shown;
    }

    private static string Columns(string label, Func<Channel, string> value)
    {
        return label + " " + string.Join(" ", Channels.Select(value));
    }

    private static List<string> Info()
    {
        return new List<string>
        {
            "C4D " + name + " version " + version,
            "Frequency " + Number(frequency),
            "Overload none",
            Columns("Channel", c => (Channels.IndexOf(c) + 1).ToString(Invariant)),
            Columns("HeadGain", c => c.HeadGain ? "on" : "off"),
            Columns("Range", c => RangeNames(c)[c.Range]),
            Columns("Filter", c => c.Filter),
            Columns("Offset", c => Number(c.Offset)),
            Columns("Excite", c => c.Excite.ToString(Invariant)),
            Columns("Reading", c => Reading(c).ToString("0.00000", Invariant)),
            "Status ok"
        };
    }

    private static List<string> HeadInfo()
    {
        return new List<string>
        {
            "Head info",
            Columns("Channel", c => (Channels.IndexOf(c) + 1).ToString(Invariant)),
            Columns("Type", c => c.Head),
            Columns("SysGain", c => "no"),
            Columns("HeadGain", c => c.HeadGain ? "on" : "off")
        };
    }

    private static List<string> HeadDump(int number, Channel channel)
    {
        var lines = new List<string>
        {
            "Head data, channel " + number,
            "Type: " + channel.Head,
            "Serial: SIM-" + number.ToString("0000", Invariant),
            "Range: " + RangeNames(channel)[channel.Range] + " V",
            "Excite: " + channel.Excite + " %",
            "Offset: " + Number(channel.Offset) + " %",
            "Filter: " + channel.Filter,
            "HeadGain: " + (channel.HeadGain ? "on" : "off")
        };
        for (var i = lines.Count; i < 19; i++)
            lines.Add("Calibration " + (i - 7) + ": " + Number(1 + 0.01 * i));
        return lines;
    }
}
