/*
 * Controller keeping a working copy of the average order time. EnteringForm loads it from
 * StandardOrderHelper, the form edits it through AvgOrderTime, and Save writes it back and
 * navigates to "previous".
 */
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.DPS.Admin.LabManager
{
	internal class FormStandardOrderSetupController : SetupKioskFormController, 
		FormStandardOrderSetup.IFormStandardOrderSetupController
	{
		#region Member variables
		int _avgOrderTime;
		#endregion

		public FormStandardOrderSetupController(Navigator navigator) : base(navigator)
		{
		}

		public void Save() 
		{
            Velneto.RetailPlatform.LabMgr.StandardOrderHelper.AvgOrderTime = _avgOrderTime;
            Navigator.Navigate("previous");
		}

		public void Cancel() 
		{			
			// Leaves the stored value untouched; the unsaved copy is replaced on the next
			// EnteringForm.
			Navigator.Navigate("previous");			
		}

		public void EnteringForm() 
		{
			_avgOrderTime = Velneto.RetailPlatform.LabMgr.StandardOrderHelper.AvgOrderTime;  
		}

		public int AvgOrderTime
		{ 
			get { return _avgOrderTime; }
			set { _avgOrderTime = value; }
		}

	}
}
