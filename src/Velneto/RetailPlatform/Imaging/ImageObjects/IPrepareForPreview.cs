namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
	public interface IPrepareForPreview
	{
        /// <summary>
        /// Called by the client to request that the low-res image get generated so the
        /// client can inspect it.
        /// </summary>
        string PrepareForPreview();

        /// <summary/>
        void CleanupFromPreview();
    }
}
