namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A control showing visibility
    /// </summary>
    public interface IVisibility
    {
        /// <summary>
        /// gets or sets a value indicating if the control is visible
        /// </summary>
        bool Visible { get; set; }
    }
}
