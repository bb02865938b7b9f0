using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Styles;
using Rectangle = System.Drawing.Rectangle;

namespace Velneto.RetailPlatform.NGLU
{
	/// <summary>
	///     Interface to an NGLU region
	/// </summary>
	public interface INGLURegion
	{
		/// <summary>
		///     Gets or sets the region ID
		/// </summary>
		string RegionID { get; set; }

		/// <summary>
		/// Gets the object's layout style
		/// </summary>
		ILayoutStyle LayoutStyle { get; }

		/// <summary>
		///     Gets an attribute
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <returns>the attribute</returns>
		object GetAttribute(string attributeName);

		/// <summary>
		///     Determines if an attribute exists
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <returns>true, if attribute exists; otherwise, false</returns>
		bool HasAttribute(string attributeName);

		/// <summary>
		///     Sets an attribute
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <param name="attributeValue">attribute value</param>
		void SetAttribute(string attributeName, object attributeValue);

		/// <summary>
		///     Gets the source
		/// </summary>
		/// <returns>the source</returns>
		ISource GetSource();

		/// <summary>
		///     Gets the image
		/// </summary>
		/// <returns>the image</returns>
		INGLUImage GetImage();

		/// <summary>
		/// Gets the NGLUObject
		/// </summary>
		/// <returns>the NGLUObject</returns>
		NGLUObject GetMyObject();

		/// <summary>
		///     Gets the number of textboxes
		/// </summary>
		/// <returns>the number of textboxes</returns>
		int GetNumberOfNGLUTextBox();

		/// <summary>
		///     Gets the textbox by the given index
		/// </summary>
		/// <param name="index">textbox index</param>
		/// <returns>the requested textbox</returns>
		INGLUTextBox GetNGLUTextBox(int index);
	}

	/// <summary>
	///     Defines the Orientation of the pages.  This is necessary since the NGLU
	///     may be used with both landscape and portrait pages.
	/// </summary>
	public enum OuputAspectEnum
	{
		/// <summary>
		///     16x9 Orientation
		/// </summary>
		SixteenByNine,

		/// <summary>
		///     4x3 Orientation
		/// </summary>
		FourByThree,

		/// <summary>
		///     Square Orientation
		/// </summary>
		OneByOne,

		/// <summary>
		///     3x4 Orientation
		/// </summary>
		ThreeByFour,

		/// <summary>
		///     9x16 Orientation
		/// </summary>
		NineBySixteen,

		/// <summary>
		///     Invalid Orientation
		/// </summary>
		Undefined
	}

	/// <summary>
	///     Interface to an NGLU page
	/// </summary>
	public interface INGLUPageLayout
	{
		/// <summary>
		///     Gets the number of regions
		/// </summary>
		/// <returns>the number of regions</returns>
		int GetNumberOfRegions();

		/// <summary>
		///     Gets the NGLURegion by the given index
		/// </summary>
		/// <param name="region">index</param>
		/// <returns>the requested NGLURegion</returns>
		NGLURegion GetRegion(int region);

		/// <summary>
		///     Gets the INGLURegion by the given index
		/// </summary>
		/// <param name="region">index</param>
		/// <returns>the requested INGLURegion</returns>
		INGLURegion GetRegionInterface(int region);

		/// <summary>
		///     Calculates the score and gets the fitness score
		/// </summary>
		void CalculateScore();

		/// <summary>
		///     Gets or sets the fitness score
		/// </summary>
		double FitnessScore { get; set; }

		/// <summary>
		///     Calculates the image size
		/// </summary>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <param name="SuperGlue">indicates whether superglue is used</param>
		void CalculateImageSize(bool IsLeftMargin, bool SuperGlue = true);

		/// <summary>
		///     Gets the canvas height
		/// </summary>
		double CanvasHeight { get; }

		/// <summary>
		///     Gets the canvas width
		/// </summary>
		double CanvasWidth { get; }

		/// <summary>
		///     Gets or sets the margin
		/// </summary>
		double Margin { get; set; }

		/// <summary>
		///     Gets or sets if there is a margin
		/// </summary>
		bool HasMargin { get; set; }

		/// <summary>
		///     Gets or sets the page width
		/// </summary>
		double PageWidth { get; set; }

		/// <summary>
		///     Gets or sets the page height
		/// </summary>
		double PageHeight { get; set; }

		/// <summary>
		///     Gets the layout title
		/// </summary>
		string Title { get; }

