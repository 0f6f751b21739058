using System;
using System.Diagnostics;
using System.Drawing;
using UpdaterWrapperDotNet.Utilities;
using UpdaterWrapperDotNet.WPFDialogs;

namespace UpdaterWrapperDotNet.Example
{
    /// <summary>
    /// Does the host program's part: logs to the console, converts an updater URL and shows the
    /// status popup. Usage: UpdaterWrapperDotNet.Example.exe URL LANGUAGE
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            Logging.Info(UpdaterUrlConverter.ConvertToUrlWithCurrentLanguage(args[0], args[1]));
            try
            {
                ShowPopup();
            }
            catch (Exception ex)
            {
                Logging.Exception(ex);
            }
        }

        // Kept apart from Main so that a missing WPF fails when this method is compiled, inside
        // Main's try.
        private static void ShowPopup()
        {
            var popup = new StatusPopup();
            popup.WindowIconHandle = SystemIcons.Information.Handle;
            popup.ProductIconHandle = SystemIcons.Application.Handle;
            popup.ShowDialog();
        }
    }
}
