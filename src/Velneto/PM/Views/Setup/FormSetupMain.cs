/*
 * Declares the top setup menu form, built on FormGenericWorkflow2 rather than the kiosk setup
 * base. Its controller contract holds only EnteringForm. FormSetupMainController and
 * FormSetupTopMainController both implement it, and the latter clears the navigation history stack
 * on entry.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;
using Velneto.PM.Views.SelectionViews;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupMain.
	/// </summary>
	public class FormSetupMain : FormGenericWorkflow2
	{

		#region Class Constructor
		public FormSetupMain()
		{ }
		#endregion // Class Constructor

		#region Helper Functions
		private IController MyController {
			// Gives null rather than an exception when the controller lacks this interface.
			get { return base.Controller as IController; }
		}
		#endregion // Helper Functions

		#region Interface IController

        public interface IController
        {
            void EnteringForm();
        }

        #endregion // Interface IController
	}
}
