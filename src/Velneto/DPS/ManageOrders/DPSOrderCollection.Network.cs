using System;
using BravoNex;

namespace Velneto.DPS.ManageOrders
{
    public partial class DPSOrderCollection
    {
        /// <summary>
        /// Fills the collection with the network (CRIB) orders that CRIB holds and
        /// sorts it. Without a CRIB service the network queue stays empty.
        /// </summary>
        public void GetNetworkCollection()
        {
            m_eOrderType = DPSOrderView.NetworkQ;
            Clear();
            if (m_cribService == null)
            {
                return;
            }

            try
            {
                object[] requests = (object[])m_cribService.GetRequests(CribRequestFilter.ERF_ALL, null);
                if (requests != null)
                {
                    foreach (object request in requests)
                    {
                        AddCribOrder((string)request);
                    }
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("An error occurred while getting the network orders from CRIB. {0}", e.ToString());
            }

            SortCollection(m_eSortField, m_bAscendingSort);
        }
    }
}
