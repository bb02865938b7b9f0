using System;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Typical base operation on an image within a layer
	/// </summary>
	public interface ILayeredObject : IEditableLayer, Velneto.RetailPlatform.Input.IRenderable
	{
		/// <summary>
        /// Gets aspect ratio.
		/// </summary>
		double AspectRatio { get; }

		/// <summary>
		/// Gets or sets the height of a layer.
		/// </summary>
		double Height { get; set; }

		/// <summary>
        /// Gets maximum size of a layer.
		/// </summary>
		double MaxSize { get; }

		/// <summary>
		/// Gets or sets the name of a layer.
		/// </summary>
		string Name { get; set; }
   
		/// <summary>
		/// Gets or sets the source of a layer.
		/// </summary>
		object Source { get; set; }

		/// <summary>
        /// Gets source height of a layer.
		/// </summary>
		double SourceHeight { get; }

		/// <summary>
        /// Gets source width of a layer.
		/// </summary>
		double SourceWidth { get; }

		/// <summary>
		/// Gets or sets the width of a layer.
		/// </summary>
		double Width { get; set; }

		/// <summary>
		/// Gets or sets client object for the object
		/// </summary>
		object ClientObj { get; set; }

		/// <summary/>
		ILayeredObject Clone();

		/// <summary/>
		ILayeredObject WeakClone();

        /// <summary>
        /// Gets the imaging chain for render of output image or save to file.
        /// Note: color space of the LayoutEngine's final output image will match 
        ///     the color space of the background.
        /// </summary>
        /// <param name="colorSpace">target output color space of the image: DCS, RGB, or GenericRGB</param>
        /// <param name="res">dpi of output image resolution and ImageSize.SizeUnits</param>
        /// <param name="editExclusions">the operations to skip or bypass.  Multiple values are semicolon delimited.  
        ///             It is up to ILayeredObject to determine if that edit is excluded.
        ///             (e.g. may be used to target Border Ops to MTA & Preview and a special palette LUT for Card Press.)
        /// </param>
        /// <returns>transform, including clipping and alignment to the specified size.  
        ///             Call its TransformToDCS method to create an image belonging to the dll (not .Net GC), 
        ///             or its TransformToGDI method to render a GDI image.</returns>
        Transforms.ITransform GetChainForLayer(string colorSpace, ImageSize res, string editExclusions);

	}
}
