/*
 * Declares the print limit setup screen and its controller contract for two limits, a general
 * print limit and a photo tile print limit. Each has a current value with getter and setter plus
 * its bounds: a maximum for the print limit, and both a maximum and a minimum for the photo tile
 * limit.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPrintLimit.
	/// </summary>
	public class FormSetupPrintLimit : SetupKioskFormBase
	{

		#region Class Constructor
		public FormSetupPrintLimit()
		{ }
		#endregion // Class Constructor

		#region Helper Functions
		private IController MyController {
			// The as-cast gives null instead of throwing when the attached controller does not
			// implement IController.
			get { return base.Controller as IController; }
		}
		#endregion // Helper Functions

		#region Interface IController

		public interface IController
		{
			void EnteringForm();
			int  GetPrintLimit();
			int  GetMaxPrintLimit();
			void SetPrintLimit(int newLimit);
			int GetPhotoTilePrintLimit();
			int GetMaxPhotoTilePrintLimit();
			int GetMinPhotoTilePrintLimit();
			void SetPhotoTilePrintLimit(int newLimit);
		}
		#endregion // Interface IController
	}
}
