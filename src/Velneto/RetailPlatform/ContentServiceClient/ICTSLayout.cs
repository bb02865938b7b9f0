namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A layout of a CTS theme: a CTS file that lays out a page.
    /// </summary>
    public interface ICTSLayout
    {
        string Id { get; }

        string CTSFileName { get; }

        /// <summary>
        /// The number of image inputs the layout's page takes.
        /// </summary>
        int MaxNumInputs { get; }
    }
}
