using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// This is the controller for the Dump 'n Run progress form.
	/// Start acquisition on all available inputs in the StartEngine step.
	/// Update main progress bar with overall progress of all acquisitions.
	/// Detect when all acquisitions are complete, detect errors/cancel from user.
	/// </summary>
	public class DumpNRunProgressController : KioskFormController, IProgressController
	{
        private LoggingHelper mLog;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator">a navigator implementation used to navigate between views</param>
		public DumpNRunProgressController(Navigator navigator) : base(navigator)
		{
			this.mLog = new LoggingHelper("DumpNRunProgressController");
		}

		#region IProgressController Members

		public event ProgressHandler OnProgress;
		public event ProgressFailureHandler OnProgressFailure;
		public event ProgressRestartHandler OnProgressRestart;

		/// <summary>
		/// Get configuration setting to show progress bar
		/// </summary>
		/// <returns>true if progress bar should show, false otherwise</returns>
		public bool ShowProgressBar()
		{
			return true;
		}

		/// <summary>
		/// Get configuration setting to show status message
		/// </summary>
		/// <returns>true if message should show, false otherwise</returns>
		public bool ShowMessage()
		{
			return true;
		}

		/// <summary>
		/// Get configuration setting to show status message
		/// </summary>
		/// <returns>true if failure message should show, false otherwise</returns>
		public bool ShowFailure()
		{
			return true;
		}

		/// <summary>
		/// Settings for customizing progress page
		/// </summary>
		/// <param name="settings">progress view settings</param>
		public void SetViewSettings(ViewSettings settings)
		{
		}

		/// <summary>
		/// Identify the type of progress indication requested.
		/// This is passed to the IEnablerState.Process as context.
		/// </summary>
		public string ProgressContext
		{
			get
			{
				return "FormDumpNRunProgress";
			}
		}


		/// <summary>
		/// Begin the copy operation. 
		/// </summary>
		public void DoBegin()
		{
            ArrayList myList = new ArrayList();
	
			try
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				MIKE mike = session.GetBusinessObject("mike") as MIKE;
				Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

				//create a product and set proc. extensions to existing extensions array
				string prod = State["default-product"].ToString();
				string media = State["media-type"].ToString();
				string dest = null;
                string[] destinations = null;

				bool bbtcThermal = false;
				try
				{
					string sPostFix = (string)State["Destination"];
					if (sPostFix.Equals("BehindTheCounterThermal"))
					{
						bbtcThermal = true;
					}
				}
				catch
				{
					//BBTC scenarios do not have Destination Postfix (Destination) key, MIKE defaults to DyeSub.
				}

                //get product's destination
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(prod, media, bbtcThermal, out destinations);
				if (destinations != null && destinations.Length > 0)
				{
					dest = destinations[0]; 
				}
                 

			    mike.InputTypesFilter = InputSourceFilter.Cameras | InputSourceFilter.USB | InputSourceFilter.Scanners;

                IInputSource[] inputSources = null;

                if (sessionState.Contains("archive-input-source-collection"))
                    inputSources =  mike.GetSources((string)sessionState["archive-input-source-collection"]);                                 
                else
                    inputSources = mike.GetSources((string)sessionState["current-input-source-collection"]);                                 

				for (int i = 0; i < inputSources.Length; i++)
				{
					IProductItem item = mike.CreateItem((IProductItem)null, (IInputSource)inputSources.GetValue(i), prod, dest, (string) State["application-name"], null);
					myList.Add(item);
					//Cameras will still fire progress,To make sure we don't over do, setting a max of 99
					int complete = 100 * (i+1) / inputSources.Length;
					if (complete >= 100) complete = 99;
					FireProgress(complete);
				}

				IProductInstance pInstance = mike.CreateProduct(prod, dest, media, (string) State["application-name"]);
				pInstance.Quantity = 1;
                
				for (int j = 0; j < myList.Count; j++)
				{
					pInstance.AddProductItem((IProductItem)myList[j]);
				}
				// add the product instance to shopping cart
				mike.AddProduct(pInstance);

                FireProgress(100);
			}
			catch (Exception e)
			{
				this.mLog.LogErr("Exception starting the copy process dumpNrunCD, exception message = " + e.Message);
				string failMsg = "Adding.Images";
				//Are we doing RetailerCD?
				RetailerCDHelper retailerCDHelper = new RetailerCDHelper();
				if (retailerCDHelper.RetailerCDRequested(State.TaskId))
				{
					failMsg += "_RetailerCD";
				}

				ProgressFailureArgs args = new ProgressFailureArgs(failMsg);
				OnProgressFailure(this,args);
				base.HandleStartOver();
			}
		}

		/// <summary>
		/// End the copy operation. 
		/// </summary>
		public void DoEnd(bool bFailure)
		{   
			Navigate("continue");
		}

		/// <summary>
		/// Called first when this controller is created. Prepares the view based on current state.
		/// </summary>
		/// <returns>Return ViewChange.Default if incrementing the views, otherwise return fixed ViewChange</returns>
		public ViewChange InitializeKioskFormView() 
		{
			return ViewChange.Default;
		}

		/// <summary>
		/// Fires the OnProgress event.
		/// </summary>
		/// <param name="percentDone">integer between 0 and 100</param>
		private void FireProgress(int percentDone)
		{	
			if(OnProgress != null)
			{
				ProgressEventArgs args = new ProgressEventArgs(percentDone);
                OnProgress(this, args);
			}		
		}
		#endregion
         
        /// <summary>
        /// Get the first available destination of a product
        /// </summary>
        /// <returns>the destination, or an empty string if none is available</returns>
        private string SelectOutputDestination(string product, string genericDestination)
        {
            string[] destinations = null;
            string destination = "";
            bool bbtcThermal = false;
            try
            {
                string sPostFix = (string)State["Destination"];
                if (sPostFix.Equals("BehindTheCounterThermal"))
                {
                    bbtcThermal = true;
                }
            }
            catch
            {
            }
            //get product's destination
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, genericDestination, bbtcThermal, out destinations);
            if (destinations != null && destinations.Length > 0)
            {
                destination = destinations[0];
            }
            return destination;
        }
       
	}
}
