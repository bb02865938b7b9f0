using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the WritePicturesAppController theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class WritePicturesToDiskAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public WritePicturesToDiskAppController()
		{
		}
		#endregion
		/// <summary>
		/// Returns the Default product for the application
		/// </summary>
		/// <value>
		/// Returns the default product
		/// </value>
		protected override System.String DefaultProduct
		{
			get { return _settings["OutputProduct"]; }
		}
		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{
			base.SetStateValues(state);
			state["CURRENTPRODUCTID"] = DefaultProduct;
		}
	}
}
