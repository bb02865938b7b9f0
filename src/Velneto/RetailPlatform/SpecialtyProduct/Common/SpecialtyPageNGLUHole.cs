/*
 * Turns a layout region's image attributes and text boxes into the image and text-box Rois that
 * this product hole and its CTS image layer use. There are two geometry paths. When
 * SimpleCTSWriter.Image supports rotation, border and shadow metadata, the layer computes the
 * rects; otherwise border widths and shadow sizes are subtracted here. Saving snapshots the input,
 * text-box geometry and layout attributes into a serializable placeholder region and keeps the
 * live region out of the serialized fields until OnSaved puts it back. Loading then renders from
 * the placeholder alone, so OnSaving must precede OnSaved, and OnLoaded expects a placeholder
 * written by an earlier save.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    using Velneto.RetailPlatform.CommonDefs;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.NGLU;
    using Velneto.RetailPlatform.ObjectServices;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// A hole bound to one region at a time. The region reference is swapped for a placeholder
    /// snapshot across save and load, so every geometry member reads whichever region is current.
    /// </summary>
    [Serializable]
    internal class SpecialtyPageNGLUHole : ProductInputHole, ISpecialtyPageNGLUHole
    {

        /// <summary>
        /// Null means the setter was never called; the getter reports false in that case.
        /// </summary>
        private bool? mIsFixedAspectRatio;
        /// <summary>
        /// The region all geometry is read from. It is serialized, so OnSaving nulls it to keep the
        /// live region out of the stream, and OnLoaded fills it with the placeholder.
        /// </summary>
        private INGLURegion mNGLURegion;
        /// <summary>
        /// Holds the live region only between OnSaving and OnSaved; being non-serialized, it is
        /// null after a load.
        /// </summary>
        [NonSerialized]
        private INGLURegion mNonSerializedNGLURegion;


        /// <summary>
        /// The region is assigned through the NGLURegion setter, so PlaceholderRgn starts null and
        /// InputStorageKey stays null until the first save.
        /// </summary>
        public SpecialtyPageNGLUHole(INGLURegion ngluRegion, double pageWidth, double pageHeight)
            : base(pageWidth, pageHeight)
        {
            if (ngluRegion == null)
            {
                throw new ArgumentNullException("ngluRegion");
            }

            this.NGLURegion = ngluRegion;
            this.Initialize();
        }

        #region ISpecialtyPageHole members
        /// <summary>
        /// With drop shadows off, the layer gets the full region rect. With them on, it gets the
        /// rect shrunk and shifted by GetImageWithBorderRoiTheOldWay to leave room for the shadow.
        /// </summary>
        protected override SimpleCTSWriter.Image CTSImageLayer
        {
            get
            {
                Roi roiToUse = new Roi(this.NGLUImageRegionRoi);

                if (EnableDropShadows)
                {
                    roiToUse = GetImageWithBorderRoiTheOldWay();
                }

                return new SimpleCTSWriter.Image(
                    roiToUse.XLoc,
                    roiToUse.YLoc,
                    roiToUse.Width,
                    roiToUse.Height,
                    EnableBorders,
                    EnableDropShadows)
                    {BorderStyleIsOuter = false}; // apply NGLU borders outside of the image frame
            }
        }

        /// <summary>
        /// Serialized snapshot of the region made in OnSaving. It is null until the first save and
        /// is cleared whenever NGLURegion is assigned.
        /// </summary>
        private PlaceholderRegion PlaceholderRgn { get; set; }

        /// <summary>
        /// Shrinks the region rect by the shadow's reach on each axis, then moves it so the freed
        /// space lies on the side the shadow direction picks. Example with offset 10, blur 4 and
        /// direction 135: |cos| and |sin| are both about 0.707, so both deltas are about 11.07.
        /// Width and height each drop by 11.07, and because 135 falls in 90–180, XLoc grows by
        /// 11.07.
        /// </summary>
        private Roi GetImageWithBorderRoiTheOldWay()
        {
            Roi roiToPlace = new Roi(this.NGLUImageRegionRoi);

            int direction = SimpleCTSWriter.Image.DefaultShadowDirection;
            double offset = SimpleCTSWriter.Image.DefaultShadowOffset;
            double blurRadius = SimpleCTSWriter.Image.DefaultShadowBlurRadius;
            // Absolute cosine and sine give the shadow's reach along each axis whatever its sign;
            // the blur radius is added on both axes.
            double directionInRadians = direction * Math.PI / 180;
            double totalHorizontalDelta = offset * Math.Abs(Math.Cos(directionInRadians)) + blurRadius;
            double totalVerticalDelta = offset * Math.Abs(Math.Sin(directionInRadians)) + blurRadius;
            roiToPlace.Width -= totalHorizontalDelta;
            roiToPlace.Height -= totalVerticalDelta;

            // normalize the direction to between 0-360
            while (direction < 0)
            {
                direction += 360;
            }
            while (direction >= 360)
            {
                direction -= 360;
            }

            // Normalizing only matters for choosing the quadrant. The deltas above are unaffected
            // because cos and sin repeat every 360 degrees. In the 0–90 quadrant the rect keeps
            // its origin, so the freed space is at the right and bottom.
            if ((direction >= 0 && direction < 90))
            {
                // down/right, do nothing
            }
            else if (direction >= 90 && direction < 180)
            {
                // Freed space is placed on the left.
                roiToPlace.XLoc += totalHorizontalDelta;
            }
            else if (direction >= 180 && direction < 270)
            {
                // Freed space is placed on the left and top.
                roiToPlace.XLoc += totalHorizontalDelta;
                roiToPlace.YLoc += totalVerticalDelta;
            }
            else if (direction >= 270 && direction < 360)
            {
                // Freed space is placed on the top.
                roiToPlace.YLoc += totalVerticalDelta;
            }

            return roiToPlace;
        }

        #endregion
        #region ISpecialtyPageLayoutHole members

        /// <summary>
        /// The region's image carries the product input; after a load this is the PlaceholderInput
        /// holding the saved reference. The 'as' cast yields null when that object is not an
        /// IProductCompoundInput.
        /// </summary>
        public override IProductCompoundInput Input
        {
            get
            {
                // GetImage is called twice; this check guards the dereference in the second call.
                if (this.NGLURegion.GetImage() == null)
                {
                    throw new Exception("NGLURegion's GetImage() returned null");
                }

                return this.NGLURegion.GetImage().ProductInput as IProductCompoundInput;
            }
            set
            {
                // The input is determined by the region, so assignment always throws.
                throw new NotSupportedException("Maybe someday you can specifically place an input in an NLGU region, but not today");
            }
        }

        /// <summary>
        /// Reads the key through placeholder region, placeholder input and object reference. It is
        /// null before any save or after NGLURegion is reassigned.
        /// </summary>
        public override string InputStorageKey
        {
            get
            {
                return this.PlaceholderRgn != null
                    ? this.PlaceholderRgn.InputStorageKey
                    : null;
            }
        }

        /// <summary>
        /// Image rect inside border and shadow. In the non-metadata path it is the border rect
        /// inset by the default border width on every side: a border rect of (10, 10, 100, 80) with
        /// border width 2 becomes (12, 12, 96, 76).
        /// </summary>
        public override Roi ImageNonNormalizedRoi
        {
            get
            {
                // A text-block hole has no image, so each of the three image Rois is an empty
                // rect.
                if (this.IsForATextBlock)
                {
                    return new Roi(0, 0, 0, 0); // Blank image Rois
                }

                if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                {
                    return this.CTSImageLayer.ImageRoi;
                }
                else
                {
                    Roi roiToPlace = new Roi(this.ImageWithBorderNonNormalizedRoi);
                
            	    if (this.EnableBorders)
            	    {
            		    roiToPlace.XLoc += SimpleCTSWriter.Image.DefaultBorderWidth;
            		    roiToPlace.YLoc += SimpleCTSWriter.Image.DefaultBorderWidth;
            		    roiToPlace.Width -= SimpleCTSWriter.Image.DefaultBorderWidth * 2.0;
            		    roiToPlace.Height -= SimpleCTSWriter.Image.DefaultBorderWidth * 2.0;
            	    }
                    return roiToPlace;
                }
            }
        }

        /// <summary>
        /// Outermost rect: image plus border plus shadow. Without metadata support it is the
        /// region's image rect unchanged, and the border and image rects are carved out of it.
        /// </summary>
        public override Roi ImageWithShadowNonNormalizedRoi
        {
            get
            {
                if (this.IsForATextBlock)
                {
                    return new Roi(0, 0, 0, 0); // Blank image Rois
                }

                if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                {
                    return this.CTSImageLayer.ImageWithShadowRoi;
                }
                else
                {
                    return this.NGLUImageRegionRoi;
                }
            }
        }

        /// <summary>
        /// Image plus border, without the shadow. In the non-metadata path the visible shadow sizes
        /// are cut from the right and bottom only, so XLoc and YLoc stay as the region's and the
        /// shadow direction is not consulted.
        /// </summary>
        public override Roi ImageWithBorderNonNormalizedRoi
        {
            get
            {
                if (this.IsForATextBlock)
                {
                    return new Roi(0, 0, 0, 0); // Blank image Rois
                }

                if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                {
                    return this.CTSImageLayer.ImageWithBorderRoi;
                }
                else
                {
                    // NGLUImageRegionRoi builds a new Roi on each call, so changing this one
                    // leaves the region's attributes untouched.
                    Roi roiToPlace = this.NGLUImageRegionRoi;
                
            	    if (this.EnableDropShadows)
            	    {
            		    roiToPlace.Width -= SimpleCTSWriter.Image.VisibleDefaultShadowSizeRight;
            		    roiToPlace.Height -= SimpleCTSWriter.Image.VisibleDefaultShadowSizeBottom;
            	    }
                    return roiToPlace;
                }
            }
        }

        /// <summary>
        /// Each of the four layout attributes is unboxed straight to double, so a stored value of
        /// another type throws InvalidCastException. A width or height below zero throws, zero
        /// passes, and the location is not checked. After a load the values come from the
        /// placeholder's dictionary.
        /// </summary>
        private Roi NGLUImageRegionRoi
        {
            get
            {
                double w = (double)this.NGLURegion.GetAttribute("ImageLayoutWidth");
                if (w < 0) { throw new Exception(string.Format("NGLURegion has a non-positive width of {0}", w)); }
                double h = (double)this.NGLURegion.GetAttribute("ImageLayoutHeight");
                if (h < 0) { throw new Exception(string.Format("NGLURegion has a non-positive height of {0}", h)); }
                double xloc = (double)this.NGLURegion.GetAttribute("ImageLayoutXloc");
                double yloc = (double)this.NGLURegion.GetAttribute("ImageLayoutYloc");

                return new Roi(xloc, yloc, w, h);
            }
        }

        /// <summary>
        /// Rois for the single text of a text-block hole, or null for an image hole. The input must
        /// have exactly one text box and the region must report the same count, or this throws. Any
        /// negative coordinate or size in the outer or inner rect also throws.
        /// </summary>
        public override ITextBoxRois TextBlockNonNormalizedRois
        {
            get
            {
                if (this.IsForAnImage == true)
                {
                    return null;
                }

                int sizeOfInputTextBoxes = this.Input.TextBoxes.Count;
                if (sizeOfInputTextBoxes != 1)
                {
                    throw new Exception(string.Format("Input's TextBoxes should have one and only one element for the text block, but it has {0}", sizeOfInputTextBoxes));
                }

                if (sizeOfInputTextBoxes != this.NGLURegion.GetNumberOfNGLUTextBox())
                {
                    throw new Exception(string.Format("NGLURegion thinks there are {0} text objects whilst the input thinks there are {1}", this.NGLURegion.GetNumberOfNGLUTextBox(), sizeOfInputTextBoxes));
                }

                INGLUTextBox ngluTextBox = this.NGLURegion.GetNGLUTextBox(0);
                if (ngluTextBox == null)
                {
                    throw new Exception("NGLURegion returned a null INGLUTextBox for the 0th text box, which should be the text for the text block");
                }

                ITextBoxRois retVal = new TextBoxRois(
                                       new Roi(ngluTextBox.OuterXloc, ngluTextBox.OuterYloc, ngluTextBox.OuterWidth, ngluTextBox.OuterHeight),
                                       new Roi(ngluTextBox.InnerXloc, ngluTextBox.InnerYloc, ngluTextBox.InnerWidth, ngluTextBox.InnerHeight));
                
                if (retVal.OuterRoi.XLoc < 0 || retVal.OuterRoi.YLoc < 0 || retVal.OuterRoi.Width < 0 || retVal.OuterRoi.Height < 0 ||
                    retVal.InnerRoi.XLoc < 0 || retVal.InnerRoi.YLoc < 0 || retVal.InnerRoi.Width < 0 || retVal.InnerRoi.Height < 0)
                {
                    throw new Exception(string.Format("NGLUTextBox returned invalid roi value(s). Outer NormalizedRoi = {0}, Inner NormalizedRoi = {1}", retVal.OuterRoi.ToString(), retVal.InnerRoi.ToString()));
                }
                return retVal;
            }
        }

        /// <summary>
        /// One caption entry per input text box, in the region's index order. A text-block hole, or
        /// a count that differs between input and region, gives an empty array rather than an
        /// error. For example, an input with 2 boxes yields two entries if the region reports 2 and
        /// none if it reports 3; a null box or any negative value still throws.
        /// </summary>
        public override ITextBoxRois[] CaptionsNonNormalizedRois
        {
            get
            {
                if (this.IsForATextBlock == true)
                {
                    return new ITextBoxRois[0];
                }

                int sizeOfInputTextBoxes = this.Input.TextBoxes.Count;
                if (sizeOfInputTextBoxes != this.NGLURegion.GetNumberOfNGLUTextBox())
                {
                    return new ITextBoxRois[0];
                }

                ITextBoxRois[] retVal = new ITextBoxRois[sizeOfInputTextBoxes];
                for (int i = 0; i < sizeOfInputTextBoxes; ++i )
                {
                    INGLUTextBox ngluTextBox = this.NGLURegion.GetNGLUTextBox(i);
                    if (ngluTextBox == null)
                    {
                        throw new Exception(string.Format("NGLURegion returned a null INGLUTextBox for index {0}", i));
                    }

                    retVal[i] = new TextBoxRois(
                                            new Roi(ngluTextBox.OuterXloc, ngluTextBox.OuterYloc, ngluTextBox.OuterWidth, ngluTextBox.OuterHeight),
                                            new Roi(ngluTextBox.InnerXloc, ngluTextBox.InnerYloc, ngluTextBox.InnerWidth, ngluTextBox.InnerHeight));

                    if (retVal[i].OuterRoi.XLoc < 0 || retVal[i].OuterRoi.YLoc < 0 || retVal[i].OuterRoi.Width < 0 || retVal[i].OuterRoi.Height < 0 ||
                        retVal[i].InnerRoi.XLoc < 0 || retVal[i].InnerRoi.YLoc < 0 || retVal[i].InnerRoi.Width < 0 || retVal[i].InnerRoi.Height < 0)
                    {
                        throw new Exception(string.Format("NGLUTextBox returned invalid roi value(s). Outer NormalizedRoi = {0}, Inner NormalizedRoi = {1}", retVal[i].OuterRoi.ToString(), retVal[i].InnerRoi.ToString()));
                    }
                }



                return retVal;
            }
        }

        /// <summary>
        /// An unset value reads as false, so a hole whose setter was never called reports a free
        /// aspect ratio.
        /// </summary>
        public override bool IsFixedAspectRatio 
        { 
            get 
            {
                return mIsFixedAspectRatio.HasValue
                    ? mIsFixedAspectRatio.Value
                    : false; // Older code had false instead of null as default, so use the same default...
            }

            set
            {
                this.mIsFixedAspectRatio = value;
            }
        }

        public override bool Captionable
        {
            get
            {
                return IsForAnImage;
            }
        }

        /// <summary>
        /// IsForAnImage and IsForATextBlock are exact opposites, both decided by whether the input
        /// has a product image. Each read goes back through Input and the region, so both throw
        /// when the region has no image.
        /// </summary>
        public override bool IsForAnImage
        {
            get
            {
                return this.Input.ProductInputImage != null;
            }
        }

        public override bool IsForATextBlock
        {
            get
            {
                return this.Input.ProductInputImage == null;
            }
        }
        #endregion

        #region SpecialtyPageNGLUHole specific members
        /// <summary>
        /// The setter rejects null and drops PlaceholderRgn, because a snapshot of the previous
        /// region no longer describes the new one. Save and load write the backing field directly,
        /// so the snapshot survives them.
        /// </summary>
        public INGLURegion NGLURegion
        {
            get { return this.mNGLURegion; }
            protected set
            {
                if (value == null)
                {
                    throw new Exception("Attempting to set a null NGLURegion");
                }

                this.mNGLURegion = value;
                this.PlaceholderRgn = null; // without an NGLURegion, this is meaningless
            }
        }

        #endregion

        #region ISpecialtyPageNGLUHole Semi-Persistance
        /// <summary>
        /// Builds a fresh PlaceholderRegion from the input, its text-box Rois and the region ID,
        /// stores the layout attributes on it, and lets it save its input reference.
        /// </summary>
        override public void OnSaving(IObjectStore store)
        {
            base.OnSaving(store);

            // An image hole contributes every caption, which may be none on a count mismatch; a
            // text-block hole contributes one entry. An empty array leaves the placeholder with
            // zero text boxes.
            this.PlaceholderRgn = new PlaceholderRegion(this.Input, this.IsForAnImage ? this.CaptionsNonNormalizedRois : new ITextBoxRois[] { this.TextBlockNonNormalizedRois }, this.mNGLURegion != null ? this.mNGLURegion.RegionID : "");

            // With metadata support the raw region rect and rotation are stored, so after load
            // CTSImageLayer recomputes the border and shadow rects from them.
            if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
            {
                PlaceholderRgn.SetAttribute("ImageLayoutWidth", NGLUImageRegionRoi.Width);
                PlaceholderRgn.SetAttribute("ImageLayoutHeight", NGLUImageRegionRoi.Height);
                PlaceholderRgn.SetAttribute("ImageLayoutXloc", NGLUImageRegionRoi.XLoc);
                PlaceholderRgn.SetAttribute("ImageLayoutYloc", NGLUImageRegionRoi.YLoc);
                PlaceholderRgn.SetAttribute("RotationAngle", NGLURegion.GetAttribute("RotationAngle"));
            }
            else
            {
                // Without metadata support the outer shadow rect is stored. For an image hole this
                // equals the region rect; for a text-block hole it is an empty rect.
                Roi roiToPlace = this.ImageWithShadowNonNormalizedRoi;
                PlaceholderRgn.SetAttribute("ImageLayoutWidth", roiToPlace.Width);
                PlaceholderRgn.SetAttribute("ImageLayoutHeight", roiToPlace.Height);
                PlaceholderRgn.SetAttribute("ImageLayoutXloc", roiToPlace.XLoc);
                PlaceholderRgn.SetAttribute("ImageLayoutYloc", roiToPlace.YLoc);
            }

            // Lets the placeholder's input reference write itself into the store.
            PlaceholderRgn.OnSaving(store);

            // Nulling the serialized field keeps the live region out of the serialized graph.
            // Every geometry member dereferences mNGLURegion, so none can be read until OnSaved
            // restores it.
            if (this.mNGLURegion != null)
            {
                mNonSerializedNGLURegion = this.mNGLURegion; // HackAttack, post save Edits needs the region still loaded
                this.mNGLURegion = null;
            }
        }

        /// <summary>
        /// Restores the live region only if OnSaving stashed one and the field is still null, then
        /// finishes the placeholder's save. PlaceholderRgn must already exist, so this has to
        /// follow OnSaving.
        /// </summary>
        override public void OnSaved()
        {
            base.OnSaved();

            if (this.mNGLURegion == null && mNonSerializedNGLURegion != null)
            {
                this.mNGLURegion = mNonSerializedNGLURegion; // HackAttack, post save Edits needs the region still loaded
                mNonSerializedNGLURegion = null;
            }

            this.PlaceholderRgn.OnSaved();
        }

        /// <summary>
        /// After deserialization the live region is absent and the stash is null. The placeholder's
        /// input reference is reloaded from the store and the placeholder becomes the region, so
        /// PlaceholderRgn must have been serialized by an earlier save.
        /// </summary>
        override public void OnLoaded(IObjectStore store)
        {
            base.OnLoaded(store);

            this.PlaceholderRgn.OnLoaded(store);
            this.mNGLURegion = this.PlaceholderRgn; // The placeholder is good enough for our rendering need
        }

        /// <summary>
        /// Text-box geometry fixed at save time. The getters return the captured values and
        /// rotation is always 0.
        /// </summary>
        [Serializable]
        private class PlaceholderTextBox : INGLUTextBox
        {
            private double mInnerHeight;
            private double mInnerWidth;
            private double mInnerXloc;
            private double mInnerYloc;
            private double mOuterHeight;
            private double mOuterWidth;
            private double mOuterXloc;
            public double mOuterYloc;
            public double mTextRotation;
            /// <summary>
            /// Parameter order is height, width, x, y for the inner rect, then the same order for
            /// the outer rect.
            /// </summary>
            public PlaceholderTextBox(double innerHeight, double innerWidth, double innerXloc, double innerYloc,
                        double outerHeight, double outerWidth, double outerXloc, double outerYloc)
            {
                this.mInnerHeight = innerHeight;
                this.mInnerWidth = innerWidth;
                this.mInnerXloc = innerXloc;
                this.mInnerYloc = innerYloc;
                this.mOuterHeight = outerHeight;
                this.mOuterWidth = outerWidth;
                this.mOuterXloc = outerXloc;
                this.mOuterYloc = outerYloc;
                this.mTextRotation = 0;
            }

            #region INGLUScriptObject members
            public object GetAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public bool HasAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public double InnerHeight
            {
                get
                {
                    return mInnerHeight;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double InnerWidth
            {
                get
                {
                    return mInnerWidth;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double InnerXloc
            {
                get
                {
                    return mInnerXloc;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double InnerYloc
            {
                get
                {
                    return mInnerYloc;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double OuterHeight
            {
                get
                {
                    return mOuterHeight;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double OuterWidth
            {
                get
                {
                    return mOuterWidth;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double OuterXloc
            {
                get
                {
                    return mOuterXloc;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double OuterYloc
            {
                get
                {
                    return mOuterYloc;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public double TextRotation
            {
                get
                {
                    return mTextRotation;
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public void SetAttribute(string attributeName, object attributeValue)
            {
                throw new System.NotImplementedException();
            }
            #endregion

            #region other INGLUScriptObject members
            public ITextBoxLayoutInfo TextboxLayoutInfo
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }
            #endregion
        }

        /// <summary>
        /// Image object kept in the snapshot. It holds only a reference to the product input and
        /// answers ProductInput, ProductInputImage, InputStorageKey and the save/load hooks from
        /// it.
        /// </summary>
        [Serializable]
        private class PlaceholderInput : INGLUImage
        {
            private ObjRef<IProductCompoundInputLayoutInfo> mProductInput;
            /// <summary>
            /// A null input leaves the reference null. ProductInput, ProductInputImage and
            /// InputStorageKey then return null, and the save/load hooks do nothing.
            /// </summary>
            public PlaceholderInput(IProductCompoundInputLayoutInfo input)
            {
                this.mProductInput = (input != null)
                                  ? new ObjRef<IProductCompoundInputLayoutInfo>(input)
                                  : null;
            }

            #region INGLUScriptObject members
            public double FitnessScore
            {
                get
                {
                    throw new System.NotImplementedException();
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }

            public object GetAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public bool HasAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public void SetAttribute(string attributeName, object attributeValue)
            {
                throw new System.NotImplementedException();
            }

            public bool WasMadeBigger
            {
                get
                {
                    throw new System.NotImplementedException();
                }
                set
                {
                    throw new System.NotImplementedException();
                }
            }
            #endregion

            #region INGLUImage members
            public ImageEdits ImageEditsObj
            {
                get { throw new System.NotImplementedException(); }
            }

            public object GetImageAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public IImageSource ImageSourceObj
            {
                get { throw new System.NotImplementedException(); }
            }

            public ProductEdits ProductEditsObj
            {
                get { throw new System.NotImplementedException(); }
            }

            /// <summary>
            /// Null when there is no input or the reference holds nothing; the hole then counts as
            /// a text block.
            /// </summary>
            public IProductInputImage ProductInputImage
            {
                get
                {
                    return (this.mProductInput != null && this.mProductInput.p != null)
                        ? this.mProductInput.p.ProductInputImage
                        : null;
                }
                // The snapshot is read-only, so assignment throws.
                set 
                {
                    throw new System.InvalidOperationException();
                }
            }

            public IProductCompoundInputLayoutInfo ProductInput
            {
                get
                {
                    return (this.mProductInput != null)
                        ? this.mProductInput.p
                        : null;
                }
                set
                {
                    throw new System.InvalidOperationException();
                }
            }

            public string ProductItemID
            {
                get { throw new System.NotImplementedException(); }
                set { throw new System.NotImplementedException(); }
            }

            public string DateTaken
            {
                get { throw new System.NotImplementedException(); }
                set { throw new System.NotImplementedException(); }
            }

            public void SetMyObject(NGLUObject ngluObj)
            {
                throw new System.NotImplementedException();
            }

            public NGLUObject GetMyObject()
            {
                throw new System.NotImplementedException();
            }

            public NGLUImage Clone()
            {
                throw new System.NotImplementedException();
            }
            #endregion

            #region other INGLUImage members
            /// <summary>
            /// Save, saved and load are forwarded to the object reference so the input is written
            /// to and restored from the store.
            /// </summary>
            public void OnSaving(IObjectStore store)
            {
                if (mProductInput != null)
                {
                    mProductInput.OnSaving(store);
                }
            }

            public void OnSaved()
            {
                if (mProductInput != null)
                {
                    mProductInput.OnSaved();
                }
            }

            public void OnLoaded(IObjectStore store)
            {
                if (mProductInput != null)
                {
                    mProductInput.OnLoaded(store);
                }
            }

            /// <summary>
            /// The reference's object ID; this is what the hole exposes as its InputStorageKey.
            /// </summary>
            public string InputStorageKey
            {
                get
                {
                    return this.mProductInput != null
                        ? this.mProductInput.ObjId
                        : null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Region snapshot that serves rendering after a load: attributes in a dictionary, one
        /// image object and a fixed list of text boxes.
        /// </summary>
        [Serializable]
        private class PlaceholderRegion : INGLURegion
        {
            /// <summary>
            /// Holds only what OnSaving writes: the four layout values and, with metadata support,
            /// RotationAngle.
            /// </summary>
            private Dictionary<string, object> mAttributes = new Dictionary<string, object>();
            private PlaceholderInput mPlaceholderInput;
            private PlaceholderTextBox[] mPlaceholderTextBoxRoisArr;
            private string mRegionID;
            /// <summary>
            /// A null or empty Rois array leaves the text-box array null, which reads as zero text
            /// boxes.
            /// </summary>
            public PlaceholderRegion(IProductCompoundInput input, ITextBoxRois[] textBoxRoisArr, string regionID)
            {
                this.RegionID = regionID;

                this.mPlaceholderInput = new PlaceholderInput(input);

                if (textBoxRoisArr != null && textBoxRoisArr.Length > 0)
                {
                    this.mPlaceholderTextBoxRoisArr = new PlaceholderTextBox[textBoxRoisArr.Length];
                    for (int i = 0; i < textBoxRoisArr.Length; ++i)
                    {
                        this.mPlaceholderTextBoxRoisArr[i] = new PlaceholderTextBox(
                            textBoxRoisArr[i].InnerRoi.Height,
                            textBoxRoisArr[i].InnerRoi.Width,
                            textBoxRoisArr[i].InnerRoi.XLoc,
                            textBoxRoisArr[i].InnerRoi.YLoc,
                            textBoxRoisArr[i].OuterRoi.Height,
                            textBoxRoisArr[i].OuterRoi.Width,
                            textBoxRoisArr[i].OuterRoi.XLoc,
                            textBoxRoisArr[i].OuterRoi.YLoc);
                    }
                }
            }

            #region INGLUScriptObject members
            public object GetAttribute(string attributeName)
            {
                // A key never set throws KeyNotFoundException from the dictionary, so only
                // attributes written in OnSaving can be read back.
                return this.mAttributes[attributeName];
            }

            public INGLUImage GetImage()
            {
                return this.mPlaceholderInput;
            }

            public INGLUTextBox GetNGLUTextBox(int index)
            {
                // Rejects negative or past-the-end indices, and any index when no text boxes were
                // saved.
                if (this.mPlaceholderTextBoxRoisArr == null || index < 0 || index >= this.mPlaceholderTextBoxRoisArr.Length)
                {
                    throw new ArgumentOutOfRangeException("index", string.Format("requested index {0} but mPlaceholderTextBoxRoisArr had {1} elements", index, mPlaceholderTextBoxRoisArr == null ? "no" : mPlaceholderTextBoxRoisArr.Length.ToString()));
                }

                return this.mPlaceholderTextBoxRoisArr[index];
            }

            public int GetNumberOfNGLUTextBox()
            {
                return this.mPlaceholderTextBoxRoisArr != null
                    ? this.mPlaceholderTextBoxRoisArr.Length
                    : 0;
            }

            #endregion

            #region other INGLURegion members
            public NGLUObject GetMyObject()
            {
                throw new System.NotImplementedException();
            }

            public ISource GetSource()
            {
                throw new System.NotImplementedException();
            }

            // a placeholder region was laid out by no style
            public Velneto.RetailPlatform.Styles.ILayoutStyle LayoutStyle
            {
                get { return null; }
            }

            public bool HasAttribute(string attributeName)
            {
                throw new System.NotImplementedException();
            }

            public string RegionID
            {
                get
                {
                    return this.mRegionID;
                }
                set
                {
                    this.mRegionID = value;
                }
            }

            /// <summary>
            /// Overwrites any earlier value stored under the same key.
            /// </summary>
            public void SetAttribute(string attributeName, object attributeValue)
            {
                this.mAttributes[attributeName] = attributeValue;
            }
            #endregion

            #region helper functions
            /// <summary>
            /// Forwards the hole's save, saved and load calls to the wrapped input.
            /// </summary>
            public void OnSaving(IObjectStore store)
            {
                if (this.mPlaceholderInput != null)
                {
                    this.mPlaceholderInput.OnSaving(store);
                }
            }

            public void OnSaved()
            {
                if (this.mPlaceholderInput != null)
                {
                    this.mPlaceholderInput.OnSaved();
                }
            }

            public void OnLoaded(IObjectStore store)
            {
                if (this.mPlaceholderInput != null)
                {
                    this.mPlaceholderInput.OnLoaded(store);
                }
            }

            /// <summary>
            /// Null only when there is no input wrapper; otherwise the wrapper's key, which is
            /// itself null for a null input.
            /// </summary>
            public string InputStorageKey
            {
                get
                {
                    return this.mPlaceholderInput != null ? this.mPlaceholderInput.InputStorageKey : null;
                }
            }
            #endregion
        }
        #endregion
    }
}
