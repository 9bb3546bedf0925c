/*
 * Static helpers that turn failed assertions and exceptions into log entries, all routed through
 * DebugLogging.DebugWriteLine, so nothing is written unless logging was enabled there. Event
 * entries carry their event name twice: LogEvent prefixes it and the writer adds it again, giving
 * lines like "AssertE - Warning: AssertE: text".
 */
using System;
using System.Diagnostics;

namespace ralviVo
{
    public class DebugAssertError
    {
        private static void AssertBase(bool test, string message)
        {

        }

        public static void AssertException(IssueLevelE level, Exception ex)
        {
            // Writes four entries, one per exception property, each tagged AssertE; any exception
            // thrown while building or writing them is swallowed, so reporting never throws back
            // into the caller.
            try
            {
                LogEvent(EventE.AssertE, level, string.Format("\nMessage ---\n{0}", ex.Message));
                LogEvent(EventE.AssertE, level, string.Format("\nHelpLink ---\n{0}", ex.HelpLink));
                LogEvent(EventE.AssertE, level, string.Format("\nSource ---\n{0}", ex.Source));
                LogEvent(EventE.AssertE, level, string.Format("\nStackTrace ---\n{0}", ex.StackTrace));
            }
            catch
            {
            }
        }

        // Check for a test thar shouldn't happen, ignores all logging.
        public static void Assert0(string message = "Assert0()")
        {
            DebugAssertError.AssertBase(false, message);
        }

        public static void Assert(bool test, string message = "Assert()")
        {
            AssertAndLog(test, message);
        }

        public static void Assert0EventMessage(EventE whatEvent, IssueLevelE level, string message)
        {
            DebugAssertError.AssertBase(false, message);
            DebugAssertError.LogEvent(whatEvent, level, message);
        }

        // This function is to ALWAYS do the assert AND logging
        public static void AssertAndLog(bool test, string message)
        {
            // A passing test returns at once, so only failures reach the log, at Error level,
            // which also adds a stack trace.
            if (test)
                return;
            DebugAssertError.AssertBase(test, message);
            DebugLogging.DebugWriteLine(IssueLevelE.Error, message, IssueLevelE.Error);
        }

        // Logging is always placed in a file but never stops the running program.
        public static void LogEvent(EventE whatEvent, string message)
        {
            LogEvent(whatEvent, IssueLevelE.Warning, message);
        }

        public static void LogEvent(EventE whatEvent, IssueLevelE level, string message)
        {
            message = whatEvent.ToString() + ": " + message;
            // Casting null to Object[] passes a null args array, so the text is written verbatim
            // and any braces in it are kept as they are.
            DebugLogging.DebugWriteLine(whatEvent, level, message, (Object[])null);
        }
    }
}
