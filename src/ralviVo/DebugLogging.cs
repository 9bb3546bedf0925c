/*
 * Writes log entries to one timestamped file per run through a single process-wide instance.
 * EnableLogging must be called first: until then the static DebugWriteLine methods drop every
 * entry, and they also drop entries if the file could not be opened. Each write and CleanUp's
 * close take the same lock, so entries from different threads are not interleaved and no entry is
 * written while the file closes. At construction the oldest log file is deleted once more than ten
 * exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ralviVo;

namespace ralviVo
{
    // Logging file
    public class DebugLogging
    {
        // CANT USE THE LOGGING OUT PUT AS IT IS THE LOGGING CLASS WRITING HERE !!!!!!!!!!!!!!!!
        private StreamWriter gLogFile;
        /// <summary>
        /// Underlying file, flushed through to disk after each entry.
        /// </summary>
        private FileStream gLogStream;
        /// <summary>
        /// The single instance behind the static methods; it stays null until EnableLogging creates
        /// it, which happens only once.
        /// </summary>
        private static DebugLogging gDebugLogging = null;
        /// <summary>
        /// Static lock shared by all writers and by CleanUp.
        /// </summary>
        private static readonly Object _syncObject = new Object();

        public static void EnableLogging(string application)
        {
            if (DebugLogging.gDebugLogging != null)
                return;
            gDebugLogging = new DebugLogging(application);
        }

        public static void CleanUp()
        {
            if (gDebugLogging == null)
                return;
            // Under the writers' lock, so no entry is being written while the file closes.
            lock (_syncObject) gDebugLogging.CleanUpFiles();
        }

        private DebugLogging(string application)
        {
            if (Directory.Exists(application))
            {
                var directory = new DirectoryInfo(application);
                // Sorted oldest first by last write time, so First() below picks the oldest log.
                var myFiles = directory.GetFiles().OrderBy(f => f.LastWriteTime).ToList();
                var all = myFiles.Where(x => x.Name.Contains("log-") && x.Extension == ".log").ToList();
                // Only one file is deleted per start: with 12 matching logs one is removed,
                // leaving 11 before this run's file is added.
                if (all.Count > 10)
                {
                    var f = all.First();
                    File.Delete(f.FullName);
                }
            }


            // hh is the 12-hour clock and tt the AM/PM marker, so morning and evening runs at the
            // same clock time get different names.
            var fileName = string.Format("log-{0:yyyy-MM-dd_hh-mm-ss-tt}.log", DateTime.Now);
            var pathString = Path.Combine(application, fileName);
            // A failure to create the directory or open the file is swallowed, leaving gLogFile
            // null so later writes are skipped rather than throwing.
            try
            {
                if (!Directory.Exists(application))
                {
                    Directory.CreateDirectory(application);
                }
                this.gLogStream = new FileStream(pathString, FileMode.OpenOrCreate, FileAccess.Write);
                this.gLogFile = new StreamWriter(this.gLogStream);
            }
            catch
            {
                ;
            }
        }

        private void CleanUpFiles()
        {
            if (gLogFile != null && gLogStream != null)
            {
                try
                {
                    // Closing the writer also closes gLogStream; both fields are then nulled, so
                    // writes after cleanup see a null writer and do nothing.
                    this.gLogFile.Flush();
                    gLogFile.Close();
                }
                catch
                {
                    ;
                }
                this.gLogStream = null;
                this.gLogFile = null;
            }
        }

        ~DebugLogging()
        {
            // Only reached if CleanUpFiles has not already nulled the fields.
            if (gLogFile != null && gLogStream != null)
            {
                try
                {
                    gLogStream.Flush();
                    gLogStream.Close();
                }
                catch
                {
                    ;
                }
                this.gLogFile = null;
            }
        }

        public void DebugWriteLine2Disk(EventE whatEvent, IssueLevelE level, string text, params Object[] args)
        {
            // Debug-level entries never reach the file.
            if (level == IssueLevelE.Debug)
                return;
            lock (DebugLogging._syncObject)
            {
                if (gLogFile != null)
                {
                    // Error and Fatal entries are preceded by the method names on the current call
                    // stack, innermost first, starting with this method itself.
                    if (level == IssueLevelE.Error || level == IssueLevelE.Fatal)
                    {
                        // A failure while capturing the stack is ignored, so the entry itself is
                        // still written.
                        try
                        {
                            gLogFile.WriteLine("------------StackTrace--------------");
                            StackTrace stackTrace = new StackTrace();
                            var frames = stackTrace.GetFrames();
                            foreach (var f in frames)
                            {
                                gLogFile.WriteLine(f.GetMethod().Name);
                            }
                            gLogFile.WriteLine("------------End of StackTrace--------------");
                        }
                        catch { }
                    }
                    // The line format is "Event - Level: text"; text is used as a format string
                    // only when args is non-null.
                    gLogFile.WriteLine(Enum.GetName(typeof(EventE), whatEvent) + " - " + Enum.GetName(typeof(IssueLevelE), level)
                        + ": " + (args != null ? String.Format(text, args) : text));
                    gLogFile.Flush();
                    // Flush(true) also asks the OS to write its buffers to disk, so entries
                    // written before a crash are kept.
                    gLogStream.Flush(true);
                }
            }
        }

        // Write logging only out
        public static void DebugWriteLine(IssueLevelE level, string text, params Object[] args)
        {
            // Entries logged without an event are tagged NoSetE.
            DebugWriteLine(EventE.NoSetE, level, text, args);
        }

        public static void DebugWriteLine(EventE whatEvent, IssueLevelE level, string text, params Object[] args)
        {
            // Without EnableLogging the entry is silently dropped.
            if (gDebugLogging != null)
            {
                DebugLogging.gDebugLogging.DebugWriteLine2Disk(whatEvent, level, text, args);
            }
        }
    }
}
