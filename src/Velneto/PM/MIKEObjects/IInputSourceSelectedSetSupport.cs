/*
 * Selected-set membership of an input source, addressable by identifier or by set object, with a
 * list and test of current memberships and a product-usage check.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceSelectedSetSupport
    {
        void AddToSelectedSet(SelectedSetIdentifier ssID);

        void AddToSelectedSet(ISelectedSet ssObj);

        void RemoveFromSelectedSet(SelectedSetIdentifier ssID);

        void RemoveFromSelectedSet(ISelectedSet ssObj);

        /// <summary>
        /// InputSourceCollectionBase.PurgeInputSources keeps any source for which this list is
        /// non-empty.
        /// </summary>
        List<SelectedSetIdentifier> InTheseSelectedSets { get; }

        bool IsInSelectedSet(SelectedSetIdentifier ssID);

        bool InputSourceIsUsedInProduct();
    }
}
