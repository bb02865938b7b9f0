using System;

using Velneto.PM.AppObjects;
using Velneto.PM.SimplePrint;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// The test print itself: the simple print service places the test print order with the printer in single print
	/// mode; the flow controller reports its end (completed or cancelled), which the progress screen hears as
	/// OnPrinterWorkFinished.
	/// </summary>
	public partial class FormSetupTestPrintController
	{
		public virtual void DoWork()
		{
			try
			{
				PrinterSetupSettings.Instance.PrinterSingleMode = true;

				EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass flowEvents = new EPXFLOWCONTROLLERLAUNCHERLib.EpxFlowControllerClass();
				_flow = flowEvents;
				flowEvents.OrderCompleted += flowOrderCompleted;
				flowEvents.OrderCancelled += flowOrderCancelled;

				_currOrderID = 0;
				_flowSimplePrint = new SimplePrintObject();
				_flowSimplePrint.OnOrderCreated += delegate(int orderID) { _currOrderID = orderID; };
				_flowSimplePrint.simplePrintTest();
			}
			catch (Exception ex)
			{
				_log.LogErr("DoWork: the test print order could not be placed. {0}", ex.ToString());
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
