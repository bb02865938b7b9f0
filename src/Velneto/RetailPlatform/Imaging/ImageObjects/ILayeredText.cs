/*
 * Declares a text layer that can be converted to and from ROX objects and edit ops, take named
 * parameters and load from an Imx transform, adding text size, suggested caption and maximum
 * composed size.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ILayeredText : IBaseLayeredText, 
		Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXObject,
		IConvertToEditOps,
		ISetParameter,
		ILoadFromImxTransform,
		Velneto.RetailPlatform.ShoppingCart.Conversion.ILoadFromROXObject<ROX.LayeredText>
	{
		/// <summary/>
		double TextSize { get; set; }
		/// <summary/>
		string SuggestedTextCaption { get; set; }
		/// <summary/>
		bool EnableSuggestedText { get; set; }
		/// <summary/>
		double MaxComposedWidth { get; }
		/// <summary/>
		double MaxComposedHeight { get; }
		/// <summary>
		/// MaxComposedWidth and MaxComposedHeight have no setters here, so this call is the
		/// interface's only way to change them, and it sets both together.
		/// </summary>
		void SetMaxComposedWidthAndHeight(double maxComposedWidth, double maxComposedHeight);
	}
}
