/*
 * Adds a settable integer index to a render request; the constructor passes all its arguments
 * unchanged to the base request.
 */
using System;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.DPS.Preview2
{
	class MyRenderRequest : RenderRequest
	{	
		/// <summary>
		/// Stays zero until Index is set, since the constructor never assigns it.
		/// </summary>
		int _index;
		public MyRenderRequest(string appName, IRenderable renderable, RenderRequest.RenderDoneHandler doneHandler, uint maxSize):base(appName, renderable, doneHandler, maxSize)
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
				_index=value;
			}
		}
	}
}
