/*
 * Carries the status and URL of a navigation in a web control event. The type is marked obsolete
 * but still compiles, since the Obsolete flag is false.
 */
using System;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    #region WebControlEventArgs
    /// <summary>
    /// Defines the methods and properties used by a WebControlEventArgs
    /// </summary>
    [Obsolete("As of 08-27-2013 this class is not supported. Please use the new class contained in Velneto.RetailPlatform.GuiWeb.dll (\\Retail\\GUI\\GuiWeb\\IWebControl.cs)", false)]
    public class WebControlEventArgs : System.EventArgs
    {
        public WebControlEventArgs()
        {
            // Handlers that never set a status see 200; NavigationURL starts null.
            this.NavigationStatus = 200;
        }
        public int NavigationStatus
        {
            get;
            set;
        }

        public string NavigationURL
        {
            get;
            set;
        }
    }
    #endregion
}
