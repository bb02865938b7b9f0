/*
 * Keeps an in-memory list of OmCribInfo order records built from a crib manager service, and keeps
 * that list sorted by begin date. It also reduces the list to one overall system status.
 * CribService must be assigned before any service work: LoadOrders asks the service for active and
 * pending request ids, and CreateOrder queries each attribute of one request, packs them into an
 * OmCribInfo and passes it to Add, which re-sorts. Release and delete take positions in this list
 * and normally run on a thread-pool thread with a copy of those positions. State combines each
 * record's crib state with a print threshold from the setup object and with configuration
 * settings.
 */
using System;
using System.Threading;
using System.Collections;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Transforms;
using static Velneto.RetailPlatform.LabOrderIDGen.LabOrderIDFactory;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;

//   This object manages a collection of crib information objects as well as manages the overall
//  state of the crib manager.

#region Namespaces
using BravoNex;
using EPXWORKMSGLib;
using CyteRa;
using CribState = BravoNex.CribState;
// End namespaces
#endregion

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// Typed wrapper over CollectionBase; the inherited List holds only OmCribInfo records, and
	/// every lookup by request id is a linear scan in list order.
	/// </summary>
	public class OmCribCollection: CollectionBase
	{		private LoggingHelper m_log;
	    /// <summary>
	    /// Null until the CribService setter runs; every service call in this class goes through
	    /// it.
	    /// </summary>
	    private IEKCRetailCribManager2 _cribService;
        /// <summary>
        /// Read only by AutoHoldMaxPrints; left null if creation fails, and that property then
        /// falls back to its default.
        /// </summary>
        private IEKCRetailCribManagerSetup _cribServiceSetup;

		//=======================================================
		//		Contructor and initialization routines
		//=======================================================
		#region Constructor and Initializers
		public OmCribCollection()
		{
			m_log = new LoggingHelper("OmCribCollection");
            // A failure to create the setup object is only logged, so construction always
            // succeeds.
            try
            {
                _cribServiceSetup = new EKCRetailCribManagerSetupClass();
            }
            catch (System.Exception e)
            {
                m_log.LogErr(e.ToString());
            }
		}

		#endregion
		//=======================================================
		//		Colleciton  routines
		//=======================================================
		public OmCribInfo this[int index]
		{
			get 
			{
				// An index at or past Count returns null instead of throwing; a negative index
				// still throws from the underlying list.
				if(index < List.Count)
				{
					return (OmCribInfo)List[index];
				}
				return null;
			}
			set 
			{
				// Assigning through the setter does not re-sort, so the date order can be broken
				// until the next Add.
				List[index] = value;
			}
		}
		public int Add(OmCribInfo value)
		{
			int retValue;
			// The returned index is the position at append time; the sort that follows may move
			// the item, e.g. adding an older order to three newer ones returns 3 but leaves it at
			// 0.
			retValue = List.Add(value);

			SortCollectionByDate();
			return retValue;
		}
		public int IndexOf(OmCribInfo value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, OmCribInfo value)
		{
			// Bypasses the date sort, unlike Add.
			List.Insert(index, value);
		}

		public void Remove(OmCribInfo value)
		{
			List.Remove(value);
		}

		public bool Contains(OmCribInfo value) 
		{
			return List.Contains(value);
		}
		public bool Contains(string requestId) 
		{
			bool retValue = false;
			// Compares with Equals on each record's RequestID, so a record with a null RequestID
			// throws here before later records are checked.
			for(int i=0;i < this.Count; i++)
			{
				if(this[i].RequestID.Equals(requestId))
				{
					retValue = true;
					break;
				}
			}
			return retValue;
		}

		public void Remove(string requestId) 
		{
			// Stops after the first match, so duplicate request ids leave later copies in place.
			for(int i=0;i < this.Count; i++)
			{
				if(this[i].RequestID.Equals(requestId))
				{
					this.Remove(this[i]);
					return;
				}
			}
		}
		/// <summary>
		/// Returns null when no record has the given request id.
		/// </summary>
		public OmCribInfo GetCribObj(string requestId)
		{
			OmCribInfo retValue = null;
			for(int i=0;i < this.Count; i++)
			{
				if(this[i].RequestID.Equals(requestId))
				{
					retValue = this[i];
					break;
				}
			}
			return retValue;
		}
		public OmSystemState State
		{
			get 
			{
				// Outcomes rank error over alert over active over idle, so a single counted item
				// of a higher kind decides the result.
				OmSystemState retState = OmSystemState.idle;
                int numErrors = 0;  
                int numPausedOnPrint = 0;
                int numProcessing = 0;
                int numAutoHoldMaxPrints = AutoHoldMaxPrints;

				for(int i=0; i < this.Count; i++)
				{
					switch(this[i].State)
					{
						// Invalid orders add to no counter and cannot move the status off idle.
						case CribState.cribStateInvalid:
							break;
						case CribState.cribStateReleased:
						case CribState.cribStateActive:
						case CribState.cribStateCompleted:
                        case CribState.cribStateDispatched:
						case CribState.cribStateOutputConverted:
                        case CribState.cribStateOnHold:
                            numProcessing++;
                            break;
						case CribState.cribStatePending:
                            //  A pending order may be either under the auto hold print count threshold or it may be greater 
                            //  than the threshold.  If the second case it should be flagged as paused on print.
                            int orderSheets = this[i].Sheets;
                            // Example with the default threshold of 999: a pending order of 1000
                            // sheets counts as paused on print, while one of 999 sheets goes to
                            // the branch below.
                            if (orderSheets > numAutoHoldMaxPrints)
                            {
                                numPausedOnPrint++;
                            }
                            else
                            {
                                // With the default of true, a pending order within the threshold
                                // also counts as processing.
                                if (Cfg.GetBool(@"OrderManSettingsValues\CribHeldConsideredActive", "Enabled", true))
                                {
                                    numProcessing++;
                                }
                                string value = Cfg.GetString(@"Net2RetailDynamic\ModuleStatus", "N2R-FS");
                                // The module status matches "enabled" in any letter case; a
                                // missing value counts as disabled.
                                bool enabled = value != null && value.ToLower().Equals("enabled");

                                // While the attract loop runs with that module enabled, the same
                                // pending order also counts as paused, and because alert outranks
                                // active the status becomes alert.
                                if (AttractLoopMonitor.AttractLoopRunning && enabled)
                                {
                                    numPausedOnPrint++;
                                }
                            }
							break;
						// A card collision is the only state that counts as an error.
						case CribState.cribStateCardCollision:
							numErrors++;
							break;
					}
				}
	
                // Example: one collision plus five processing orders gives error, because the
                // error count is tested first.
                if (numErrors > 0)
                {
                    retState = OmSystemState.error;
                }
                else if (numPausedOnPrint > 0)
                {
                    retState = OmSystemState.alert;
                }
                else if (numProcessing > 0)
                {
				    retState = OmSystemState.active;
                }
				else
				{
					retState = OmSystemState.idle;
				}
				return retState;
			}
		}
		#region Crib Context API
		public IEKCRetailCribManager2 CribService
		{
			get 
			{
				return (this._cribService);
			}
			set 
			{
				this._cribService = value;
			}
		}
		#endregion
		#region Support routines
		public int LoadOrders() 
		{
			// Returns the number of request ids handed to CreateOrder; CreateOrder logs and
			// absorbs its own failures, so this count can include orders that were never added.
			int nOrders = 0;

			try
			{
                //  Load active and pending orders only for restart
                object[] obj = (object[])_cribService.GetRequests(CribRequestFilter.cribFilterActiveAndPending, null);
				// A null result from the service means no orders and returns 0.
				if(obj != null)
				{
					for(int i=0;i< obj.Length;i++)
					{
						string requestId = (string)obj[i];
						CreateOrder(requestId);
						nOrders++;
					}
				}
			}
			catch(Exception err)
			{
				// Any exception, such as an unset service or a non-string id, ends the loop;
				// orders created before it stay in the list and the count so far is returned.
				m_log.LogErr("LoadActiveOrders: error getting order from EpxOrderStatus. Err: {0}",err.ToString());
			}
			return (nOrders);
		}
		public void CreateOrder(string request) 
		{
			// Each attribute is fetched in its own try block, so a failing call leaves that field
			// at its default while the rest are still read.
			int		cribErrorCode = 0;
			string	cribErrorMsg = null;

            try
            {
                // State stays 0 when the service call fails.
                CribState state = 0;
                try
                {
                    state = _cribService.GetOrderState(request, ref cribErrorCode, ref cribErrorMsg);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                string strDateTime = "";
                // The service returns seconds since the Unix epoch as text, e.g. "86400" is one
                // day after 1 Jan 1970 UTC; because the base DateTime has unspecified kind,
                // ToLocalTime treats it as UTC. A failed fetch or parse leaves the current time.
                DateTime dateTime = DateTime.Now;
                long time;
                try
                {
                    strDateTime = _cribService.GetDateTime(request);
                    time = long.Parse(strDateTime);
                    dateTime = new DateTime(1970, 1, 1, 0, 0, 0);
                    dateTime = dateTime.AddSeconds(time).ToLocalTime();
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                // Paper is used when the requested media cannot be read.
                CribMedia cribMedia = CribMedia.Paper;
                try
                {
                    cribMedia = _cribService.GetRequestedMedia(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                string imagePath = "";
                try
                {
                    imagePath = _cribService.GetImagePath(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }

                ArrayList fileList = new ArrayList();
                object[] files = null;
                try
                {
                    files = (object[])_cribService.GetFiles(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                int i;
                string fileName;
                // The object array of names is copied into an ArrayList; a null result leaves the
                // list empty.
                if (files != null)
                {
                    for (i = 0; i < files.Length; i++)
                    {
                        fileName = (string)files[i];
                        fileList.Add(fileName);
                    }
                }
                Hashtable productTable = new Hashtable();
                int sheetCount = 0;
                string productName = "";
                object[] products = null;
                try
                {
                    products = (object[])_cribService.get_ProductList(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                int j;
                string product;
                int count;
                if (products != null)
                {
                    // Sheets is the sum of all product counts and productName ends as the last
                    // product read; e.g. products A with 2 and B with 3 give 5 sheets.
                    for (j = 0; j < products.Length; j++)
                    {
                        product = (string)products[j];
                        count = 0;
                        try
                        {
                            count = _cribService.get_ProductCount(request, product);
                        }
                        catch (Exception err)
                        {
                            m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                        }
                        sheetCount = sheetCount + count;
                        productName = product;
                        // Hashtable.Add throws on a repeated product name, which reaches the outer
                        // catch, and the whole order is then not added.
                        productTable.Add(product, count);
                    }
                }

                // With more than one product the content becomes a fixed marker string, one
                // product keeps its name, and none leaves it empty.
                if (productTable != null && productTable.Count > 1)
                {
                    productName = "FormOmOrderQueueBase.MixedProducts";
                }

                string cosFile = "";
                try
                {
                    cosFile = _cribService.GetCOSFileName(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }

                int orderId = 0;
                try
                {
                    // A failure here is ignored without logging and the order id stays 0.
                    orderId = _cribService.get_RPOrderId(request);
                }
                catch (Exception)
                {
                }
                string vendor = "";
                try
                {
                    vendor = _cribService.get_VendorOrder(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                string customerID = "";
                string lastName = "";
                string firstName = "";
                string phone = "";
                try
                {
                    phone = _cribService.get_ConsumerDayPhone(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                try
                {
                    firstName = _cribService.get_ConsumerFirstName(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                try
                {
                    lastName = _cribService.get_ConsumerLastName(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                try
                {
                    customerID = _cribService.get_ConsumerID(request);
                }
                catch (Exception err)
                {
                    m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
                }
                // With no consumer id, the last name is used as the customer id, which may itself
                // be empty.
                if (customerID == null || customerID.Length == 0)
                {
                    customerID = lastName;
                }

                OmCribInfo cInfo = new OmCribInfo();
                cInfo.RequestID = request;
                cInfo.BeginDate = dateTime;
                cInfo.State = state;
                cInfo.OutputDestination = cribMedia;
                cInfo.ImagePath = imagePath;
                cInfo.FileList = fileList;
                cInfo.CosFileName = cosFile;
                cInfo.ProductTable = productTable;
                cInfo.CribErrorCode = cribErrorCode;
                cInfo.OrderID = orderId;
                cInfo.CustomerID = customerID;
                cInfo.CustomerLastName = lastName;
                cInfo.CustomerFirstName = firstName;
                cInfo.CustomerDayPhone = phone;
                cInfo.VendorOrderNumber = vendor;
                cInfo.Sheets = sheetCount;
                cInfo.OutputContent = productName;

                // Goes through Add so the new record takes its date position.
                this.Add(cInfo);
            }
            catch (Exception err)
            {
                m_log.LogErr("CreateOrder: ERROR: {0}", err.ToString());
            }
		}
          
       
        /// <summary>
        /// Takes positions in this list, not request ids. A copy is queued so the caller may change
        /// its own list afterwards; if queuing fails, the work runs on the calling thread with the
        /// caller's list.
        /// </summary>
        public void ReleaseOrders(ArrayList orderIdxs)
        {
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            m_log.LogInfo("ReleaseOrders: {0} order to be released", orderIdxs.Count);
            OmUtil.LogExtraDebug(m_log, "ReleaseOrders: ThreadPool.QueueUserWorkItem ...");

            if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ReleaseOrders2), orderIdxs.Clone()))
            {
                m_log.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                ReleaseOrders2(orderIdxs);
            }
        }
        /// <summary>
        /// Same dispatch as ReleaseOrders, with DeleteOrders2 as the work item.
        /// </summary>
        public void DeleteOrders(ArrayList orderIdxs)
        {
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            m_log.LogInfo("DeleteOrders: {0} order to be deleted", orderIdxs.Count);
            OmUtil.LogExtraDebug(m_log, "DeleteOrders: ThreadPool.QueueUserWorkItem ...");

            if (!ThreadPool.QueueUserWorkItem(new WaitCallback(DeleteOrders2), orderIdxs.Clone()))
            {
                m_log.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                DeleteOrders2(orderIdxs);
            }
        }

        

		#endregion
		#region Private routines
        //  Sort Delegate List by date in ascending order
         private int SortCollectionByDate()
        {
            // Date keys are cached as file times in an array kept aligned with the list, so each
            // comparison avoids re-reading BeginDate; every pass runs over all adjacent pairs, and
            // the method always returns 0.
            long[] t_fileTime = new long[this.List.Count];
            DateTime t_date;
            long t_number;
            OmCribInfo cribInfo;
            int i;
            // Load up the Int64 secs to compare
            for (i = 0; i < this.List.Count; i++)
            {
                cribInfo = (OmCribInfo)this.List[i];
                t_date = cribInfo.BeginDate;
                t_number = t_date.ToFileTime();
                t_fileTime[i] = t_number;
            }
            // Bubble sort time
            int j;
            OmCribInfo t_candidate;
            for (i = 0; i < this.List.Count; i++)
            {
                for (j = 0; j < this.List.Count - 1; j++)
                {
                    // Equal times are swapped too, so orders with the same BeginDate can change
                    // places on each sort.
                    if (t_fileTime[j] > t_fileTime[j + 1] || (t_fileTime[j] == t_fileTime[j + 1]))
                    {
                        // Three XOR assignments exchange the two cached times without a temporary,
                        // and the two records are then swapped to match.
                        t_fileTime[j] = t_fileTime[j] ^ t_fileTime[j + 1];
                        t_fileTime[j + 1] = t_fileTime[j + 1] ^ t_fileTime[j];
                        t_fileTime[j] = t_fileTime[j] ^ t_fileTime[j + 1];
                        t_candidate = (OmCribInfo)this.List[j];
                        this.List[j] = this.List[j + 1];
                        this.List[j + 1] = t_candidate;
                    }
                }
            }

            return 0;
        }
        private int AutoHoldMaxPrints
        {
            get
            {
                // Used when the setup object is missing or its threshold cannot be read.
                int DefaultClientMaxPrints = 999;
                int autoHoldMaxPrintsSetting = DefaultClientMaxPrints;
                try
                {
                    autoHoldMaxPrintsSetting = _cribServiceSetup.AutoholdThresholdPrints;
                }
                catch (System.Exception)
                {
                    autoHoldMaxPrintsSetting = DefaultClientMaxPrints;
                }

                return autoHoldMaxPrintsSetting;
            }
        }
		#endregion
		#region Multi-thread helpers

        private void DeleteOrders2(object objOrderIdxs)
        {
            try
            {
                ArrayList orderIdxs = (ArrayList)objOrderIdxs;
                // Holds the lock on this instance while deleting; ReleaseOrders2 takes no lock.
                lock (this)
                {
                    // Walking from last to first keeps earlier positions valid as records are
                    // removed; e.g. positions [1, 3] remove 3 and then 1, whereas removing 1 first
                    // would shift the old 3 to 2. This assumes the positions are in ascending
                    // order.
                    for (int i = orderIdxs.Count - 1; i >= 0; i--)
                    {
                        string requestId = this[(int)orderIdxs[i]].RequestID;
                        try
                        {
                            _cribService.DeleteRequest(requestId);
                        }
                        catch (Exception err)
                        {
                            m_log.LogErr("DeleteOrders2: _cribService.DeleteRequest FAILED: {0}", err.ToString());
                        }
                        // The record leaves the local list even when the service delete failed.
                        this.Remove(requestId);
                    }
                }
            }
            catch (Exception err)
            {
                m_log.LogErr("DeleteOrders2 FAILED: {0}", err.ToString());
            }
        }

        private void ReleaseOrders2(object objOrderIdxs)
        {
            try
            {
                ArrayList orderIdxs = (ArrayList)objOrderIdxs;
                for (int i = 0; i < orderIdxs.Count; i++)
                {
                    int currIdx = (int)orderIdxs[i];
                    // Positions are resolved against the list as it is now; a position past the
                    // end yields null, the RequestID read then throws outside the inner try, and
                    // the remaining orders are skipped.
                    OmCribInfo cInfo = this[currIdx];

                    string id = cInfo.RequestID;
                    try
                    {
                        // Orders with any non-remakable product are skipped without a log entry.
                        if (!cInfo.AnyNonRemakableProductsInOrder())
                        {
                            bool retState = ReleaseOrder(id);
                            // The receipt is attempted whatever ReleaseOrder reports.
                            PrintReceipt(cInfo);
                        }
                    }
                    catch (Exception err)
                    {
                        m_log.LogErr("ReleaseOrders2: _cribService.DeleteRequest FAILED: {0}", err.ToString());
                    }
                }
            }
            catch (Exception err)
            {
                m_log.LogErr( err.ToString());
            }
        } 
		#endregion 
        private bool PrintReceipt(OmCribInfo cInfo)
        {
            // Always returns true; the outcome of the printer is only logged.
            bool result = true;
            try
            {
				// Receipt printing is off unless this setting is enabled.
				bool printReceipt = Velneto.RetailPlatform.Config.Cfg.GetBool(@"OrderManSettingsValues\CribReleasePrintReceipt", "Enabled", false);
                if (printReceipt)
                {
                    m_log.LogInfo("Printing CRIB Receipt ...");
                    OmCribReceiptPrinter cribReceiptPrinter = new OmCribReceiptPrinter(cInfo);
                    bool printRes = cribReceiptPrinter.PrintReceipt(this._cribService);
                    m_log.LogInfo("CRIB Receipt {0}",printRes?"succeeded":"FAILED");
                }
            }
            catch(Exception err)
            {
                m_log.LogErr("PrintReceipt:{0}",err.ToString());
            }
            return result;
        }

		private bool ReleaseOrder(string requestId)
		{
			// Always true; a failed release is only logged.
			bool	retState = true;
			try
			{
                string[] attributenames = null;
                object[] values = null;
                // Names and values are parallel arrays matched by position; the pricing user mode
                // adds an internet source attribute between the creator id and the manual release
                // flag.
                if (UserModeSettings.IsEnabled("UM_INTERNET_TO_PRINT_PRICING_ENABLED"))
                {
                    attributenames = new string[3];
                    values = new object[3];

                    attributenames[0] = "allProducts.creatorid";
                    values[0] = "CribService";
                    attributenames[1] = "product.Modifier.InternetSource";
                    values[1] = "InputAttribute-Internet";
                    attributenames[2] = "order.ManuallyReleased";
                    values[2] = "true";
                }
                else
                {
                    attributenames = new string[2];
                    values = new object[2];

                    attributenames[0] = "allProducts.creatorid";
                    values[0] = "CribService";
                    attributenames[1] = "order.ManuallyReleased";
                    values[1] = "true";
                }

                _cribService.ReleaseRequestWithAttributes(requestId, attributenames, values);

			}
			catch(Exception err)
			{
				m_log.LogErr("ReleaseOrder:{0}", err.ToString());
			}
			return retState;
		}
	}
}
