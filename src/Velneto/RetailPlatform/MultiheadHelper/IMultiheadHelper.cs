/*
 * Interop contract, fixed by its Guid, that maps object ids and slot numbers to system slots and
 * names.
 */
namespace Velneto.RetailPlatform.MultiheadHelper
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("B53B379B-7CBD-49c2-A5E8-DEFFA724FBDA")]
    public interface IMultiheadHelper
    {
        /// <summary>
        /// The bool reports success, and slot and name come back through the out parameters.
        /// </summary>
        bool SlotInfoFromBoId(object boId, out uint slot, out string name);

        uint HostSystemSlot { get; }
        uint DPSSystemSlot { get; }

        string SystemNameBySlotNumber(uint slot);
    }
}
