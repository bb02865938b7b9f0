using System.Xml;

namespace Velneto.RetailPlatform.RBMSupport
{
	/// <summary>
	/// Writes one component state alert to an xml file for RBM (RBMAlertStreamWriter, or a mock
	/// supplied through RBMHelper.NewRBMAlertStreamWriter).
	/// </summary>
	internal interface IRBMAlertStreamWriter
	{
		string FileNameLocation { get; set; }
		WriteState WriteState { get; }
		void StartElements(string componentName, string componentState);
		void WriteParameterElement(string code, string value);
		void EndElements();
		void FlushAndClose();
	}
}
