namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Reports progress.
    /// </summary>
    /// <param name="value">The current value.</param>
    /// <param name="total">The total value.</param>
    /// <param name="message">The message to show.</param>
    public delegate void ProgressHandler(int value, int total, string message);
}
