using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// To be notified to the status of the ipr item (Or item) we hold that is being held by the client
    /// This is for internal use only.
    /// </summary>
    internal interface ISelectedSetInputSourceStatusNotication
    {
        void InputSourceSelectedSetStatusChange( bool inputSourceAdded, IInputSource inputSourceObj );
    }
}
