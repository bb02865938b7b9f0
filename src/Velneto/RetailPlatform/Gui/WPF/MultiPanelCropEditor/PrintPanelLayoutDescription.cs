using System.Collections.Generic;

namespace Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor
{
    /// <summary>
    /// The panels a multi-panel product's picture is printed on, as the review and composition screens hand them
    /// to the multi-panel crop editor.
    /// </summary>
    public class PrintPanelLayoutDescription
    {
        private readonly List<PrintPanel> _panels;

        public PrintPanelLayoutDescription(List<PrintPanel> panels)
        {
            _panels = panels ?? new List<PrintPanel>();
        }

        public IList<PrintPanel> Panels
        {
            get { return _panels.AsReadOnly(); }
        }
    }
}
