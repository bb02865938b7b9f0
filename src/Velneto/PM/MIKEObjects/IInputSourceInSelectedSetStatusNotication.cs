/*
 * Internal callback taking a flag for whether a source was added, together with the selected set
 * concerned.
 */
namespace Velneto.PM.MIKEObjects
{
    internal interface IInputSourceInSelectedSetStatusNotication
    {
        void InputSourceInSelectedSetStatusChange(bool inputSourceAdded, ISelectedSet selectedSet);
    }
}
