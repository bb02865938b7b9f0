using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// A button that is only its content (a tile, a glyph): no button chrome is drawn around it, and a
    /// touch anywhere on the content presses it (Click, Command).
    /// </summary>
    public class ContentButton : Button
    {
        public ContentButton()
        {
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            border.AppendChild(presenter);
            Template = new ControlTemplate(typeof(ContentButton)) { VisualTree = border };
        }

        /// <summary>
        /// The name automated tests find the button by.
        /// </summary>
        public string AutomationName
        {
            get { return AutomationProperties.GetName(this); }
            set { AutomationProperties.SetName(this, value); }
        }
    }
}
