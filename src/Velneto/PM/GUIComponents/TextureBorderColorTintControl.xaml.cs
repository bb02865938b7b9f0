/*
 * Turns each call to ColorTapped into a bubbling TintTapped routed event whose source is the
 * element that first raised the handled event, so ancestors can subscribe once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    public partial class TextureBorderTintControl : UserControl
    {
        public TextureBorderTintControl()
        {
            InitializeComponent();
        }

        public static readonly RoutedEvent TintTappedEvent = EventManager.RegisterRoutedEvent("TintTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TextureBorderTintControl));

        public event RoutedEventHandler TintTapped
        {
            add { AddHandler(TintTappedEvent, value); }
            remove { RemoveHandler(TintTappedEvent, value); }
        }

        protected void RaiseTintTappedEvent(object colorButton)
        {
            // This builds RoutedEventArgs(TintTappedEvent, colorButton), so handlers read the
            // tapped element from e.Source.
            var source = (RoutedEventArgs)Activator.CreateInstance(typeof(RoutedEventArgs), new Object[] { TintTappedEvent, colorButton });
            RaiseEvent(source);
        }

        private void ColorTapped(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the innermost hit element, not the sender the handler was attached
            // to.
            RaiseTintTappedEvent(e.OriginalSource);
        }
    }
}
