/*
 * Declares a controller with only a public parameterless constructor, so its behaviour comes
 * entirely from ApplicationControllerBase.
 */
using System;
using System.Windows.Forms;

using Velneto.RetailPlatform.Config;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Summary description for PackagesDigitalThermalAppController.
	/// </summary>
    [System.CLSCompliant(false)]
    public class PackagesDigitalThermalAppController : ApplicationControllerBase
	{
        public PackagesDigitalThermalAppController() { }
    }
}
