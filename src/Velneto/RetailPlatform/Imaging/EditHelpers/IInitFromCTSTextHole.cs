namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// This interface is used at program start by helpers representing CTS text holes.
	/// </summary>
	public interface IInitFromCTSTextHole
	{
		/// <summary>
		/// This function instructs the helper that the text hole corresponds to the
		/// specified index on the CTS file with the specified filename.
		/// </summary>
		/// <param name="filename">The fully qualified path/cts file name corresponding
		/// to a previously obtained catalog_id</param>
		/// <param name="index">The text hole index the helper should initialize from</param>
		void SetCtsTextHoleReference(string filename, int index);
		
	}
}
