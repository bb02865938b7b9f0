using System;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Products
{
	class FSSMyRenderRequest : RenderRequest
	{
		/// <summary>
		/// the index of the button of this rendering is for... ie 0 to ImageData.Length * RendersPerImage
		/// </summary>
		private int _index;

		public FSSMyRenderRequest(string _appName, IRenderable renderable, RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
			: base(_appName, renderable, doneHandler, maxSize)
		{
		}

		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}
	}
}
