/*
 * Puts all of an order's items on one tracking label for the Standard layout, and passes other
 * layouts down the chain. The input table itself is changed and returned as the list's single
 * entry, with its OrderedItemsHash replaced by an OrderedItems list from the layout helper.
 */
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.DPS.LabelPrinter
{
  /// <summary>
  /// Implements the abstract class FormatTrackingLabelsBase and uses the mediatorHelper
  /// to format the tracking labels.
  /// </summary>
  public class FormatStandardJobTicketLayout : FormatTrackingLabelsBase
  {
   public override List<Hashtable> FormatTrackingLabels(Hashtable allTrackingItems, TickLayout Layout, IRefBundle refBundle)
    {
        if(allTrackingItems == null)
            return null;

        if (Layout == TickLayout.Standard)
        {
            if (refBundle.Tlog != null) refBundle.Tlog.WriteTrace("StandardTicketLayout Make Tracking Labels ------- ", MsgPrio.None);

            List<Hashtable> Labels = new List<Hashtable>();
            Hashtable ht = allTrackingItems["OrderedItemsHash"] as Hashtable;

            if (ht != null)
            {
                ArrayList OrderedItem = null;
            
                // The helper gets both the width and the item limit, so any cut to MaxTrackItems
                // happens inside it.
                OrderedItem = refBundle.Lmh.FormatOneLabelTrackingItems(ht, refBundle.MaxTrackWidth, refBundle.MaxTrackItems, refBundle.Ims);

                if (refBundle.Tlog != null) refBundle.Tlog.WriteTrace("MaxTrackItems is " + refBundle.MaxTrackItems, MsgPrio.None);
                allTrackingItems.Add("OrderedItems", OrderedItem);
                allTrackingItems.Remove("OrderedItemsHash");
            }
            else if (refBundle.Tlog != null) refBundle.Tlog.WriteTrace("StandardTicketLayout No items has were found?", MsgPrio.Warning);

            // The label is added even without an item hash, so the Standard layout always yields
            // exactly one label for a non-null input.
            Labels.Add(allTrackingItems);
            return (Labels);
        }
        else
            return ((this.next != null) ? this.next.FormatTrackingLabels(allTrackingItems, Layout, refBundle) : null);
    }
  }
}
