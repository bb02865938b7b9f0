using System.Collections.Specialized;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Order Export Status Change Handler
	/// </summary>
	public delegate void ExportStatusHandler(string velnetoExportOrderId, ExportOrderStatus status, HybridDictionary statusInfo);
}
