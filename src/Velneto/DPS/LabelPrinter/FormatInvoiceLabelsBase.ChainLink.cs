/*
 * Links invoice label formatters into a chain through a protected reference to another formatter,
 * and declares the abstract method each subclass implements.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;
using System.Collections;


namespace Velneto.DPS.LabelPrinter
{
    public abstract partial class FormatInvoiceLabelsBase
    {
        protected FormatInvoiceLabelsBase next;

        public abstract List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, Velneto.DPS.LabelPrinter.InvoiceLayout layout, IRefBundle refbundle);

    }
}
