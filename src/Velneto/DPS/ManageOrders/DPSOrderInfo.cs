/*
 * Holds one order's display state for an order manager: its identity, customer, times, products
 * and per-task states, and derives from them flags such as whether a label may be printed or
 * details shown, plus a traffic-light exception status. GetOrderInfo fills most fields from the
 * order business object, fetched through the injected factory or passed in by the caller.
 * UpdateOrderInfo refreshes a subset of those fields, and GetOrderStatus rebuilds the task table
 * from the order status component. The derived properties read only these cached fields, so they
 * reflect the last fetch calls, and OrderID must be set before any fetch. Most read failures are
 * logged and replaced by empty or DateTime(0) defaults, with Dirty marking that a field could not
 * be read, and the gifting destination list is a static cache shared by all instances.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Collections.Generic;

using EPXORDERSTATUSLib;
using BravoNex;
using EPXRECIPELib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.DPS.AppObjects;
using RpMiscSetupWorker;


namespace Velneto.DPS.ManageOrders
{
	public class DPSOrderInfo
	{
		/// <summary>
		/// Reads the configured required recipe task and warms the shared gifting cache; an empty
		/// setting turns off the required-task check in GetOrderStatus. Any failure here is only
		/// logged, and the object is still returned.
		/// </summary>
		public DPSOrderInfo( IBOFactory BOFact  )
		{
				try
				{
					m_log = new LoggingHelper("DPSOrderInfo");

					m_BOFactory = BOFact;

					m_strRequiredTask = Cfg.GetString("DPSManageOrders", "RequiredRecipeTask", "");
					GetGiftingDestinations();
				}
				catch( Exception ex )
				{
					m_log.LogErr("Exception occurred while contructing DPSOrderInfo object. {0}", ex.ToString());
				}
		}

		#region Attributes

		public string OrderNumber { get { return m_strOrderNumber; } set { m_strOrderNumber = value; } }
		public DateTime SubmittedTime { get { return m_dtSubmittedTime; } set { m_dtSubmittedTime = value; } }
		public DateTime CompletionTime { get { return m_dtCompletionTime; } set { m_dtCompletionTime = value; } }
		public DateTime PickupTime { get { return m_dtPickupTime; } set { m_dtPickupTime = value; } }
		public string FirstName { get { return m_strFirstName; } set { m_strFirstName = value; } }
		public string LastName { get { return m_strLastName; } set { m_strLastName = value; } }
		public string PhoneNumber { get { return m_strPhoneNumber; } set { m_strPhoneNumber = value; } }
		public string ExternalOrderNumber { get { return m_strExternalOrderNumber; } set { m_strExternalOrderNumber = value; } }
		/// <summary>
		/// Keyed by task name with DPSOrderTaskInfo values; each successful GetOrderStatus replaces
		/// the whole table.
		/// </summary>
		public Hashtable Tasks { get { return m_tasks; } set { m_tasks = value; } }
		/// <summary>
		/// Holds DPSProductInfo items rebuilt by UpdateProductList, and is null after a failed
		/// product read.
		/// </summary>
		public ArrayList Products { get { return m_products; } set { m_products = value; } }
		/// <summary>
		/// Every business object fetch in this class uses this ID, so it must be set before
		/// GetOrderInfo, UpdateOrderInfo or GetOrderStatus are called.
		/// </summary>
		public int OrderID { get { return m_nOrderID; } set { m_nOrderID = value; } }
		public InputSource InputSource { get { return m_eInputSource; } set { m_eInputSource = value; } }
		public ImageProcessing KPT { get { return m_eKPT; } set { m_eKPT = value; } }
		/// <summary>
		/// Set by GetOrderStatus when every task was completed, in major error or disabled, which
		/// is also the case for an order with no tasks.
		/// </summary>
		public bool OrderComplete { get { return m_bOrderComplete; } set { m_bOrderComplete = value; } }
		/// <summary>
		/// Starts true and is only ever cleared, by GetOrderStatus, once any task is seen in a
		/// state other than ready.
		/// </summary>
		public bool OrderNotStarted { get { return m_bOrderNotStarted; } set { m_bOrderNotStarted = value; } }
		/// <summary>
		/// True when a required task is configured and the last task table from GetOrderStatus did
		/// not contain a task of that name.
		/// </summary>
		public bool DoesntHaveRequiredTask { get { return m_bDoesntHaveRequiredTask; } set { m_bDoesntHaveRequiredTask = value; } }
		public string EmailAddress { get { return m_strEmailAddr; } set { m_strEmailAddr = value; } }
		public bool Dirty { get { return m_bDirty; } set { m_bDirty = value; } }
		public bool ProgressUpdated { get { return m_bProgressUpdated; } set { m_bProgressUpdated = value; } }
		public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
		public CribState CribOrderState { get { return m_eCribState; } set { m_eCribState = value; } }
		public string ImagePath { get { return m_strImagePath; } set { m_strImagePath = value; } }
		public ArrayList FileList { get { return m_arrFileList; } set { m_arrFileList = value; } }
		public string CribRequestID { get { return m_strCribRequestID; } set { m_strCribRequestID = value; } }


		/// <summary>
		/// True only when the last GetOrderStatus saw a HoldOrder task running; every other case
		/// leaves the status approved.
		/// </summary>
		public bool WaitingApproval {
			get {
				if( m_eApprovalStatus == OrderApprovalStatus.PENDING ) {
					return true;
				}
				return false;
			}
		}

		public bool Net2Retail { get { return m_bNet2Retail; } set { m_bNet2Retail = value; } }

		/// <summary>Where the order came from (OrderInfoHelper.OrderSource), kept once read.</summary>
		public string OrderSource { get { return m_strOrderSource; } set { m_strOrderSource = value; } }

		/// <summary>The PIN the customer gave to keep the completed order private (the order attribute completedOrderPIN).</summary>
		public string CompletedOrderPin { get { return m_strCompletedOrderPin; } }

		/// <summary>True while the completed order is kept private: privacy is on and the order has a PIN, until the PIN is entered.</summary>
		public bool IsOrderPrivate { get { return m_bOrderPrivate; } set { m_bOrderPrivate = value; } }

		/// <summary>
		/// Set by GetCustomerData when the customer has at least one ship-to address row.
		/// </summary>
		public bool HasShippingAddress { get { return m_bHasShippingAddress; } }

		/// <summary>How many of the order's products wait for their release in the column shown waiting (the simple active queue).</summary>
		public int ProductsNeedingRelease { get; set; }
		#endregion

		#region Public Properties

		/// <summary>
		/// Fetches a fresh order object on each read, so this is a business object round trip and
		/// not a cached value. The order is available when the object is found and its
		/// purgedfromwip flag is false or absent; a null object or a failed fetch gives false.
		/// </summary>
		public bool IsAvailable
		{
			get
			{
				IRow BOOrder = null;
				bool bAvailable = false;

				try
				{
					BOOrder = (IRow)m_BOFactory.GetBO( "Order", m_nOrderID, true );
					if( null == BOOrder )
					{
						m_log.LogErr("Couldn't get the order business object for order with ID {0}.", m_nOrderID );
					}
					else
					{
						bool bOrderPurged = false;
						try
						{
							// A missing field or a value that is not a bool throws here, and the
							// order is then counted as not purged.
							bOrderPurged = (bool)BOOrder["purgedfromwip"];
						}
						catch( Exception )		// Let it go, just means the purgedfromwip field may not exist yet.
						{
						}

						if( false == bOrderPurged )
						{
							bAvailable = true;					
						}
					}

				}
				catch( Exception ex )
				{
					m_log.LogErr("An error occured while checking if the order has been purged from WIP, orderID = {0}. {1}", m_nOrderID, ex.ToString() );
				}

				// Disposal sits after the outer catch so the object is released on both the
				// success path and the logged-failure path.
				if( null != BOOrder )
				{
					BOOrder.Dispose();
				}

				return bAvailable;
			}


		}

		/// <summary>
		/// True when the order's slot equals this station's DPS slot or is 0: with station slot 2,
		/// an order in slot 0 or 2 is local and one in slot 3 is not. An exception gives false, so
		/// on failure this and IsSatelliteOrder both report false.
		/// </summary>
		public bool IsLocalOrder
		{
			get
			{
				try
				{
					uint slotId = MultiheadHelper.DPSSlot;
					uint orderSlotId;
					string orderSlotName;

					MultiheadHelper.GetSlotInfoFromBoId(this.OrderID, out orderSlotId, out orderSlotName);

					if (slotId == orderSlotId || orderSlotId == 0) { return true; }
				}
				catch (System.Exception ex)
				{
					m_log.LogErr("An error occurred while determining if the order with id {0}, is local. {1}",
						this.OrderID, ex.ToString());
				}

				return false;
			}
		}

		/// <summary>
		/// True when the order is complete, or when every task whose name starts with Capture or
		/// Preview is completed or disabled. A null task table gives false.
		/// </summary>
		public bool CanPrintLabel
		{
			get
			{
				try
				{
					if( true == this.OrderComplete )				// All tasks are complete, tracking label can be printed.
					{
						return true;
					}
					if( null == Tasks )
					{
						return false;					// Unable to get task info.
					}

					// Navigate through each task in hashtable seeing if any are started.
					bool bCaptureNotStarted = true;
					bool bPreviewNotStarted = true;

					// The first Capture or Preview task in any other state ends the loop and the
					// result is false. For example, CaptureA completed and PreviewB running gives
					// false, while PreviewB disabled gives true.
					foreach( System.Collections.DictionaryEntry item in Tasks )
					{
						DPSOrderTaskInfo task = (DPSOrderTaskInfo)item.Value;

						if( task.Name.StartsWith( "Capture" ) )
						{
							if(	task.State != EpxTaskState.eTaskCompleted  &&
								task.State != EpxTaskState.eTaskDisabled)
							{
								bCaptureNotStarted = false;
								break;
							}
						}

						if (task.Name.StartsWith("Preview"))
						{
							if(task.State != EpxTaskState.eTaskCompleted &&
								task.State != EpxTaskState.eTaskDisabled)
							{
								bPreviewNotStarted = false;
								break;
							}
						}
					}

					if( true == bCaptureNotStarted )			// Local and webstore input
					{
						if( true == bPreviewNotStarted )		// Local input
						{
							return true;
						}
					}
				}
				catch( System.Exception ex )
				{
					m_log.LogErr("Exception occurred while determining whether or not the tracking label for order with id {0} can be printed. {1}", this.OrderID, ex.ToString() );
				}

				return false;
			}
		}

		/// <summary>
		/// Same test as CanPrintLabel but over Capture tasks only, so a running Preview task does
		/// not block showing details.
		/// </summary>
		public bool CanDisplayDetails
		{
			get
			{
				try
				{
					if( true == this.OrderComplete )				// All tasks are complete, order can be displayed.
					{
						return true;
					}
					if( null == Tasks )
					{
						return false;					// Unable to get task info.
					}

					// Navigate through each task in hashtable looking for the capture task.
					bool bCaptureNotStarted = true;

					foreach( System.Collections.DictionaryEntry item in Tasks )
					{
						DPSOrderTaskInfo task = (DPSOrderTaskInfo)item.Value;

						if( task.Name.StartsWith( "Capture" ) )
						{
							if(	( task.State != EpxTaskState.eTaskCompleted ) &&
								( task.State != EpxTaskState.eTaskDisabled ))
							{
								bCaptureNotStarted = false;
								break;
							}
						}
					}

					if( true == bCaptureNotStarted )			// Local and webstore input
					{
						return true;
					}
				}
				catch( System.Exception ex )
				{
					m_log.LogErr("Exception occurred while determining whether or not the order details can be displayed for order with id {0}. {1}", this.m_nOrderID, ex.ToString() );
				}

				return false;
			}
		}

		/// <summary>
		/// Any task in minor or major error makes the order an error regardless of times. Past
		/// that, when bPickupTime is set and a pickup time exists, being past pickup is an error
		/// and an estimated completion later than pickup is a warning. With pickup 15:00 and
		/// estimate 15:30, the result at 14:00 is a warning and at 15:10 an error.
		/// </summary>
		public DPSExceptionStatus GetExceptionStatus( bool bPickupTime )
		{
			// A null task table is reported OK without any time check.
			if( null == m_tasks )
			{
				return DPSExceptionStatus.OrderOK;
			}
			
			try
			{
				// Check to see if any tasks are in error.
				foreach( System.Collections.DictionaryEntry item in m_tasks )
				{
					DPSOrderTaskInfo task = (DPSOrderTaskInfo)item.Value;

					if( EpxTaskState.eTaskMinError == task.State || 
						EpxTaskState.eTaskMajError == task.State )
					{
						return DPSExceptionStatus.OrderError;
					}
				}

				// If we are not checking for pick up time, or the pickup time is not present
				// else return a green light.
				if( bPickupTime == false || m_dtPickupTime == new DateTime(0)  )
				{
					return DPSExceptionStatus.OrderOK;
				}

				// Check current time, to see if we're past pickup time (red light)
				DateTime presentTime = DateTime.Now;
				// The result is kept in a field, so the catch path returns whatever status was
				// last stored.
				m_currentStatus = DPSExceptionStatus.OrderOK;
				if( presentTime > m_dtPickupTime )
				{
					m_currentStatus = DPSExceptionStatus.OrderError;
				}

				// Check estimated completion time vs. pickup time (yellow light).
				if( m_currentStatus != DPSExceptionStatus.OrderError && m_dtEstCompletionTime > m_dtPickupTime )
				{
					m_currentStatus = DPSExceptionStatus.OrderWarning;
				}													
			}
			catch( Exception ex )
			{
				m_log.LogErr("An error occurred while determining the exception status of order number {0}. {1}", m_strOrderNumber, ex.ToString() );
			}

			return m_currentStatus;
		}

		/// <summary>
		/// Passing null makes it fetch the order by OrderID and dispose it at the end; an object
		/// supplied by the caller is left for the caller to dispose. It returns false with no
		/// factory or when the outer read fails, while single-field failures still return true and
		/// may set Dirty.
		/// </summary>
		public bool GetOrderInfo( IRow BOOrder )
		{
			DateTime startTime = DateTime.Now;

			bool bRetVal = true;
			if( null == m_BOFactory )
			{
				return false;
			}

			// Cleared first so that Dirty afterwards reports only failures seen during this call.
			Dirty = false;

			bool bShouldDispose = false;
			try
			{
				if( null == BOOrder )
				{
					BOOrder = (IRow)m_BOFactory.GetBO( "Order", m_nOrderID, true );
					bShouldDispose = true;
				}

				try
				{
					string inString = (string)BOOrder["ordernumber"];
					if( inString != null )
					{
						m_strOrderNumber = inString.Trim();
					}
					else
					{
						m_strOrderNumber = "";
					}
				}
				catch( Exception ex )
				{
					m_log.LogWarn("Couldn't get order number from business objects for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
					m_strOrderNumber = "";
					Dirty = true;
				}

				// If the ordernumber is null, we need to create one and save it.
				if (m_strOrderNumber == null || m_strOrderNumber.Length == 0)
				{
					// An empty order number is generated from the numeric ID by AbbreviateOrderId
					// and written back with Update, so later reads find it stored; a failure to
					// save is only logged.
					try {
						m_strOrderNumber = RpMiscSetupWorker.RpMiscSetupWorker.AbbreviateOrderId(m_nOrderID.ToString());
						m_log.LogInfo("ordernumber is null set it to [{0}]", m_strOrderNumber);
						BOOrder["ordernumber"] = m_strOrderNumber.Trim();
						BOOrder.Update();
					} catch(Exception ex) {
						m_log.LogErr("An error occurred while creating/saving an order number for order with ID {0}. {1}", m_nOrderID, ex.ToString() );
					}
				}

				// Default is 'created' (order created time).  If satellite order, use 'real' last session start time 'sessionendtime' (updated at end of session).
				try
				{
					// Satellite orders take their submitted time from sessionendtime instead of
					// created; either read failing stores DateTime(0).
					if( this.IsSatelliteOrder() )
					{
						m_dtSubmittedTime = (DateTime)BOOrder["sessionendtime"];
					}
					else
					{
						m_dtSubmittedTime = (DateTime)BOOrder["created"];
					}
				}
				catch( Exception ex )
				{
					m_log.LogWarn("Couldn't get time from BO for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
					m_dtSubmittedTime = new DateTime( 0 );
					Dirty = true;
				}

				try
				{
					m_dtCompletionTime = (DateTime)BOOrder["completiontime"];
					// Completion times before 1 January 2000 are treated as unset and stored as
					// DateTime(0), the same unset marker used for every time field here.
					if( m_dtCompletionTime < new DateTime( 2000, 1, 1 ) )
					{
						m_dtCompletionTime = new DateTime( 0 );
					}
				}
				catch( Exception )
				{
					m_dtCompletionTime = new DateTime( 0 );
				}

				try
				{
					// Get order priority for icon display.
					m_nPriority = (int)BOOrder["prioritylevel"];
				}
				catch( Exception ex )
				{
					m_log.LogWarn("Couldn't get priority for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
					Dirty = true;
				}

				// With promised time disabled, pickup and estimated completion keep their previous
				// values, which are DateTime(0) on a new object, so GetExceptionStatus skips its
				// time checks.
				if( SetupPCMHelper.EnablePromisedTime ) 
				{
					try
					{
						m_dtPickupTime = (DateTime)BOOrder["time1"];
						if( m_dtPickupTime < new DateTime( 2000, 1, 1) )
						{
							m_dtPickupTime = new DateTime(0);
						}
					}
					catch (Exception ex)
					{
						m_dtPickupTime = new DateTime( 0 );
						m_log.LogWarn("Couldn't get a pickup time for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
						Dirty = true;
					}

					try
					{
						m_dtEstCompletionTime = (DateTime)BOOrder["time2"];
					}
					catch (Exception ex)
					{
						m_dtEstCompletionTime = new DateTime( 0 );
						m_log.LogWarn("Couldn't get an estimated completion time for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
						Dirty = true;
					}
				}

				// GetCustomerData does its work only once per instance; see its own comment.
				GetCustomerData( BOOrder );				

				try
				{
					// GetCustomerData also reads this field, but this read still runs when the
					// customer data was already loaded or is missing.
					string inString = (string)BOOrder["ExternalOrderNumber"];
					if( inString != null )
					{
						m_strExternalOrderNumber = inString.Trim();
					}
					else
					{
						m_strExternalOrderNumber = "";
					}
				}
				catch( Exception )
				{
					m_strExternalOrderNumber = "";
				}

				try
				{
					bool bBoolVal = (bool)BOOrder["Net2Retail"];
					m_bNet2Retail = bBoolVal;
				}
				catch( Exception )
				{
					// No big deal, most orders don't have this flag.
				}

				try
				{
					// Reset before the lookup so that a PIN removed from the order clears privacy
					// on the next read.
					m_strCompletedOrderPin = "";
					IRowCollection attributes = BOOrder.GetChild( "OrderAttributeCollection", false ) as IRowCollection;
					// A missing attribute collection is treated as an order with no PIN.
					IRow[] pins = attributes == null ? new IRow[0] : attributes.FindRows( "(AttributeName='completedOrderPIN')" );
					if( pins.Length > 0 )
					{
						// Only the first matching attribute row is used, and a null value becomes
						// an empty PIN.
						m_strCompletedOrderPin = pins[0]["AttributeValue"] as string ?? "";
					}
					m_bOrderPrivate = m_strCompletedOrderPin.Length > 0 && Cfg.GetBool( "CompletedOrderPrivacySettings\\", "IsEnabled", false );
				}
				catch( Exception )
				{
					// No big deal, most orders have no PIN.
				}

				UpdateProductList( BOOrder );
			}
			catch( Exception ex )
			{
				m_log.LogErr("An error occurred while accessing the business objects for order ID = {0}. {1}", m_nOrderID, ex.ToString() );
				bRetVal = false;
				Dirty = true;
			}

			// This runs after the catch as well, so an order fetched here is released even when
			// reading it failed.
			if( bShouldDispose )
			{
				BOOrder.Dispose();
			}
			// Timing goes to Trace, not to the logging helper.
			TimeSpan time = DateTime.Now - startTime;
			Trace.WriteLine( string.Format("DPSOrderCollection.GetOrderInfo took {0} seconds for order ID {1}.", time.TotalSeconds, m_nOrderID ) );
			return bRetVal;
		}

		/// <summary>
		/// Drops the order's "supressCubeAlarm" attribute (set once the cube paper instructions were shown for the order),
		/// so that they show again at its next cube paper alarm (the XL active queue's release of a column, 165).
		/// </summary>
		public void DeleteCubeOrderAttribute()
		{
			// Deletes every matching attribute row of this order. Update is called only when at
			// least one row was removed, and any failure is logged only.
			try
			{
				IRow BOOrder = (IRow)m_BOFactory.GetBO( "Order", m_nOrderID, false );
				IRowCollection attributes = (IRowCollection)BOOrder.GetChild( "OrderAttributeCollection" );
				IRow[] rows = attributes.GetRows( false, "orderid='" + m_nOrderID.ToString() + "' AND attributeName='supressCubeAlarm'" );
				if( rows != null && rows.Length > 0 )
				{
					foreach( IRow row in rows )
					{
						attributes.DeleteRow( row );
					}
					((IBusinessObj)attributes).Update();
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr("Couldn't delete the cube attribute of order ID = {0}. {1}", m_nOrderID, ex.ToString() );
			}
		}

		/// <summary>
		/// Lighter refresh than GetOrderInfo: it reads priority, order number, customer data (on
		/// the first call only) and the product list. Unlike GetOrderInfo it does not clear Dirty
		/// or generate a missing order number, and it returns false when the outer read fails.
		/// </summary>
		public bool UpdateOrderInfo()
		{
			DateTime startTime = DateTime.Now;

			if( null == m_BOFactory )
			{
				return false;
			}

			// Get a new object (ie: discard any old data regarding order as customer may have changed system).
			IRow BOOrder = null;

			try
			{
				BOOrder = (IRow)m_BOFactory.GetBO( "Order", m_nOrderID, true );

				// Get order priority for icon display.
				try
				{
					// On failure the previous priority is kept.
					m_nPriority = (int)BOOrder["prioritylevel"];
				}
				catch( Exception ex )
				{
					// Informational on purpose.
					m_log.LogInfo("Couldn't get business object prioritylevel for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
				}				

				try
				{
					string inString = (string)BOOrder["ordernumber"];
					if( inString != null )
					{
						m_strOrderNumber = inString.Trim();
					}
					else
					{
						m_strOrderNumber = "";
					}
				}
				catch( Exception ex )
				{
					m_log.LogWarn("Couldn't get order number from business objects for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
					m_strOrderNumber = "";
				}

				GetCustomerData( BOOrder );
				UpdateProductList( BOOrder );
			}
			catch( Exception ex )
			{
				m_log.LogErr("An error occurred while accessing the business objects for order ID = {0}. {1}", m_nOrderID, ex.ToString() );
				return false;		
			}

			BOOrder.Dispose();
			TimeSpan time = DateTime.Now - startTime;
			Trace.WriteLine( string.Format("DPSOrderCollection.UpdateOrderInfo took {0} seconds for order ID {1}.", time.TotalSeconds, m_nOrderID ) );
			return true;
		}
		
		/// <summary>
		/// Rereads only time2, whatever the promised-time setting is. If the field read fails the
		/// estimate becomes DateTime(0), which stops GetExceptionStatus from warning.
		/// </summary>
		public void UpdateEstimateCompletionTime()
		{
			if( null == m_BOFactory )
			{
				return;
			}

			IRow BOOrder = null;
			try
			{
				BOOrder = (IRow)m_BOFactory.GetBO( "Order", m_nOrderID, true );
				try
				{
					m_dtEstCompletionTime = (DateTime)BOOrder["time2"];
				}
				catch (Exception ex)
				{
					m_log.LogInfo("Couldn't get estimated completion time for order with ID = {0}. {1}", m_nOrderID.ToString(), ex.ToString());
					m_dtEstCompletionTime = new DateTime(0);
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr("An error occurred while accessing the business objects for order ID = {0}. {1}",
					m_nOrderID.ToString(), ex.ToString() );
			}

			if( null != BOOrder )
			{
				BOOrder.Dispose();
			}
		}

		/// <summary>
		/// Builds a new task table from the status component's entry for this order. Existing task
		/// objects are copied forward so their start times survive and only their state is
		/// replaced. It returns false when there is no entry, typically for an order that has
		/// already finished, and then leaves the previous tasks and flags unchanged.
		/// </summary>
		public bool GetOrderStatus( IEpxOrderStatusCollection orderStatus )
		{
			DateTime startTime = DateTime.Now;

			if( null == orderStatus )
			{
				return false;
			}
			IEpxOrderStatusEntry OSEntry = null;
			try
			{
				OSEntry = (IEpxOrderStatusEntry)orderStatus.get_OrderStatusEntry( m_nOrderID );
			}
			catch(Exception ex )
			{
				m_log.LogWarn("An error occurred while getting the order entry from the Order Status Component for order ID = {0}.  The order may have already completed. {1}", m_nOrderID, ex.ToString() );
				// Allow the order to be not found,and just return false, means checking this for an order that is done
				OSEntry = null;
			}
			if( null == OSEntry )
			{
				return false;			// The order may have already been completed.
			}

			try
			{
				EpxTaskInfoCollection OSTasks = (EpxTaskInfoCollection)OSEntry.Tasks;

				Hashtable taskList = new Hashtable(OSTasks.Count);
				// An empty required-task setting turns the check off; otherwise the task is
				// assumed missing until the loop sees it.
				if (0 >= m_strRequiredTask.Length)
				{
					m_bDoesntHaveRequiredTask = false;
				}
				else
				{
					m_bDoesntHaveRequiredTask = true;
				}
				// Stays true when the order has no tasks at all, so such an order counts as
				// complete.
				bool bComplete = true;	// Until proven otherwise.
				m_eApprovalStatus = OrderApprovalStatus.APPROVED;

				// Allow the foreach loop to throw and exception due to collection being updated.
				// To avoid this, the number of requests can be limited where this function 
				// is used, but we must guard against the exception.
				IEnumerator myEnumerator = OSTasks.GetEnumerator();
				myEnumerator.Reset();

				int i = 0;
				bool bLoop = false;
				do
				{
					bLoop = false;
					try
					{
						// If MoveNext throws because the collection changed during enumeration,
						// the table and completion flag are reset and enumeration restarts from
						// the beginning. The continue then reaches the loop test with bLoop true.
						bLoop = myEnumerator.MoveNext();
					}
					catch (Exception ex)
					{
						m_log.LogErr("An error occurred while moving the order status tasks iterator for order ID = {0}. Resetting and trying again.\nException: {1}", m_nOrderID, ex.ToString() );
						i = 0;
						taskList.Clear();
						bComplete = true;
						myEnumerator.Reset();
						bLoop = true;
						continue;
					}

					if (!bLoop)
					{
						break;
					}

					EpxTaskInfoEntry taskInfo = (EpxTaskInfoEntry)myEnumerator.Current;

					DPSOrderTaskInfo task = null;
					// Copying the old entry keeps its recorded start time; the state always comes
					// from the component.
					if( this.m_tasks != null  &&  this.m_tasks.ContainsKey( taskInfo.TaskName ) )
					{
						DPSOrderTaskInfo taskOld = (DPSOrderTaskInfo)m_tasks[ taskInfo.TaskName ];
						task = new DPSOrderTaskInfo( taskOld );
						task.State = (EpxTaskState)taskInfo.State;
					}

					if( task == null )
					{
						task = new DPSOrderTaskInfo(taskInfo.TaskName, (EpxTaskState)taskInfo.State);
					}

					taskList.Add( taskInfo.TaskName, task );				
					if( task.State != EpxTaskState.eTaskReady )
					{
						m_bOrderNotStarted = false;
					}

					// A running task gets its start time stamped the first time it is seen
					// running.
					if( task.State == EpxTaskState.eTaskRunning )
					{
						if( task.TimeTaskStarted == new DateTime(0) )
						{
							task.TaskStarted();
						}
					}

					// A major error counts as finished here, so an order whose tasks are all
					// completed or in major error is complete, while GetExceptionStatus still
					// shows it as an error.
					if(task.State != EpxTaskState.eTaskCompleted &&
						task.State != EpxTaskState.eTaskMajError &&
						task.State != EpxTaskState.eTaskDisabled)
					{
						bComplete = false;
					}
					else
					{
						if( task.TimeTaskStarted == new DateTime(0) )
						{
							// This breaks the completion date gotten from the sales database.  As a kludge for
							// the local order view it can be overcome by getting the completion date from
							// when the server knows the order completes.
							task.TaskStarted();
						}
					}

					// A running HoldOrder sets pending and a completed one sets approved; if
					// several tasks share that name, the last one seen wins.
					if( task.Name.Equals( "HoldOrder" ) )
					{
						if( task.State == EpxTaskState.eTaskRunning )
						{
							m_eApprovalStatus = OrderApprovalStatus.PENDING;
						}
						else if( task.State == EpxTaskState.eTaskCompleted )
						{
							m_eApprovalStatus = OrderApprovalStatus.APPROVED;
						}
					}

					if( task.Name.Equals( this.m_strRequiredTask ) )
					{
						m_bDoesntHaveRequiredTask = false;
					}

					i++;
				} while( bLoop );

				// The table and completion flag are published only after a full pass, so an
				// exception during the pass leaves the previous table in place.
				m_tasks = taskList;
				m_bOrderComplete = bComplete;
			}
			catch( Exception ex )
			{
				m_log.LogErr("An error occurred while getting the status from the Order Status Component for order ID = {0}. {1}", m_nOrderID, ex.ToString() );
				return false;
			}
			TimeSpan time = DateTime.Now - startTime;
			Trace.WriteLine( string.Format("DPSOrderCollection.GetOrderStatus took {0} seconds for order ID {1}.", time.TotalSeconds, m_nOrderID ) );

			return true;
		}

		/// <summary>
		/// Loads customer fields, the external order number and the shipping-address flag on the
		/// first successful call only; after that, m_bHasCustomer skips the work, so later customer
		/// edits are not picked up by this instance. When GetChild throws, the method returns
		/// without setting the flag, so the next call tries again.
		/// </summary>
		private void GetCustomerData( IRow BOOrder )
		{
			IRow cust = null;

			if( m_bHasCustomer ) 
			{
				return;
			}

			try
			{
				cust = (IRow)BOOrder.GetChild( "Customer" );

			}
			catch( Exception )		// Customer not associated with order until it is filtered out before accepted.
			{
				return;
			}

			try
			{
				string inString = (string)cust["firstName"];
				if( inString != null )
				{
					m_strFirstName = inString.Trim();
				}
				else
				{
					m_strFirstName = "";
				}
			}
			catch( Exception ex )
			{
				m_log.LogWarn("Couldn't get the customer first name for the order with id = {0}. {1}", m_nOrderID, ex.ToString() );
				m_strFirstName = "";
			}				

			try
			{
				string inString = (string)cust["lastName"];
				if( inString != null )
				{
					m_strLastName = inString.Trim();
				}
				else
				{
					m_strLastName = "";
				}
			}
			catch( Exception ex )
			{
				m_log.LogWarn("Couldn't get the customer last name for the order with id = {0}. {1}", m_nOrderID, ex.ToString() );
				m_strLastName = "";
			}				

			try
			{
				string inString = (string)cust["phone1"];
				if( inString != null )
				{
					m_strPhoneNumber = inString.Trim();
				}
				else
				{
					m_strPhoneNumber = "";
				}
			}
			catch( Exception ex )
			{
				m_log.LogWarn("Couldn't get the customer phone number for the order with id = {0}. {1}", m_nOrderID, ex.ToString() );
				m_strPhoneNumber = "";
			}				

			try
			{
				string inString = (string)cust["email"];
				if( inString != null )
				{
					m_strEmailAddr = inString.Trim();
				}
				else
				{
					m_strEmailAddr = "";
				}
			}
			catch( Exception ex )
			{
				m_log.LogWarn("Couldn't get the customer email address for the order with id = {0}. {1}", m_nOrderID, ex.ToString() );
				m_strEmailAddr = "";
			}				

			try
			{
				string inString = (string)BOOrder["ExternalOrderNumber"];
				if( inString != null )
				{
					m_strExternalOrderNumber = inString.Trim();
				}
				else
				{
					m_strExternalOrderNumber = "";
				}
			}
			catch( Exception )
			{
				m_strExternalOrderNumber = "";
			}

			try
			{
				IRowCollection collAddressInfo = (IRowCollection)cust.GetChild( "CustomerAddressCollection" );

				// Address type 2 marks a ship-to address; any failure leaves the flag false.
				IRow[] rowsAddressInfo = collAddressInfo.GetRows( true, "addressType = 2" ); // Ship To address.
				if( rowsAddressInfo != null &&  rowsAddressInfo.Length > 0 )
				{
					m_bHasShippingAddress = true;
				}
			}
			catch( Exception )
			{
				m_bHasShippingAddress = false;
			}

			m_bHasCustomer = true;
		}

		/// <summary>
		/// Replaces the product list on each call. For every product row it records the ID, the
		/// output devices from the printer field, the destination and the gifting flag, and it does
		/// nothing when the order or the factory is null.
		/// </summary>
		private void UpdateProductList( IRow BOOrder )
		{
			if( null == BOOrder || null == m_BOFactory )
			{
				return;
			}

			IRowCollection BOProductCol = null;
			m_products = new ArrayList();

			try
			{
				BOProductCol = (IRowCollection)BOOrder.GetChild( "ProductCollection" );
				IRow[] rows = BOProductCol.GetRows( true );

				foreach( IRow row in rows )
				{
					// Falls back to 1 when the product ID cannot be read, and marks the order
					// dirty.
					int nRecordId = 1;
					try
					{
						nRecordId = (int)row["productid"];
					}
					catch( Exception ex )
					{
						m_log.LogWarn("Couldn't get a record id for product. {0}", ex.ToString() );
						Dirty = true;
					}

					DPSProductInfo tmpProduct = new DPSProductInfo( nRecordId );
					int retVal = m_products.Add( tmpProduct );

					// ArrayList.Add returns the new item's index, which is used to reach the item
					// just added.
					if( retVal >= 0 )
					{
						// Printer
						string strPrinter = "";
						try
						{
							strPrinter = (string)row["printer"];
							if( strPrinter != null  &&  strPrinter.Length > 0 )
							{
								// A value such as "P1, P2" adds the devices P1 and P2, trimmed.
								string[] printerList = strPrinter.Split( new char[] { ',' } );
								foreach( string p in printerList )
								{
									((DPSProductInfo)m_products[retVal]).AddOutputDevice(p.Trim());
								}
							}
						}
						catch( Exception ex )
						{
							m_log.LogInfo("Couldn't get a printer name for product. {0}", ex.ToString() );
						}

						// Destination
						string strDestination = "";
						try
						{
							strDestination = (string)row["fulfilleddestination"];
							if( strDestination != null  &&  strDestination.Length > 0 )
							{
								((DPSProductInfo)m_products[retVal]).Destination = strDestination;
							}
						}
						catch( Exception ex )
						{
							m_log.LogInfo("Couldn't get a destination for product. {0}", ex.ToString() );
						}

						// isPhotoGift
						bool isGift = GetGiftingDestinations().Contains(strDestination);
						((DPSProductInfo)m_products[retVal]).IsGifting = isGift;
					}
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr("Couldn't get the product information for order with ID = {0}. {1}", m_nOrderID, ex.ToString() );
				// Any failure leaves Products null rather than partly filled, so callers must
				// check for null.
				m_products = null;
				Dirty = true;
			}
		}

		#region Private generic methods

		/* **************** Private/Protected/Public Methods ***************** */
		public bool IsSelected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; }
		}
		/// <summary>
		/// Creates the table on first use; each read returns a new synchronized wrapper around the
		/// same underlying table.
		/// </summary>
		public System.Collections.Hashtable GenericInfoEvents
		{
			get
			{
				if (m_GenericInfo == null)
					m_GenericInfo = new System.Collections.Hashtable();
				return (System.Collections.Hashtable.Synchronized(m_GenericInfo));
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// True when the first task with the given name is running, pending or offline. With a null
		/// task table the loop throws, the error is logged and the result is false.
		/// </summary>
		public bool IsTaskActive( string strTask )
		{
			try
			{
				foreach( System.Collections.DictionaryEntry item in m_tasks )
				{
					DPSOrderTaskInfo task = (DPSOrderTaskInfo)item.Value;

					if( task.Name.Equals( strTask ) )
					{
						if(	task.State == EpxTaskState.eTaskRunning ||
							task.State == EpxTaskState.eTaskPending ||
							task.State == EpxTaskState.eTaskOffline )
						{
							return true;
						}

						break;
					}
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr("Exception while determining if the order with ID {0} is active in task {1}. {2}", m_nOrderID.ToString(), strTask, ex.ToString() );
			}

			return false;
		}

		/// <summary>
		/// Enum values that are not listed fall back to the submitted time, and unset times come
		/// back as DateTime(0).
		/// </summary>
		public DateTime GetSelectedTime( DPSTimeFields eTimeField )
		{
			DateTime retVal = new DateTime( 0 );
			try
			{
				switch( eTimeField )
				{

					case DPSTimeFields.TimeCompletion:
					{
						retVal = CompletionTime;
						break;
					}
					case DPSTimeFields.TimePickup:
					{
						retVal = PickupTime;
						break;
					}
					case DPSTimeFields.TimeSubmitted:
					default:
					{
						retVal = SubmittedTime;
						break;
					}
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr("Exception occurred while getting the selected time field for order with ID = {0}. {1}", this.OrderID.ToString(), ex.ToString() );
			}

			return retVal;
		}


		// Satellite orders that live on the local server but were submitted from a satellite.
		public bool IsSatelliteOrder()
		{
			try
			{
				uint slotId = MultiheadHelper.DPSSlot;
				uint orderSlotId;
				string orderSlotName;

				MultiheadHelper.GetSlotInfoFromBoId( this.OrderID, out orderSlotId, out orderSlotName );
			
				// Slot 0 counts as local, so only a nonzero slot that differs from this station's
				// slot makes a satellite order.
				if( slotId != orderSlotId && 0 != orderSlotId ) { return true; }
			}
			catch( Exception ex )
			{
				m_log.LogErr("Exception occurred while determining if the order with id {0} is a satellite order. {1}",
					this.OrderID, ex.ToString() );
			}

			return false;
		}

		/// <summary>
		/// The list is static and is assigned before the query runs. It is therefore filled at most
		/// once per process and shared by every instance, and a failed query leaves an empty or
		/// partial list in the cache.
		/// </summary>
		private List<string> GetGiftingDestinations()
		{
			if (m_listGiftingDest != null)
			{
				return m_listGiftingDest;
			}

			try
			{
				m_listGiftingDest = new List<string>();	// Lazy implementation.

				// Only rows with PropertyName isPhotoGiftDest are read, and their Destination
				// values are the destinations treated as gifting.
				IRowCollectionBase rowColBase = (IRowCollectionBase)m_BOFactory.GetBO("ProductDestinationPropertyCollection", true);

				string sWhere = "PropertyName = 'isPhotoGiftDest'";
				IRow[] rows = rowColBase.GetRows(true, sWhere); // true for dirty data - no need to save data.
				foreach (IRow row in rows)
				{
					string destination = (string)row["Destination"];
					m_listGiftingDest.Add(destination);
				}
			}
			catch (Exception ex)
			{
				m_log.LogInfo("Exception occurred while building the list of gifting destinations. {0}", ex.ToString());
			}

			return m_listGiftingDest;
		}

		#endregion

		#endregion

		#region Attributes
		/// <summary>
		/// Static, so all instances share one cache built by GetGiftingDestinations.
		/// </summary>
		private static List<string> m_listGiftingDest;
		private LoggingHelper m_log;

		private IBOFactory m_BOFactory = null;
		private string m_strRequiredTask = "";
		private bool m_bDirty = false;			// At least one item in the collection is dirty.
		private bool m_bProgressUpdated = false;
		/// <summary>
		/// Stays -1 until OrderID is set, and the fetch methods use it as is.
		/// </summary>
		private int m_nOrderID = -1;
		private string m_strOrderNumber = "";
		/// <summary>
		/// DateTime(0) is the unset marker for every time field in this class.
		/// </summary>
		private DateTime m_dtSubmittedTime = new DateTime( 0 );
		private DateTime m_dtPickupTime = new DateTime( 0);
		private DateTime m_dtCompletionTime = new DateTime( 0 );
		private DateTime m_dtEstCompletionTime = new DateTime( 0 );
		private string m_strFirstName = "";
		private string m_strLastName = "";
		private string m_strPhoneNumber = "";
		private string m_strEmailAddr = "";
		private string m_strExternalOrderNumber = "";
		private bool m_bOrderNotStarted = true;			// Assumed until proven otherwise during status check.  For 'Ready to start' state.  Not 'Ready to pick up'.

		private Hashtable m_tasks;
		private int m_nPriority = -1;
		/// <summary>
		/// Set once GetCustomerData succeeds, after which that method returns at once.
		/// </summary>
		private bool m_bHasCustomer = false;
		private ArrayList m_products;
		private bool m_bSelected;
		private Hashtable m_GenericInfo;
		private bool m_bOrderComplete = false;

		private bool m_bDoesntHaveRequiredTask;			// The set recipe doesn't have required task
		private DPSExceptionStatus m_currentStatus;		// Current exception status for the display

		private InputSource m_eInputSource;		// Web store, print station, DPS
		private ImageProcessing m_eKPT;
		private string m_strImagePath = "";
		private CribState m_eCribState;

		private bool m_bNet2Retail = false;
		private string m_strOrderSource = "";
		private string m_strCompletedOrderPin = "";
		private bool m_bOrderPrivate = false;

		private ArrayList m_arrFileList = null;			// Cribs requires the list of files. 

		private bool m_bHasShippingAddress = false;

		private string m_strCribRequestID = "";

		/// <summary>
		/// Only GetOrderStatus changes this, and WaitingApproval reads it.
		/// </summary>
		private OrderApprovalStatus m_eApprovalStatus = OrderApprovalStatus.APPROVED;
		#endregion
	}
}
