namespace RpDocumentPrintWorker
{
	public interface IPrintDocument
	{
		string CfgKey { get; }
		string ExeFullPath { get; }
		string DocExtension { get; }
		void LoadConfiguration(string cfgKey, string mimeType);
		
		void PrintDocument(Velneto.RetailPlatform.BusinessObjects.IRow productBO, 
			string docFilename,
			string productIdentifier,
			string destination,
			int nCopies,
			string taskName);

		RpDocumentPrintWorker HostWorker { get; }

		/// <summary>
		/// Method for updating product status and sending this back to the 
		/// EPX Order when product printing completes, is cancelled or fails
		/// </summary>
		/// <param name="productBO"></param>
		/// <param name="completionStatus"></param>
		void UpdateProductStatus(Velneto.RetailPlatform.BusinessObjects.IRow productBO, 
			Velneto.RetailPlatform.BusinessObjects.CompletionStatus completionStatus,
			string printerName = null);

		void UpdateTaskStatus(Velneto.RetailPlatform.BusinessObjects.IRow productBO, string taskName);
	}
}
