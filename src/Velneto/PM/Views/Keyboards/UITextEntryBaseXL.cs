using System.Resources;
using System.Windows.Forms;
using System.Xml.Schema; 
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for UITextEntryBaseXL.
    /// </summary>
    public partial class UITextEntryBaseXL : WindowsFormView, IKeyboard
    {
        #region Initialize and Finalize
        // The logger for this class
        protected static Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("UITextEntryBaseXL");
        #endregion
    }
}
