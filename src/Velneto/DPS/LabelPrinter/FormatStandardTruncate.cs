/*
 * Prepares a standard receipt for the StandardTruncate layout by dropping the amount-due total and
 * wrapping each billable line's name to the tape width. Other layouts go down the chain. The input
 * table is changed in place and returned as the only entry of the list, or null is returned when
 * any step throws.
 */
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
    public class FormatStandardTruncate : FormatInvoiceLabelsBase
    {
        public override List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle)
        {
            if (layout == InvoiceLayout.StandardTruncate)
            {
                List<Hashtable> invItems = new List<Hashtable>();

                try
                {
                    // Sets the base class's shared static trace log so WriteTrace in the catch can
                    // use it; this affects every handler built on that base.
                    iTlog = refBundle.Tlog;

                    if (ht.Contains("TotalAmountDue"))
                        ht.Remove("TotalAmountDue");

                    ArrayList billablesN2R = ht["BillableItems"] as ArrayList;

                    // Example: with MaxTrackWidth 40, the wrap width passed below is 30 when
                    // pricing is on and 35 when it is off.
                    int lineLength = refBundle.MaxTrackWidth; // If PriceingOn it'll be 10 otherwise 5
                    lineLength -= (refBundle.PriceingOn) ? 10 : 5;

                    // A missing or non-ArrayList BillableItems entry makes this loop throw, and
                    // the catch turns that into a null result.
                    foreach (BillableItem bi in billablesN2R)
                    {
                        string result = bi.fullPrintName;

                        // Service level text, when present, goes before the name, as in "level -
                        // name".
                        if (bi.serviceLevelText.Length > 0)
                        {
                            result = bi.serviceLevelText + " - " + result;
                        }
                        // Tax and total lines keep their existing itemNameList.
                        if (!bi.isTaxItem && !bi.isTotalLine)
                        {
                            bi.itemNameList = refBundle.Lmh.LineWrapSplitWord(result, lineLength, refBundle.MaxTrackWidth,4);
                        }
                    }
                    invItems.Add(ht);
                }
                catch (Exception e)
                {
                    WriteTrace("Exception occurred while formatting a standard receipt:" + e.ToString(), MsgPrio.Warning);
                    // null tells the caller that formatting failed, as distinct from an empty
                    // list.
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
