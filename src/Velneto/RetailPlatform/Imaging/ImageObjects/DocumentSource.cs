using System;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A document file (a PDF, an office file...) that a customer brings to be printed as it is: a source whose
	/// data is the file itself (see IPRDocumentSource, a document from an IPR device).
	/// </summary>
	[Serializable]
	public class DocumentSource : Source, IDocumentSource
	{
		public DocumentSource()
		{ }

		public DocumentSource(string sourceFileName)
			: base(sourceFileName)
		{ }
	}
}
