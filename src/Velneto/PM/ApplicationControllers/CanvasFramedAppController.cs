using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the CanvasFramed theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class CanvasFramedAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public CanvasFramedAppController()
		{
		}
		#endregion
	}
}
