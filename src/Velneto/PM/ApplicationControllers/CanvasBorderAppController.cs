/*
 * Declares a controller that adds nothing to ApplicationControllerBase beyond a public
 * parameterless constructor, so all of its behaviour comes from the base class.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Summary description for CanvasBorderAppController.
	/// </summary>
    [System.CLSCompliant(false)]
    public class CanvasBorderAppController : ApplicationControllerBase
	{
        public CanvasBorderAppController() { }


	}
}
