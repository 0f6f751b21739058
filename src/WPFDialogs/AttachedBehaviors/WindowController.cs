using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interactivity;

namespace UpdaterWrapperDotNet.WPFDialogs.AttachedBehaviors
{
    internal class WindowController : Behavior<Window>
    {
        /// <summary>
        /// Attach in XAML as an attached behavior to a Window to make it controllable through
        /// IsWindowOpen property, i.e.:
        /// <Some:Window ... i:Interaction.Behaviors>
        ///   <local:WindowController IsWindowOpen="{Binding IsMyWindowOpen, Mode=TwoWay}"/>
        /// </Some:Window>
        /// </summary>
        public static readonly DependencyProperty IsWindowOpenProperty =
            DependencyProperty.Register("IsWindowOpen", typeof(bool), typeof(WindowController),
            new FrameworkPropertyMetadata(false, OnIsWindowOpenChanged, CoerceIsWindowOpen));

        /// <summary>
        /// Null until the behavior is attached; UpdateWindowVisibility relies on that to ignore
        /// values set earlier.
        /// </summary>
        private Window _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // Hooking Closing lets the window be hidden instead of destroyed, so the same instance
            // can be shown again.
            _attachedElement.Closing += AttachedElementClosing;
        }

        /// <summary>
        /// Typically when user clicks the 'X' button of the dialog, if they do, we want to just hide the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachedElementClosing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the Window alive; a closed WPF window cannot be shown again.
            e.Cancel = true;
            // Clearing the flag hides the window through coercion and tells a two-way bound source.
            SetCurrentValue(IsWindowOpenProperty, false);
        }

        public bool IsWindowOpen
        {
            get { return (bool)GetValue(IsWindowOpenProperty); }
            set { SetValue(IsWindowOpenProperty, value); }
        }
        private static void OnIsWindowOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Visibility is driven from coercion rather than the changed callback, so it runs on every
        /// set, even when the value is unchanged.
        /// </summary>
        private static object CoerceIsWindowOpen(DependencyObject d, object value)
        {
            ((WindowController)d).UpdateWindowVisibility((bool)value);
            return value;
        }

        private void UpdateWindowVisibility(bool visible)
        {
            // A value coerced before OnAttached has no window to act on and is dropped; it is not
            // replayed on attach.
            if (null == _attachedElement)
                return;

            if (visible)
                _attachedElement.Show();
            else
                _attachedElement.Hide();
        }
    }
}
