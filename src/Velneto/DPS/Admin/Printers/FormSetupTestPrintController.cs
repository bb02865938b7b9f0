using System;

using ApplicationBlocks = Microsoft.ApplicationBlocks;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.SimplePrint;

using DpsEnums = Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Controller object for the printer test print screen
	/// </summary>
	public partial class FormSetupTestPrintController : SetupKioskFormController, FormSetupPrinterProgress.IController
	{	
		#region	Constructor and Private Initialization Methods

		/// <summary>
		/// Initializes a new instance of the FormSetupTestPrintController class
		/// </summary>
		public FormSetupTestPrintController( ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			_log = new LoggingHelper("FormSetupTestPrintController");
		}


		/// <summary>
		/// Should be called whenever the form is entered from another form.
		/// </summary>
		public virtual void EnteringForm()
		{
			// Don't do anything here.  Removing this function will cause problems in the
			// calibration sequence.
			return;
		}
		#endregion

		
		#region	Public Methods

		/// <summary>
		/// Cancel the current print order on Flow Controller
		/// </summary>
		public virtual void CancelWork()
		{
			try
			{
				_flow.CancelOrder(_currOrderID);
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while cancelling the calibration print order on flow controller. {0}", ex.ToString());
			}
			
			return;
		}

		public virtual void DoNavigateComplete()
		{
			_log.LogInfo("The test print order with Order ID = {0} is complete.", _currOrderID);

			Navigate("continue");
		}

		public virtual void DoNavigateCancel()
		{
			_log.LogInfo("The calibration print order with Order ID = {0} was cancelled.", _currOrderID);
			HandlePrevious();
		}

		public virtual string GetTitle()
		{
			return "FormSetupTestPrint.lblTitle";
		}

		public virtual string GetErrorTextKey()
		{
			return "FormSetupTestPrint.PrintFailed";
		}

		public virtual string GetInstructionsKey()
		{
			return "PrinterCal.PrintRequest";
		}

		public event FormSetupPrinterProgress.PrinterWorkFinishedHandler	OnPrinterWorkFinished;
		#endregion
		
		#region	Private Methods
		private void flowOrderCompleted(int orderID)
		{
			FinishFlowOrder(orderID, FormSetupPrinterProgress.PrinterWorkResult.workCompleted);
		}

		private void flowOrderCancelled(int orderID, EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowEventQualifier reason)
		{
			FinishFlowOrder(orderID, FormSetupPrinterProgress.PrinterWorkResult.workCancelled);
		}


		/// <summary>
		/// Finish the calibration/calibration reset request.
		/// This needs to be called from a GUI thread.
		/// </summary>
		/// <param name="result"></param>
		private void FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult result)
		{
			try
			{
				PrinterSetupSettings.Instance.PrinterSingleMode = false;
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception while resetting single print mode on HOP after printing the test print. {0}", ex.ToString());
				// Fall through - Even if resetting the printer didn't succeed, still should 
				// relay back to the UI thread that printer work was finished.
			}

			if (OnPrinterWorkFinished != null)
				OnPrinterWorkFinished(result);
		}
		#endregion

		#region	Private Data Members

		private LoggingHelper			_log;
		private ISimplePrint			_flowSimplePrint;
		private EPXFLOWCONTROLLERLAUNCHERLib.IEpxFlowController _flow;
		private int						_currOrderID;
		#endregion
	}
}
