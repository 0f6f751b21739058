/*
 * Code-behind for a status popup that turns native icon handles into WPF images. One handle
 * becomes the window's title-bar icon and the other the source of the ProductIcon element. Both
 * setters ignore zero and the handle already held, so a bitmap is built only for a new nonzero
 * handle.
 */
using System.Windows;
using System.Windows.Interop;

namespace UpdaterWrapperDotNet.WPFDialogs
{
    /// <summary>
    /// Interaction logic for StatusPopup.xaml
    /// </summary>
    public partial class StatusPopup : Window
    {
        // notification icon stuff
        private System.IntPtr _hIcon = System.IntPtr.Zero;
        private System.IntPtr _hLargIcon = System.IntPtr.Zero;

        public StatusPopup()
        {
            InitializeComponent();
        }

        public System.IntPtr WindowIconHandle
        {
            get { return this._hIcon; }

            set
            {
                // Because zero is ignored, the icon cannot be cleared through this property, and
                // the getter keeps returning the earlier handle.
                if (_hIcon == value || value == System.IntPtr.Zero)
                    return;

                this._hIcon = value;
                // Int32Rect.Empty converts the whole icon rather than a cropped area.
                Icon = Imaging.CreateBitmapSourceFromHIcon(_hIcon, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
        }
        public System.IntPtr ProductIconHandle
        {
            get { return this._hLargIcon; }

            set
            {
                if (_hLargIcon == value || value == System.IntPtr.Zero)
                    return;

                this._hLargIcon = value;
                // ProductIcon comes from the XAML and exists only after InitializeComponent has
                // run.
                ProductIcon.Source = Imaging.CreateBitmapSourceFromHIcon(_hLargIcon, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
        }
        
    }
}
