/*
 * Internal contract for one readable and writable object-changed flag.
 */
namespace Velneto.PM.MIKEObjects
{
    internal interface IMikeObjectStatus
    {
        bool ObjectChanged { get; set; }
    }
}
