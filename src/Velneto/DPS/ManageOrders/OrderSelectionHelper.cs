namespace Velneto.DPS.ManageOrders
{
    using System;
    using Velneto.DPS.AppObjects;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// Handles selections within the order collection.
    /// </summary>
    public class OrderSelectionHelper
    {
        private DPSOrderCollection m_orders;
        private LoggingHelper m_log;
        private int m_nSelected;
        private int m_nStartRange = -1;

        /// <summary>
        /// Initializes a new instance of the OrderSelectionHelper class
        /// </summary>
        /// <param name="orders">the order collection</param>
        /// <param name="logger">logging helper</param>
        public OrderSelectionHelper(DPSOrderCollection orders, LoggingHelper logger)
        {
            // Track the selections to handle displaying selected items inside a list with a custom renderer which only paints the 
            // top image as selected when the control doesn't have focus.
            m_orders = orders;
            m_log = logger;

            for (int i = 0; i < orders.Count; i++)
            {
                if (orders[i].IsSelected)
                {
                    m_nSelected++;
                }
            }
        }

        /// <summary>
        /// Test whether the given order is selected.
        /// </summary>
        /// <param name="nOrder">the order's index</param>
        /// <returns>true if it was selected</returns>
        public bool IsSelected(int nOrder)
        {
            try
            {
                if (m_orders == null)
                {
                    return false;
                }
                if ((nOrder >= 0) && (nOrder < m_orders.Count))
                {
                    return m_orders[nOrder].IsSelected;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while determining if the order {0} is selected. {1}", nOrder, e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Toggle the selection.
        /// </summary>
        /// <param name="nOrder">the order's index</param>
        public void ToggleSelection(int nOrder)
        {
            try
            {
                if ((m_orders == null) || (nOrder < 0) || (nOrder >= m_orders.Count))
                {
                    return;
                }

                // Toggle the selection
                if (m_orders[nOrder].IsSelected)
                {
                    m_orders[nOrder].IsSelected = false;
                    m_nSelected--;
                }
                else
                {
                    m_orders[nOrder].IsSelected = true;
                    m_nSelected++;
                }

                // Set the start of any range to this item.
                m_nStartRange = nOrder;
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while toggling the selection of order {0}. {1}", nOrder, e.ToString());
            }
        }

        /// <summary>
        /// Set the item as the only selected.
        /// </summary>
        /// <param name="nOrder">the order's index</param>
        public void SetSelection(int nOrder)
        {
            try
            {
                if ((m_orders == null) || (nOrder < 0) || (nOrder >= m_orders.Count))
                {
                    return;
                }

                // Clear the old selections and just select this one
                ClearSelection();
                m_orders[nOrder].IsSelected = true;

                // Set the start of any range to this item.
                m_nStartRange = nOrder;
                m_nSelected = 1;
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while setting the order {0} as selected. {1}", nOrder, e.ToString());
            }
        }

        /// <summary>
        /// Select a range of orders
        /// </summary>
        /// <param name="nOrder">the order's index</param>
        public void SetSelectionRange(int nOrder)
        {
            try
            {
                if ((m_orders == null) || (nOrder < 0) || (nOrder >= m_orders.Count))
                {
                    return;
                }

                if (m_nStartRange < 0)
                {
                    SetSelection(nOrder);
                    return;
                }

                // First clear any existing selections
                ClearSelection();

                // Select everything between the range
                int nStart = nOrder;
                int nEnd = nOrder;

                if (m_nStartRange < nOrder)
                {
                    nStart = m_nStartRange;
                }
                else
                {
                    nEnd = m_nStartRange;
                }

                // Inclusive of the end
                while (nStart <= nEnd)
                {
                    m_orders[nStart].IsSelected = true;
                    m_nSelected++;
                    nStart++;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while selecting a range or orders. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Clear all selections.
        /// </summary>
        public void ClearSelection()
        {
            try
            {
                if (m_orders == null)
                {
                    return;
                }

                for (int i = 0; i < m_orders.Count; i++)
                {
                    m_orders[i].IsSelected = false;
                }

                m_nSelected = 0;
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while clearing the selected orders. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Clear the selection on a particular order.
        /// </summary>
        /// <param name="nOrder">the order to clear.</param>
        public void ClearSelection(int nOrder)
        {
            try
            {
                if ((m_orders == null) || (nOrder < 0) || (nOrder >= m_orders.Count))
                {
                    return;
                }

                if (m_orders[nOrder].IsSelected)
                {
                    m_orders[nOrder].IsSelected = false;
                    m_nSelected--;
                }

                if (m_nStartRange == nOrder)
                {
                    m_nStartRange = -1;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while clearing the order {0}. {1}", nOrder, e.ToString());
            }
        }

        /// <summary>
        /// Get the number of selected items.
        /// </summary>
        public int CountSelected 
        {
            get { return m_nSelected; }
        }

        /// <summary>
        /// Returns the single-selected order's index, or -1 if none or more than one is selected.
        /// </summary>
        public int GetSingleSelectedOrder()
        {
            try
            {
                if (m_orders == null)
                {
                    return -1;
                }

                if (1 == m_nSelected)
                {
                    for (int i = 0; i < m_orders.Count; i++)
                    {
                        if (m_orders[i].IsSelected)
                        {
                            return i;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while determining the selected order. {0}", e.ToString());
            }

            return -1;
        }

        /// <summary>
        /// Returns the single-selected order, or null if none or more than one is selected.
        /// </summary>
        public DPSOrderInfo GetSelectedOrder()
        {
            int nOrder = GetSingleSelectedOrder();
            return nOrder < 0 ? null : m_orders[nOrder];
        }

        /// <summary>
        /// Make sure any new selections won't include the old one as an endpoint.
        /// </summary>
        public void ResetRange()
        {
            m_nStartRange = -1;
        }

        /// <summary>
        /// Switch to a different collection.
        /// </summary>
        /// <param name="orders">the new collection of orders</param>
        public void NewCollection(DPSOrderCollection orders)
        {
            m_orders = orders;
            m_nSelected = 0;

            for (int i = 0; i < orders.Count; i++)
            {
                if (orders[i].IsSelected)
                {
                    m_nSelected++;
                }
            }
        }
    }
}
