using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;
using Microsoft.ApplicationBlocks.UIProcess;
using EPXORDERSTATUSLib;
using EPXCLEANERUPPERLib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// OmOrderCollection is a collection of OmOrderInfo objects. 
	/// </summary>
	public partial class OmOrderCollection : System.Collections.CollectionBase
	{
		#region member variables

		private IEpxOrderStatusCollection m_epxOrderStatus;
		protected string CompletedOrderReceiptLayout = "KpkCompletedOrderReceiptLayoutFile";
		#endregion

		#region construction

		/// <summary>
		/// OmOrderCollection default constructor
		/// </summary>
		public OmOrderCollection()
		{
		}

		#endregion construction

		#region public

		public OmOrderInfo this[int index]
		{
			get
			{
				if ( index < List.Count ) 
					return (OmOrderInfo)List[index];
				else
					return null;
			}
			set
			{
				List[index] = value;
			}
		}
		public int Add(OmOrderInfo value)
		{
			return List.Add(value);
		}
      
		public int IndexOf(OmOrderInfo value)
		{
			return List.IndexOf(value);
		}
      
		public void Insert(int index, OmOrderInfo value)
		{
			List.Insert(index, value);
		}
      
		public void Remove(OmOrderInfo value)
		{
			List.Remove(value);
		}
      
		public bool Contains(OmOrderInfo value)
		{
			return List.Contains(value);
		}
      
		protected override void OnInsert(int index, Object value)
		{
		}
		  
		protected override void OnRemove(int index, Object value)
		{
		}
		    
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
		}
		    
		protected override void OnValidate(Object value)
		{
			if (value.GetType() != typeof(Velneto.PM.OrderManagementSupport.OmOrderInfo))
				throw new ArgumentException("Value must be of type Velneto.PM.OrderManagementSupport.OmOrderInfo.", "value");
		}
        
		#endregion overridden base class methods

		#region properties

		/// <summary>
		/// Gets or sets the reference to the order status collection
		/// associated with this collection
		/// </summary>
		/// 
		public IEpxOrderStatusCollection OrderStatusCtrl
		{
			get
			{
				return m_epxOrderStatus;
			}
			set
			{
				m_epxOrderStatus = value;
			}

		}
		
		/// <summary>
		/// Gets the system state of all the orders in the collection combined
		/// </summary>
		/// 
		public OmSystemState State
		{
			get
			{
				OmSystemState tmpState = OmSystemState.idle;
				int iOrder;
				for ( iOrder = 0; iOrder<this.Count; iOrder++ )
				{
					if ( this[iOrder].OrderState == OrderStatus.Printing )
					{
						tmpState = OmSystemState.active;
						break;
					}
				}

				return tmpState;
			}
		}
    
		#endregion properties

		#region methods

		public void Remove(int orderId)
		{
			for ( int i=0 ; i<this.Count ; i++ )
			{
				if ( this[i].OrderID == orderId )
				{
					this.Remove(this[i]);
					return;
				}
			}
		}

		/// <summary>
		/// Cancels the orders represented by the indices in orderIdxs. This 
		/// will send a cancel command to the print server, first moving each
		/// order into the canceling collection when the pending delete queue is enabled.
		/// </summary>
		/// <param name="orderIdxs">An array list of indexes of the orders to cancel</param>
		/// 
		public void CancelOrders(ArrayList orderIdxs)
		{
			if ( (orderIdxs == null) || (orderIdxs.Count == 0) )
				return;

			ArrayList tmp = new ArrayList();

			for ( int i=0; i<orderIdxs.Count; i++ )
			{
				try
				{
					tmp.Add(this[(int)orderIdxs[i]].OrderID);
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("CancelOrders ERROR: {0}, continuing...", ex.ToString());
				}
			}

			for ( int i=0; i<tmp.Count; i++ )
			{
				try
				{
					int orderId = (int)tmp[i];
					if ( OrderManagementSettings.EnablePendingDeleteQueue )
					{
						GetLoggingHelper.LogInfo( "Moving orderId={0} into PendingDeleteQueue", orderId );
						OmOrderMonitor.Instance.CancelingOrders.MoveOrder(this,orderId);
					}
					GetLoggingHelper.LogInfo("Telling EpxOrderStatus to CancelOrder orderId={0}", orderId);
					this.OrderStatusCtrl.Cancel(orderId);
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("CancelOrders ERROR: {0}", ex.ToString());
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////
		// PurgeOrder - Delete an order from this colleciton and
		// curse it to never be seen again (in this collection)
		// This function is depricated by PurgeOrders
		/////////////////////////////////////////////////////////////////////////////////
		public void PurgeOrder(int orderId)
		{
			ArrayList orderIdxs = new ArrayList();
			orderIdxs.Add(orderId);
			PurgeOrders(orderIdxs, true);
		}

		/////////////////////////////////////////////////////////////////////////////////
		// PurgeOrders - Delete list of orders from this colleciton and
		// curse it to never be seen again (in this collection)
		/////////////////////////////////////////////////////////////////////////////////
		public void PurgeOrders(ArrayList orderIdxs, bool assumeIds)
		{
			if ( (orderIdxs == null) || (orderIdxs.Count == 0) )
				return;

			ArrayList tmp = null;
			string idsLog = "";
			if ( assumeIds )
			{
				tmp = orderIdxs;
			}
			else
			{
				tmp = new ArrayList();
				for ( int i=0; i<orderIdxs.Count; i++ )
				{
					tmp.Add(this[(int)orderIdxs[i]].OrderID);
				}
			}

			for ( int i=0; i<tmp.Count; i++ )
			{
				int orderId = (int)tmp[i];
				idsLog += orderId + " ";
				this.Remove(orderId);
			}

			for ( int i=0; i<tmp.Count; i++ )
			{
				int orderId = (int)tmp[i];
				IRow row = null;
				try
				{
					row = (IRow) MyBOFactory.GetBO("Order", orderId, true);
					row["purgedfromwip"] = 1;
					row.Update(false);
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("PurgeOrders: {0}", ex.ToString());
				}
				finally
				{
					if ( row != null )
					{
						row.Dispose();
					}
				}
			}
			GetLoggingHelper.LogInfo("PurgeOrders: IDs:[{0}]", idsLog);

			CleanUp(tmp);
		}

		
		/////////////////////////////////////////////////////////////////////////////////
		// CleanUp - Start to remove all temp JMF folders and temp proof image datfiles
		// to free up space on WIN NT
		/////////////////////////////////////////////////////////////////////////////////
		public void CleanUp(ArrayList orderIds)
		{
			try
			{
				if ( MyCleaner != null )
				{
					int[] tmpOrderIds = new int[0];
					if ( orderIds != null )
					{
						tmpOrderIds = (int[])orderIds.ToArray(typeof(int));
					}
					MyCleaner.CleanUp(tmpOrderIds, 0, null, null);
				}
			}
			catch(Exception ex)
			{
				GetLoggingHelper.LogErr(ex.ToString());
			}
		}
    
		/////////////////////////////////////////////////////////////////////////////////
		// OnOrdersCleanedUp - this sink run after the cleanup kicked off from
		// CleanUp comes back with the cleanup list
		/////////////////////////////////////////////////////////////////////////////////
		private void OnOrdersCleanedUp(object nOrderIDs)
		{
			try
			{
				int[] cleanedList = (int []) nOrderIDs;
				if ( cleanedList != null )
				{
					lock( this )
					{
						string idsLog = "";
						for ( int i=0; i<cleanedList.Length; i++ )
						{
							idsLog += " " + cleanedList[i];
							DeleteOrder(cleanedList[i]);
						}
						GetLoggingHelper.LogInfo("OnOrdersCleanedUp: {0} order(s) IDs:[{1}]", cleanedList.Length, idsLog );
					}
				}
			}
			catch(Exception ex)
			{
				GetLoggingHelper.LogErr("OnOrdersCleanedUp: ERROR: {0}", ex.ToString() );
			}
		}
    
		/// <summary>
		/// Approves the order(s) represented by the indices (idxs). This will 
		/// send an approve command to the print server.
		/// </summary>
		/// <param name="orderIdxs">An array list of indexes of the order to approve</param>
		/// 
		public void ApproveOrders(ArrayList orderIdxs)
		{
			if ( (orderIdxs == null) || (orderIdxs.Count == 0) )
				return;

			for ( int i=0; i<orderIdxs.Count; i++ )
			{
				int orderId = -1;
				try
				{
					int idx = (int)orderIdxs[i];
					orderId = this[idx].OrderID;
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("ApproveOrders skipping order due to exception finding orderId: {0}", ex.ToString());
					continue;
				}

				ApproveOrder(orderId);
			}
		}

		/// <summary>
		/// Approves the order represented by the order ID (orderID).  This will 
		/// send an approve command to the print server.  If the order is paused,
		/// it is resumed instead.
		/// </summary>
		/// <param name="orderID">The order id of the order to approve</param>
		/// 
		public void ApproveOrder(int orderID)
		{
			try
			{
				OmOrderInfo order = GetOrderObj(orderID);
				if ( order != null )
				{
					if ( order.OrderState == OrderStatus.Paused )
					{
						order.ResumeOrder();
					}
					else
					{
						order.ApproveOrder();
					}
				}
			}
			catch(Exception ex)
			{
				GetLoggingHelper.LogErr(ex.ToString());
			}
		}

		public void RejectOrder(int orderID)
		{
			try
			{
				OmOrderInfo order = GetOrderObj( orderID );
				if ( order != null )
				{
					order.RejectOrder();
				}
			}
			catch ( Exception ex )
			{
				GetLoggingHelper.LogErr( ex.ToString() );
			}
		}

		/// <summary>
		/// Clones the order(s) represented by the indices (idxs) passed in.
		/// </summary>
		/// <param name="orderIdxs">An array of indices of the order to clone</param>
		/// 
		public void CloneOrders(ArrayList orderIdxs)
		{
			CloneOrders(orderIdxs, "");
		}

		public void CloneOrders(ArrayList orderIdxs, string recipe)
		{
			if ( (orderIdxs == null) || (orderIdxs.Count == 0) )
				return;

			ArrayList validClones = new ArrayList();
			ArrayList noValidClones = new ArrayList();

			// Check if orders can be cloned
			for ( int i=0; i<orderIdxs.Count; i++ )
			{
                int idx = 0;
				int orderId = -1;
				try
				{
					idx = (int)orderIdxs[i];
					orderId = this[idx].OrderID;
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("CloneOrders skipping order due to exception finding orderId: {0}", ex.ToString());
					continue;
				}

				IShoppingCart oSc = null;
				oSc = GetShoppingCart(orderId);
				if ( oSc != null )
				{
                    validClones.Add(idx);
				}
				else
				{
                    noValidClones.Add(idx);
				}
			}

            if (noValidClones.Count > 0)
            {
                // Show the message box
                string orderList = "";
                for ( int i=0; i<noValidClones.Count; i++ )
                {
                    int orderId = -1;
                    try
                    {
                        int idx = (int)noValidClones[i];
                        orderId = this[idx].OrderID;
                    }
                    catch ( Exception ex )
                    {
                        GetLoggingHelper.LogWarn("CloneOrders skipping invalid order due to exception finding orderId: {0}", ex.ToString());
                        continue;
                    }

                    if ( i < NUM_ORDERS_TO_SHOW )
                    {
                        orderList += orderId.ToString();
                    }
                    if ( i < NUM_ORDERS_TO_SHOW )
                    {
                        if ( i != noValidClones.Count-1 )
                        {
                            orderList += ", ";
                        }
                        else
                        {
                            orderList += ".";
                        }
                    }
                    else if ( i == NUM_ORDERS_TO_SHOW )
                    {
                        if ( i != noValidClones.Count-1 )
                        {
                            orderList += "...";
                        }
                        else
                        {
                            orderList += ".";
                        }
                    }
                }
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageText = MediaSupport.Instance.GetTextStringSubst(
                    "FormOmCompletedOrders.ResendProductsNotFound", noValidClones.Count.ToString(), orderList );
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.TopMost = true;
                messageBox.ShowDialog();
            }

			for ( int i=0; i<validClones.Count; i++ )
			{
				int orderId = -1;
				try
				{
					int idx = (int)validClones[i];
                    orderId = this[idx].OrderID;
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("CloneOrders skipping valid order due to exception finding orderId: {0}", ex.ToString());
					continue;
				}
                GetOrderObj(orderId).CloneOrder(false, recipe);
			}
		}

		/// <summary>
		/// Check order for non remakable products
		/// </summary>
		/// <param name="orderIdxs">An array list of indexes of the order to check</param>
		/// <returns>True if an order contains non remakable product(s)</returns>
		/// 
		public bool AnyNonRemakableProducts (ArrayList orderIdxs)
		{
			bool bNonRemakable = false;

			if ( orderIdxs!=null )
			{
				for ( int i=0; i<orderIdxs.Count; i++ )
				{
					try
					{
						int idx = (int)orderIdxs[i];
						int orderId = this[idx].OrderID;
						OmOrderInfo order = GetOrderObj( orderId );

						if ( order.AnyNonRemakableProducts )
						{
							bNonRemakable = true;
							break;
						}
					}
					catch ( Exception )
					{
					}
				}
			}

			return bNonRemakable;
		}



		/// <summary>
		/// Overloaded.  Test if an order exists in the collection.
		/// </summary>
		/// <param name="orderId">The id of the order to search for</param>
		/// <returns>True if the order is found in the list.</returns>
		public bool Contains(int orderId)
		{
			bool found = false;
			for ( int i=0; i<this.Count; i++ )
			{
				if ( this[i].OrderID== orderId )
				{
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Returns the OmOrderInfo object for the given order id.
		/// </summary>
		/// <param name="orderId">The id of the order to return.</param>
		/// <returns>OmOrderInfo object associated with the search order id or null if not found</returns>
		public OmOrderInfo GetOrderObj(int orderId)
		{
			OmOrderInfo order = null;
			for ( int i=0; i<this.Count; i++ )
			{
				if ( this[i].OrderID== orderId )
				{
					order = this[i];
					break;
				}
			}
			return order;
		}

		/// <summary>
		/// Creates an OmOrderInfo object by the order id and adds it
		/// to the collection.
		/// </summary>
		/// <param name="nOrderId">The id of the OmOrderInfo object.</param>
		/// 
		public void CreateOrder(int nOrderId, bool cacheThumb)
		{
			OmOrderInfo newOrder = new OmOrderInfo(nOrderId);
			newOrder.OrderID = nOrderId;
			newOrder.OrderStatusCtrl = m_epxOrderStatus;

			// For some reason, we have seen orders either not being found by EPX
			// or simply not having a status, so we have to check that the returned value is good.
			bool canGetStatus = true;
			if ( m_epxOrderStatus != null )
			{
				canGetStatus = newOrder.GetOrderStatus();
			}

			if ( canGetStatus && newOrder.GetOrderInfo(cacheThumb) )
			{
				Add(newOrder);
			}
		}

		public OmOrderInfo CopyOrder(OmOrderCollection someOtherCollection, int nOrderId)
		{
			OmOrderInfo order = null;
			if ( someOtherCollection != null )
			{
				order = someOtherCollection.GetOrderObj(nOrderId);
				// Add will trigger the ActiveTransferInCollection callback on front end
				// if order is in 'ACTIVE' collection
				if ( order != null )
				{
					this.Add(order);
				}
			}
			return order;
		}

		public OmOrderInfo MoveOrder(OmOrderCollection sourceCollection, int nOrderId)
		{
			OmOrderInfo order = null;
			if ( sourceCollection != null  )
			{
				order = sourceCollection.GetOrderObj(nOrderId);
				if ( order != null )
				{
					// Add will trigger the ActiveTransferInCollection callback on front end
					// if order is in 'ACTIVE' collection
					this.Add(order);
					sourceCollection.Remove(order);
				}
			}
			return order;
		}

		/// <summary>
		/// Updates an OmOrderInfo object within a collection boject
		/// associated with the given order id.
		/// </summary>
		/// <param name="nOrderId">The id of the order to update.</param>
		/// 
		public void UpdateOrder(int nOrderId)
		{
			OmOrderInfo order = GetOrderObj(nOrderId);
            
			if ( order != null )
			{
				// Must get the status again so it is current.
				order.GetOrderStatus();
				order.UpdateOrderInfo();
			}
		}

		/// <summary>
		/// Updates an OmOrderInfo object's products within a collection boject
		/// associated with the given order id.
		/// </summary>
		/// <param name="nOrderId">The id of the order to update products for.</param>
		/// 
		public void UpdateProducts (int nOrderId)
		{
			try
			{
				OmOrderInfo order = GetOrderObj(nOrderId);
            
				if ( order != null )
				{
					order.UpdateProducts();
				}
			}
			catch  (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes the given order from the collection
		/// </summary>
		/// <param name="nOrderId">The id of the omorderinfo object</param>
		public void DeleteOrder(int nOrderId)
		{
			OmOrderInfo order = GetOrderObj(nOrderId);
			if ( order != null )
			{
				this.Remove(order);
			}
		}

		/// <summary>
		/// Updates an OmOrderInfo object within a collection boject
		/// associated with the given index.
		/// </summary>
		/// <param name="nOrder">The id of the order to update.</param>
		/// <returns>A pointer to the updated order.  Null if unsuccessful</returns>
		/// 
		public OmOrderInfo UpdateOrderInCollection( int nOrder )
		{
			// Must get the status again so it is current.
			if ( !this[nOrder].GetOrderStatus() ) return null;

			// Update the order infro
			if ( !this[nOrder].UpdateOrderInfo() ) return null;

			// Add the order to the system list
			return this[nOrder];
		}

		/// <summary>
		/// Sorts an OmOrderCollection by the given field
		/// </summary>
		/// <param name="eField">The order field to sort by</param>
		/// <param name="bAscending">True to sort by ascending order. False for descending order.</param>
		/// 
		public void SortCollection(OmSortFields eField, bool bAscending)
		{
			switch( eField )
			{
				case OmSortFields.OmSortByOrderNumber:
					SortByOrderNumber(bAscending);
					break;
				case OmSortFields.OmSortByCustomer:
					SortByClaimNumber(bAscending);
					break;
				case OmSortFields.OmSortByStatus:
					SortByStatus(bAscending);
					break;
				case OmSortFields.OmSortByDateTime:
					SortByDateTime(bAscending);
					break;
			}
		}
        /// <summary>
        /// When the KM was starting up it was possible to loose the list of client paused orders
        /// in the RetailPlatform, but not loose them in the RP2.  This would leave orders marked used
        /// in the RP2, but only orders marked pending in the RP.  When the KM loaded pending orders they
        /// were proccessed, but no longer paused.  To prevent the orders from disapearing we check for orders
        /// which should be paused and make sure they are.
        /// </summary>
        private void ResumeStartupPausedOrders()
        {
            GetLoggingHelper.LogInfo("ResumeStartupPausedOrders - enter.");
            RpFlowControllerRepeater.RepeaterClient client = RpFlowControllerRepeater.RepeaterClient.Instance;
            client.AlwaysStartOrdersPaused( System.Environment.MachineName, false );
            int[] pausedOrders = client.GetOrders( System.Environment.MachineName );
            if( pausedOrders != null )
            {
                foreach( int id in pausedOrders )
                {
                    GetLoggingHelper.LogInfo("ResumeStartupPausedOrders - resuming order {0}.", id );
                    OmOrderInfo order = this.GetOrderObj( id );
                    if( order == null )
                    {
                        this.CreateOrder( id, false );
                    }
                    client.ResumeOrder( System.Environment.MachineName, id );
                }
            }
            GetLoggingHelper.LogInfo("ResumeStartupPausedOrders - exit.");
        }

		/// <summary>
		/// Loads the order collection from the database based on the passed in orderStatus.
		/// </summary>
		/// <param name="orderStatus">The order status of orders to be loaded</param>
		/// <param name="daysOld">The max number of days old a submitted order to load</param>
		/// <param name="daysOldField">The field to compare against the number of days old passed in, (submitdatetime or datepaused)</param>
		/// <param name="maxThumbsToCache">Max number of order thumbnails to load</param>
		/// <param name="appsIgnoreList">Order not originated from these applications will be ignored</param>
		/// <returns>The number of orders loaded</returns>
		/// 
		public int LoadOrders(OrderStatus orderStatus, int daysOld, string daysOldField, int maxThumbsToCache, ArrayList appsIgnoreList)
		{
			int numOrders = 0;
			IOrderCollection orders = null;
			
			try
			{	
				// Days old of 0 means don't load any old orders
				if ( daysOld == 0 ) return 0;

				// Only a plain column name may be used as the date field.
				if ( daysOldField == null || !Regex.IsMatch( daysOldField, "^[A-Za-z_][A-Za-z0-9_]*$" ) )
				{
					GetLoggingHelper.LogErr("LoadOrders: invalid date field.");
					return 0;
				}

				// Get the order status collection object which is not populated yet with orders.
				orders = (IOrderCollection)MyBOFactory.GetBONoRows("OrderCollection");

				// Compute the date before which the orders should not be loaded
				DateTime dtBadDate = System.DateTime.Now;
				dtBadDate = dtBadDate.AddDays(-daysOld);
			
				// Need to search backwards from the present day to the orders submitted daysOld before now.
				string badDateStr = dtBadDate.ToString();

				// Convert the passed in order status value to a string
				int statusVal = (int)orderStatus;

				// Set up the filter to get orders of the correct type.
				string sFilter = "status='" + statusVal + "' AND " +
					daysOldField + " > '" + badDateStr + "'";
                
				// Don't load any orders that may have been submitted from the 'appsIgnore'.
				// Either there isn't any data in the 'originatingclient' field or it is not
				// one of the apps we want to ignore.
				if ( appsIgnoreList!=null && appsIgnoreList.Count>0 )
				{
					for ( int i=0; i<appsIgnoreList.Count; i++ )
					{
						string appName = (string)appsIgnoreList[i];
						if ( appName != null )
						{
							appName = appName.Replace( "'", "''" );
						}
						sFilter += " AND (originatingclient IS NULL OR originatingclient <> '" +
							appName + "')";
					}
				}

				// Don't load any old orders whose resources have already been removed.
				sFilter += " AND (resourcesremoved IS NULL OR resourcesremoved = '0')";
                
				// Now get the rows from the database
        	IRow[] rows = null;
				if ( OrderManagementSettings.LoadDistributedDoneOrders )
				{
					// This method will get orders from all BDBs, not just the one that this instance
					// of the Kiosk Manager is connected to.  This is neccessary because it allows the
					// client to see when orders originally stored in this KM BDB are picked up by a FNM.
					rows = orders.GetDistributedRows(true, sFilter);
				}
				else
				{
					// This method will only grab orders stored in this KM's BDB
					rows = orders.GetRows(true, sFilter);
				}
		
				// For now create a an order for each row we got from the database
				int iCnt = 0;
				foreach(IRow row in rows)
				{
					bool cacheThumb = (++iCnt <= maxThumbsToCache);
					CreateOrder((int)row.Id, cacheThumb);
				}

				// Set return value
				numOrders = rows.Length;
			}
			catch ( Exception ex )
			{
				GetLoggingHelper.LogErr("LoadOrders: {0}", ex.ToString());
				return numOrders;
			}
			finally
			{
				if ( orders != null )
				{
					orders.Dispose();
					orders = null;
				}
			}

			return numOrders;
		}

		public int LoadActiveOrders(int maxThumbsToCache)
		{
			int numOrders = 0;
			try
			{
				IEnumerator itorEnumerator = this.m_epxOrderStatus.GetEnumerator();
				while ( itorEnumerator.MoveNext() )
				{
					EpxOrderStatusEntry orderEntry = (EpxOrderStatusEntry)itorEnumerator.Current;
					bool cacheThumb = (++numOrders <= maxThumbsToCache);
					CreateOrder( orderEntry.orderid, cacheThumb );
				}
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("LoadActiveOrders: error getting order from EpxOrderStatus. Err: {0}", ex.ToString());
			}
			return numOrders;
		}

		public int ResumePausedOrders()
		{
			ResumeStartupPausedOrders();
			
			// We need to also check KM for paused orders
			// This is for the case when KM was resumed from error state
			// KM may be paused based on order error and now has to resume all
			// paused orders not only error ones.
			int numOrders = 0;
			try
			{
				for ( int iOrder =0 ; iOrder<this.Count ; iOrder++ )
				{
					if ( this[iOrder].OrderState == OrderStatus.Paused )
					{
						this[iOrder].ResumeOrder();
						numOrders++;
					}
				}
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("ResumePausedOrders: Err: {0}", ex.ToString());
			}
			return numOrders;
		}

		/// <summary>
		/// Prints the completed order receipt(s) for the given order(s) using default receipt layout.
		/// </summary>
		/// <param name="orderIdxs">An arraylist of indices of the orders to print</param>
		/// 
		public void PrintReceipts(ArrayList orderIdxs, bool assumeIds)
		{
			PrintReceipts( orderIdxs, assumeIds, CompletedOrderReceiptLayout );
		}

		/// <summary>
		/// Prints the completed order receipt(s) for the given order(s) using the given layout.
		/// </summary>
		/// <param name="orderIdxs">An arraylist of indices of the orders to print</param>
		/// 
		public void PrintReceipts(ArrayList orderIdxs, bool assumeIds, string layout)
		{
			if ( (orderIdxs == null) || (orderIdxs.Count == 0) )
				return;

			ArrayList validReceipts = new ArrayList();
			ArrayList noValidReceipts = new ArrayList();

			// Check if orders can be printed as receipts
			for ( int i=0; i<orderIdxs.Count; i++ )
			{
				int orderId = -1;
				try
				{
					int idx = (int)orderIdxs[i];
					orderId = assumeIds ? idx : this[idx].OrderID;
				}
				catch ( Exception ex )
				{
					GetLoggingHelper.LogErr("PrintReceipts skipping order due to exception finding orderId: {0}", ex.ToString());
					continue;
				}

				IShoppingCart oSc = null;
				oSc = GetShoppingCart(orderId);
                if ( oSc != null )
				{
					validReceipts.Add(orderId);
				}
				else
				{
					noValidReceipts.Add(orderId);
				}
			}

            if (noValidReceipts.Count > 0)
            {
                // Show the message box
                string orderList = "";
                for ( int i=0; i<noValidReceipts.Count; i++ )
                {
                    int orderId = (int)noValidReceipts[i];
                    if ( i < NUM_ORDERS_TO_SHOW )
                    {
                        orderList += orderId.ToString();
                    }
                    if ( i < NUM_ORDERS_TO_SHOW )
                    {
                        if ( i != noValidReceipts.Count-1 )
                        {
                            orderList += ", ";
                        }
                        else
                        {
                            orderList += ".";
                        }
                    }
                    else if ( i == NUM_ORDERS_TO_SHOW )
                    {
                        if ( i != noValidReceipts.Count-1 )
                        {
                            orderList += "...";
                        }
                        else
                        {
                            orderList += ".";
                        }
                    }
                }
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageText = MediaSupport.Instance.GetTextStringSubst(
                    "FormOmCompletedOrders.ReceiptProductsNotFound", noValidReceipts.Count.ToString(), orderList );
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.TopMost = true;
                messageBox.ShowDialog();
            }

			PrintReceipt(validReceipts, layout);
		}

		#endregion methods

		#region Sorting Methods

		/// <summary>
		/// Sorts the order collection by OrderNumber
		/// </summary>
		/// <param name="bAscending">True to sort the orders ascendining order.  False
		/// to sort in descending order</param>
		/// 
		private void SortByOrderNumber( bool bAscending )
		{
			Array list = Array.CreateInstance(typeof(OmOrderInfo), Count);
			InnerList.CopyTo( list );		// Copy the inner list into an array

			try
			{
				Clear();				// Clear out our inner list

				// Sort
				for ( int occur=0; occur<list.GetLength(0); occur++ )
				{
					bool bInsert = false;

					for ( int i=0; i<Count; i++ )
					{
						int order2place = Convert.ToInt32(((OmOrderInfo)list.GetValue(occur)).OrderNumber);
						int orderInList = Convert.ToInt32(this[i].OrderNumber);
						if ( bAscending )
						{
							if ( order2place <= orderInList )
							{
								Insert( i, (OmOrderInfo)list.GetValue(occur) );
								bInsert = true;
								break;
							}
						}
						else
						{
							if ( order2place >= orderInList )
							{
								Insert( i, (OmOrderInfo)list.GetValue(occur) );
								bInsert = true;
								break;
							}
						}
					}

					if ( !bInsert )
					{
						Add( (OmOrderInfo)list.GetValue(occur) );
					}
				}
			}
			catch ( Exception ex )
			{
				GetLoggingHelper.LogErr("SortByOrderNumber: An error occurred while sorting the order collection by Order Number. {0}", ex.ToString());
				Clear();
				foreach ( OmOrderInfo o in list )
				{
					Add( o );
				}
			}
		}

		private void SortByClaimNumber( bool bAscending )
		{
		}

		private void SortByStatus( bool bAscending )
		{
		}

		private void SortByDateTime( bool bAscending )
		{
		}

		#endregion Sorting Methods


		#region Private Methods

		private bool PrintReceipt( int orderID )
		{
			bool success = true;
			try
			{
				GetLoggingHelper.LogInfo( "Printing Completed Order Receipt ..." );
				OmCompletedOrderReceiptPrinter printer = new OmCompletedOrderReceiptPrinter( orderID );
                printer.PrintReceipt();
            }
			catch ( Exception exe )
			{
				GetLoggingHelper.LogErr( "PrintReceipt:{0}", exe.ToString() );
				success = false;
			}

			return success;
		}

		private bool PrintReceipt( ArrayList orderIdxs, string layout )
		{
			bool success = true;
			try
			{
				GetLoggingHelper.LogInfo( "Printing Completed Order Receipt ..." );
				OmCompletedOrderReceiptPrinter printer = new OmCompletedOrderReceiptPrinter( orderIdxs );
				printer.PrintReceipt( layout );
			}
			catch ( Exception exe )
			{
				GetLoggingHelper.LogErr( "PrintReceipt:{0}", exe.ToString() );
				success = false;
			}

			return success;
		}

		private IShoppingCart GetShoppingCart(int orderID)
		{
			IShoppingCart mysc = null;
			Velneto.RetailPlatform.ShoppingCart.ShoppingCart mysc2 = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();

			try
			{
				if ( mysc2.LoadFromOrderSynchronously(orderID) )
				{
					mysc = mysc2;
				}
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("ERROR in MyShoppingCart: {0}", ex.ToString());
			}

			return mysc;
		}
		#endregion

		#region Private Members

		protected IBOFactory MyBOFactory
		{
			get
			{
				if ( myBOFact==null )
				{
					myBOFact = new BOFactory();
				}
				return myBOFact;
			}
		}

		protected LoggingHelper GetLoggingHelper
		{
			get
			{
				return new LoggingHelper( "OmOrderCollection" );
			}
		}

		private static IBOFactory myBOFact = null;
		private static IEpxCleanerUpperer      myMrClean             = null;
		private static _IEpxCleanerUppererEvents_Event myMrCleanEvents =  null;
		private static int NUM_ORDERS_TO_SHOW = 6;

		#endregion

	}
}
