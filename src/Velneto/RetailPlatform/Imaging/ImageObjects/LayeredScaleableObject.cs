/*
 * Adds a scale factor and a read-only composed width and height to a moveable layer, and keeps
 * them in step with a fixed-aspect-ratio composite transform. The composed size has no public
 * setter. It is read from the transform in InitReadOnlyAttributes or restored directly from a ROX
 * object. The scale factor moves both ways: InitWritableAttributes reads it from the transform,
 * and InitTransforms writes it back into each matching transform. Setting ScaleFactor clears the
 * read-only flag and re-runs InitAttributes. Cloning, summaries and ROX conversion carry the same
 * three values, and each delegates to the base class first for the inherited state.
 */
using System;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable()]
    abstract public class LayeredScaleableObject : LayeredMoveableObject, ILoadFromROXObject<ROX.LayeredScaleableObject>
    {
        /// <summary>
        /// The transform's scale factor replaces this value in InitWritableAttributes. The 0.5 only
        /// holds until then, or until a subclass sets its own.
        /// </summary>
        protected double mScaleFactor = 0.5;
        /// <summary>
        /// The composed size starts at 1 by 1. It changes only when InitReadOnlyAttributes reads it
        /// from the transform or LoadFromROXObject writes the fields directly.
        /// </summary>
        private double mComposedWidth = 1;
        private double mComposedHeight = 1;

        public LayeredScaleableObject()
        {
            // mScaleFactor Default value is different for all subclasses derived from LayeredScaleableObject
            // So its better to set its value in the subclass rather than here

            mComposedWidth = 1;
            mComposedHeight = 1;
        }

        #region From LayeredPositionableObject
        // Readonly property
        public override double ComposedWidth
        {
            get { return mComposedWidth; }
        }

        // Readonly property 
        public override double ComposedHeight
        {
            get { return mComposedHeight; }
        }
        
        #endregion
        #region From LayeredScaleableObject
        public override double ScaleFactor
        {
            get
            {
                return mScaleFactor;
            }
            set
            {
                // An equal value returns early, so assigning the same scale factor again does not
                // start another InitAttributes pass.
                if (mScaleFactor != value)
                {
                    mScaleFactor = value;
                    // Since we had a change, we need to re-generated the readonly attributes.
                    mReadOnlyAttributesInitialized = false;
                    // The writable attributes are still okay unless they
                    // change the rotation or something else.
                    InitAttributes();
                }
            }
        }
        #endregion
        #region From LayeredScaleableObject
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Until the writable attributes have been read, mScaleFactor may still hold the
            // constructor default. The method then returns without touching any transform and
            // without calling the base InitTransforms.
            if (!mWritableAttributesInitialized)
            {
                return;
            }

            int nCount = xformList.Count;
            for (int i = 0; i < nCount; i++)
            {
                ITransform xform = xformList.At(i);

                try
                {
                    // Only transforms that expose the fixed-aspect-ratio interface receive the
                    // scale factor. Others are skipped, but they still reach the release below.
                    IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio ekCrop = xform.Xform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
                    if (ekCrop != null)
                    {
                        ekCrop.ScaleFactor = mScaleFactor;

                    }
                }
                finally
                {
                    // Each transform obtained from At is released here, whether the cast failed or
                    // the assignment threw.
                    xform.Release();
                    xform = null;
                }
            }

            base.InitTransforms(xformList, sourceRes, editExclusions);
        }
        #endregion // LayeredScaleableObject
        #region From LayeredObject

        public override string GetSummary(int indentCount)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(base.GetSummary(indentCount));

            string indentString = "";
            if (indentCount > 0)
            {
                // An alignment format pads an empty string to indentCount spaces. For 2 the format
                // is "{0,2}", which gives two spaces; four more are appended next, so each field
                // line starts six columns in.
                indentString = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            indentString += "    ";

            sb.Append(indentString);
            sb.Append("ComposedHeight = " + ComposedHeight.ToString() + "\n");
            sb.Append(indentString);
            sb.Append("ComposedWidth = " + ComposedWidth.ToString() + "\n");
            sb.Append(indentString);
            sb.Append("ScaleFactor = " + ScaleFactor.ToString() + "\n");

            return sb.ToString();
        }

        #endregion // LayeredObject

        #region From InitAttributes

        ///
        /// InitAttributes - This method takes a transform and gets the
        /// appropriate image information from it.
        /// 
        protected override void InitReadOnlyAttributes(ITransform xform)
        {

            // Runs at most once until the ScaleFactor setter clears the flag again.
            if (mReadOnlyAttributesInitialized)
                return;

            bool bXformIsLocal = false;


            try
            {
                // When the caller passes no transform, a local sRGB chain is built and checked
                // with StatusOK. bXformIsLocal makes the finally block release only this local
                // chain and never the caller's transform.
                if (xform == null)
                {
                    bXformIsLocal = true;
                    // Get the sRGB image chain.
                    xform = GetChain(ColorSpaceNames.Srgb8, this.ImageSize, null);
                    ((IMXDIWGRAPHICCOMPOSEAGGLib.IImxTransform)xform.Xform).StatusOK();
                }

                // This is a hard cast, so a chain whose transform lacks the fixed-aspect-ratio
                // interface throws InvalidCastException here.
                IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio ekCrop = (IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio)xform.Xform;

                // With no source, the composed size keeps its previous value, which is 1 by 1 on a
                // new object.
                if (this.Source != null)
                    ekCrop.GetComposedSize(ref mComposedWidth, ref mComposedHeight);

                base.InitReadOnlyAttributes(xform);

            }
            finally
            {
                if (bXformIsLocal && xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
        }

        /// InitAttributes - This method takes a transform and gets the
        /// appropriate image information from it.
        /// 
        protected override void InitWritableAttributes(ITransform xform)
        {
            if (mWritableAttributesInitialized)
                return;

            bool bXformIsLocal = false;

            try
            {
                if (xform == null)
                {
                    bXformIsLocal = true;
                    // Get the sRGB image chain.
                    xform = GetChain(ColorSpaceNames.Srgb8, this.ImageSize, null);
                    ((IMXDIWGRAPHICCOMPOSEAGGLib.IImxTransform)xform.Xform).StatusOK();
                }

                IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio ekCrop = (IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio)xform.Xform;

                // The transform's scale factor overwrites whatever default the subclass
                // constructor set.
                mScaleFactor = ekCrop.ScaleFactor;

                base.InitWritableAttributes(xform);
            }
            finally
            {
                if (bXformIsLocal && xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
        }
        #endregion // InitAttributes

        #region ILayeredObject copy helpers

        protected override void CloneMembers(ILayeredObject clone)
        {
            base.CloneMembers(clone);
            // The clone must implement IEditableLayer, or this cast throws.
            IEditableLayer editClone = (IEditableLayer)clone;
            editClone.ScaleFactor = ScaleFactor;
        }

        #endregion

        #region Serialization Helpers


        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;
            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.AbortedByUser;
                    return null;
                }

                ROX.LayeredScaleableObject roxLayeredScaleableObject = new ROX.LayeredScaleableObject();
                // The inherited moveable-object fields are nested inside the ROX object. From this
                // point err holds whatever the base conversion reported.
                roxLayeredScaleableObject.LayeredMoveableObject = (ROX.LayeredMoveableObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                roxLayeredScaleableObject.ComposedHeight = ComposedHeight;
                roxLayeredScaleableObject.ComposedWidth = ComposedWidth;
                roxLayeredScaleableObject.ScaleFactor = ScaleFactor;

                return roxLayeredScaleableObject;
            }
            catch (System.Exception e)
            {
                // Any exception is logged, and the caller gets null with UnknownError instead of
                // an exception.
                Log.LogErr("Unexpected exception in LayeredScaleableObject.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.UnknownError;
            }
            return null;
        }

        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }

        public void LoadFromROXObject(ROX.LayeredScaleableObject roxLayeredObject, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(roxLayeredObject.LayeredMoveableObject, order, sessionData, tracker);

            // The composed size is readonly, so the fields are set directly
            mComposedHeight = roxLayeredObject.ComposedHeight;
            // These fields are written directly because there is no setter. If the loaded scale
            // factor differs from the current one, the setter below then clears the read-only flag
            // and runs InitAttributes.
            mComposedWidth = roxLayeredObject.ComposedWidth;
    
            this.ScaleFactor = roxLayeredObject.ScaleFactor;
        }
        #endregion

    }
}
