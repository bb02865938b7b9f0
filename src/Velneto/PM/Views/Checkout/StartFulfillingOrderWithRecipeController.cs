using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;

using CyteRa;

using Velneto.RetailPlatform.PermanentServices;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Starts the current order with its recipe and continues without showing a view.
    /// </summary>
    public class StartFulfillingOrderWithRecipeController : KioskMessageBoxControllerBase
    {
        private LoggingHelper _logger;


        public StartFulfillingOrderWithRecipeController(Navigator navigator) : base(navigator)
        {
        }

        #region ControllerBase Members

        public override void DialogButtonPressed(int index)
        {

        }

        public override ViewChange ShouldShowView()
        {
            // T-Log enhancement - begin, this TLogging point is NOT required to be mapped more specifically
            if (TLogSettingsHelper.TLogEnabled == true)
            {
                TLogHelper tLogger;
                tLogger = new TLogHelper();
                tLogger.WriteCurrent(State);
            }
            // T-Log enhancement - end
            
            try
            {
                // Attach to an active flow controller instance
                object serviceExObj = PermanentServices.GetService("Flow Controller");
                
                // Cast the service object to an CyteRa.IEpxFlowController
                if (serviceExObj is ICalbelorFlowController)
				{
                    ICalbelorFlowController flowControllerEx = (ICalbelorFlowController)serviceExObj;

                    // Get the ShoppingCart BO
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

                    {
                        // Cleanup any files that have been copied to input that are holding up this job.
                        IOrderMgmt orderMgmt = session.GetBusinessObject("mike") as IOrderMgmt;
                        orderMgmt.CleanupInputFilesUsedInOrder();
                    }

                    Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                    int orderid = (int)sessionState["CURRENTORDERID"];
                    string strRecipeFn = (string)sessionState["RECIPE"];

                    // Start any DVDMovie creation before we start the order...
                    if (sessionState.Contains("createDVDmoviePath"))
                    {
                        DVDMovieHelper dvdMovie = (DVDMovieHelper)sessionState["dvd-movie-orders"];
                        Logger.LogInfo("StartFulfillingOrderWithRecipeController:ShouldShowView - Calling create movie...");
                        dvdMovie.CreateMovie(false, false, sessionState["createDVDmoviePath"].ToString());
                    }

                    bool shouldStartOrder = true;
                    Velneto.PM.AppObjects.IOrderAccessor oAccessor = (Velneto.PM.AppObjects.IOrderAccessor)session.GetBusinessObject("order-accessor");
                    if (oAccessor != null)
                    {
                        shouldStartOrder = oAccessor.ShouldStartOrder;
                    }

                    // If the OrderAccessor prevents starting the order, it's up to the OrderAccessor to tell the
                    // user there is a problem with the order and ask them what they want to do.
                    if (shouldStartOrder == true)
                    {
                        // Start the order (will return immediately)
                        flowControllerEx.StartOrderWithRecipe(orderid, false, Velneto.RetailPlatform.Config.PathAccessor.Qualify(strRecipeFn));
                    }
                    else
                    {
                        Logger.LogInfo(@"Not starting order (OrderAccessor.ShouldStartOrder returned false)");
                    }

                    // Stamp the Lab Manager order - not resident in HV software
                    // Requires LabManagerAccessor to update Lab Order ID which can't be populated until the Order in the flow controller.
                    LabManagerHelper labMgrHelper = new LabManagerHelper();

                    if (labMgrHelper.LabManagerEnabled)
                        labMgrHelper.ConfirmOrder(session);
                }
                else 
				{
					Logger.LogErr("Unable to get flow controller service from permanent service collection");
				}
			}
			catch (Exception e) 
			{
				Logger.LogErr("Exception attempting to access the flow controller service, exception message = " + e.Message);

				// The order did not start: tell the output progress screen, as StartFulfillingOrderController does
				Hashtable failedState = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");
				failedState["ORDERCONVERSIONRESULT"] = false;
			}


			// Navigate to continue; no dialog will pop up at all
            Navigate("continue");

			// The view shouldn't show now; the Navigate one line before will pop the controller off the stack.
			// If we return ViewChange.Show, we will get an IndexOOR exception.
			return ViewChange.DontShow;
		}

		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper("StartFulfillingOrderWithRecipeController");
				}
				return _logger;
			}
		}

        #endregion
    }
}
