using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using EPXORDERSTATUSLib;
using BravoNex;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// This class is a strongly typed collection of DPS Order Information
    /// objects.  The collection is sorted, and maintained based on the
    /// active queue.  When the items in the collection need status
    /// updates, the collection object gets it's information from the IMS
    /// objects that expose the interface to the specific XML COM server
    /// containing the information for that order.  When the status
    /// changes, the collection object maps that status to a visual
    /// representation of the status and provides a list of items that
    /// have to change in the display for the order.  The change list
    /// contains the order status information, which includes the column
    /// in the visual representation that the item belongs.  The visual
    /// representations themselves are pretty and nice, but this
    /// collection object has no knowledge of WHAT they represent, based
    /// on the list, the requesting application can assemble a visual
    /// representation of the status for the corresponding order.
    /// </summary>
    public partial class DPSOrderCollection : CollectionBase
    {
        private LoggingHelper                                m_log                   = new LoggingHelper("DPSOrderCollection");
        private IEpxOrderStatusCollection                    m_OrderStatus           = null;
        private IEKCRetailCribManager2                       m_cribService           = null;
        private _IEKCRetailCribManagerEvents_Event           m_cribServiceEvents     = null;
        private const string                                 cNet2RetailFileExtension = "isi";
        private bool                                         m_bAscendingSort        = true;
        private IBOFactory                                   m_BOFactory             = null;
        private DPSOrderView                                 m_eOrderType;
        private DPSSortFields                                m_eSortField;
        private static System.Threading.Mutex                m_Mutex                 = new System.Threading.Mutex();
        private bool                                         m_bViewInactiveOrders   = false;
        private bool                                         m_bDirty                = false;
        private bool                                         m_bProgressUpdated      = false;
        private DPSTimeFields                                m_eTimeField;
        private TaskTimeEstimator                            m_TaskTimeEstimator     = null;

        /// <summary>
        /// A simple constructor to create the collection object.
        /// </summary>
        public DPSOrderCollection()
        {
            InitCollection();
        }

        /// <summary>
        /// This constructor sets the Object Factory to be used to get objects from
        /// the business object layer, for example Order business objects.
        /// </summary>
        /// <param name="BOFactory">The IBOFactory object to be used for Business Object manipulation.</param>
        public DPSOrderCollection(IBOFactory BOFactory)
        {
            m_BOFactory = BOFactory;
            InitCollection();
        }

        /// <summary>
        /// This method does the actual initialization of the collection's
        /// private members.  This is so that the initialization only has
        /// to be maintained in one place rather than all constructors.
        /// </summary>
        private void InitCollection()
        {
            // Get the Order Status Collection instance from permanent services.
            try
            {
                m_OrderStatus = (IEpxOrderStatusCollection)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus");
            }
            catch (Exception e)
            {
                 m_log.LogErr("An exception occurred while getting the Order Status Collection component from permanent services. {0}", e.ToString());
                m_OrderStatus = null;
                return;
            }

            // Get the object factory to use for business objects
            if (m_BOFactory == null)
            {
                try
                {
                    m_BOFactory = new BOFactory();
                    if (m_BOFactory == null)
                    {
                        m_log.LogErr("Couldn't create the BO factory!");
                    }
                    else
                    {
                        m_BOFactory.EnableSystemStatusChecks = true;
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while initializing the BO Factory. {0}", e.ToString());
                    m_BOFactory = null;
                    return;
                }
            }

            GetTaskTimeEstimator();
            m_bViewInactiveOrders = Cfg.GetBool("DPSManageOrders", "ViewInactiveOrders", false);
        }

        /// <summary>
        /// This is the colelction indexer.  This indexer allows programmers
        /// to reference a specific order info object in the list.  The order
        /// of incoming orders is SORTED, which means that the top item in
        /// the list will always be the most recent arrival.
        /// </summary>
        public DPSOrderInfo this[int index]
        {
            // Retrieve an item in the list at a specified index.
            get
            {
                try
                {
                    // Get the item at the specified index
                    return (DPSOrderInfo)List[index];
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while accessing an order in the order collection. index = {0}. {1}", index, e.ToString());
                    return null;
                }
            }

            // Set an item in the list at a specific index.  This should never happen EVER, but just in case.
            set
            {
                try
                {
                    // Set the item at the specified index.
                    List[index] = value;
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while setting an order in the order collection. index = {0}. {1}", index, e.ToString());
                }
            }
        }

        /// <summary>
        /// This is the collection method to ADD an item to the collection
        /// object.
        /// </summary>
        public int Add (DPSOrderInfo value)
        {
            try
            {
                // Add the item and return the index, this is key because theoretically the order info could fall into any spot.
                return List.Add (value);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while adding an order to the order collection. {0}", e.ToString());
                return -1;
            }
        }

        /// <summary>
        /// This is a collection method to return the index of an
        /// order, given the order itself to be searched for.
        /// </summary>
        public int IndexOf(DPSOrderInfo value)
        {
            try
            {
                return List.IndexOf(value);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while accessing an order in the order collection. {0}", e.ToString());
                return -1;
            }
        }

        public void Insert(int index, DPSOrderInfo value)
        {
            try
            {
                // Insert the order info object at the specified index.
                List.Insert(index, value);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while inserting an order into the order collection. index = {0}. {1}", index, e.ToString());
            }
        }

        /// <summary>
        /// This is the collection method for REMOVING an order from
        /// the collection.  The order parameter should be the info
        /// object that is currently in the collection.
        /// </summary>
        public void Remove(DPSOrderInfo value)
        {
            // Remove the item from the collection.
            try
            {
                // Remove the specified object from the list.
                List.Remove(value);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while removing an order from the order collection. {0}", e.ToString());
            }
        }

        /// <summary>
        /// This function should be called to determine whether a
        /// given order is present in the collection.  If the
        /// order is present, this function returns true, else
        /// it returns false.
        /// </summary>
        public bool Contains(DPSOrderInfo value)
        {
            // Determines whether or not the given item is in the collection.  If the item is
            // in the collection, this function returns true.  If it isn't,
            // this function returns false.

            try
            {
                return List.Contains(value);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while searching for order in the order collection. {0}", e.ToString());
                return false;
            }
        }

        /// <summary>
        /// This function is protected for inserts, and overridable.
        /// This function would be called when an order is INSERTED
        /// into the collection, if you wanted some code executed, then
        /// you would do it right here.
        /// </summary>
        protected override void OnInsert (int index, object value)
        {
        }

        /// <summary>
        /// This function is protected for removes and overridable.
        /// This function would be called when an order is REMOVED
        /// from the collection, if you wanted some code executed, then
        /// you would do it right here.
        /// </summary>
        protected override void OnRemove (int index, object value)
        {
        }

        /// <summary>
        /// This function is protected for sets and overridable.
        /// This function would be called when an order is changed
        /// within the collection, if you wanted some code executed,
        /// then you would do it right here.
        /// </summary>
        protected override void OnSet (int index, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// This function is protected for validation, and overridable,
        /// we do a Type validation check to validate that the value
        /// to be inserted is the type that we want in this collection
        /// class.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            if (value.GetType() != typeof (DPSOrderInfo))
            {
                // Throw an exception that is the right type, so that the .NET CLR can catch it and deal with it.
                throw new System.ArgumentException("Value must be of type Velneto.DPS.ManageOrders.DPSOrderInfo.", "value");
            }
        }

        /// <summary>
        /// This function adds and updates all the items in the collection based on the
        /// Macro Level order queue routines, removes duplicate entries and
        /// sorts the collection.
        /// </summary>
        public void GetActiveCollection()
        {
            DateTime dtStart = DateTime.Now;

            m_eOrderType = DPSOrderView.ActiveQ;

            if (m_OrderStatus == null)
            {
                return;
            }

            Trace.WriteLine(String.Format("The order status collection has {0} orders.", m_OrderStatus.Count));

            // add/update orders in the collection from the order status collection
            IEnumerator enumerator = m_OrderStatus.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IEpxOrderStatusEntry entry = (IEpxOrderStatusEntry)enumerator.Current;
                if (entry != null)
                {
                    UpdateOrder(entry.orderid);
                }
            }

            // Workaround for random bug where sometimes duplicate orders are added to the queue.
            try
            {
                for (int nOrder = 0; nOrder < this.Count; nOrder++)
                {
                    for (int nPotentialDuplicate = nOrder+1; nPotentialDuplicate < this.Count; nPotentialDuplicate++)
                    {
                        if (this[nPotentialDuplicate].OrderID == this[nOrder].OrderID)
                        {
                            this.RemoveAt(nPotentialDuplicate);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while removing duplicate orders from the collection. {0}", e.ToString());
            }

            // Now update the sorting/display order of the collection
            SortCollection(m_eSortField, m_bAscendingSort);

            TimeSpan tsElapsedTime = DateTime.Now - dtStart;
            Trace.WriteLine(String.Format("The active order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds));
            m_log.LogInfo("The active order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds);
        }

        /// <summary>
        /// This function updates all the completed orders in the collection using the business object layer.
        /// </summary>
        public void GetCompleteCollection()
        {
            DateTime dtStart = DateTime.Now;
            IOrderCollection oOrderCollection = null;

            try
            {
                m_eOrderType = DPSOrderView.CompleteQ;

                // Get the collection of complete orders
                oOrderCollection = (IOrderCollection)m_BOFactory.GetBO("OrderCollection");
                if (oOrderCollection == null)
                {
                    m_log.LogErr("Couldn't get the order collection business object.");
                    return;
                }

                // Re-construct the order collection to meet our requirements
                int nPickupStatus = Convert.ToInt32(PickUpStatus.PICKED_UP);
                int nCompleteOrderStatus = Convert.ToInt32(OrderStatus.COMPLETE);
                string strConstraints = "status='" + nCompleteOrderStatus.ToString() + "'";
                strConstraints += " AND (purgedfromwip IS NULL OR purgedfromwip='0')";
                if (SetupPCMHelper.EnableReadyForPickup == true)
                {
                    strConstraints += " AND (PickUpStatus IS NULL OR PickUpStatus='" + nPickupStatus.ToString() + "')";
                }

                // Get the row collection using this constraint string
                DateTime dtDistributedRowsStart = DateTime.Now;
                IRow[] aRows = oOrderCollection.GetDistributedRows(true, strConstraints);
                TimeSpan tsDistributedRowsElapsedTime = DateTime.Now - dtDistributedRowsStart;
                System.Diagnostics.Trace.WriteLine(String.Format("GetDistributedRows took {0} seconds.", tsDistributedRowsElapsedTime.TotalSeconds));

                // See if any of the orders in our collection are not in the new collection
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    bool bFound = false;
                    foreach (IRow oRow in aRows)
                    {
                        if (this[i].OrderID == (int)oRow.Id)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound == false)
                    {
                        this.RemoveAt(i);
                    }
                }

                // Now add/update orders in the collection
                foreach (IRow oBORow in aRows)
                {
                    bool bFound = false;
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (this[i].OrderID == (int)oBORow.Id)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound == false)
                    {
                        DPSOrderInfo oOrder = new DPSOrderInfo(m_BOFactory);
                        oOrder.OrderID = (int)oBORow.Id;
                        oOrder.OrderComplete = true;
                        oOrder.OrderNotStarted = false;
                        if (oOrder.GetOrderInfo(oBORow) == true)
                        {
                            this.Add(oOrder);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while getting the collection of completed orders. {0}", e.ToString());
            }
            if (oOrderCollection != null)
            {
                oOrderCollection.Dispose();
            }

            TimeSpan tsElapsedTime = DateTime.Now - dtStart;
            Trace.WriteLine(String.Format("The completed order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds));
            m_log.LogInfo("The completed order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds);
            this.SortCollection(this.SortField, m_bAscendingSort);
        }

        /// <summary>
        /// This function updates all the pickup orders in the collection using the business object layer.
        /// </summary>
        public void GetPickupCollection()
        {
            DateTime dtStart = DateTime.Now;
            IOrderCollection oOrderCollection = null;

            try
            {
                m_eOrderType = DPSOrderView.PickupQ;

                // Get the collection of complete orders
                oOrderCollection = (IOrderCollection)m_BOFactory.GetBO("OrderCollection");
                if (oOrderCollection == null)
                {
                    m_log.LogErr("Couldn't get the order collection business object.");
                    return;
                }

                // Re-construct the order collection to meet our requirements
                int nCompleteOrderStatus = Convert.ToInt32(OrderStatus.COMPLETE);
                int nPickupStatus = Convert.ToInt32(PickUpStatus.NEEDS_PICKUP);
                string strConstraints = "status='" + nCompleteOrderStatus.ToString() + "'";
                strConstraints += " AND (purgedfromwip IS NULL OR purgedfromwip = '0')";
                strConstraints += " AND PickUpStatus='" + nPickupStatus.ToString() + "'";

                // Get the row collection using this constraint string
                DateTime dtDistributedRowsStart = DateTime.Now;
                IRow[] aRows = oOrderCollection.GetDistributedRows(true, strConstraints);
                TimeSpan tsDistributedRowsElapsedTime = DateTime.Now - dtDistributedRowsStart;
                System.Diagnostics.Trace.WriteLine(String.Format("GetDistributedRows took {0} seconds.", tsDistributedRowsElapsedTime.TotalSeconds));

                // See if any of the orders in our collection are not in the new collection
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    bool bFound = false;
                    foreach (IRow oRow in aRows)
                    {
                        if (this[i].OrderID == (int)oRow.Id)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound == false)
                    {
                        this.RemoveAt(i);
                    }
                }

                // Now add/update orders in the collection
                foreach (IRow oBORow in aRows)
                {
                    bool bFound = false;
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (this[i].OrderID == (int)oBORow.Id)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound == false)
                    {
                        DPSOrderInfo oOrder = new DPSOrderInfo(m_BOFactory);
                        oOrder.OrderID = (int)oBORow.Id;
                        oOrder.OrderComplete = true;
                        oOrder.OrderNotStarted = false;
                        if (oOrder.GetOrderInfo(oBORow) == true)
                        {
                            this.Add(oOrder);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while getting the collection of orders waiting for pickup. {0}", e.ToString());
            }
            if (oOrderCollection != null)
            {
                oOrderCollection.Dispose();
            }

            TimeSpan tsElapsedTime = DateTime.Now - dtStart;
            Trace.WriteLine(String.Format("The pickup order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds));
            m_log.LogInfo("The pickup order collection has {0} orders and took {1} seconds to populate.", this.Count, tsElapsedTime.TotalSeconds);
            this.SortCollection(this.SortField, m_bAscendingSort);
        }

        /// <summary>
        // This function updates an object based on it's index in the
        // collection.  The updating mechanism requires
        // an actual index of the object in the list.
        // The optimization point
        // is that only the update call occurs when we know
        // that we have the order already.  This function should
        // be called when you just want to update specific
        // objects in the collection, rather than run through
        // every known item in the collection and see if any
        // information changed.
        /// </summary>
        public DPSOrderInfo UpdateOrderInCollection (int nOrder)
        {
            // Signal for a refresh of the collection, because we are directly updating an order in the collection
            RefreshRequired = true;
            int nOrderID = this[nOrder].OrderID;

            // If the order no longer exists on the queue, then remove it from the queue.
            if (this[nOrder].GetOrderStatus(m_OrderStatus) == false)
            {
                if ((int)m_eOrderType == (int)DPSOrderView.ActiveQ)
                {
                    Remove(this[nOrder]);
                    m_log.LogInfo("During UpdateOrderInCollection on active order queue, the order with ID {0} was found to no longer be active.  The order was removed from the active order queue.", nOrderID);
                }
                return null;
            }

            // update the order in the collection
            if (this[nOrder].UpdateOrderInfo () == false)
            {
                return null;
            }
            return this[nOrder];
        }

        /// <summary>
        /// This function updates an order found in the collection, or adds a
        /// new order to the collection if it is not found in the collection.
        /// </summary>
        public void UpdateOrderByID (int nOrderID)
        {
            DateTime dtStart = DateTime.Now;

            if ((int)m_eOrderType == (int)DPSOrderView.ActiveQ)
            {
                UpdateOrder(nOrderID);
            }
            else
            {
                IRow oOrder = null;
                try
                {
                    for (int i=0; i<this.Count; i++)
                    {
                        if (this[i].OrderID == nOrderID)
                        {
                            return ;
                        }
                    }

                    // Get the Order Business Object, for the specified order ID
                    oOrder = (IRow)m_BOFactory.GetBO("Order", nOrderID, true);
                    if (oOrder == null)
                    {
                        m_log.LogErr("Couldn't get the order business object.");
                        return;
                    }

                    // get the order status
                    int nOrderStatus = (int)oOrder["status"];

                    // We only care about complete orders
                    if ((int)OrderStatus.COMPLETE == nOrderStatus)
                    {

                        // add a new order to the collection
                        DPSOrderInfo oDPSOrder = new DPSOrderInfo(m_BOFactory);
                        oDPSOrder.OrderID = nOrderID;
                        oDPSOrder.OrderComplete = true;
                        oDPSOrder.OrderNotStarted = false;
                        if (oDPSOrder.GetOrderInfo(oOrder) == true)
                        {
                            this.Add(oDPSOrder);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the collection of completed orders. {0}", e.ToString());
                }
                if (oOrder != null)
                {
                    oOrder.Dispose();
                }
            }

            // Signal for a refresh of the collection once the order in it is updated (a refresh made meanwhile showed the old order)
            RefreshRequired = true;

            TimeSpan tsElapsedTime = DateTime.Now - dtStart;
            System.Diagnostics.Trace.WriteLine(String.Format("UpdateOrderByID : The order collection has {0} orders and took {1} seconds to refresh.", this.Count, tsElapsedTime.TotalSeconds));
        }

        /// <summary>
        // This function refreshes the sort order of the data in this collection. It doesn't sort the IEpxOrderStatusCollection that this
        // collection is based off of, it just sorts this collection itself so that it's in the same order as the headers in the list view.
        // The values that these objects need can be found in the DPSViewControl.cs and the DPSColumnHeader.cs.
        /// </summary>
        public void SortCollection (DPSSortFields eField, bool bAscending)
        {
            m_eSortField = eField;
            m_bAscendingSort = bAscending;

            m_Mutex.WaitOne();
            switch (eField)
            {
                case DPSSortFields.SortOrderNumber:
                    SortByOrderNumber(bAscending);
                    break;
                case DPSSortFields.SortPriority:
                    SortByPriority(bAscending);
                    break;
                case DPSSortFields.SortName:
                    SortByName(bAscending);
                    break;
                case DPSSortFields.SortPhoneNumber:
                    SortByPhoneNumber(bAscending);
                    break;
                case DPSSortFields.SortTime:
                case DPSSortFields.SortPromisedTime:
                    SortByTime(bAscending);
                    break;
                case DPSSortFields.SortStatus:
                    SortByStatus(bAscending);
                    break;
                case DPSSortFields.SortException:
                    SortByException(bAscending);
                    break;
            }
            m_Mutex.ReleaseMutex();
        }

        /// <summary>
        // Mark an order deleted, you should bring up a Yes/No Dialog Box asking if they are sure
        // Before you call this function, because it is DESTRUCTIVE.
        /// </summary>
        public void DeleteOrder (int nOrder)
        {
            int nOrderID = -1;

            try
            {
                // Mark for refresh, since we are directly deleting the order
                RefreshRequired = true;

                nOrderID = this[nOrder].OrderID;

                switch (m_eOrderType)
                {
                    case DPSOrderView.ActiveQ:
                    {
                        IEpxOrderStatusCollection OrderStatus = (IEpxOrderStatusCollection)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus");
                        if (OrderStatus == null)
                        {
                            m_log.LogErr("Couldn't get the order status collection from permanent services.");
                            return;
                        }

                        // If the order isn't there, we don't need to delete it.
                        // Instead remove it from the collection , and record the occurance in the log.
                        try
                        {
                            IEpxOrderStatusEntry entry = null;
                            try
                            {
                                entry = (IEpxOrderStatusEntry) OrderStatus.get_OrderStatusEntry(nOrderID);
                            }
                            catch (Exception e)
                            {
                                m_log.LogErr("An error occurred while getting the order entry from the Order Status Component for order ID = {0}. {1}", nOrderID, e.ToString());
                            }
                            if (entry == null)
                            {
                                Remove(this[nOrder]);
                                m_log.LogWarn("During DeleteOrder on active order queue, the order with ID {0} was found to no longer be active.  The order was removed from the active order queue.", nOrderID);
                            }
                            else // Reseting the order.
                            {
                                // Make sure the PickupStatus of the order is correct.
                                ResetPickupStatus(nOrderID);

                                // Delete the given order from the OrderStatus interface
                                OrderStatus.Delete(nOrderID);
                            }
                        }
                        catch (Exception){} // Do nothing if an exception occurs in this block.  It's an organizational thing.
                    }
                    break;

                    case DPSOrderView.CompleteQ:
                    case DPSOrderView.PickupQ:
                    {
                        RemoveCompletedOrder(nOrderID);
                        RemoveAt(nOrder);
                    }
                    break;
                    case DPSOrderView.NetworkQ:
                    {
                        if (m_cribService == null)
                        {
                            return;
                        }
                        string strRequestID = this[nOrder].CribRequestID;
                        // call to delete the network order based on its request ID
                        m_cribService.DeleteRequest(strRequestID);
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while deleting an order from the system, order ID = {0}. {1}", nOrderID, e.ToString());
            }
        }

        /// <summary>
        /// This function handles the case where the WIP application has deleted an
        /// order because the order has been purged.
        /// </summary>
        public void OrderDeleted(int nOrderID)
        {
            try
            {
                m_Mutex.WaitOne();
                for (int i=0; i<this.Count; i++)
                {
                    if (nOrderID == this[i].OrderID)
                    {
                        Remove(this[i]);
                        RefreshRequired = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while removing the order with id {0} from a collection. {1}", nOrderID, e.ToString());
            }
            m_Mutex.ReleaseMutex();
        }

        /// <summary>
        // Set/Return the currently active order view type
        /// </summary>
        public DPSOrderView OrderView
        {
            get
            {
                return m_eOrderType;
            }
            set
            {
                m_eOrderType = value;
            }
        }

        /// <summary>
        // Set/Return the currently active sort field
        /// </summary>
        public DPSSortFields SortField
        {
            get
            {
                return m_eSortField;
            }
            set
            {
                m_eSortField = value;
            }
        }

        /// <summary>
        // Set/Return the currently acitve Time Field
        /// </summary>
        public DPSTimeFields TimeField
        {
            get
            {
                return m_eTimeField;
            }
            set
            {
                m_eTimeField = value;
            }
        }

        /// <summary>
        // Set/Return the currently active ascending sort
        /// </summary>
        public bool AscendingSort
        {
            get
            {
                return m_bAscendingSort;
            }
            set
            {
                m_bAscendingSort = value;
            }
        }

        /// <summary>
        // Set/Return the flag the signifies if the collection has been updated.
        /// </summary>
        public bool RefreshRequired
        {
            get
            {
                return m_bDirty;
            }
            set
            {
                m_bDirty = value;
            }
        }

        /// <summary>
        /// Claims a network order in the collection given an index.  When claimed,
        /// the order will be shown on an op screen for preview.
        /// </summary>
        public void ClaimNetworkOrder(int nOrder)
        {
            string strID = "";
            if ((m_cribService == null) || (0 >= this.Count))
            {
                return;
            }

            try
            {
                strID = this[nOrder].CribRequestID.ToString();
                // Call the service to release the order with attributes here
                ArrayList aAttributes = new ArrayList();
                    aAttributes.Add("order.previewrequired");
                string[] aAttributeKeys = (string[]) aAttributes.ToArray(typeof(string));

                ArrayList aAttrValues = new ArrayList();
                    aAttrValues.Add(true);
                object[] aAttributeValues = (object[]) aAttrValues.ToArray();

                m_cribService.ReleaseRequestWithAttributes(this[nOrder].CribRequestID, aAttributeKeys, aAttributeValues);
                m_log.LogInfo("Order with request ID {0} has been released from the network queue for preview.", strID);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while claiming a network order with request ID {0}. {1}", strID, e.ToString());
            }
        }

        /// <summary>
        /// Immediately releases a network order from the queue given an index.
        /// </summary>
        public void ReleaseNetworkOrder(int nOrder)
        {
            string strID = "";
            if ((m_cribService == null) || (0 >= this.Count))
            {
                return;
            }

            try
            {
                strID = this[nOrder].CribRequestID.ToString();
                m_cribService.ReleaseRequest (this[nOrder].CribRequestID);
                m_log.LogInfo("Order with request ID {0} has been released from the network queue without preview.", strID);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while releasing a network order with request ID {0}. {1}", strID, e.ToString());
            }
        }

        public void CleanUp(int nOrderID)
        {
            try
            {
                EPXCLEANERUPPERLib.IEpxCleanerUpperer cleanerUpper = (EPXCLEANERUPPERLib.IEpxCleanerUpperer)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxCleanerUpperer");
                if (cleanerUpper != null)
                {
                    if (0 <= nOrderID)
                    {
                        int[] anOrders = { nOrderID };
                        cleanerUpper.CleanUp(anOrders, 0, null, null);
                    }
                    else
                    {
                        cleanerUpper.CleanUp(null, 0, null, null);
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while using EPXCleanerUpperer to cleanup order {0}. {1}", nOrderID, e.ToString());
            }
        }

        public void PrinterAssignedToOrder(int nOrderID, string strTask, string strPrinterName)
        {
            try
            {
                // Find the correct order in the collection
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a printer assignment event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Update the progress
                m_Mutex.WaitOne();
                if (oOrderInfo.Tasks.ContainsKey(strTask))
                {
                    DPSOrderTaskInfo oTaskInfo = (DPSOrderTaskInfo)oOrderInfo.Tasks[strTask];
                    oTaskInfo.PrinterName = strPrinterName;
                    oOrderInfo.ProgressUpdated = true; // mark this order as dirty
                    ProgressUpdated = true;            // mark this collection as dirty so the change will be detected by the view layer.
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while assigning the printer name to the order with ID = {0}. {1}", nOrderID, e.ToString());
            }
            m_Mutex.ReleaseMutex();
        }

        /// <summary>
        /// Get the order info object for the specified order.
        /// </summary>
        public DPSOrderInfo GetOrderByID(int nOrderID)
        {
            // Find the correct order in the collection
            try
            {
                for (int i=0; i<this.Count; i++)
                {
                    if (nOrderID == this[i].OrderID)
                    {
                        return this[i];
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while getting the order info object for the order with ID = {0}. {1}", nOrderID, e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Mark as order as picked up and remove it from
        /// the collection.
        /// </summary>
        public void OrderPickedUp(int nOrder)
        {
            int    nOrderID = -1;
            IRow   BizOrder = null;
            try
            {
                nOrderID = this[nOrder].OrderID;

                BizOrder = (IRow)m_BOFactory.GetBO("Order", nOrderID, true);

                int nPickUpStatus = (int)Enum.ToObject(typeof(PickUpStatus), (PickUpStatus.PICKED_UP));
                BizOrder["PickUpStatus"] = nPickUpStatus;
                BizOrder["PickedUpTime"] = DateTime.Now;
                BizOrder.Update();

                RemoveAt(nOrder);
                m_log.LogInfo("Order with ID {0} has been picked up.", nOrderID.ToString());
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while setting the order with ID {0} to picked up. {1}", nOrderID, e.ToString());
            }
            if (BizOrder != null)
            {
                BizOrder.Dispose();
            }
        }

        public bool ProgressUpdated
        {
            get
            {
                return m_bProgressUpdated;
            }
            set
            {
                m_bProgressUpdated = value;
                if (value == false)
                {
                    // This service has been checked, we can reset all the values.
                    for (int i = 0; i < this.Count; i++)
                    {
                        this[i].ProgressUpdated = value;
                    }
                }
            }
        }

        public void UpdateProductProgress(int nOrderID, int nProductRecordID, int nPercentComplete)
        {
            try
            {
                // Find the correct order in the collection
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a progress event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Go through the list of products, find the one for this print job, and figure out which column it belongs in.
                for (int i = 0; i < oOrderInfo.Products.Count; i++)
                {
                    if (((DPSProductInfo)oOrderInfo.Products[i]).RecordIDs.ContainsKey(nProductRecordID))
                    {
                        string strTaskTypeID = ((DPSProductInfo)oOrderInfo.Products[i]).Destination;
						
                        // Update the progress
                        FulfillmentStepHelper oFulfillHelper = new FulfillmentStepHelper();
                        for (int column = 0; column < oFulfillHelper.NumberOfColumns; column++)
                        {
                            ColumnInfo oColumnInfo = oFulfillHelper.GetColumnInfo(column);
                            if (true == oColumnInfo.HasDestination(strTaskTypeID))
                            {
                                UpdatePercentCompletion(oOrderInfo, oColumnInfo, nPercentComplete);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while calculating the progress for order with ID {0}. {1}", nOrderID.ToString(), e.ToString());
            }
        }

        /// <summary>
        ///  The calculations done by this function are fairly subjective.  They need to be as accurate as possible, but
        ///  since this isn't a precise science, we might need to adjust how some of these things are calculated based
        ///  on the production data.
        ///
        ///  Step #1:  Find the time when the first task in the column started.  If no tasks have started then we have nothing to do.
        ///  Step #2:  Figure out how far we expect the column to be complete based on how much time has elapsed (This is why we update the time based task estimates in the control, so that they're accurate and fair)
        ///  Step #3:  Determine whether or not the machines are keeping up with the projected estimated completion time.
        ///  Step #4:  Update percent complete somewhere between Step #1 and #2 if the machines are running slow.
        ///  Step #5:  Assign this value to all the tasks for total consistency within the visual representation of the column (because they're all moving at the same speed by def.)
        /// </summary>
        private void UpdatePercentCompletion(DPSOrderInfo order, ColumnInfo columnInfo, int nPercentReported)
        {
            int nPercentComplete = nPercentReported;

            try
            {
                // What we want to know is:
                //   #1 : is this col. been started?
                //   #2 : If so, how soon was it started?
                //   #3 : How much time do we expect this order to take?
                //   #4 : Potentially change our percent complete to something more realistic?
                //   #5 : Update the progress for all the tasks that compose this column.
                int nTotalEstimatedTimeForColumn = 0;
                DateTime dtFirstStarted = DateTime.Now;
                for (int nTask = 0; nTask < columnInfo.NumberOfTasks; nTask++)
                {
                    string strTaskName = ((TaskInfo)columnInfo.Tasks[nTask]).m_strTaskName;
                    if (order.Tasks.ContainsKey(strTaskName))
                    {
                        DPSOrderTaskInfo oTaskInfo = (DPSOrderTaskInfo)order.Tasks[strTaskName];

                        // Update the time estimate for this task
                        GetEstimatedTaskTime(oTaskInfo, order.OrderID);

                        // If the task time estimate isn't available, we want to know it, so don't hide the record of this situation.
                        nTotalEstimatedTimeForColumn += oTaskInfo.EstimatedTaskTime;

                        // See if the task started sooner than others and mark that as the start time as appropriate.
                        if (oTaskInfo.TimeTaskStarted != new DateTime(0))
                        {
                            if (oTaskInfo.TimeTaskStarted < dtFirstStarted)
                            {
                                dtFirstStarted = oTaskInfo.TimeTaskStarted;
                            }
                        }
                    }
                }

                DateTime dtNow = DateTime.Now;
                TimeSpan tsElapsedTime = dtNow - dtFirstStarted;
                if (nTotalEstimatedTimeForColumn > 0)
                {
                    nPercentComplete = (int)(tsElapsedTime.TotalSeconds * 100 / nTotalEstimatedTimeForColumn);
                    nPercentComplete = (int)(nPercentComplete * columnInfo.ProgressMultiplier);
                    if (nPercentComplete >= 100)
                    {
                        nPercentComplete = 99;
                    }
                }

                // #5 : Update the progress for all the tasks that compose this column.
                for (int nTask = 0; nTask < columnInfo.NumberOfTasks; nTask++)
                {
                    string strTaskName = ((TaskInfo)columnInfo.Tasks[nTask]).m_strTaskName;
                    UpdateTaskProgress(order.OrderID, strTaskName, nPercentComplete, 0, 0);
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while calculating the completion percentage for order with id = {0}. {1}", order.OrderID, e.ToString());
            }
        }

        private void GetEstimatedTaskTime(DPSOrderTaskInfo task, int nOrderID)
        {
            try
            {
                if (task.EstimatedTaskTime >= 0)
                {
                    // We already know what this value should be.  The only time this number CAN change is when an ApS creates more than
                    // one task for a given job.  Since these things are FREAKISHLY rare (and most of the time they just want an extra
                    // within another print frame), we won't worry about updating this value dynamically.  We'll just take it as it is
                    // to avoid hitting the file system over and over and over again.
                    return;
                }

                // Make sure only one thread at a time does this call to TaskTimeEstimator class.
                m_Mutex.WaitOne();

                GetTaskTimeEstimator().OrderToEvaluate(nOrderID);
                task.EstimatedTaskTime = GetTaskTimeEstimator().TimeForTasks(new string[] { task.Name });
                GetTaskTimeEstimator().DoneWithOrder();
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while getting an estimated task time for task {0}. {1}", task.Name, e.ToString());
            }
            m_Mutex.ReleaseMutex();
        }

        /// <summary>
        /// Update the percent complete and the parts complete for a given order and task.
        /// </summary>
        public void UpdateProductProgress(int nOrderID, string strTask, int nPartsComplete, int nPartsTotal)
        {
            UpdateTaskProgress(nOrderID, strTask, 0, nPartsComplete, nPartsTotal);
        }

        public void UpdateCDProgress(int nOrderID)
        {
            try
            {
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a progress event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Update the percent complete column for all of the tasks associated with the CD column
                FulfillmentStepHelper oFulfillHelper = new FulfillmentStepHelper();
                ColumnInfo oColumnInfo = oFulfillHelper.GetColumnInfo("CDs");
                UpdatePercentCompletion(oOrderInfo, oColumnInfo, 0);
                RefreshRequired = true;
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while updating the progress of the CD task for order with id = {0}. {1}", nOrderID, e.ToString());
            }
        }

        public void UpdateDVDProgress(int nOrderID)
        {
            try
            {
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a progress event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Update the percent complete column for all of the tasks associated with the DVD column
                FulfillmentStepHelper oFulfillHelper = new FulfillmentStepHelper();
                ColumnInfo oColumnInfo = oFulfillHelper.GetColumnInfo("DVDs");
                UpdatePercentCompletion(oOrderInfo, oColumnInfo, 0);
                RefreshRequired = true;
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while updating the progress of the DVD task for order with id = {0}. {1}", nOrderID, e.ToString());
            }
        }

        public void UpdateGusProgress(int nOrderID, string strDestination, int nPercentComplete)
        {
            try
            {
                if ((null == strDestination) || (0 >= strDestination.Length))
                {
                    m_log.LogErr("Empty or null destination for Gus monitor progress event for order with ID = {0}.", nOrderID);
                    return;
                }

                nPercentComplete += 10;
                if (nPercentComplete > 100)
                {
                    nPercentComplete = 99;
                }

                // Find the correct order in the collection
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a progress event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Update the percent complete column for all of the tasks associated with this destination
                FulfillmentStepHelper oFulfillHelper = new FulfillmentStepHelper();
                for (int nColumn = 0; nColumn < oFulfillHelper.NumberOfColumns; nColumn++)
                {
                    ColumnInfo oColumnInfo = oFulfillHelper.GetColumnInfo(nColumn);
                    if (true == oColumnInfo.HasDestination(strDestination))
                    {
                        for (int nTask = 0; nTask < oColumnInfo.NumberOfTasks; nTask++)
                        {
                            string strTaskName = ((TaskInfo)oColumnInfo.Tasks[nTask]).m_strTaskName;
                            UpdateTaskProgress(oOrderInfo.OrderID, strTaskName, nPercentComplete, 0, 0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while updating the progress of the Gus Monitor task for order with id = {0}. {1}", nOrderID, e.ToString());
            }
        }

        /// <summary>
        /// Update the percent complete and/or parts complete information for a given task.
        /// </summary>
        private void UpdateTaskProgress(int nOrderID, string strTask, int nPercentCompete, int nPartsComplete, int nPartsTotal)
        {
            try
            {
                // Find the correct order in the collection
                DPSOrderInfo oOrderInfo = GetOrderByID(nOrderID);
                if (null == oOrderInfo)
                {
                    m_log.LogWarn("Received a progress event for an order with ID = {0} that is not in the collection.", nOrderID);
                    return;
                }

                // Update the progress
                m_Mutex.WaitOne();
                if (oOrderInfo.Tasks.ContainsKey(strTask))
                {
                    DPSOrderTaskInfo oTaskInfo = (DPSOrderTaskInfo)oOrderInfo.Tasks[strTask];
                    oTaskInfo.PartsComplete     = nPartsComplete;
                    oTaskInfo.PartsTotal        = nPartsTotal;
                    oTaskInfo.PercentComplete   = nPercentCompete;
                    oOrderInfo.ProgressUpdated = true; // mark this order as dirty
                    ProgressUpdated = true;            // mark this collection as dirty so the change will be detected by the view layer.
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while updating the progress for order with ID {0}. {1}", nOrderID.ToString(), e.ToString());
            }
            m_Mutex.ReleaseMutex();
        }

        /// <summary>
        /// Called from event handling code when an CRIB RequestAdded event is
        /// received on the collection array.
        /// </summary>
        private void CribRequestAdded(string requestCookie)
        {
            try
            {
                // Return early if we don't have a valid request to pass around
                if (0 >= requestCookie.Length)
                {
                    return;
                }

                AddCribOrder(requestCookie);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while adding an order to the network queue for request {1}. {0}", e.ToString(), requestCookie);
            }
        }

        /// <summary>
        /// Called from event handling code when an CRIB RequestDeleted event is
        /// received on the collection array.
        /// </summary>
        private void CribRequestDeleted(string requestCookie)
        {
            try
            {
                DeleteCribOrder(requestCookie);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while deleteing an order from the network queue for request {1}. {0}", e.ToString(), requestCookie);
            }
        }

        /// <summary>
        /// Called from event handling code when an CRIB RequestAborted event is received.
        /// </summary>
        private void CribRequestAborted(string requestCookie)
        {
            try
            {
                // Refresh the whole network orders collection, since this isn't handled correctly by CRIB.
                GetNetworkCollection();
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while deleteing an order to the network queue for request {1}. {0}", e.ToString(), requestCookie);
            }
        }

        /// <summary>
        /// Called from event handling code when an CRIB RequestStateChanged event is
        /// received on the collection array.
        /// </summary>
        private void CribRequestStateChanged(string requestCookie, BravoNex.CribState newstate, int transitionCode)
        {
            try
            {
                if ((CribState.ECS_UNVERIFIED != newstate) && (CribState.ECS_CLAIMED != newstate))
                {
                    DeleteCribOrder(requestCookie);
                }
                else
                {
                    if (false == UpdateCribOrder(requestCookie, newstate))
                    {
                        if ((CribState.ECS_UNVERIFIED == newstate) || (CribState.ECS_CLAIMED == newstate))
                        {
                            AddCribOrder(requestCookie);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while handling a change state event from crib for request {1}. {0}", e.ToString(), requestCookie);
            }
        }

        public void UpdateEstimatedCompletionTimes()
        {
            try
            {
                for (int i=0; i<this.Count; i++)
                {
                    this[i].UpdateEstimateCompletionTime();
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while updating the estimated completion times for the orders in the collection. {0}", e.ToString());
            }
        }

        /// <summary>
        /// This function is used to update the status of an order, as well as
        /// maintain the order in the collection.  This function does not
        /// guarantee that the order will be in the collection at the
        /// end of the update process.
        ///
        /// There should be one order collection object per working thread.
        /// </summary>
        private DPSOrderInfo UpdateOrder(int nOrderID)
        {
            Trace.WriteLine(String.Format("Update order for order ID {0}.", nOrderID));

            // A couple of flags to make things clear about what to do with the order
            bool bAddOrder = false;
            bool bForgetOrder = false;
            DPSOrderInfo oOrderInfo = null;

            // First, go through the entire list to see if the order is contained in the collection.
            m_Mutex.WaitOne();

            try
            {
                // Determine what the desired effect is on existing collections.
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].OrderID == nOrderID)
                    {
                        oOrderInfo = this[i];
                        break;
                    }
                }

                if (null == oOrderInfo)
                {
                    oOrderInfo = new DPSOrderInfo(m_BOFactory);
                    bAddOrder = true;
                    oOrderInfo.OrderID = nOrderID;
                }

                if (false == oOrderInfo.GetOrderStatus(m_OrderStatus))
                {
                    bForgetOrder = true;
                }

                if ((oOrderInfo.Tasks == null)  ||(0 == oOrderInfo.Tasks.Count))
                {
                    bForgetOrder = true;
                }

                // Orders that haven't started yet may arrive even when the cfg file says
                // they should not be shown. We take care of it below.
                if (true == oOrderInfo.OrderNotStarted && false == m_bViewInactiveOrders)
                {
                    bForgetOrder = true;
                }

                // Orders that don't have required tasks may arrive even when the cfg file
                // says they should not be shown. We take care of it below.
                if (true == oOrderInfo.DoesntHaveRequiredTask)
                {
                    bForgetOrder = true;
                }
                

                // Now, start adding and deleting as specified
                if ((true == bAddOrder) && (false == bForgetOrder))
                {
                    if (false == oOrderInfo.GetOrderInfo(null))
                    {
                        oOrderInfo = null;
                    }
                    else
                    {
                        this.Add(oOrderInfo);
                    }
                }

                if ((true == bForgetOrder) && (false == bAddOrder))
                {
                    this.Remove(oOrderInfo);
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while maintaining the entry of the order with ID {0}. {1}", nOrderID, e.ToString());
                m_Mutex.ReleaseMutex();
                return null;
            }
            m_Mutex.ReleaseMutex();

            // Now go actually get updates if idea is to recycle the order
            if ((true == bForgetOrder) || (null == oOrderInfo))
            {
                return null; // That's it.  We might have added it, but we already got it configured before we added it.
            }

            // Continue to update the order state if we should work it instead of delete it.
            try
            {
                if (false == bAddOrder)
                {
                    if (true == oOrderInfo.Dirty)
                    {
                        // Update the order stats.
                        if (false == oOrderInfo.GetOrderInfo(null))
                        {
                            return null; // error occurred we should not work on this order.
                        }
                    }
                    else
                    {
                        // Just update existing info
                        oOrderInfo.UpdateOrderInfo();
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while updating the status of order ID {0}. {1}", oOrderInfo.OrderID, e.ToString());
                return null; // Don't work this order.
            }

            return oOrderInfo; // Success.
        }

        /// <summary>
        /// A simple insertion sort by the order number, compared as culture sensitive strings.
        /// </summary>
        private void SortByOrderNumber (bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);

                for (int j = 0; j < nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the order number of the item.
                    try
                    {
                        CompareInfo compInfo = CompareInfo.GetCompareInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
                        for (int k = 0; k < this.Count; k++)
                        {
                            string strCurrent = ((DPSOrderInfo)aItems.GetValue(j)).OrderNumber.Trim();
                            string strList = this[k].OrderNumber.Trim();
                            if (bAscending == true)
                            {
                                if (compInfo.Compare(strCurrent, strList, CompareOptions.StringSort) < 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                            else // sort descending
                            {
                                if (compInfo.Compare(strCurrent, strList, CompareOptions.StringSort) > 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Order Number. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Order Number. {0}", e.ToString());
            }
        }

        private void SortByPhoneNumber(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the phone number.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).PhoneNumber.CompareTo(this[k].PhoneNumber) < 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                            else // sort descending
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).PhoneNumber.CompareTo(this[k].PhoneNumber) > 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Phone Number. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Phone Number. {0}", e.ToString());
            }
        }

        private void SortByName(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the customer name.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (String.Compare(((DPSOrderInfo)aItems.GetValue(j)).LastName, this[k].LastName, true) < 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (String.Compare(((DPSOrderInfo)aItems.GetValue(j)).LastName, this[k].LastName, true) == 0)
                                    {
                                        try
                                        {
                                            if (string.Compare(((DPSOrderInfo)aItems.GetValue(j)).FirstName, this[k].FirstName, true) < 0)
                                            {
                                                this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                                bAdded = true;
                                                break;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            m_log.LogWarn("An error occurred while sorting the collection by first name. {0}", e.ToString());
                                        }
                                    }
                                }
                            }
                            else // sort descending
                            {
                                if (String.Compare(((DPSOrderInfo)aItems.GetValue(j)).LastName, this[k].LastName, true) > 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (String.Compare(((DPSOrderInfo)aItems.GetValue(j)).LastName, this[k].LastName, true) == 0)
                                    {
                                        try
                                        {
                                            if (string.Compare(((DPSOrderInfo)aItems.GetValue(j)).FirstName, this[k].FirstName, true) > 0)
                                            {
                                                this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                                bAdded = true;
                                                break;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            m_log.LogWarn("An error occurred while sorting the collection by first name. {0}", e.ToString());
                                        }
                                    }
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Name. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Name. {0}", e.ToString());
            }
        }

        private void SortByTime(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the selected time of the item.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).GetSelectedTime(m_eTimeField).CompareTo(this[k].GetSelectedTime(m_eTimeField)) < 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                            else // sort descending
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).GetSelectedTime(m_eTimeField).CompareTo(this[k].GetSelectedTime(m_eTimeField)) > 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Time. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Time. {0}", e.ToString());
            }
        }

        private void SortByException(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the exception status.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).GetExceptionStatus(true) > this[k].GetExceptionStatus(true))
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (((DPSOrderInfo)aItems.GetValue(j)).GetExceptionStatus(true) == this[k].GetExceptionStatus(true))
                                    {
                                        try
                                        {
                                            if ((((DPSOrderInfo)aItems.GetValue(j)).PickupTime != new DateTime(0))
                                                && (((DPSOrderInfo)aItems.GetValue(j)).PickupTime < this[k].PickupTime))
                                            {
                                                this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                                bAdded = true;
                                                break;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            m_log.LogWarn("An error occurred while sorting the collection by pickup time. {0}", e.ToString());
                                        }
                                    }
                                }
                            }
                            else // sort descending
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).GetExceptionStatus(true) < this[k].GetExceptionStatus(true))
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (((DPSOrderInfo)aItems.GetValue(j)).GetExceptionStatus(true) == this[k].GetExceptionStatus(true))
                                    {
                                        try
                                        {
                                            if ((((DPSOrderInfo)aItems.GetValue(j)).PickupTime != new DateTime(0))
                                                && (((DPSOrderInfo)aItems.GetValue(j)).PickupTime > this[k].PickupTime))
                                            {
                                                this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                                bAdded = true;
                                                break;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            m_log.LogWarn("An error occurred while sorting the collection by pickup time. {0}", e.ToString());
                                        }
                                    }
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by exception status. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by exception status. {0}", e.ToString());
            }
        }

        private void SortByPriority(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;
                    // Scan through our list and find a place to put this item based on the priority of the item.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).Priority > this[k].Priority)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (((DPSOrderInfo)aItems.GetValue(j)).Priority == this[k].Priority)
                                    {
                                        // sort by time
                                        if (((DPSOrderInfo)aItems.GetValue(j)).GetSelectedTime(m_eTimeField).CompareTo(this[k].GetSelectedTime(m_eTimeField)) < 0)
                                        {
                                            this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                            bAdded = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else // sort descending
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).Priority < this[k].Priority)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                                else
                                {
                                    if (((DPSOrderInfo)aItems.GetValue(j)).Priority == this[k].Priority)
                                    {
                                        // sort by time
                                        if (((DPSOrderInfo)aItems.GetValue(j)).GetSelectedTime(m_eTimeField).CompareTo(this[k].GetSelectedTime(m_eTimeField)) > 0)
                                        {
                                            this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                            bAdded = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Priority. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Priority. {0}", e.ToString());
            }
        }

        private void SortByStatus(bool bAscending)
        {
            try
            {
                object[] aItems = new object[this.Count];
                InnerList.CopyTo(aItems);
                this.Clear();

                int nItems = aItems.GetLength(0);
                for (int j=0; j<nItems; j++)
                {
                    bool bAdded = false;

                    // Scan through our list and find a place to put this item based on the crib state of the item.
                    try
                    {
                        for (int k = 0; k < this.Count; k++)
                        {
                            if (bAscending == true)
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).CribOrderState.CompareTo(this[k].CribOrderState) < 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                            else // sort descending
                            {
                                if (((DPSOrderInfo)aItems.GetValue(j)).CribOrderState.CompareTo(this[k].CribOrderState) > 0)
                                {
                                    this.Insert(k, ((DPSOrderInfo)aItems.GetValue(j)));
                                    bAdded = true;
                                    break;
                                }
                            }
                        }
                        // This item will go at the end of the collection.
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while sorting the order collection by Crib Order State. {0}", e.ToString());
                    }
                    if (false == bAdded)
                    {
                        this.Add(((DPSOrderInfo)aItems.GetValue(j)));
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while sorting the order collection by Crib Order State. {0}", e.ToString());
            }
        }

        private void RemoveCompletedOrder(int nOrderID)
        {
            IRow oOrder = null;
            try
            {
                // Reset the pickup status of an order so that it looks like it's in production
                // when we place it back in production instead of looking like it's in pickup still
                ResetPickupStatus(nOrderID);

                oOrder = (IRow)m_BOFactory.GetBO("Order", nOrderID, true);
                oOrder["purgedfromwip"] = 1;
                oOrder.Update();

                // Kick off the cleanup.
                CleanUp(nOrderID);
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occured while removing an order from WIP, orderID = {0}. {1}", nOrderID, e.ToString());
            }
            if (oOrder != null)
            {
                oOrder.Dispose();
            }
        }

        /// <summary>
        /// Resets the pickup status of an order if it wasn't previously in pickup.  This
        /// will ensure that deleted orders go back in the correct pile when they're reset.
        /// </summary>
        private void ResetPickupStatus(int nOrderID)
        {
            IRow oOrder = null;
            try
            {
                oOrder = (IRow)m_BOFactory.GetBO("Order", nOrderID, true);

                // Obviously, if this order wasn't in a pickup state before - reset the pickup state to nothing
                // because it'll cause it's pickup state to be nil (which is where it was orginally).
                int PickUpStatus = -1;
                try
                {
                    PickUpStatus = (int)oOrder["PickUpStatus"];
                }
                catch (Exception){}

                if (PickUpStatus != (int)Velneto.RetailPlatform.BusinessObjects.PickUpStatus.PICKED_UP)
                {
                    oOrder["PickUpStatus"] = null;
                }
                oOrder.Update();
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occured while resetting the pickup status of an order prior to deletion, orderID = {0}. {1}", nOrderID.ToString(), e.ToString());
            }
            if (oOrder != null)
            {
                oOrder.Dispose();
            }
        }

        /// <summary>
        /// Add an order to the collection based on the Request ID
        /// that is passed in.
        /// </summary>
        private void AddCribOrder(string strRequestID)
        {
            // Create an order info object to insert.
            DPSOrderInfo oNewOrder = null;

            if ((m_cribService == null) || (0 >= strRequestID.Length) || (DPSOrderView.NetworkQ != m_eOrderType))
            {
                return;
            }

            try
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (0 == this[i].CribRequestID.CompareTo(strRequestID))
                    {
                        return; // Don't add an existing order again.
                    }
                }

                // Create and update the entry.
                oNewOrder = new DPSOrderInfo(m_BOFactory);

                // Tell the info we only want this stuff.
                oNewOrder.OrderComplete = true;
                oNewOrder.OrderNotStarted = false;

                // Let it know which order this really is
                oNewOrder.CribRequestID = strRequestID;

                // Set the input source
                oNewOrder.InputSource = InputSource.InputSourceNetwork;

                // Set the KPT value
                oNewOrder.KPT = ImageProcessing.KPTOn;

                // Get the State of the order from CRIB
                try
                {
                    int nTransitionCode = 0;
                    string strTransitionMessage = null;
                    oNewOrder.CribOrderState = m_cribService.GetOrderState(strRequestID, ref nTransitionCode, ref strTransitionMessage);
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the state of a CRIB order. {0}", e.ToString());
                    oNewOrder.CribOrderState = CribState.ECS_CLAIMED;
                }

                // Set the IsNet2Retail flag on the new DPSOrderInfo object
                try
                {
                    string strOrderFilename = m_cribService.GetCOSFileName(strRequestID);
                        oNewOrder.Net2Retail = strOrderFilename.EndsWith(cNet2RetailFileExtension);
                }
                catch (Exception e)
                {
                    m_log.LogErr("Exception occurred while getting the network order filename. {0}", e.ToString());
                    oNewOrder.Net2Retail = false; // forcing this flag to be false
                }

                // Get the order ID if it exists.
                try
                {
                    oNewOrder.OrderID = m_cribService.get_RPOrderId(strRequestID);
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the order ID for a CRIB order. {0}", e.ToString());
                    oNewOrder.OrderID = -1;
                }

                // Only new orders, and claimed orders that don't have an order ID yet, are added.
                if (CribState.ECS_UNVERIFIED != oNewOrder.CribOrderState)
                {
                    if (CribState.ECS_CLAIMED == oNewOrder.CribOrderState)
                    {
                        if (0 <= oNewOrder.OrderID)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return; // We don't care about the event.
                    }
                }

                //Get the Submitted time from CRIB attributes
                string strCribTimestamp = "";
                DateTime oSubmittedTime = DateTime.Now;
                try
                {
                    strCribTimestamp = m_cribService.GetDateTime(strRequestID);
                    long lCribTimeInSeconds = Int64.Parse(strCribTimestamp);
                    oSubmittedTime = new DateTime(1970,1,1,0,0,0);
                    oSubmittedTime = oSubmittedTime.AddSeconds(lCribTimeInSeconds).ToLocalTime();
                    oNewOrder.SubmittedTime = oSubmittedTime;
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the creation date of a CRIB order. {0}", e.ToString());
                }

                // Get the image path
                try
                {
                    oNewOrder.ImagePath = m_cribService.GetImagePath(strRequestID);
                    if (null == oNewOrder.ImagePath)
                    {
                        oNewOrder.ImagePath = "";
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the image path for a CRIB order. {0}", e.ToString());
                    oNewOrder.ImagePath = "";
                }

                // Get the list of files
                ArrayList aFiles = new ArrayList();
                object[] aTempFileList = null;
                try
                {
                    aTempFileList = (object[])m_cribService.GetFiles(strRequestID);
                    if (null != aTempFileList)
                    {
                        for (int i = 0; i < aTempFileList.Length; i++)
                        {
                            string strFileName = (string)aTempFileList[i];
                            aFiles.Add(strFileName);
                        }
                    }
                    oNewOrder.FileList = aFiles;
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the list of image files for a CRIB order. {0}", e.ToString());
                }

                // Get the products and quantities
                oNewOrder.Products = new ArrayList();
                object[] aTempProductList = null;
                try
                {
                    aTempProductList = (object[])m_cribService.get_ProductList(strRequestID);
                    if (null != aTempProductList)
                    {
                        for (int nProdIndex = 0; nProdIndex < aTempProductList.Length; nProdIndex++)
                        {
                            // Put together the product information
                            string strCribProd = (string)aTempProductList[nProdIndex];
                            string strProductID = strCribProd;
                            string strProductName = strProductID;
                            int nQuantity = 1;
                            try
                            {
                                nQuantity = m_cribService.get_ProductCount(strRequestID, strCribProd);
                            }
                            catch (Exception e)
                            {
                                m_log.LogWarn("Couldn't get a quantity for CRIB order product. {0}", e.ToString());
                            }

                            int nRecordID = -1;
                            DPSProductInfo oDPSProd = new DPSProductInfo(nRecordID);
                            oDPSProd.ProductID = strProductID;
                            oDPSProd.ProductName = strProductName;
                            oDPSProd.Quantity = nQuantity;

                            oNewOrder.Products.Add(oDPSProd);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the list of products for a CRIB order. {0}", e.ToString());
                }

                // Get the vendor order
                try
                {
                    oNewOrder.OrderNumber = m_cribService.get_VendorOrder(strRequestID);
                    if (oNewOrder.OrderNumber == null)
                    {
                        oNewOrder.OrderNumber = "";
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the order number for a CRIB order. {0}", e.ToString());
                    oNewOrder.OrderNumber = "";
                }

                // Get the phone number and user name
                try
                {
                    oNewOrder.PhoneNumber = m_cribService.get_ConsumerDayPhone(strRequestID);
                    if (oNewOrder.PhoneNumber == null)
                    {
                        oNewOrder.PhoneNumber = "";
                    }
                    oNewOrder.FirstName = m_cribService.get_ConsumerFirstName(strRequestID);
                    if (oNewOrder.FirstName == null)
                    {
                        oNewOrder.FirstName = "";
                    }
                    oNewOrder.LastName = m_cribService.get_ConsumerLastName(strRequestID);
                    if (oNewOrder.LastName == null)
                    {
                        oNewOrder.LastName = "";
                    }
                    oNewOrder.EmailAddress = m_cribService.get_ConsumerEmail(strRequestID);
                    if (oNewOrder.EmailAddress == null)
                    {
                        oNewOrder.EmailAddress = "";
                    }
                }
                catch (Exception e)
                {
                    m_log.LogErr("An error occurred while getting the customer information for a CRIB order. {0}", e.ToString());
                }

                // Add the order to the collection.
                if (oNewOrder != null)
                {
                    // Add the item and return the index, this is key because theoretically the order info could fall into any spot.
                    this.Add(oNewOrder);
                    RefreshRequired = true;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while creating a crib order for the network collection. {0}", e.ToString());
            }
            return;
        }

        /// <summary>
        /// Delete an order from the collection based on the Request ID
        /// that is passed in.
        /// </summary>
        private void DeleteCribOrder(string strRequestID)
        {
            try
            {
                if ((0 == strRequestID.Length) || (DPSOrderView.NetworkQ != m_eOrderType))
                {
                    return;
                }
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].CribRequestID.CompareTo(strRequestID) == 0)
                    {
                        // Remove the item from the collection.
                        Remove(this[i]);
                        break;
                    }
                }
                RefreshRequired = true;
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while deleting a crib order from the network orders collection with request ID {1}. {0}", e.ToString(), strRequestID);
            }
            return;
        }

        /// <summary>
        /// Update an order in the collection based on the Request ID
        /// that is passed in.  This will also update the state in the order.
        /// </summary>
        private bool UpdateCribOrder(string strRequestID, CribState newCribState)
        {
            bool bFound = false;
            try
            {
                if ((0 == strRequestID.Length) || (DPSOrderView.NetworkQ != m_eOrderType))
                {
                    return false;
                }
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].CribRequestID.CompareTo(strRequestID) == 0)
                    {
                        this[i].CribOrderState = newCribState;
                        bFound = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while updating a crib order in the network orders collection with request ID {1}. {0}", e.ToString(), strRequestID);
            }
            return bFound;
        }

        private TaskTimeEstimator GetTaskTimeEstimator()
        {
            try
            {
                if (m_TaskTimeEstimator == null)
                {
                    m_TaskTimeEstimator = new TaskTimeEstimator();
                    m_TaskTimeEstimator.Init();
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while initializing a TaskTimeEstimator. {0}", e.ToString());
                m_TaskTimeEstimator = null;
            }
            return m_TaskTimeEstimator;
        }

    }
}
