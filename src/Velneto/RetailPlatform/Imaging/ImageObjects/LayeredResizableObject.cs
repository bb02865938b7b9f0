using System;
using System.Text;
using Velneto.RetailPlatform.Imaging.Common;
using Imx = Velneto.RetailPlatform.Imaging.Transforms;
using KP = Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Layered object image resizable object
	/// </summary>
    [Serializable]
	public abstract class LayeredResizableObject : LayeredMoveableObject, 
											   ILayeredResizableObject,
											   ILoadFromROXObject<ROX.LayeredResizableObject>
    {
        //	private fields
        private double mComposedWidth = 1;
        private double mComposedHeight = 1;

		public LayeredResizableObject() 
			: base()
		{
		}

        public virtual double ComposedWidth {
            get { return mComposedWidth; }
            set 
			{
				if (mComposedWidth != value)
				{
					// Must first init writable attributes if not done yet.
					InitWritableAttributes(null);
					mComposedWidth = value;
				}
			}
        }

        public virtual double ComposedHeight {
            get { return mComposedHeight; }
            set 
			{
				if (mComposedHeight != value)
				{
					// Must first init writable attributes if not done yet.
					InitWritableAttributes(null);
					mComposedHeight = value;
				}
			}
        }

        public override System.Drawing.Image GetImageForEditor(int editorMaxSize) 
		{ 
			return GetImageForEditorConstrainedToMaxSize(editorMaxSize);
        }






        /// <summary>
        /// Zoom is measured in the same units as ComposedWidth and ComposedHeight. 
        /// The aspect ratio of ScaleFactor is preserved.
        /// </summary>
        public override double ScaleFactor
        {
            get
            {
                double imgWidth = this.SourceWidth;
                double imgHeight = this.SourceHeight;

                double retVal = this.ComposedWidth;
                if (imgWidth > imgHeight)
                {
                    retVal = (ComposedWidth * imgWidth) / imgHeight;
                }
                return retVal;
            }
            set
            {
                // this is the new value we want to use
                double newSF = value;
                // these are the original dimensions
                double imgWidth = this.SourceWidth;
                double imgHeight = this.SourceHeight;
                // this is defined the aspect ratio
                double aspect;
                if (imgWidth > imgHeight)
                {
                    aspect = this.AspectRatio;
                    this.ComposedWidth = (newSF * imgHeight) / imgWidth;
                    this.ComposedHeight = this.ComposedWidth / aspect;
                }
                else
                {
                    aspect = this.AspectRatio;
                    this.ComposedWidth = newSF;
                    this.ComposedHeight = this.ComposedWidth / aspect;
                }
            }
        }

        /// <summary>
        /// The aspect ratio is not measured by integer pixels, but in floating point inches.
        /// </summary>
        public override double AspectRatio
        {
            get
            {
                if (this.ComposedHeight != 0)
                {
                    return this.ComposedWidth / this.ComposedHeight;
                }
                return 1.0;
            }
        }

		public override void InitTransforms(Imx.ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
			// Nothing to push until the writable attributes are initialized.
			if (!mWritableAttributesInitialized)
				return;

			int count = xformList.Count;
			for (int i = 0; i < count; i++)
			{
				Imx.ITransform xform = xformList.At(i);
				try
				{
					IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite selectiveBorder = xform.Xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite;
					if (selectiveBorder != null)
					{
						selectiveBorder.ComposedWidth = mComposedWidth;
						selectiveBorder.ComposedHeight = mComposedHeight;
					}
				}
				finally
				{
					xform.Release();
					xform = null;
				}
			}
            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

		public override string GetSummary(int indentCount)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.GetSummary(indentCount));

			// Compute indent
			string margin = "";
			if (indentCount > 0)
				margin = string.Format("{0," + indentCount.ToString() + "}", "");
			margin += "    ";

			// object members
			sb.Append(margin);
			sb.Append("ComposedHeight = " + ComposedHeight.ToString() + "\n");
			sb.Append(margin);
			sb.Append("ComposedWidth = " + ComposedWidth.ToString() + "\n");
			sb.Append(margin);
			sb.Append("ScaleFactor = " + ScaleFactor.ToString() + "\n");

			return sb.ToString();
		}


        /// <summary>
        /// Convert to ROX
        /// </summary>
		public override object ConvertToROXObject(ROX.Order order,
                                                       object relatedObj,
                                                       ROX.SessionData sessionData,
													   ICheckConversionCancellation check,
                                                       out ConversionErrorType err)
		{
            err = ConversionErrorType.None;

            try
            {
				if (check.ConversionCancelled == true)
				{
					err = ConversionErrorType.Cancelled;
					return null;
				}

				ROX.LayeredResizableObject roxLayeredObject = new ROX.LayeredResizableObject() 
                { 
                    LayeredMoveableObject = (ROX.LayeredMoveableObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err), 
                    ComposedHeight = this.ComposedHeight, 
                    ComposedWidth = this.ComposedWidth 
                };
				return roxLayeredObject;
			}
            catch (Exception exIn) 
            {
				Log.LogErr("Unexpected exception in LayeredResizableObject.ConvertToROXObject: {0}", exIn.ToString());
                err = ConversionErrorType.FatalError;
            }
            return null;
        }          
        /// <summary>
        /// Clears the ROX labels.
        /// </summary>
        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }
        ///<summary>
        /// Populates this instance of LayeredResizableObject from the incoming ROX data. 
        /// </summary>
        /// <param name="roxLayeredObject">ROX object containing source data</param>
        /// <param name="order">Object that contains all the image data to be passed to ROX</param>
        /// <param name="sessionData">sessionData</param>
        /// <param name="tracker">ITrackLoadProgress</param>
        public void LoadFromROXObject(ROX.LayeredResizableObject roxLayeredObject,
                                      ROX.Order order,
                                      ROX.SessionData sessionData,
                                      ITrackLoadProgress tracker)
        {
			base.LoadFromROXObject(roxLayeredObject.LayeredMoveableObject, order, sessionData, tracker);
			this.ComposedHeight = roxLayeredObject.ComposedHeight;
			this.ComposedWidth = roxLayeredObject.ComposedWidth;
        }

		#region Protected Methods

		/// <summary>
		/// Initialize the writable attributes.
		/// </summary>
		protected override void InitWritableAttributes(Imx.ITransform xform)
		{
			if (mWritableAttributesInitialized)
				return;

			bool deleteChain = false;
			try
			{
				// Get working transform
				if (xform == null)
				{
					deleteChain = true;
					xform = this.GetChain(ColorSpaceNames.Srgb8, ImageSize.ImagePreview, null);
					((IMXDIWUSERIMAGEAGGLib.IImxTransform)xform.Xform).StatusOK();
				}
				IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite composite = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite)xform.Xform;

				// Initialize all the RW members.  
				mComposedWidth = composite.ComposedWidth;
				mComposedHeight = composite.ComposedHeight;

				// Let super init their writable attributes.
				base.InitWritableAttributes(xform);
			}
			finally
			{
				// Release the chain.
				if (deleteChain && xform != null)
				{
					xform.Release();
					xform = null;
				}
			}
		}

		/// <summary>
		/// Clone member fields
		/// </summary>
		protected override void CloneMembers(ILayeredObject clone)
		{
			base.CloneMembers(clone);

			// copy our layered members to the clone (because of the way this is working, we 
			// don't want to make a new object for the clone. Instead, we are using the 
			// object that was passed in (probably in the base class call to make a clone).
			((LayeredResizableObject)clone).ComposedWidth = this.ComposedWidth;
			((LayeredResizableObject)clone).ComposedHeight = this.ComposedHeight;
		}

		#endregion
	}
}
