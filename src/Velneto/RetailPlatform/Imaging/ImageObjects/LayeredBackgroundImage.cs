/*
 * Wraps an image data supplier as the bottom layer of a layered composition. The constructor
 * measures the supplier through an sRGB transform chain to set Width and Height. Chains come from
 * GetChainForLayer, which adds exclusion names before handing the request to the supplier. By
 * default those exclusions drop the layered composite and creative compose transforms, and the
 * product-input crop is always dropped. Moving, selecting, sizing and writing the ROI all depend
 * on the supplier being an IConvertProductInput; any other supplier gives a fixed layer. The ROI
 * is read lazily from the supplier's crop edit and cached.
 */
using System;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Input;
using IMXDIWUSERIMAGEAGGLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using rox = ROX;


namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Layered Background image (User supplied background image) does most of the
	/// work necessary to have the layers feature work with a set of supplied background
	/// images.
	/// </summary>
	[Serializable()]
	public class LayeredBackgroundImage : LayeredObjectBase, ILayeredBackgroundImage
	{
		#region ILayeredBackgroundImage Members

		/// <summary>
		/// When null, GetChainForLayer adds its default composite exclusions. When set, this list
		/// is appended in place of those defaults.
		/// </summary>
		public string EditExclusions { get; private set; }

		public IImageDataSupplier Supplier { get; private set; }

		bool SupplierIsProductInput
		{
			// Only product-input suppliers allow the layer to be moved, selected, sized or to have
			// its ROI written.
			get { return this.Supplier is IConvertProductInput; }
		}

		bool SupplierHasReorientedDimensions
		{
			get
			{
				return Supplier.Orientation == Orientation.EightPointAntiClockwise ||
					   Supplier.Orientation == Orientation.EightPointClockwise;
			}
		}

		public LayeredBackgroundImage(IImageDataSupplier supplier)
			: this(supplier, null)
		{
		}


		/// <summary>
		/// Reported only while the supplier is a product input; any other supplier reads as
		/// NotSizeable.
		/// </summary>
		private Sizeability mSizeability = Sizeability.RegionOfInterest;

		public LayeredBackgroundImage(IImageDataSupplier supplier, string editExclusions)
		{
			// Assigned before measuring, because InitSourceWidthAndHeight builds its chain through
			// GetChainForLayer, which reads EditExclusions.
			EditExclusions = editExclusions;
			this.Supplier = supplier;
			// With a null supplier, Width and Height keep their default of 0.
			if (null != Supplier)
			{
				double width;
				double height;
				InitSourceWidthAndHeight(out width, out height);
				Width = width;
				Height = height;
			}
		}

		/// <summary>
		/// Returns 0 for both sizes unless the chain's head is an IImxTransform, which gives its
		/// resolution, or an IImxSource, which gives its pixel size.
		/// </summary>
		private void InitSourceWidthAndHeight(out double sourceWidth, out double sourceHeight)
		{
			sourceWidth = 0.0;
			sourceHeight = 0.0;

			ITransform xform = null;
			try
			{
				xform = GetChainForLayer(ColorSpaceNames.Srgb8, ImageSize, null);

				if (null != xform)
				{
					if (xform.Xform is IImxTransform)
					{
						IImxTransform transform = (IImxTransform)xform.Xform;

						transform.StatusOK();

						sourceWidth = transform.GetHorzResolution(0, 0);
						sourceHeight = transform.GetVertResolution(0, 0);

						// If the resolution is zero, the pixel size is scaled so its longer side
						// equals MaxSize. For example, 3000x2000 pixels with a MaxSize of 1500
						// gives a height of 1500*2000/3000 = 1000 and a width of 1500.
						if ((sourceWidth == 0) || (sourceHeight == 0))
						{
							// Assume some default
							sourceWidth = transform.GetWidth(0);
							sourceHeight = transform.GetHeight(0);

							if (sourceWidth > sourceHeight)
							{
								sourceHeight = (MaxSize * sourceHeight) / sourceWidth;
								sourceWidth = MaxSize;
							}
							else
							{
								sourceWidth = (MaxSize * sourceWidth) / sourceHeight;
								sourceHeight = MaxSize;
							}
						}
					}
					else if (xform.Xform is IImxSource)
					{
						// A plain source has no resolution, so its pixel width and height are used
						// as they are.
						IImxSource source = (IImxSource)xform.Xform;

						source.StatusOK();

						sourceWidth = source.GetWidth(0);
						sourceHeight = source.GetHeight(0);
					}
				}
			}
			finally
			{
				// The chain is released in finally, so it is freed even when a call above throws.
				if (null != xform)
				{
					xform.Release();
					xform = null;
				}
			}
		}

		#endregion

		public override int LayerGroup
		{
			// Background layers always report group 0, and the group cannot be changed.
			get { return 0; }
			set { throw new NotSupportedException(); }
		}

		public override Movability Movability
		{
			get
			{
				// A product-input supplier's layer moves by its region of interest; any other
				// supplier's layer is fixed.
				if (SupplierIsProductInput)
				{
					return Movability.RegionOfInterest;
				}
				return Movability.NotMovable;
			}
		}

		/// <summary>
		/// Unfortunately this may actually need to be altered going forward
		/// That may be as easy as declaring a virtual property overridden
		/// except in Image Layered Background Image.
		/// </summary>
		public override RenderRequest.RenderImageType RenderImageType
		{
			get
			{
				return RenderRequest.RenderImageType.ImaView;
			}
		}

		private Roi mRoi = null;

		public override Roi Roi
		{
			get
			{
				// Once read or set, the cached ROI is returned without contacting the supplier
				// again.
				if (mRoi != null)
				{
					return mRoi;
				}

				if (SupplierIsProductInput)
				{
					// Reads the crop region inside a BeginEdit/EndEdit pair closed with false; the
					// setter closes its pair with true after writing.
					IEditFormHelper f =
						((IEditImage)Supplier).BeginEdit(EditNames.CropName, false);
					mRoi = f.ReadNamedRoiParameter(ParameterNames.CropRegion);
					((IEditImage)Supplier).EndEdit(false);
				}
				else
				{
					// Other suppliers have no crop edit, so a default Roi is cached.
					mRoi = new Roi();
				}

				return mRoi;
			}

			set
			{
				// Writing is allowed only for product-input suppliers.
				if (!SupplierIsProductInput)
					throw new NotSupportedException();

				mRoi = value;

				// The new ROI is cached first and then written to the supplier's crop edit, so
				// later reads return it directly.
				IEditFormHelper f =
					((IEditImage)Supplier).BeginEdit(EditNames.CropName, false);
				f.WriteNamedRoiParameter(ParameterNames.CropRegion, mRoi);
				((IEditImage)Supplier).EndEdit(true);
			}
		}

		private Selectability mSelectability;

		public override Selectability Selectability
		{
			get
			{
				// Other suppliers always read as NotSelectable, whatever value was stored.
				if (!SupplierIsProductInput)
					return Selectability.NotSelectable;
				return mSelectability;
			}
			set
			{
				mSelectability = value;
			}
		}

		public override Sizeability Sizeability
		{
			get
			{
				if (!SupplierIsProductInput)
					return Sizeability.NotSizeable;
				return mSizeability;
			}
			set
			{
				mSizeability = value;
			}
		}

		#region ILayeredObject Members

		public override ILayeredObject Clone()
		{
			// Clone and WeakClone are the same here: a new wrapper around the same supplier.
			return WeakClone();
		}

		/// <summary>
		/// The background fills the composition, so its composed size is fixed at 1.0 by 1.0.
		/// </summary>
		public override double ComposedHeight { get { return 1.0; } set { throw new NotImplementedException(); } }
		public override double ComposedWidth { get { return 1.0; } set { throw new NotImplementedException(); } }

		/// <summary>
		/// Override the base class version of this method to always add the 
		/// layeredscene composition transform.
		/// </summary>
		/// <param name="colorSpace">The color space in which the transform chain will produce image data</param>
		/// <param name="res">The dimensions of the image produced by the chain</param>
		/// <param name="editExclusions">Transform names to not to include.</param>
		/// <returns></returns>
		public override ITransform GetChainForLayer(string colorSpace, ImageSize res, string editExclusions)
		{
			// Example: with EditExclusions null and the caller passing "X", the result is "X"
			// followed by the layered composite, composite-after-border, creative compose and
			// product-input crop names, each comma-separated. Names already present are not added
			// again.
			string editXclusions = editExclusions;
			if (EditExclusions == null)
			{
				if (!CSV.Contains(editXclusions, EditNames.LayeredCompositeName))
				{
					editXclusions += "," + EditNames.LayeredCompositeName;
				}
				if (!CSV.Contains(editXclusions, EditNames.LayeredCompositeAfterBorderName))
				{
					editXclusions += "," + EditNames.LayeredCompositeAfterBorderName;
				}
				if (!CSV.Contains(editXclusions, EditNames.CreativeComposeName))
				{
					editXclusions += "," + EditNames.CreativeComposeName;
				}
			}
			else
			{
				// A non-null EditExclusions replaces the defaults and is appended with no
				// duplicate check.
				editXclusions += "," + EditExclusions;
			}

			// The product-input crop is excluded in both branches.
			if (!CSV.Contains(editXclusions, EditNames.ProductInputCropName))
			{
				editXclusions = editXclusions + "," + EditNames.ProductInputCropName;
			}

			// The supplier must implement IRenderable, or this cast throws InvalidCastException.
			return ((IRenderable)Supplier).GetChain(colorSpace, res, editXclusions);
		}

		public override double Height { get; set; }

		public override double MaxSize
		{
			// Derived from the supplier's own width and height. It is the target for the longer
			// side in the zero-resolution fallback.
			get { return Math.Max(Supplier.Width, Supplier.Height); }
		}

		public override object Source
		{
			get
			{
				return Supplier;
			}
			set
			{
				// A value that is not an IImageDataSupplier sets Supplier to null. Width and
				// Height are not measured again.
				Supplier = value as IImageDataSupplier;
			}
		}

		public override double SourceHeight { get { return Height; } }

		public override double SourceWidth { get { return Width; } }

		public override ILayeredObject WeakClone()
		{
			// The constructor measures the supplier again, then WeakCloneMembers copies the
			// base-class members onto the new layer.
			ILayeredObject lbi = new LayeredBackgroundImage(Supplier, EditExclusions);
			WeakCloneMembers(lbi);
			return lbi;
		}

		public override double Width { get; set; }

		/// <summary>
		/// Also excludes the crop and product-input crop edits, so the ROI crop is not part of this
		/// chain. It then builds the rest through GetChainForLayer.
		/// </summary>
		public override ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
		{
			string editXclusions = editExclusions;
			if (!CSV.Contains(editXclusions, EditNames.CropName))
			{
				editXclusions = editXclusions + "," + EditNames.CropName;
			}
			if (!CSV.Contains(editXclusions, EditNames.ProductInputCropName))
			{
				editXclusions = editXclusions + "," + EditNames.ProductInputCropName;
			}
			return GetChainForLayer(colorSpace, res, editXclusions);
		}

		public override System.Drawing.Image GetImage(uint maxSize)
		{
			return ((IRenderable)Supplier).GetImage(maxSize);
		}

		public override bool SuppliesChain
		{
			get { return ((IRenderable)Supplier).SuppliesChain; }
		}
		#endregion

		/// <summary>
		/// True only when the supplier implements IEditImage, which the ROI accessors cast to.
		/// </summary>
		public bool HasEditImage
		{
			get { return Supplier is IEditImage; }
		}

		public IEditImage EditImage
		{
			get { return Supplier as IEditImage; }
		}
	}
}
