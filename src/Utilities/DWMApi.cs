/*
 * Wraps two Desktop Window Manager calls from dwmapi.dll so a WPF window's show and hide
 * transition animations can be switched on or off. EnableWindowTransitions checks composition
 * through the managed DwmIsCompositionEnabled first, then sets the transitions attribute on the
 * window's native handle. Both public methods swallow every exception and report any failure as
 * false.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace UpdaterWrapperDotNet.Utilities
{
    internal class DwmApi
    {
        [DllImport("dwmapi.dll")]
        private static extern int DwmIsCompositionEnabled(out bool enabled);

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(System.IntPtr hwnd, DWMWINDOWATTRIBUTE attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Members count on from 1, so DWMWA_TRANSITIONS_FORCEDISABLED is 3; the order must keep
        /// the native attribute numbering.
        /// </summary>
        private enum DWMWINDOWATTRIBUTE
        {
            DWMWA_NCRENDERING_ENABLED = 1,
            DWMWA_NCRENDERING_POLICY,
            DWMWA_TRANSITIONS_FORCEDISABLED,
            DWMWA_ALLOW_NCPAINT,
            DWMWA_CAPTION_BUTTON_BOUNDS,
            DWMWA_NONCLIENT_RTL_LAYOUT,
            DWMWA_FORCE_ICONIC_REPRESENTATION,
            DWMWA_FLIP3D_POLICY,
            DWMWA_EXTENDED_FRAME_BOUNDS,
            DWMWA_LAST
        }

        /// <returns>Whether the Desktop Window Manager has been enabled. This is always true on 
        /// Windows 7, but can also be turned off in Windows Vista for a per-user basis.</returns>
        public static bool DwmIsCompositionEnabled()
        {
            try
            {
                bool enabled;
                // A nonzero HRESULT means the out value is not used and false is returned; a
                // missing dwmapi.dll ends in the catch with the same result.
                if (DwmIsCompositionEnabled(out enabled) == 0)
                {
                    return enabled;
                }
            }
            catch
            {
            }

            return false;
        }

        public static bool EnableWindowTransitions(Window wnd, bool bEnable)
        {
            try
            {
                if (null != wnd)
                {
                    // A window with no HwndSource yet gives null here; the exception from h.Handle
                    // is caught and the method returns false.
                    HwndSource h = PresentationSource.FromVisual(wnd) as HwndSource;
                    if (DwmIsCompositionEnabled())
                    {
                        // The attribute means "force disabled", so enabling writes 0 and disabling
                        // writes 1.
                        int val = bEnable ? 0 : 1;
                        if (DwmSetWindowAttribute(h.Handle, DWMWINDOWATTRIBUTE.DWMWA_TRANSITIONS_FORCEDISABLED, ref val, sizeof(int)) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

    }
}
