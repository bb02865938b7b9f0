namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Summary description for IBaseAccessor.
	/// </summary>
	public interface IBaseAccessor
	{
		// primary tests
		bool IsOpen {get;}
		bool LocalizingContent {get;}

		// Top-level API
		void OpenDataBase(string databaseName);
		void OpenDataBase(string databaseName, string mode);
		void CloseDataBase(string databaseName);

		// helpers for derived classes
		string[] GetTableColumnNames(string table);
		int GetTableRowCount(string key, string table);
	}
}
