using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A repeat button that is only its content (the quantity and video frame arrows): held down, it clicks again
    /// and again; no button chrome is drawn around the content.
    /// </summary>
    public class ContentRepeatButton : RepeatButton
    {
        public ContentRepeatButton()
        {
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            border.AppendChild(presenter);
            Template = new ControlTemplate(typeof(ContentRepeatButton)) { VisualTree = border };
        }
    }
}
