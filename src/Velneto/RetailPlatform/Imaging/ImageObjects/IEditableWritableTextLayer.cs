namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// This interface allows an IEditableLayer to also expose setting a writable overlay text.
    /// </summary>
    public interface IEditableWritableTextLayer
    {
        /// <summary>
        /// Overlay text for the user.  This text is not shown in the output product, but instead could
        /// be used by a calling application as text for the user to see such as Customer Name or "Upload a Photo"
        /// </summary>
        string WritableCaption
        {
            get;
            set;
        }
    }
}
