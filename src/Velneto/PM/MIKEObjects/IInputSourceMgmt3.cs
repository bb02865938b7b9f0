/*
 * Adds asking, by identifier, whether an input source was purged.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceMgmt3 : IInputSourceMgmt2
    {
        bool WasSourcePurged(InputSourceIdentifier inputSourceID);
    }
}
