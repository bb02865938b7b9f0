namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source that knows where its picture was on the customer's device (implemented by ImageSource).
    /// </summary>
    public interface ISource6 : ISource5
    {
        /// <summary>The picture's path on the customer's device (e.g. as an app or a story names it); null when not known.</summary>
        string ClientPath { get; set; }
    }
}
