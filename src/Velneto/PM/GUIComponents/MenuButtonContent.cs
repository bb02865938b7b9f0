/*
 * Shows a localized text on a coloured background as the content of an item's menu button. The
 * text comes from a binding to the TextKey of the enclosing item. The background and text brushes
 * come from colour keys, either the normal set or the Selected set. The key properties all share
 * one change callback, so setting any of them repaints the content at once. The content is built
 * once in the constructor and only its brushes change after that.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The content of the menu button of an expandable tray item (ExpandableItem, TipButton): the text of the item's
    /// TextKey on a background, in the normal colours, or in the selected colours while Selected (which the item binds to
    /// its IsContentExpanded when it selects when expanded).
    /// </summary>
    public class MenuButtonContent : UserControl
    {
        /// <summary>
        /// All seven properties use ColorsChanged, so changing Selected or any colour key makes
        /// ApplyColors pick both brushes again from the current values.
        /// </summary>
        public static readonly DependencyProperty SelectedProperty =
            DependencyProperty.Register("Selected", typeof(bool), typeof(MenuButtonContent), new PropertyMetadata(false, ColorsChanged));

        public static readonly DependencyProperty BackgroundColorKeyProperty =
            DependencyProperty.Register("BackgroundColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.White", ColorsChanged));

        public static readonly DependencyProperty TextColorKeyProperty =
            DependencyProperty.Register("TextColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.DarkGrey", ColorsChanged));

        public static readonly DependencyProperty GlyphColorKeyProperty =
            DependencyProperty.Register("GlyphColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.DarkGrey", ColorsChanged));

        public static readonly DependencyProperty SelectedBackgroundColorKeyProperty =
            DependencyProperty.Register("SelectedBackgroundColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.White", ColorsChanged));

        public static readonly DependencyProperty SelectedTextColorKeyProperty =
            DependencyProperty.Register("SelectedTextColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.DarkGrey", ColorsChanged));

        public static readonly DependencyProperty SelectedGlyphColorKeyProperty =
            DependencyProperty.Register("SelectedGlyphColorKey", typeof(string), typeof(MenuButtonContent), new PropertyMetadata("Common.DarkGrey", ColorsChanged));

        private readonly Border _background = new Border();
        private readonly RpTextBlock _text = new RpTextBlock();

        /// <summary>
        /// The binding searches from the text block upward, and this control is the first
        /// UserControl it meets. AncestorLevel 2 therefore skips this control and reads TextKey
        /// from the next UserControl above it.
        /// </summary>
        public MenuButtonContent()
        {
            // the text of the item (ExpandableItem or TipButton) whose button this is the content of
            _text.SetBinding(TextBlock.TextProperty, new Binding("TextKey")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(UserControl), 2),
                Converter = new TextKeyConverter()
            });
            _text.VerticalAlignment = VerticalAlignment.Center;
            _background.Child = _text;
            Content = _background;
            // Default values never run a property-changed callback. Without this call the brushes
            // would stay unset until some property was first assigned.
            ApplyColors();
        }

        public bool Selected
        {
            get { return (bool)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }

        public string BackgroundColorKey
        {
            get { return (string)GetValue(BackgroundColorKeyProperty); }
            set { SetValue(BackgroundColorKeyProperty, value); }
        }

        public string TextColorKey
        {
            get { return (string)GetValue(TextColorKeyProperty); }
            set { SetValue(TextColorKeyProperty, value); }
        }

        public string GlyphColorKey
        {
            get { return (string)GetValue(GlyphColorKeyProperty); }
            set { SetValue(GlyphColorKeyProperty, value); }
        }

        public string SelectedBackgroundColorKey
        {
            get { return (string)GetValue(SelectedBackgroundColorKeyProperty); }
            set { SetValue(SelectedBackgroundColorKeyProperty, value); }
        }

        public string SelectedTextColorKey
        {
            get { return (string)GetValue(SelectedTextColorKeyProperty); }
            set { SetValue(SelectedTextColorKeyProperty, value); }
        }

        public string SelectedGlyphColorKey
        {
            get { return (string)GetValue(SelectedGlyphColorKeyProperty); }
            set { SetValue(SelectedGlyphColorKeyProperty, value); }
        }

        private static void ColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MenuButtonContent)d).ApplyColors();
        }

        /// <summary>
        /// Both brushes are replaced on every call, choosing each key by Selected. For example,
        /// with Selected true, the background comes from SelectedBackgroundColorKey and the text
        /// colour from SelectedTextColorKey. With Selected false, BackgroundColorKey and
        /// TextColorKey are used instead.
        /// </summary>
        private void ApplyColors()
        {
            ColorKeyToBrushConverter brushes = new ColorKeyToBrushConverter();
            _background.Background = (System.Windows.Media.Brush)brushes.Convert(
                Selected ? SelectedBackgroundColorKey : BackgroundColorKey, null, null, CultureInfo.CurrentCulture);
            _text.Foreground = (System.Windows.Media.Brush)brushes.Convert(
                Selected ? SelectedTextColorKey : TextColorKey, null, null, CultureInfo.CurrentCulture);
        }

        private class TextKeyConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                string key = value as string;
                // A null, empty or non-string TextKey gives an empty text without a media lookup.
                // Any other key is replaced by its text string from MediaSupport.
                return string.IsNullOrEmpty(key) ? string.Empty : MediaSupport.Instance.GetTextString(key);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Only the source-to-target direction is supported. A binding that tried to write
                // the text back to TextKey would throw here.
                throw new NotSupportedException();
            }
        }
    }
}
