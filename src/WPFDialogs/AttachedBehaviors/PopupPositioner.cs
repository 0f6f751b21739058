using System;
using System.Reflection;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace UpdaterWrapperDotNet.WPFDialogs.AttachedBehaviors
{
    /// <summary>
    /// Repositions the attached Popup when the target raises RepositionRoutedEvent, when
    /// RepositionDependencyProperty changes on the target, or when PixelsPerFrame is set.
    /// </summary>
    class PopupPositioner : Behavior<Popup>
    {
        //Behavior is attached to Popup element
        private Popup _attachedElement;

        //Attached Behavior specific code

        //Elements that might trigger a Reposition are specified using either a
        //RoutedEvent or a DependencyProperty
        public RoutedEvent RepositionRoutedEvent { get; set; }
        public DependencyProperty RepositionDependencyProperty { get; set; }
        //Attach behavior to Popup object
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            //Assume that the element the Popup is attached to is the RepositionTarget,
            //but only if the user hasn't specified another element
            if (!BindingOperations.IsDataBound(this, RepositionTargetProperty))
                RepositionTarget = _attachedElement.PlacementTarget;
        }
        //Add Reposition Handlers
        private void AddHandlers(UIElement uielement)
        {
            if (uielement == null) return;
            // Both trigger properties are read when the target is set. Changing
            // RepositionRoutedEvent or RepositionDependencyProperty afterwards leaves the old
            // handlers attached, and RemoveHandlers then looks for the wrong ones.
            if (RepositionRoutedEvent != null)
                uielement.AddHandler(RepositionRoutedEvent,
                    new RoutedEventHandler(RepositionHandler));
            // The descriptor is taken for the element's runtime type, so a property registered on
            // a derived type or via AddOwner still resolves. RemoveHandlers must use the same
            // lookup.
            if (RepositionDependencyProperty != null)
                DependencyPropertyDescriptor.FromProperty(
                    RepositionDependencyProperty, uielement.GetType()).
                    AddValueChanged(uielement, RepositionHandler);
        }
        //Remove handlers if target changes
        //or if behavior is detached
        protected override void OnDetaching()
        {
            // Handlers on the current target are removed so the target no longer keeps this
            // behaviour alive or repositions a detached Popup.
            base.OnDetaching();
            RemoveHandlers(RepositionTarget);
        }
        private void RemoveHandlers(UIElement uielement)
        {
            if (uielement == null) return;
            if (RepositionRoutedEvent != null)
                uielement.RemoveHandler(RepositionRoutedEvent,
                    new RoutedEventHandler(RepositionHandler));
            if (RepositionDependencyProperty != null)
                DependencyPropertyDescriptor.FromProperty(
                    RepositionDependencyProperty, uielement.GetType()).
                    RemoveValueChanged(uielement, RepositionHandler);
        }
        //RepositionTarget is used so that we can be explicit about which element 
        //will trigger the Popup Placement (via any one of the above 
        //Routed Event/DependencyProperty/PixelsPerFrame changed)
        public UIElement RepositionTarget
        {
            get { return (UIElement)GetValue(RepositionTargetProperty); }
            set { SetValue(RepositionTargetProperty, value); }
        }
        public static readonly DependencyProperty RepositionTargetProperty =
            DependencyProperty.Register("RepositionTarget", typeof(UIElement),
                typeof(PopupPositioner), new PropertyMetadata(null,
                    OnRepositionTargetChanged));
        //If different target UIElements are provided
        //then we'll need to change the event handlers
        //that are monitoring for changes to the target
        private static void OnRepositionTargetChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            //Remove handlers on old target
            if (e.OldValue != null)
                ((PopupPositioner)sender).RemoveHandlers(
                    (UIElement)e.OldValue);
            //Add handler to new target
            if (e.NewValue != null)
                ((PopupPositioner)sender).AddHandlers(
                    (UIElement)e.NewValue);
        }
        //When a trigger event is fired
        //just reset the Popup by using reflection
        private void RepositionHandler(object sender, EventArgs e)
        {
            RepositionPopup();
        }
        /// <summary>
        /// Popup.Reposition is non-public, so it is reached by name through reflection. If the
        /// framework renames or removes it, InvokeMember throws at runtime instead of failing at
        /// compile time.
        /// </summary>
        private void RepositionPopup()
        {
            //This seems to reset the Placement
            typeof(Popup).InvokeMember(
                "Reposition",
                BindingFlags.NonPublic | BindingFlags.Instance |
                BindingFlags.InvokeMethod,
                null, _attachedElement, null);
        }


        //PixelsPerFrame is used to trigger repositioning of
        //the Popup whenever its value changes
        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register("PixelsPerFrame", typeof(double),
                typeof(PopupPositioner), new FrameworkPropertyMetadata(
                    (double)0, FrameworkPropertyMetadataOptions.None,
                    OnPixelsPerFrameChanged, CoercePixelsPerFrameChanged));
        //No callback required for this DP, but putting in anyway
        private static void OnPixelsPerFrameChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {

        }
        //Make use of the CoerceValue mechanism to detect
        //when the new value has been enacted
        private static object CoercePixelsPerFrameChanged(DependencyObject d,
            object value)
        {
            PopupPositioner pp = d as PopupPositioner;
            // Coercion can run before OnAttached, for example when the default is applied or XAML
            // sets the value early. With no Popup yet there is nothing to reposition.
            if (pp != null && pp._attachedElement != null)
                pp.OnPixelsPerFrameChanged();
            // Coercion runs on every SetValue, including a set to an equal value when no change
            // callback fires, so a repeated animation step still repositions. The value itself is
            // passed through unchanged.
            return value;
        }
        //PixelsPerFrame has changed so reposition the Popup
        private void OnPixelsPerFrameChanged()
        {
            RepositionPopup();
        }
    }
}
