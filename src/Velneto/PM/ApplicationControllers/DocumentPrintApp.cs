/*
 * Document print controller that keeps all the document behaviour of its base and only fixes the
 * on-ramp enhancement mode to "None".
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.MIKEObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;
namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class DocumentPrintAppController : DocumentApplicationControllerBase
    {
        protected override string OnRampEnhanceMode
        {
            get
            {
                return "None";
            }
        }
    }
}
