/*
 * Defines the data handed to billable-item creation and the abstract base for a chain of handlers
 * that create billable items. Both Chain overloads return whatever CollectChain.Load builds for
 * this type. The overload that takes a TraceLog first stores it in a static field that all
 * handlers share, so every later WriteTrace call from any handler goes to that log.
 */
using System;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;

using System.Collections;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.DPS.LabelPrinter
{
    #region "Billable Data Bundle"
    /// <summary>
    /// Holds values only, with no logic, so nothing here is validated or given a default beyond the
    /// type defaults.
    /// </summary>
    public class BillableDataBundle
    {
        public string barcodeType { get; set; }

        public string labelName { get; set; }

        public Decimal priceToUse { get; set; }

        public Decimal totalPrice { get; set; }

        public int nQty { get; set; }

        public string barcode { get; set; }

        public int serviceLevel { get; set; }

        public string serviceLevelText { get; set; }

        public FulfilledOn service { get; set; }

        public bool isUnitPriceEnabled { get; set; }

        public bool isReceiptBarcodeEnabled { get; set; }

        public String currencyName { get; set; }

        public int barcodeLines { get; set; }

        public bool isN2R { get; set; }

        //Line count calculations
        public int n2RTextLines { get; set; }

        public int stdTextLines { get; set; }

        public string retailerCode { get; set; }

        public string refName { get; set; }

        //we'll build the full print name here where we have
        //everything in place and get the info back out and slap this on
        //the end when we are printing the Labels
        public string fullPrintName { get; set; }

        public bool N2RBillablesNoPrice { get; set; }

        public bool isCharge { get; set; }

        public bool onFirstReceipt { get; set; }
    }
    #endregion

    public abstract class CreateBillableItemBase : ChainOfResponsibilty<CreateBillableItemBase>
    {
        /// <summary>
        /// Because this field is static, a later call to the parameterless Chain keeps whatever log
        /// was set last.
        /// </summary>
        public static TraceLog m_tlog;

        /// <summary>
        /// Each handler gets the shared billables list by reference and may add to it or replace
        /// it.
        /// </summary>
        public abstract bool CreateBillableItem(String barcodeType, BillableDataBundle upcb, ref ArrayList billables);

        public static CreateBillableItemBase Chain()
        {
            return CollectChain.Load<CreateBillableItemBase>();
        }

        public static CreateBillableItemBase Chain(TraceLog tlog)
        {
            m_tlog = tlog;
            return CollectChain.Load<CreateBillableItemBase>();
        }

        /// <summary>
        /// Does nothing until a log has been supplied through Chain(tlog).
        /// </summary>
        public static void WriteTrace(String s, MsgPrio mp)
        {
            if (m_tlog != null)
                m_tlog.WriteTrace(s, mp);
        }
    }
}
