/*
 * Turns one asset reference from an order document into image edit settings for a product. The
 * constructor turns the reference's rotation enum into degrees. GetProductEdits then builds a
 * ProductEdits around the asset's image source and adds a reorient edit first and a crop edit
 * second. The crop region comes from optional pixel bounds per axis, is clipped to the image and
 * is stored as fractions of the image size. Crop-to-fill versus pad-to-fit comes from the
 * reference's aspect-ratio setting, or from the constructor default when that setting is absent.
 * Errors are logged through a logger that is created on first use unless a caller supplies one.
 */
using System;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.ISIXML;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class AssetReference
    {
        //=======================================================================
        //          Public properties, methods, and constructor
        //=======================================================================

        //-----------------------------------------------------------------------
        public AssetReference(  AssetIDType assetRef,
                                Asset       theAsset,
                                string      productIdentifier,
                                int         inputIndex,
                                bool        cropToFill)
        {
            mAssetRef = assetRef;
            TheAsset = theAsset;
            mProductIdentifier = productIdentifier;
            mInputIndex = inputIndex;
            mCropToFillDefault = cropToFill;

            // Turns the rotation enum into degrees, so mRotation starts as 0, 90, 180 or 270; any
            // other enum value makes the constructor throw.
            switch (mAssetRef.AssetRotation)
            {
                case AssetRotationType.eNA:
                    mRotation = 0; break;
                case AssetRotationType.e90: 
                    mRotation = 90; break;
                case AssetRotationType.e180: 
                    mRotation = 180; break;
                case AssetRotationType.e270: 
                    mRotation = 270; break;
                default:
                    throw new Exception("Unrecognized value " + mAssetRef.AssetRotation.ToString() + "for AssetRotationType");
            }
        }

        //-----------------------------------------------------------------------
        public bool IsImage
        {
            get { return TheAsset.IsImage; }
        }

        //-----------------------------------------------------------------------
        public IConvertProductInput GetSource(InputMedia mediaObj, LoggingHelper log)
        {
            // The cast throws InvalidCastException if the asset's source does not implement
            // IConvertProductInput.
            return (IConvertProductInput)TheAsset.GetSource(mediaObj, log);
        }

        //-----------------------------------------------------------------------
        public ProductEdits GetProductEdits(InputMedia mediaObj, LoggingHelper log)
        {
            // Any failure inside the try is logged and turns into a null result, so callers must
            // treat null as "no edits could be built".
            try
            {
                // A logger passed in replaces the current one for this and all later calls; with
                // null, the existing or lazily created logger is kept.
                if (log != null)
                    Log = log;

                // The cast to ImageSource throws for a source that is not an image, which lands in
                // the catch below.
                ImageSource si = (ImageSource)TheAsset.GetSource(mediaObj, log); // throws

                ImageEdits  ei = new ImageEdits(si);
                ProductEdits pe = new ProductEdits(ei);

                // Rotation is added before cropping, and the crop region is later given the same
                // Rotation so both edits agree.
                ApplyRotation(si, ei, pe);
                ApplyCropping(si, ei, pe);
                
                return pe; // Success!
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception when applying edits to asset \"{0}\": {1}", TheAsset.Path, ex.ToString());
            }

            return null;
        }

        //-----------------------------------------------------------------------
        public int Rotation
        {
            get { return mRotation; }
        }

        //-----------------------------------------------------------------------
        // Add <angle> to the current rotation, keeping the angle in [0,360)
        public void Rotate(int angle)
        {
            // Values from 0 to 270 are left as they are, so only results outside that range are
            // wrapped. For example, 270 + 180 = 450 becomes 90, and 0 - 90 = -90 becomes ((-90 %
            // 360) + 360) % 360 = 270. A step that is not a multiple of 90 leaves an angle that
            // Angle2Orientation rejects.
            mRotation += angle;
            if (mRotation > 270 || mRotation < 0)
                mRotation = ((mRotation % 360) + 360) % 360;
        }

        //-----------------------------------------------------------------------
        public bool IsPlaceHolder
        {
            get { return TheAsset.IsPlaceHolder; }
        }

        //=======================================================================
        //          Private members
        //=======================================================================

        public Asset TheAsset;
        private AssetIDType mAssetRef;
        private string      mProductIdentifier;
        private int         mInputIndex;
        private int         mRotation;
        private bool        mCropToFillDefault;
        /// <summary>
        /// Backing store for Log; set by GetProductEdits or created lazily by the Log getter.
        /// </summary>
        private LoggingHelper   mLog;

        //-----------------------------------------------------------------------
        private LoggingHelper Log
        {
            get
            {
                // Lazy creation means logging works even when no caller has ever supplied a
                // logger.
                if (mLog == null)
                    mLog = new LoggingHelper("ISIOrderConverter");
                return mLog;
            }
            set
            {
                mLog = value;
            }
        }

        //-----------------------------------------------------------------------
        private void ApplyRotation(ImageSource si, ImageEdits ei, ProductEdits pe)
        {
            // A zero rotation adds no reorient edit at all, which differs from writing an edit
            // with Normal orientation.
            if (Rotation != 0)
            {
                IEditFormHelper eh = pe.BeginEdit(EditNames.ReorientName, false);
                eh.WriteNamedOrientationParameter(
                    ReorientHelper.parmOrientation, 
                    Angle2Orientation(Rotation));
                pe.EndEdit(true);
            }
        }

        //-----------------------------------------------------------------------
        private Orientation Angle2Orientation(int degrees)
        {
            // Maps 90 to CCW90 and 270 to CW90. Any angle other than 0, 90, 180 or 270 throws;
            // through GetProductEdits that is logged and yields null.
            switch (degrees)
            {
                case 0:     return Orientation.Normal;
                case 90:    return Orientation.CCW90;
                case 180:   return Orientation.Inverted;
                case 270:   return Orientation.CW90;
            }
            throw new Exception("AssetReference.Angle2Orientation cannot convert angle " + degrees.ToString() + " to an Orientation enum value");
        }

        //-----------------------------------------------------------------------
        private void ApplyCropping(ImageSource si, ImageEdits ei, ProductEdits pe)
        {
            // When ExplicitCrop is true, a crop region is written, plus the pad flag from
            // PadToFit. When it is false, a crop edit is still written only to request the full
            // image if padding is wanted. Otherwise no crop edit is written.
            if (ExplicitCrop) // If the 'croppingType' attribute is missing or equal to something other than "No": p.881f3.1
            {
                // The maximum source resolution is the pixel space that the bounds from the order
                // are read against.
                int imgW = si.MaxHorizontalResolution;
                int imgH = si.MaxVerticalResolution;
                double roiX, roiW, roiY, roiH;
                // If either axis fails validation, the method returns without adding any crop
                // edit, so even the pad-to-fit flag is dropped for that asset.
                if (!CalculateHorizontalRoi(imgW, out roiX, out roiW))
                    return;
                if (!CalculateVerticalRoi(imgH, out roiY, out roiH))
                    return;

                Roi roi = new Roi(roiX, roiY, roiW, roiH);
                // The region is computed in unrotated image coordinates and then given the same
                // Rotation that ApplyRotation wrote.
                roi.Rotate(Rotation);

                IEditFormHelper eh = pe.BeginEdit(EditNames.CropName, false);
                eh.WriteNamedRoiParameter(
                    CropHelper.parmCropRegion, 
                    roi);
                eh.WriteNamedBoolParameter(
                    CropHelper.parmPrintFullImage, 
                    PadToFit);
                pe.EndEdit(true);
            }
            else if (PadToFit)
            {
                IEditFormHelper eh = pe.BeginEdit(EditNames.CropName, false);
                eh.WriteNamedBoolParameter(
                    CropHelper.parmPrintFullImage, 
                    true);
                pe.EndEdit(true);
            }
        }

        //-----------------------------------------------------------------------
        // NOTE THAT this method asumes the assetRef's initial rotation has been applied to
        // the image, i.e., we call this method with asset ref rotation of 0
        // See pp.893
        // If have non-zero rotation to apply, must match that rotation.
        // Rotation value should be set before calling this method.
        bool CalculateHorizontalRoi(int imgW, out double roiX, out double roiW)
        {
            // The out values are zeroed first so they are defined on every early false return.
            roiX = 0;
            roiW = 0;

            // Get and validate x1, x2 and w values (if they are
            // videoImageCropping is AssetLabCropping element in XML
            int x1 = String2Int(mAssetRef.AssetLabCropping.x1, "AssetLabCropping.x1", Int32.MinValue);
            int x2 = String2Int(mAssetRef.AssetLabCropping.x2, "AssetLabCropping.x2", Int32.MinValue);
            int w = String2Int(mAssetRef.AssetLabCropping.w, "AssetLabCropping.w", Int32.MinValue);
            
            // Create a bit-mapped index representing which values we got
            int provided = ((x1 == Int32.MinValue) ? 0 : 1) + 
                           ((x2 == Int32.MinValue) ? 0 : 2) + 
                           ((w  == Int32.MinValue) ? 0 : 4);

            // Calculate x and w based on the provided values
            switch (provided) 
            {
                case 5: // x1 && w:
                    // With x1 = 100 and w = 200, the region starts at 100 and is 200 wide.
                    roiX = x1; 
                    roiW = w;
                    break;
                case 3:  // x1 && x2
                    roiX = x1; 
                    // The bounds are inclusive, hence the +1: x1 = 100 and x2 = 299 give a width
                    // of 200.
                    roiW = x2 - x1 + 1;
                    break;
                case 6:  // x2 && w
                    // The region ends at x2 inclusive: x2 = 499 and w = 200 give roiX = 300.
                    roiX = (x2 + 1) - w; 
                    roiW = w;
                    break;
                case 7:  // x1 && x2 && w
                    // When all three are given, x2 is not used and x1 with w decides the region.
                    roiX = x1; 
                    roiW = w;
                    break;
                case 1:  // x1
                    roiX = x1; 
                    roiW = imgW - x1;
                    break;
                case 2:  // x2
                    roiX = 0; 
                    roiW = x2 + 1;
                    break;
                case 4:  // w
                    // A width on its own is centered: imgW = 1000 and w = 400 give roiX = 300. If
                    // w is larger than the image, roiX goes negative and is clipped below.
                    roiX = (imgW - w) / 2.0; 
                    roiW = w;
                    break;
                case 0:  // nothing
                    roiX = 0; 
                    roiW = imgW;
                    break;
            }
        
            // Validate our roi values
            if (roiX >= imgW)
            {
                Log.LogErr("Invalid AssetLabCropping values (x1 = {0}) (x2 = {1}) (w = {2}) (imgW = {3}):  (roiX [{4}] >= imgW [{5}])",
                    x1 == Int32.MinValue ? "unspecified" : x1.ToString(),
                    x2 == Int32.MinValue ? "unspecified" : x2.ToString(),
                    w == Int32.MinValue ? "unspecified" : w.ToString(),
                    imgW, roiX, imgW);
                return false;
            }
            if (roiW <= 0)
            {
                Log.LogErr("Invalid AssetLabCropping values (x1 = {0}) (x2 = {1}) (w = {2}) (imgW = {3}):  (roiW [{4}] <= 0)",
                    x1 == Int32.MinValue ? "unspecified" : x1.ToString(),
                    x2 == Int32.MinValue ? "unspecified" : x2.ToString(),
                    w == Int32.MinValue ? "unspecified" : w.ToString(),
                    imgW, roiW);
                return false;
            }
            if ((roiX + roiW) <= 0)
            {
                Log.LogErr("Invalid AssetLabCropping values (x1 = {0}) (x2 = {1}) (w = {2}) (imgW = {3}):  ((roiX [{4}] + roiW [{5}]) <= 0)",
                    x1 == Int32.MinValue ? "unspecified" : x1.ToString(),
                    x2 == Int32.MinValue ? "unspecified" : x2.ToString(),
                    w == Int32.MinValue ? "unspecified" : w.ToString(),
                    imgW, roiX, roiW);
                return false;
            }

            // Partial overlaps are clipped rather than rejected. With roiX = -50 and roiW = 200,
            // the result is roiX = 0 and roiW = 150.
            if (roiX < 0)
            {
                roiW = roiW + roiX; // subtract x
                roiX = 0;
            }
            // With x1 = 900, w = 200 and imgW = 1000, the width is cut to 100.
            if ((roiX + roiW) > imgW)
            {
                roiW = imgW - roiX;
            }

            // Results are fractions of the width, so x = 100 and w = 200 on a 1000-pixel image
            // become 0.1 and 0.2.
            roiX = roiX / imgW; // convert from pixel location to percent of image width
            roiW = roiW / imgW; //  ditto

            return true;
        }
        
        //-----------------------------------------------------------------------
        // NOTE THAT this method asumes the assetRef's initial rotation has been applied to
        // the image, i.e., we call this method with asset ref rotation of 0
        // See pp.893
        // If have non-zero rotation to apply, must match that rotation.
        // Rotation value should be set before calling this method.
        bool CalculateVerticalRoi(int imgH, out double roiY, out double roiH)
        {
            // Same scheme as CalculateHorizontalRoi, with y1, y2 and h against the image height;
            // the out values are zeroed for the early false returns.
            roiY = 0;
            roiH = 0;

            // Get and validate y1, y2 and h values
            // videoImageCropping is AssetLabCropping in POET
            int y1 = String2Int(mAssetRef.AssetLabCropping.y1, "AssetLabCropping.y1", Int32.MinValue);
            int y2 = String2Int(mAssetRef.AssetLabCropping.y2, "AssetLabCropping.y2", Int32.MinValue);
            int h = String2Int(mAssetRef.AssetLabCropping.h, "AssetLabCropping.h", Int32.MinValue);
            
            // Create a bit-mapped index representing which values we got
            int provided = ((y1 == Int32.MinValue) ? 0 : 1) + 
                           ((y2 == Int32.MinValue) ? 0 : 2) + 
                           ((h  == Int32.MinValue) ? 0 : 4);

            // Calculate y and height based on the provided values
            switch (provided) 
            {
                case 5: // y1 && h:
                    roiY = y1;
                    roiH = h;
                    break;
                case 3:  // y1 && y2
                    roiY = y1; 
                    // Inclusive bounds: y1 = 0 and y2 = 99 give a height of 100.
                    roiH = y2 - y1 + 1;
                    break;
                case 6:  // y2 && h
                    roiY = (y2 + 1) - h; 
                    roiH = h;
                    break;
                case 7:  // y1 && y2 && h
                    // When all three are given, y2 is not used.
                    roiY = y1; 
                    roiH = h;
                    break;
                case 1:  // y1
                    roiY = y1; 
                    roiH = imgH - y1; 
                    break;
                case 2:  // y2  
                    roiY = 0; 
                    roiH = y2 + 1; 
                    break;
                case 4:  // h
                    // A height on its own is centered: imgH = 800 and h = 600 give roiY = 100.
                    roiY = (imgH - h) / 2.0; 
                    roiH = h; 
                    break;
                case 0:  // nothing
                    roiY = 0; 
                    roiH = imgH; 
                    break;
            }

            // Validate our roi values
            if (roiY >= imgH)
            {
                Log.LogErr("Invalid AssetLabCropping values (y1 = {0}) (y2 = {1}) (h = {2}) (imgH = {3}):  (roiY [{4}] >= imgH [{5}])",
                    y1 == Int32.MinValue ? "unspecified" : y1.ToString(),
                    y2 == Int32.MinValue ? "unspecified" : y2.ToString(),
                    h == Int32.MinValue ? "unspecified" : h.ToString(),
                    imgH, roiY, imgH);
                return false;
            }
            if (roiH <= 0)
            {
                Log.LogErr("Invalid AssetLabCropping values (y1 = {0}) (y2 = {1}) (h = {2}) (imgH = {3}):  (roiH [{4}] <= 0)",
                    y1 == Int32.MinValue ? "unspecified" : y1.ToString(),
                    y2 == Int32.MinValue ? "unspecified" : y2.ToString(),
                    h == Int32.MinValue ? "unspecified" : h.ToString(),
                    imgH, roiH);
                return false;
            }
            if ((roiY + roiH) <= 0)
            {
                Log.LogErr("Invalid AssetLabCropping values (y1 = {0}) (y2 = {1}) (h = {2}) (imgH = {3}):  ((roiY [{4}] + roiH [{5}]) <= 0)",
                    y1 == Int32.MinValue ? "unspecified" : y1.ToString(),
                    y2 == Int32.MinValue ? "unspecified" : y2.ToString(),
                    h == Int32.MinValue ? "unspecified" : h.ToString(),
                    imgH, roiY, roiH);
                return false;
            }

            // Clips the part above the top edge. For example, roiY = -20 and roiH = 100 become 0
            // and 80.
            if (roiY < 0)
            {
                roiH = roiH + roiY; // subtract y
                roiY = 0;
            }
            if ((roiY + roiH) > imgH)
            {
                roiH = imgH - roiY;
            }

            // Turns pixels into fractions of the height, matching the horizontal result.
            roiY = roiY /  imgH; // convert from pixel location to percent of image height
            roiH = roiH / imgH; //  ditto

            return true;
        }
        
        //-----------------------------------------------------------------------
        bool ExplicitCrop
        {
            get
            {
                // Without a cropping element there are no bounds to apply.
                if (mAssetRef.AssetLabCropping == null)
                    return false;

                string croppingType = mAssetRef.AssetLabCropping.croppingType;
                // A missing croppingType means crop. Only "no" or "false", in any letter case,
                // turn explicit cropping off; any other text keeps it on.
                if (croppingType == null)
                    return true;

                croppingType = croppingType.ToLower();
                if (croppingType == "no")
                    return false;
                if (croppingType == "false")
                    return false;

                return true;
            }
        }

        //-----------------------------------------------------------------------
        bool CropToFill
        {
            get
            {
                // POET p.877 Table 43
                if (mAssetRef.AspectRatioControl == null)
                    return mCropToFillDefault;

                return mAssetRef.AspectRatioControl.zoomAndCrop;
            }
        }

        //-----------------------------------------------------------------------
        bool PadToFit
        {
            get
            {
                // Always the inverse of CropToFill, so exactly one of the two modes holds for each
                // asset.
                return !CropToFill;
            }
        }

        //-----------------------------------------------------------------------
        int String2Int(string val, string context, int defaultVal)
        {
            // Null and empty strings both count as not provided and return defaultVal without
            // logging.
            if (val == null)
                return defaultVal;

            if (val.Length == 0)
                return defaultVal;

            try
            {
                // Text that does not parse as an Int32, including values out of range, is logged
                // with its context name and falls back to defaultVal.
                return Int32.Parse(val);
            }
            catch (Exception ex)
            {
                Log.LogErr("Error parsing integer from \"{0}\" (\"{1}\"): {2}", val, context, ex);
            }

            return defaultVal;
        }

    }
}
