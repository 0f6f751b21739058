using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

namespace UpdaterWrapperDotNet.Utilities
{
    /// <summary>
    /// This class provides logging functionality to UpdaterUI applications.
    /// Simple and Synchronous.  Could be expecndet to higher performance, but shoudl be able to log
    /// about 150 items per second. And the sublyt lock in thrad blocking on filesystem calls is not an
    /// enormous issue as there is no threading.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Levels are passed to WriteEntry but never compared, so no entry is filtered by level.
        /// </summary>
        private enum Verbosity
        {
            Off,
            Fatal,
            Error,
            Warning,
            Information,
            Verbose,
        }

        #region interop

        /// <summary>
        /// Gets the current thread's ID.
        /// </summary>
        /// <returns></returns>
        /// From winbase:
        /// DWORD GetCurrentThreadId(void);
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        #endregion

        public static void Error(string msg)
        {
            WriteEntry(msg, "error", Verbosity.Error);
        }

        public static void Exception(Exception ex)
        {
            if (null == ex)
                return;

            // Only the message of the exception and its first inner exception is logged; stack
            // traces and deeper inner exceptions are dropped.
            WriteEntry(ex.Message, "fatal", Verbosity.Fatal);
            if (null != ex.InnerException)
                WriteEntry(ex.InnerException.Message, "fatal", Verbosity.Fatal);
        }

        public static void Warning(string msg)
        {
            WriteEntry(msg, "warning", Verbosity.Warning);
        }

        public static void Info(string msg)
        {
            WriteEntry(msg, "info", Verbosity.Information);
        }

        private static void WriteEntry(string msg, string type, Verbosity level)
        {
            // One comma-separated line per entry, e.g. "2024-01-05 09:03:07.123,error,Updater
            // (4120/7788),text". Commas in the message are not escaped.
            Trace.WriteLine(String.Format(CultureInfo.InvariantCulture,
                                          "{0},{1},{2} ({3}/{4}),{5}",
                                          DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                                          type,
                                          Process.GetCurrentProcess().ProcessName,
                                          Process.GetCurrentProcess().Id,
                                          GetCurrentThreadId().ToString(),
                                          msg));
            // Flushing after every entry keeps the log complete if the process ends abruptly, at
            // the cost of throughput.
            Trace.Flush();
        }
    }
}
