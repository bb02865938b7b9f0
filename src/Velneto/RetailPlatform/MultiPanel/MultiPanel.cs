using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.MultiPanel
{
	/// <summary>
	/// A layout of the panels of a multi-panel product; ResolutionOK tells whether the pictures in it are good enough to print.
	/// Its panels, and its whole size (Width x Height, inches).
	/// </summary>
	public interface ILayout
	{
		bool ResolutionOK { get; }
		List<IPanel> Panels { get; }
		double Width { get; }
		double Height { get; }
	}

	/// <summary>
	/// The shopping-cart product of a multi-panel product instance (a photo gift made of panels): the picture
	/// edits that fill it (Input) and the layouts it can take, one of them selected.
	/// </summary>
	[Serializable]
	public class MultiPanel : ProductInfo
	{
		private List<ILayout> _layouts = new List<ILayout>();

		public MultiPanel(string productID, string destination) : base(productID, destination)
		{
		}

		public ProductEdits Input { get; set; }

		public List<ILayout> Layouts
		{
			get { return _layouts; }
		}

		public int SelectedLayoutIndex { get; set; }
	}
}
