using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// The upsell screen's message filter: each press of the left mouse button (a touch) anywhere in the application
    /// goes, in screen coordinates, to appClickEvent; a press that the handler takes (returns true) goes no further.
    /// </summary>
    public class MyFilter : IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;

        public delegate bool myClickHandler(Point screenPoint);

        public event myClickHandler appClickEvent;

        public bool PreFilterMessage(ref Message m)
        {
            myClickHandler handler = appClickEvent;
            if (m.Msg != WM_LBUTTONDOWN || handler == null)
            {
                return false;
            }
            return handler(Control.MousePosition);
        }
    }
}
