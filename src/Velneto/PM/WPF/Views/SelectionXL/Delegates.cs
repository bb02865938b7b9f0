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

    /// <summary>
    /// Asks the mini prints image selection view to offer the fill options (auto fill, fill myself).
    /// </summary>
    public delegate void FillOptionSelectHandler(Velneto.PM.WPF.Models.FillOptionsViewModel fillOptionsModel);

}
