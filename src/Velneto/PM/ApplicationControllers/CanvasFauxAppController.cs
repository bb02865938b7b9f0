using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the CanvasFaux theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class CanvasFauxAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public CanvasFauxAppController()
		{
		}
		#endregion
	}
}
