using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// Counts the finishing instruction prints of an order: each product of the order that carries finishing
    /// instructions (its FinishingInstructions rows, which the cart writes from ProductInfo.SetFinishingInstruction)
    /// gets one print of them. The summary print worker puts their number on the order summary's barcode.
    /// </summary>
    public class PrintFinishInstructionsGenerator
    {
        private readonly LoggingHelper mLog;
        private readonly bool mNonKeyTags;

        /// <param name="nonKeyTags">true when the instructions are counted for the non-key tags of the order's data</param>
        public PrintFinishInstructionsGenerator(LoggingHelper log, bool nonKeyTags)
        {
            mLog = log;
            mNonKeyTags = nonKeyTags;
        }

        public int TotalNumberOfFinishingPrints { get; private set; }

        public void DoWork(int orderId)
        {
            TotalNumberOfFinishingPrints = 0;
            IRow order = new BOFactory().GetBO("Order", orderId, false) as IRow;
            if (order == null)
            {
                mLog.LogErr("PrintFinishInstructionsGenerator.DoWork: no order {0}", orderId);
                return;
            }
            foreach (IRow product in ((IRowCollection)order.GetChild("ProductCollection")).FindRows("", "productId"))
            {
                IRowCollectionBase instructions = product.GetChild("FinishingInstructionsCollection") as IRowCollectionBase;
                if (instructions != null && instructions.RowCount > 0)
                {
                    TotalNumberOfFinishingPrints++;
                }
            }
            mLog.LogInfo("PrintFinishInstructionsGenerator.DoWork: order {0} has {1} finishing instruction prints (non-key tags: {2})",
                orderId, TotalNumberOfFinishingPrints, mNonKeyTags);
        }
    }
}
