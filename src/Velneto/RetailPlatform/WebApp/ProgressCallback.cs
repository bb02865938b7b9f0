namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// Callback for progress.
    /// </summary>
    /// <param name="numberCompleted">The number completed.</param>
    /// <param name="numberTotal">The total number to complete.</param>
    /// <param name="completedResponse">The completed response.</param>
    public delegate void ProgressCallback(long numberCompleted, long numberTotal, ApiResponse completedResponse);

    /// <summary>
    /// Callback for progress.
    /// </summary>
    /// <param name="numberCompleted">The number completed.</param>
    /// <param name="numberTotal">The total number to complete.</param>
    /// <param name="data">The data associated with the status request.</param>
    public delegate void ProgressCallbackWithData(long numberCompleted, long numberTotal, object data);
}
