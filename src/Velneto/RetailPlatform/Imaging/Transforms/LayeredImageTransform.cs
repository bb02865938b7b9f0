using System;
using System.Runtime.InteropServices;

using Velneto.RetailPlatform.Logging;
using ImxTransform = IMXDIWUSERIMAGEAGGLib.IImxTransform;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using Input;
    using Common;

    [CLSCompliant(false)]
    public class LayeredImageTransform : LayeredObjectTransform
    {
        /// <summary>
        /// Grayscale image provided by the input, such as an untinted product image
        /// If the input provides grayscale data, this is the transform that provides
        /// it.  If the input provides RGBA data, then this is the transform that converts
        /// it to grayscale.
        /// </summary>
        private ITransform mInputImageXform;
        /// <summary>
        /// Null if the input image has an alpah channel embedded in it, otherwise, this
        /// is the transform that provides the alpha channel (such as the tint band)
        /// </summary>
        private ITransform mInputMaskXform;
        /// <summary>
        /// Non-null only when "mInputImageXform" provides RGB or RGBA output, so the this
        /// is the transform that talks to the input renderable object, and mInputImageXform
        /// gets data from this transform, so a <see cref="LayerPreviewTransform"/> can be used
        /// to show the input image without any masking applied to it
        /// </summary>
        private ITransform mRGBAImageXform;

        public LayeredImageTransform(object xform, int precedence, string[] inColorSpaces, string outColorSpace) : base(xform, precedence, inColorSpaces, outColorSpace)
        {
        }

        protected override void OnReturnToPool()
        {
            if (mXform != null)
            {
                IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg agg = mXform as IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg;
                if (agg != null)
                {
                    try
                    {
                        agg.ForegroundSource = "";
                        agg.MaskSource = "";
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Should be called when you're completely done with the input image and you're
        /// transform/render chain.  This method releases the input image xforms so
        /// the transform pool can recycle this transform.
        /// </summary>
        public void ReleaseInputImageTransforms ()
        {
            if (mInputImageXform != null)
            {
                mInputImageXform.Release();
                mInputImageXform = null;
            }
            if (mInputMaskXform != null)
            {
                mInputMaskXform.Release();
                mInputMaskXform = null;
            }
            if (mRGBAImageXform != null)
            {
                mRGBAImageXform.Release();
                mRGBAImageXform = null;
            }
        }

        /// <summary>
        /// Gathers input chains from the transform pool using user-provided input and applies certain
        /// transforms that may be configured in .cfg/.ini files to the input image, such as color-space
        /// conversion.  Call this method before you call InitInputImageTransforms
        /// </summary>
        /// <param name="colorSpace">The color space of the image after conversion</param>
        /// <param name="res">The required dpi of the image passed back by the chain</param>
        /// <param name="editExclusions">Strings that identify which edits to exclude when getting the chain</param>
        /// <param name="inputImage">
        /// The input image or photo from the portrait.  Can be datatype RGB or RGBA, or it could be float
        /// grayscale image (such as the product when the render mode is TintGray or just plain grayscale)
        /// </param>
        public void GetInputImageTransforms (IRenderable inputImage, string colorSpace, ImageSize res, string editExclusions)
        {
            // there is going to be another chain comming, so we need to disconnect
            // the last one
            ReleaseInputImageTransforms();

            if (inputImage == null)
            {
                // nothin' more we can do...
                return;
            }

            IRenderable2 renderable = inputImage as IRenderable2;
            if (renderable != null)
            {
                mInputImageXform = renderable.GetChain2(colorSpace, res, editExclusions, ChainSourceType.UserExpectingMask);

                if (mInputImageXform != null)
                {
                    IMXDIWUSERIMAGEAGGLib.ImxColorSpace inColorSpace = IMXDIWUSERIMAGEAGGLib.ImxColorSpace.ImxCSRGB;
                    string mInputImageControlName = "";
                    if (mInputImageXform.Xform is IMXDIWUSERIMAGEAGGLib.IImxTransform)
                    {
                        inColorSpace = ((IMXDIWUSERIMAGEAGGLib.IImxTransform)mInputImageXform.Xform).GetColorSpace(0);
                        mInputImageControlName = ((IMXDIWUSERIMAGEAGGLib.IImxTransform)mInputImageXform.Xform).ControlName();
                    }
                    else if (mInputImageXform.Xform is IMXCOMIMAGESOURCECTRLLib.IImxSource)
                    {
                        inColorSpace = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)mInputImageXform.Xform).GetColorSpace(0);
                        mInputImageControlName = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)mInputImageXform.Xform).ControlName();
                    }

                    if (IsAlphaColorSpace(inColorSpace))
                    {
                        SplitRGBImageData(mInputImageControlName);
                    }
                    else
                    {
                        // make sure there is no leftover from previous chain
                        mRGBAImageXform = null;

                        // we're expecting a mask, but the input image does not have one, so
                        // go to the renderable and ask for it...
                        mInputMaskXform = renderable.GetChain2(colorSpace, res, editExclusions, ChainSourceType.Mask);
                    }
                }
            }
            else if (inputImage != null)
            {
                mInputImageXform = inputImage.GetChain(colorSpace, res, editExclusions);
            }
        }

        /// <summary>
        /// Called by a LayeredObjectPortLayer inside of its Apply method.  In this method, the names
        /// of the images that were provided by the user are retreived, then plugged into the UserInputImage
        /// transform nodes
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        /// <param name="editExclusions"></param>
        public void InitInputImageTransforms (ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg agg = null;
            int n = xformList.Count;
            for (int i=0; i<n; ++i)
            {
                ITransform t = xformList.At (i);
                agg = t.Xform as IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg;
                if (agg != null)
                {
                    i = n;      // to break the loop even though the next command can handle a nul
                }
                t.Release();
                t = null;
            }
            if (agg == null)
            {
                return;
            }

            if (mInputImageXform == null)
            {
                return;
            }

            // the user image aggregate has an input (perhaps this is where it gets the name of the input image file from the INE
            // similarly, if the user image aggregate has a mask input (such as the tint band, it may override that here)
            string controlName = "";
            ImxTransform t0 = mInputImageXform.Xform as ImxTransform;
            if (t0 != null)
            {
                controlName = t0.ControlName();
            }
            else
            {
                IMXCOMIMAGESOURCECTRLLib.IImxSource s = mInputImageXform.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource;
                if (s != null)
                {
                    controlName = s.ControlName();
                }
            }
            if (0 < controlName.Length)
            {
                agg.ForegroundSource = controlName;
            }
            if (mInputMaskXform != null)
            {
                controlName = "";
                ImxTransform t1 = mInputMaskXform.Xform as ImxTransform;
                if (t1 != null)
                {
                    controlName = t1.ControlName();
                }
                else
                {
                    IMXCOMIMAGESOURCECTRLLib.IImxSource s = mInputMaskXform.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource;
                    if (s != null)
                    {
                        controlName = s.ControlName();
                    }
                }
                if (0 < controlName.Length)
                {
                    agg.MaskSource = controlName;
                }
            }

        }

        private bool IsAlphaColorSpace(IMXDIWUSERIMAGEAGGLib.ImxColorSpace imxColorSpace)
        {
            return (imxColorSpace == IMXDIWUSERIMAGEAGGLib.ImxColorSpace.ImxCSRGBA);
        }

        private void SplitRGBImageData(string controlName)
        {
            mRGBAImageXform = mInputImageXform;
            mInputImageXform = TransformPool.CheckOut("ChannelSelect_RGB");
            if (mInputImageXform != null)
            {
                ((ImxTransform)mInputImageXform.Xform).ImageSource = controlName;
            }

            mInputMaskXform = TransformPool.CheckOut("ChannelSelect_LUM");
            if (mInputMaskXform != null)
            {
                ((ImxTransform)mInputMaskXform.Xform).ImageSource = controlName;
            }
        }
    }
}
