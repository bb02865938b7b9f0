namespace Velneto.DPS.LabelPrinter
{
    using Velneto.RetailPlatform.Instrumentation;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Implements the abstract class ChainOfResponsibilty's FormatTrackingLabels method.
    /// </summary>
    /// <example>
    ///  // need to build up the chain before using it:
    ///  FormatTrackingLabelsBase fTL = FormatTrackingLabelsBase.Chain();
    ///
    ///  // See some of the derrived classes of this base class.
    ///  return fTL.FormatTrackingLabels(allTrackingItems, Layout, refBundle);
    /// </example>
    public abstract class FormatTrackingLabelsBase : ChainOfResponsibilty<FormatTrackingLabelsBase>
    {
        /// <summary>
        /// Build a chain of labels processors.
        /// </summary>
        /// <returns>The first processor of the chain.</returns>
        public static FormatTrackingLabelsBase Chain()
        {
            return CollectChain.Load<FormatTrackingLabelsBase>(new Type[0]);
        }

        /// <summary>
        /// Implements the abstract class ChainOfResponsibilty's FormatTrackingLabels method.
        /// </summary>
        /// <param name="allTrackingItems">Hashtable with all tracking items from the job.</param>
        /// <param name="Layout">Type of tracking readable layout.</param>
        /// <param name="refBundle">Shared formatting settings and helpers.</param>
        /// <returns>One hashtable per label.</returns>
        public abstract List<Hashtable> FormatTrackingLabels(Hashtable allTrackingItems, TickLayout Layout, IRefBundle refBundle);
    }
}
