/*
 * Declares one delegate type for passing an integer index together with a System.Drawing Image to
 * a handler; the imports bring in no other code.
 */
using System.Drawing;
using System.Xml.XPath;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ServicePrints;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.RBMSupport;

using Velneto.RetailPlatform.PermanentServices;

using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.PM.Views.Output
{
#region Events
    /// <summary>
    /// Any method that takes an int and an Image and returns void fits this delegate; the code that
    /// invokes it decides what the index refers to.
    /// </summary>
    public delegate void ThumbNailReadyHandler(int index, Image img);
#endregion
}
