using System;
using System.Collections.Generic;

using EPXWORKMSGLib;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// When the call back function is
    /// called, we fill in this structure and pass it in as the asyncstate so
    /// we can find out what was going on at the time the device completed the task.
    /// </summary>
    public class TaskInfo
    {
        public int m_nOrderID = -1;
        public int m_nAsyncOpCookie = -1;
        public string m_strTaskName = "";
        public string m_strServiceProvider = "";
        public string m_strResponseQueue = "";
        public Int32 m_nPriority = -1;
        public bool m_nInputImageOrder = false;
        public bool CDorIndexOnlyOrder = false;
        // to keep track of Picture CD/index print products.
        public List<PreviewProductImage> m_nCDProducts;
        public List<PreviewProductImage> m_nIndexPrintProducts;

        //Needed for the CDIndexOnlyOrder case.
        public List<List<PreviewProductImage>> _fullprodlist;

        public TaskInfo()
        {
        }

        public TaskInfo(IEpxWorkMsg workMsg)
        {
            m_nOrderID = workMsg.OrderId;
            m_nAsyncOpCookie = workMsg.AsyncOpCookie;
            m_strTaskName = workMsg.TaskName;
            m_strServiceProvider = workMsg.ServiceProvider;
            m_strResponseQueue = workMsg.ResponseQueue;
            m_nPriority = workMsg.OrderPriority;
            m_nCDProducts = new List<PreviewProductImage>();
            m_nIndexPrintProducts = new List<PreviewProductImage>();
        }
    }
}
