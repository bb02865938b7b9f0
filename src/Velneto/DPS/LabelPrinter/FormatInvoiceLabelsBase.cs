namespace Velneto.DPS.LabelPrinter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Instrumentation;

    /// <summary>
    /// Implements the abstract class ChainOfResponsibilty's FormatReceiptLabels method.
    /// </summary>
    public abstract class FormatInvoiceLabelsBase : ChainOfResponsibilty<FormatInvoiceLabelsBase>
    {
        public static ITraceLog iTlog = null;

        public static FormatInvoiceLabelsBase Chain()
        {
            return CollectChain.Load<FormatInvoiceLabelsBase>(new Type[0]);
        }

        /// <summary>
        /// Formats the invoice labels.
        /// </summary>
        public abstract List<Hashtable> FormatRecieptLabels(Hashtable ht, int m_HeaderCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle);

        /// <summary>
        /// Write out a trace message if possible.
        /// </summary>
        /// <param name="msg">Message to send</param>
        /// <param name="prio">Verbosity priority of the message.</param>
        public static void WriteTrace(string msg, MsgPrio prio)
        {
            if (iTlog != null)
            {
                iTlog.WriteTrace(msg, prio);
            }
        }
    }
}
