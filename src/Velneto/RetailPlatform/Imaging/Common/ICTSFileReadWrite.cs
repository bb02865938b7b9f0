namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Defines the interface for a generic CTS File Read/Write object
	/// </summary>
	public interface ICTSFileReadWrite
	{
		/// <summary>
		/// Read the contents of a CTS file.
		/// </summary>
		/// <param name="ctsPathname">The path and file name of the file to read from</param>
		/// <returns>A CTSFile object</returns>
		CTS.CTSFile ReadFile(string ctsPathname);

		/// <summary>
		/// Write the contents of a CTS file.
		/// </summary>
		/// <param name="ctsfile">A CTSFile object containing the Auto CTS information</param>
		/// <param name="pathname">The path and file name of the file that will be created</param>
		void WriteFile(CTS.CTSFile ctsfile, string pathname);
	}
}
