using System;
using System.Runtime.InteropServices;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using ConfigDocument = System.Xml.XmlDocument;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the Make DVD theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class MakeDVDAppController : ApplicationControllerBase
	{
		#region Fields
		// The DVD helper class ... this class does the dirty work of interfacing with the
		// task plan and figuring out what to do.
		private IDVDHelper _helperClass = null;
		private SystemModelHelper _sysModelHelper = new SystemModelHelper();
		#endregion

		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public MakeDVDAppController()
		{
		}
		#endregion

		#region ApplicationControllerBase variable handlers
		/// <summary>
		/// Checks the output device availability,
		/// then the enablers and the system model.
		/// </summary>
		/// <param name="dev">The device id</param>
		/// <returns>Boolean to indicate if the validation of the device has failed or passed</returns>
		protected override bool CheckOutputDevice(string dev)
		{
			bool deviceOK;
			bool returnVal=false; 
			try
			{
				deviceOK = base.CheckOutputDevice(dev);
				if (deviceOK )
				{
					if (CheckEnablers() && CheckSystemModel())
					{
						returnVal = true;
					}
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("CheckOutputDevice failure: " + ex.ToString());
			}
			return returnVal;
		}
		#endregion
		/// <summary>
		/// Gets MaxPrintCount
		/// </summary>
		protected override int MaxPrintCount
		{
			get { return _helperClass.MaxPictures; }
		}
		/// <summary>
		/// Returns the Default product for the application
		/// </summary>
		/// <value>
		/// Returns the default product
		/// </value>
		protected override System.String DefaultProduct
		{
			get
			{
				string product = _settings[@"State\default-product"];
				return (product == null ? "PictureDVDMovie" : product);
			}
		}

		/// <summary>
		/// Checks if the content for this application is available or not
		/// Checks is Music is required for this application, if yes, check for the availability.
		/// else call the base CheckContents of the ApplicationController Base
		/// </summary>
		/// <returns>True/False</returns>
		protected override bool CheckContent()
		{
			string needsMusic = _settings[@"NeedsMusic"];
			if (needsMusic == null ||
				needsMusic.Trim().Length == 0 ||
				needsMusic.Trim().ToLower() == "false")
				return base.CheckContent();

			
			IBOFactory bof = new BOFactory();
			IRowCollection rc = (IRowCollection) bof.GetBO("LicensedAudioCollection", true);
			IRow[] rows = rc.GetRows(true);
			
			if (rows == null || rows.Length == 0)
				return false;
		
			// we have music available ... now defer to the base check.
			return base.CheckContent();
		}

		/// <summary>
		/// Checks that the MIKE of the current session holds no selected CD or DVD product.
		/// </summary>
		/// <returns>boolean value True/False</returns>
		protected override bool CheckOther()
		{
			ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
			if (session == null)
				return true;

			MIKE mp = session.GetBusinessObject("mike") as MIKE;
			if (mp == null)
				return true;

			IProductInstance []products = mp.GetSelectedProducts();
			if (products != null)
				for (int i = 0; i < products.Length; ++i)
					if (products[i] is ICDProductInstance ||
						products[i] is IDVDProductInstance)
						return false;

			return true;
		}

		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{
			if (DefaultProduct.Contains("Movie"))
				_helperClass = new SetupPictureDVD();
			else
				_helperClass = new SetupArchiveDVD(DefaultProduct);

			state["appStartsCreateMovie"] = false;
			state["dvd-helper"] = _helperClass;
			base.SetStateValues(state);
		}
	}
}
