using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// An input source as the selection screens offer it: the source and whether the customer selected it.
    /// </summary>
    public interface IInputSourceSelectionInfo
    {
        /// <summary>Gets the input source.</summary>
        IInputSource InputSource { get; }

        /// <summary>Gets/sets flag if selected.</summary>
        bool Selected { get; set; }
    }
}
