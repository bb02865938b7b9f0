namespace Velneto.PM.WPF.Models
{
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// Represents an edit button's state.
    /// </summary>
    public interface IEditButton
    {
        /// <summary>
        /// Gets a value indicating whether the edit is available for the specified product.
        /// </summary>
        /// <returns>Whether the edit is available.</returns>
        bool IsAvailable();

        /// <summary>
        /// Gets the state of the edit as it applies to a particular product.
        /// </summary>
        /// <value>The state of the edit button</value>
        State StateData { get; set; }
    }
}
