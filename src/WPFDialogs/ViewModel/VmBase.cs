/*
 * Base for view models that raises PropertyChanged with the name passed in, so bindings to that
 * property refresh.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace UpdaterWrapperDotNet.WPFDialogs.ViewModel
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class VmBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
