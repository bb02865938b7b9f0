using System;

using Velneto.PM.AppObjects;
using Velneto.PM.SimplePrint;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// The calibration print itself: the simple print service places the calibration target's order, the close loop
	/// target where a print scanner reads it back, else the visual patches; the flow controller reports its end
	/// (completed or cancelled), which the progress screen hears as OnPrinterWorkFinished.
	/// </summary>
	public partial class FormPrintCalibrationPrintController
	{
		public virtual void DoWork()
		{
			try
			{
				EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass flowEvents = new EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass();
				_flow = flowEvents;
				flowEvents.OrderCompleted += flowOrderCompleted;
				flowEvents.OrderCancelled += flowOrderCancelled;

				_currOrderID = 0;
				_flowSimplePrint = new SimplePrintObject();
				_flowSimplePrint.OnOrderCreated += delegate(int orderID) { _currOrderID = orderID; };
				if (PrinterSetupSettings.Instance.HasPrintScanner)
					_flowSimplePrint.simplePrintCalCloseLoop();
				else
					_flowSimplePrint.simplePrintCalVisual();
			}
			catch (Exception e)
			{
				_log.LogErr("DoWork: the calibration print order could not be placed. {0}", e.ToString());
				FinishFlowOrder(_currOrderID, FormSetupPrinterProgress.PrinterWorkResult.workFailed);
			}
		}

		private void FinishFlowOrder(int orderID, FormSetupPrinterProgress.PrinterWorkResult result)
		{
			if (orderID != _currOrderID)
				return;

			EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass flowEvents = _flow as EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass;
			if (flowEvents != null)
			{
				flowEvents.OrderCompleted -= flowOrderCompleted;
				flowEvents.OrderCancelled -= flowOrderCancelled;
			}
			FinishPrintOrder(result);
		}
	}
}
