namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides a proxy object which statically calls CTSFile's methods.
	/// </summary>
	public class CTSFileProxy : ICTSFileReadWrite
	{
		public CTS.CTSFile ReadFile(string ctsPathname)
		{
			return CTS.CTSFile.ReadFile(ctsPathname);
		}

		public void WriteFile(CTS.CTSFile ctsfile, string pathname)
		{
			CTS.CTSFile.WriteFile(ctsfile, pathname);
		}
	}
}