		/// <summary>
		///     Name of the Filter being used for the layout
		/// </summary>
		string FilterName { get; set; }

		/// <summary>
		/// Sets whether the area should be optimized
		/// </summary>
		bool OptimizeArea { set; }

		/// <summary>
		///     Sets the layout margin
		/// </summary>
		/// <param name="left">left margin</param>
		/// <param name="top">top margin</param>
		/// <param name="right">right margin</param>
		/// <param name="bottom">bottom margin</param>
		/// <param name="bUseCompositeMargin">indicates whether to use composite margin (true) or
		///     dropshadow margin percentage (false)</param>
		void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin = false);

		/// <summary>
		///     Gets the layout margin
		/// </summary>
		/// <param name="left">left margin</param>
		/// <param name="top">top margin</param>
		/// <param name="right">right margin</param>
		/// <param name="bottom">bottom margin</param>
		void GetLayoutMargin(ref double left, ref double top, ref double right, ref double bottom);

		/// <summary>
		///     Sets or gets if it is on the left side or right side page
		/// </summary>
		bool IsLeft { get; set; }

		/// <summary>
		///     Sets or gets the layout gutter
		/// </summary>
		double Gutter { get; set; }

		/// <summary>
		///     Sets or gets if it is a text layout
		/// </summary>
		bool IsText { get; set; }

		/// <summary>
		///     Indicates if it is a superglued layout
		/// </summary>
		bool IsSuperGlued { get; }

		/// <summary>
		///     Indicates if it is a single page product
		/// </summary>
		bool IsSinglePageProduct { get; set; }


		/// <summary>
		/// If the layout's output page is full spread
		/// </summary>
		bool IsFullSpread { get; set;}

		/// <summary>
		///     Scores the layout
		/// </summary>
		/// <param name="plugins">plugins</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool ScoreLayout(List<NGLUAlgorithm.PluginData> plugins);

		/// <summary>
		///     Cycles images between regions
		/// </summary>
		/// <returns>true, if successful; otherwise, false</returns>
		bool CycleImages();

		/// <summary>
		/// Reverse cycles images between regions
		/// </summary>
		/// <returns>true, if successful; otherwise, false</returns>
		bool ReverseCycleImages();		

    /// <summary>
		///     Swaps the images indicated by the given sources and the productItemIds
		/// </summary>
		/// <param name="sources">sources</param>
		/// <param name="productItemIds">product item ids</param>
		/// <returns>true, if successful; otherwise, false</returns>
    bool SwapImages(ISource[] sources, string[] productItemIds);

