namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Interface ICDProductConfiguration
	/// </summary>
	public interface ICDProductConfiguration
    {
		/// <summary>
		/// Get the configured maximum number of CDs for a CDProduct.
		/// </summary>
		int MaximumCDs { get;}

	    /// <summary>
	    /// Get the configured maximum number of files for a CD in a CDProduct.
	    /// </summary>
	    int MaximumFilesPerCD { get;}

	    /// <summary>
	    /// Get the configured size of a sector, in bytes, for a CD in a CD product.
	    /// </summary>
	    long CDSectorSize { get;}

        long TotalBytesAvailablePerCD { get; }
    }
}
