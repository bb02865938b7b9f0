namespace Velneto.DPS.LabelPrinter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Instrumentation;

    /// <summary>
    /// Implements the abstract class FormatInvoiceLabelsBase and uses the mediatorHelper
    /// to truncate labels to fit the 1.5 inch tape.
    /// </summary>
    /// <example>
    ///  FormatInvoiceLabelsBase fTL = FormatInvoiceLabelsBase.Chain();
    ///
    ///  // See some of the derrived classes of this base class.
    ///
    /// </example>
    public class FormatNet2RetailWithoutPrices : FormatInvoiceLabelsBase
    {
        public override List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle)
        {
            if (layout == InvoiceLayout.Net2RetailWithoutPrices)
            {
                List<Hashtable> invItems = new List<Hashtable>();

                try
                {
                    iTlog = refBundle.Tlog;

                    ht.Remove("BillableItems");
                    ht.Add("LineFeeds", 2);
                    invItems.Add(ht);
                }
                catch (Exception e)
                {
                    WriteTrace("Exception occurred while formatting a Net2Retail receipt without pricing:" + e.ToString(), MsgPrio.Warning);
                    invItems = null;
                }

                return invItems;
            }
            else
            {
                return ((next != null) ? next.FormatRecieptLabels(ht, headerCapital, maxLabel1, maxLabelN, layout, refBundle) : null);
            }
        }
    }
}