		/// <summary>
		///     Swaps images by reference
		/// </summary>
		/// <param name="productInputImages">compound input layouts</param>
		/// <param name="TextBoxInputs">Textbox inputs</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool SwapImagesByReference(IProductInputImage[] productInputImages,
			IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs);

		/// <summary>
		///     Determines whether to make cell content bigger
		/// </summary>
		/// <param name="thisImage">image</param>
		/// <param name="productInput">product input</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if possible; otherwise, false</returns>
		bool CanMakeCellContentBigger(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin);

		/// <summary>
		///     Determines whether to make cell content smaller
		/// </summary>
		/// <param name="thisImage">image</param>
		/// <param name="productInput">product input</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if possible; otherwise, false</returns>
		bool CanMakeCellContentSmaller(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin);

		/// <summary>
		///     Makes Cell(Tile + Shadows) contents bigger
		/// </summary>
		/// <param name="thisImage">new image</param>
		/// <param name="productInput">product input</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool MakeCellContentBigger(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin);

		/// <summary>
		///     Makes Cell(Tile + Shadows) content smaller
		/// </summary>
		/// <param name="thisImage">new image</param>
		/// <param name="productInput">product input</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool MakeCellContentSmaller(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin);


		/// <summary>
		///     Can this image be made bigger
		/// </summary>
		/// <param name="ngluImage1">new image</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool CanMakeImageBigger(NGLUImage ngluImage1, bool IsLeftMargin);

		/// <summary>
		///     Makes the image bigger
		/// </summary>
		/// <param name="ngluImage1">new image</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool MakeImageBigger(NGLUImage ngluImage1, bool IsLeftMargin);

		/// <summary>
		///     Can this image be made smaller
		/// </summary>
		/// <param name="ngluImage1">new image</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool CanMakeImageSmaller(NGLUImage ngluImage1, bool IsLeftMargin);

		/// <summary>
		///     Makes the image smaller
		/// </summary>
		/// <param name="ngluImage1">new image</param>
		/// <param name="IsLeftMargin">indicates the left margin</param>
		/// <returns>true, if successful; otherwise, false</returns>
		bool MakeImageSmaller(NGLUImage ngluImage1, bool IsLeftMargin);

		/// <summary>
		/// Gets or sets the layout style
		/// </summary>
		ILayoutStyle LayoutStyle { get; set; }

		/// <summary>
		/// Gets if it is legacy layout style
		/// </summary>
		bool IsLegacyLayoutStyle { get; }

		/// <summary>
		/// Gets if background graphic is supported for this layout
		/// </summary>
		bool IsBackgroundGraphicSupported { get; }

		/// <summary>
		/// Gets if foreground graphic is supported for this layout
		/// </summary>
		bool IsForegroundGraphicSupported { get; }

		/// <summary>
		/// Gets if mask is supported for this layout
		/// </summary>
		bool IsMaskSupported { get; }

		/// <summary>
		/// Gets or sets the score boost that the layout has for a particular filter.  This boost is added
		/// to the score the layout gets after scoring.
		/// </summary>
		int ScoreBoost { get; set; }

		/// <summary>
		/// Generates a background graphic file
		/// </summary>
		/// <param name="filePath">file path</param>
		/// <param name="UniqueId">UniqueId</param>
		/// <param name="layerRoi">layer Roi</param>
		/// <returns>true, if success; otherwise, false</returns>
		bool GenerateBackgroundGraphicFile(string filePath, string UniqueId, out Imaging.Common.Roi layerRoi);

		/// <summary>
		/// Generates a foreground graphic file
		/// </summary>
		/// <param name="filePath">file path</param>
		/// <param name="UniqueId">UniqueId</param>
		/// <param name="layerRoi">layer Roi</param>
		/// <returns>true, if success; otherwise, false</returns>
		bool GenerateForegroundGraphicFile(string filePath, string UniqueId, out Imaging.Common.Roi layerRoi);

		/// <summary>
		/// Generates a mask file
		/// </summary>
		/// <param name="filePath">file path</param>
		/// <param name="UniqueId">UniqueId</param>
		/// <param name="layerRoi">layer Roi</param>
		/// <returns>true, if success; otherwise, false</returns>
		bool GenerateMaskFile(string filePath, string UniqueId, out Imaging.Common.Roi layerRoi);

	  /// <summary>
	  /// Called by entities external to an NGLUPageLayout that wish to request any layout/overlay generation results that cannot be cached.
	  /// May persist any state required to support generation within the same instance.
	  /// </summary>
	  /// <param name="dpi">Resolution of the page, required for the DPI dependent generated file process.</param>
	  /// <returns>True indicates success.</returns>
    bool StartGenerate(int dpi = 300);

	  /// <summary>
	  /// Called by entities external to an NGLUPageLayout that are finished using generated, but uncached results.
	  /// Should clean up any persistent state from StartGenerate.
	  /// </summary>
	  /// <returns>True indicates success.</returns>
    bool DisposeGenerate();

	  /// <summary>
	  /// Generates an expanded mask document for Svg file generation.
	  /// </summary>
	  /// <param name="svgStr">The generated Svg document.</param>
	  /// <param name="UniqueId">The unique ID which should be used to compare masks when consolidating overlays.</param>
	  /// <param name="layerRoi">The bounding box of the mask used for consolidating overlays.</param>
	  /// <returns>True indicates success.</returns>
    bool GenerateSvgMask(out string svgStr, string UniqueId, out Imaging.Common.Roi layerRoi);

	  /// <summary>
	  /// Generates an expanded foreground overlay document for Svg file generation.
	  /// </summary>
	  /// <param name="svgStr">The generated Svg document.</param>
	  /// <param name="UniqueId">The unique ID which should be used to compare foreground overlays when consolidating overlays.</param>
	  /// <param name="layerRoi">The bounding box of the foreground overlay used for consolidating overlays.</param>
	  /// <returns>True indicates success.</returns>
    bool GenerateSvgForeground(out string svgStr, string UniqueId, out Imaging.Common.Roi layerRoi);

	  /// <summary>
	  /// Generates an expanded background overlay document for Svg file generation.
	  /// </summary>
	  /// <param name="svgStr">The generated Svg document.</param>
	  /// <param name="UniqueId">The unique ID which should be used to compare background overlays when consolidating overlays.</param>
	  /// <param name="layerRoi">The bounding box of the background overlay used for consolidating overlays.</param>
	  /// <returns>True indicates success.</returns>
    bool GenerateSvgBackground(out string svgStr, string UniqueId, out Imaging.Common.Roi layerRoi);

	  /// <summary>
	  /// Generates an expanded canvas normalized document for Svg file generation.
	  /// The canvas consists of all background overlays, all layout regions in order, all foreground overlays, and the mask.
	  /// The overlays and mask have all deferred transforms applied.
	  /// </summary>
	  /// <param name="svgStr">The generated Svg document.</param>
	  /// <param name="layerRoi">The region that all overlays are normalized within.</param>
	  /// <returns>True indicates success.</returns>
    bool GenerateSvgCanvas(out string svgStr, out Imaging.Common.Roi layerRoi);

	  /// <summary>
	  /// Optional call prior to all GenerateSvg* calls that allows resolution dependent canvas scale to be generate.
	  /// Overlays should only use the same scale as the canvas.
	  /// </summary>
	  /// <param name="resolution">Resolution for Svg generation, defaults to 300.</param>
	  /// <returns>True indicates success.</returns>
    bool PrepSvgGenerate(double resolution = 300.0);

	  /// <summary>
	  /// Shifts the layout to the left or right side.
	  /// </summary>
	  /// <param name="bLeft">true, to shift to the left; otherwise, false</param>
	  /// <returns>true, if successful; otherwise, false</returns>
	  bool Shift(bool bLeft);
  }

	/// <summary>
	///     Plug-in interface for the NGLU
	/// </summary>
	public interface INGLUPlugin
	{
		/// <summary>
		///     Initialize the plug-in
		/// </summary>
		/// <returns>true, if successful; otherwise, false</returns>
		bool Init();
	}

  /// <summary>
  ///     Enum for resizing an individual region.
  /// </summary>
  public enum ReSizeRegionEnum
  {
    None,
    ReSizeRegionToCanvas,
    ReSizePortRegionsToHalfCanvas,
    ReSizePortRegionsToThirdCanvas,
    ReSizePortTo25percentLessPortRegion,
    ReSizeLandTo25percentLessLandRegion,
    ReSize25percentLessRegion, 
    ReSizeLandToPortRegion, 
    ReSizePortToLandRegion
  }

	/// <summary>
	/// Super Glue Interface
	/// </summary>
	public interface ISuperGlue
	{
		/// <summary>
		/// Perform superglue layout
		/// </summary>
		/// <param name="sggII">super glue group</param>
		/// <param name="bInternal">true, if internal; otherwise, false</param>
		/// <param name="_CanvasWidth">canvas width</param>
		/// <param name="_CanvasHeight">canvas height</param>
		/// <param name="marginDiff">margin diff</param>
		/// <param name="boundingRect">bounding rectangle</param>
		/// <param name="bEfficient">true, if efficient; otherwise, false</param>
		/// <param name="bClipping">true, if clipping; otherwise, false</param>
		/// <returns>true, if success; otherwise, false</returns>
		bool PerformSuperGlueLayout(ISuperGlueGroup sggII,
																bool bInternal,
																double _CanvasWidth,
																double _CanvasHeight,
																double marginDiff,
																RectangleF boundingRect,
																bool bEfficient = false,
																bool bClipping = false);

		/// <summary>
		/// Analyzes the single page layout
		/// </summary>
		/// <param name="width">page width</param>
		/// <param name="height">page height</param>
		/// <param name="ngluXMLPage">NGLU page</param>
		/// <param name="Regions">regions</param>
		/// <returns>the super glue group</returns>
		ISuperGlueGroup AnalyzeLayoutSingleLayout2(double width,
																	double height,
																	NGLUXMLPage ngluXMLPage,
																	List<NGLURegion> Regions);

    void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin);

		/// <summary>
		/// Gets or sets the FullBleedType
		/// </summary>
		FullBleedType FullBleedType { get; set; }

		/// <summary>
		/// Gets or sets the horizontal gutter
		/// </summary>
		double HorizontalGutter { get; set; }

		/// <summary>
		/// Gets or sets vertical gutter
		/// </summary>
		double VerticalGutter { get; set; }

		/// <summary>
		/// Get the canvas layout width
		/// </summary>
		double CanvasLayoutWidth { get; }

		/// <summary>
		/// Get the canvas layout height
		/// </summary>
		double CanvasLayoutHeight { get; }

		/// <summary>
		///     Gets or sets if Random Tilt should be used or not
		/// </summary>
		bool RandomTilt { get; set; }

		/// <summary>
		///     Gets or sets what random tilt start value is
		/// </summary>
		double RandomTiltStartRange { get; set; }

		/// <summary>
		///     Gets or sets what random tilt end value is
		/// </summary>
		double RandomTiltEndRange { get; set; }
	
		/// <summary>
		/// Gets or sets associated layoutstyle
		/// </summary>
		ILayoutStyle Layoutstyle { get; set; }
	}

	/// <summary>
	/// Super Glue Group for Regions
	/// </summary>
	public interface ISuperGlueGroup
	{
		/// <summary>
		/// Gets this groups image layout height
		/// </summary>
		double ImageLayoutHeight { get; }

		/// <summary>
		/// Gets this groups image layout width
		/// </summary>
		double ImageLayoutWidth { get; }

		/// <summary>
		/// Gets this groups cell layout height
		/// </summary>
		double CellLayoutHeight { get; }

		/// <summary>
		/// Gets this groups cell layout width
		/// </summary>
		double CellLayoutWidth { get; }

		/// <summary>
		/// Gets or sets the horizontal gutter
		/// </summary>
		double HorizontalGutter { get; set; }

		/// <summary>
		/// Gets or sets vertical gutter
		/// </summary>
		double VerticalGutter { get; set; }
	}

	/// <summary>
	/// Enum for superglue layout directed shapes
	/// </summary>
	public enum SvgShapeType
	{
		/// <summary>
		/// Circle
		/// </summary>
		Circle,

		/// <summary>
		/// Ellipse
		/// </summary>
		Ellipse,

		/// <summary>
		/// Rectangle
		/// </summary>
		Rect,

		/// <summary>
		/// Path
		/// </summary>
		Path,

		/// <summary>
		/// Polyline
		/// </summary>
		Polyline,

		/// <summary>
		/// Polygone
		/// </summary>
		Polygone
	}

	/// <summary>
	///     Interface to an NGLU textbox
	/// </summary>
	public interface INGLUTextBox
	{
		/// <summary>
		/// Gets or sets the textbox layout information
		/// </summary>
		ITextBoxLayoutInfo TextboxLayoutInfo { get; set; }

		/// <summary>
		///     Sets an attribute
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <param name="attributeValue">attribute value</param>
		void SetAttribute(string attributeName, object attributeValue);

		/// <summary>
		///     Determines if an attribute exists
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <returns>true, if attribute exists; otherwise, false</returns>
		bool HasAttribute(string attributeName);

		/// <summary>
		///     Gets an attribute
		/// </summary>
		/// <param name="attributeName">attribute name</param>
		/// <returns>the attribute</returns>
		object GetAttribute(string attributeName);

		/// <summary>
		///     Gets or sets the inner x location
		/// </summary>
		double InnerXloc { get; set; }

		/// <summary>
		///     Gets or sets the inner y location
		/// </summary>
		double InnerYloc { get; set; }

		/// <summary>
		///     Gets or sets the inner width
		/// </summary>
		double InnerWidth { get; set; }

		/// <summary>
		///     Gets or sets the inner height
		/// </summary>
		double InnerHeight { get; set; }

		/// <summary>
		///     Gets or sets the outer x location
		/// </summary>
		double OuterXloc { get; set; }

		/// <summary>
		///     Gets or sets the outer y location
		/// </summary>
		double OuterYloc { get; set; }

		/// <summary>
		///     Gets or sets the outer width
		/// </summary>
		double OuterWidth { get; set; }

		/// <summary>
		///     Gets or sets the outer height
		/// </summary>
		double OuterHeight { get; set; }

		/// <summary>
		///     Gets or sets the text rotation
		/// </summary>
		double TextRotation { get; set; }
	}

  /// <summary>
  /// Event that is raised in response to progress made within the NGLU Layout Algorithm.
  /// </summary>
  /// <param name="sender">sender</param>
  /// <param name="args">event arguments</param>
  public delegate void NGLUAlgorithmEventHandler(object sender, NGLUAlgorithmEventArgs args);
}
