using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Archivable is an IRenderable that knows how to serialize itself
	/// and save itself to a Cosmos Image File.
	/// </summary>
	public interface IArchivable : IRenderable, ISaveToArchiveItem, ISummarize
	{
		/// <summary>
		/// Gets the disposable sources.
		/// </summary>
		/// <value>The disposable sources.</value>
		List<IDisposable> DisposableSources { get; }
	}
}
