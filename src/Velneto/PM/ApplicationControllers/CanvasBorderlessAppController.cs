using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the CanvasBorderless theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class CanvasBorderlessAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public CanvasBorderlessAppController()
		{
		}
		#endregion
	}
}
