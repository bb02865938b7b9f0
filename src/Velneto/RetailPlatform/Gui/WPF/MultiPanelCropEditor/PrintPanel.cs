using System.Windows;

namespace Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor
{
    /// <summary>
    /// One printed panel of a multi-panel product (a photo panel set, an acrylic block): the size it prints at
    /// (PrintSize) and the part of the product's layout it covers (Region, in the layout's print units), with the
    /// name of the panel (may be null).
    /// </summary>
    public class PrintPanel
    {
        public PrintPanel(Size printSize, Rect region, string name)
        {
            PrintSize = printSize;
            Region = region;
            Name = name;
        }

        public Size PrintSize { get; private set; }

        public Rect Region { get; private set; }

        public string Name { get; private set; }
    }
}
