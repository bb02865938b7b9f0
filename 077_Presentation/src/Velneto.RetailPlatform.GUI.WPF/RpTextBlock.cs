using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The retail platform's text block, as the XL pages place it (title, labels, button texts).
    /// </summary>
    public class RpTextBlock : TextBlock
    {
    }
}
