namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Handles the PhotoBook Minimum Page - Button clicked event. 
    /// </summary>
    public delegate void BelowStandardPagesHandler();

    public delegate void MaximumPagesExceededHandler();

    /// <summary>
    /// Handles the Photobook More Page - Button clicked event. 
    /// </summary>
    public delegate void StandardPagesExceededHandler();

}
