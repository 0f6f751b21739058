/*
 * Checks that OnPropertyChanged raises PropertyChanged with the view model itself as sender and
 * the given name. Vm only exposes that method to the test.
 */
using System.ComponentModel;
using UpdaterWrapperDotNet.WPFDialogs.ViewModel;
using Xunit;

namespace UpdaterWrapperDotNet.Tests
{
    public class VmBaseTests
    {
        private class Vm : VmBase
        {
            public void Change(string name) { OnPropertyChanged(name); }
        }

        [Fact]
        public void OnPropertyChangedRaisesTheEventWithSenderAndName()
        {
            var vm = new Vm();
            object sender = null;
            PropertyChangedEventArgs args = null;
            vm.PropertyChanged += (s, e) => { sender = s; args = e; };

            vm.Change("Status");

            Assert.Same(vm, sender);
            Assert.Equal("Status", args.PropertyName);
        }
    }
}
