/*
 * Stands in for an input image that has no pixel data, keeping only a width and height taken
 * before any metadata rotation plus an ImxOrientation, and exposes them through the ImageSource
 * and persistence interfaces. The constructor validates these values and maps an EXIF orientation
 * tag. LoadFromROXObject and ConvertToROXObjectSourceAttributes carry the same three values to and
 * from a ROX.Source. DoIdentifyTransforms turns them into a constant-colour source transform plus,
 * when needed, a reorient transform. Rotation, Orientation and the resolution properties are all
 * derived from mOrientation. Curation setters mark the object Dirty and OnSaved clears it, while
 * the business-object conversion members throw NotImplementedException.
 */
using System;
using System.Linq;
using System.Text;

using Velneto.RetailPlatform.Imaging.Common;
using ROX;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.CommonDefs;
using IMXCONSTANTSOURCECTRLLib;
using IMXREORIENTOPERATIONCTRLLib;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    // Partial-fidelity "dummy" representation (no actual image data) for 
    // an un-managed input image. Useful mainly for unit test code.

    [Serializable]
    public class DummyImageSource : ImageSource, IPersistentObject
    {        
        /// <summary>
        /// The only resolution this source reports; GetAvailableResolutions hands this same static
        /// one-element array to every caller and instance.
        /// </summary>
        private static readonly ImageSize[] 
            msAvailableResolutionsArr = new ImageSize[] { ImageSize.HighRes };

        /// <summary>
        /// Value returned by InputTypeIdentifier, shared by every instance.
        /// </summary>
        private static readonly string
            msInputType = "image/untracked";
       
        #region Construction/Destruction

        /// <summary>
        /// Leaves width and height at 0 and mOrientation at its default, so a later
        /// LoadFromROXObject is expected to supply real values.
        /// </summary>
        public DummyImageSource()
        {
        }

        /// <summary>
        /// Both dimensions must be positive and the tag must lie in 0..8, otherwise the error is
        /// logged and ArgumentOutOfRangeException is thrown before any field is set. For example,
        /// (4000, 3000, 6) stores width 4000, height 3000 and kRotateOrientation270, while tags 0
        /// and 1 both end up as kNormalOrientation.
        /// </summary>
        public DummyImageSource(int widthPriorToMetadataRotation, int heightPriorToMetadataRotation, int exifOrientationTagValue)
        {
            // Our needs are such that we will not examine the orientation value
            // of the image that is being dummied up until/unless DoIdentifyTransforms()
            // is then called.  Rather than managing and wrapping orientation throughout 
            // multiple properties and functions, we handle here what we can reasonably
            // validate.  Beyond that, this no-image-data image source behaves like any
            // other and will not hold a stand against its client data being invalid.

            if (widthPriorToMetadataRotation <= 0)
            {
                // The rejected value is appended so the log entry and the exception message both
                // show it.
                string errMsg = "Ctor of DummyImageSource was given invalid value for widthPriorToMetadataRotation: " + widthPriorToMetadataRotation;
                this.Log.LogErr(errMsg);
                throw new ArgumentOutOfRangeException(errMsg);
            }

            if (heightPriorToMetadataRotation <= 0)
            {
                string errMsg = "Ctor of DummyImageSource was given invalid value for heightPriorToMetadataRotation: " + heightPriorToMetadataRotation;
                this.Log.LogErr(errMsg);
                throw new ArgumentOutOfRangeException(errMsg);
            }

            // Zero is accepted along with 1..8; it falls through to the default case of the
            // mapping below and gives an upright image.
            if (exifOrientationTagValue < 0 || exifOrientationTagValue > 8)
            {
                string errMsg = "Ctor of DummyImageSource was given invalid value for exifOrientationTagValue: " + exifOrientationTagValue;
                this.Log.LogErr(errMsg);
                throw new ArgumentOutOfRangeException(errMsg);
            }

            mImageWidth = widthPriorToMetadataRotation;
            mImageHeight = heightPriorToMetadataRotation;

            // The tag is turned into text because the mapping switches on the string form of the
            // EXIF value.
            mOrientation = MapMetadataTagValueToImxOrientation(exifOrientationTagValue.ToString());
        }

        /// <summary>
        /// The orientation an EXIF orientation tag value ("1".."8") gives the picture, in the terms FileImageSource turns
        /// it into (6 turns it by 270 degrees, 8 by 90, 3 by 180; 2, 4, 5 and 7 also mirror it); other values leave it upright.
        /// </summary>
        private static ImxOrientation MapMetadataTagValueToImxOrientation(string tagValue)
        {
            // Any string outside "2".."8", including "1", "0", null or an empty string, reaches
            // the default case, so this never fails.
            switch (tagValue)
            {
                case "2": return ImxOrientation.kFlipOrientation0;
                case "3": return ImxOrientation.kRotateOrientation180;
                case "4": return ImxOrientation.kFlipOrientation180;
                case "5": return ImxOrientation.kFlipOrientation90;
                case "6": return ImxOrientation.kRotateOrientation270;
                case "7": return ImxOrientation.kFlipOrientation270;
                case "8": return ImxOrientation.kRotateOrientation90;
                default: return ImxOrientation.kNormalOrientation;
            }
        }

        #endregion

        #region unit test support methods

        /// <summary>
        /// Starts true through the mDirty initializer, is set again by each curation setter and is
        /// cleared only by OnSaved.
        /// </summary>
        public bool Dirty
        {
            get { return mDirty; }
            set { mDirty = value; }
        }

        /// <summary>
        /// Every instance reports the same storage name, whatever its dimensions or orientation.
        /// </summary>
        public string StorageName
        {
            get { return "ImageSource"; }
        }

        /// <summary>
        /// Nothing needs preparing before a save, so this is left empty.
        /// </summary>
        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
        }

        /// <summary>
        /// Clearing Dirty here means the next curation change is what marks the object as needing
        /// another save.
        /// </summary>
        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            this.Dirty = false;
        }

        /// <summary>
        /// A loaded instance takes a fresh instance id rather than keeping one from before it was
        /// stored.
        /// </summary>
        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            this.AssignNewInstanceIdNum();  // in base class ImageObject
        }

        /// <summary>
        /// A date that the store should consider an edit to have occured.
        /// Used for optimistic conflict resolution scenarios. This
        /// should be set for all instances that are changed, or for default
        /// instances that rely on a higher level object to specify date changes.
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// Plain auto-property with no checks; the object store that persists this object sets and
        /// reads it.
        /// </summary>
        public long DBRecordId { get; set; }

        #endregion
        

        #region ImageSource overrides

        /// <summary>
        /// err starts as kcetGeneralError and is overwritten by the base call, so after a normal
        /// run err holds whatever the base reported. A cancellation found before any work returns
        /// kcetCancelled, and any exception raised here or in the base sets kcetFailedConversion.
        /// </summary>
        protected override void ConvertToROXObjectSourceAttributes(
            ROX.Order order, 
            object relatedObj, 
            SessionData sessionData,
            ICheckConversionCancellation check, 
            out ConversionErrorType err)
        {
            // relatedObj must be a ROX.Source; any other type makes this cast throw
            // InvalidCastException outside the try, so the catch below does not handle it.
            ROX.Source roxSource = (ROX.Source)relatedObj;
            err = ConversionErrorType.kcetGeneralError;

            try
            {
                // The cancellation check comes before the base call, so a cancelled conversion
                // leaves roxSource untouched.
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.kcetCancelled;
                    return;
                }

                base.ConvertToROXObjectSourceAttributes(order, relatedObj, sessionData, check, out err);

                // Each of the eight ImxOrientation values maps one to one onto a ROX orientation,
                // and LoadFromROXObject reverses this same table.
                switch (mOrientation)
                {
                    case ImxOrientation.kNormalOrientation:
                        roxSource.Orientation = ROX.Orientation.Orientation_0; break;
                    case ImxOrientation.kRotateOrientation90:
                        roxSource.Orientation = ROX.Orientation.Orientation_90; break;
                    case ImxOrientation.kRotateOrientation180:
                        roxSource.Orientation = ROX.Orientation.Orientation_180; break;
                    case ImxOrientation.kRotateOrientation270:
                        roxSource.Orientation = ROX.Orientation.Orientation_270; break;
                    case ImxOrientation.kFlipOrientation270:
                        roxSource.Orientation = ROX.Orientation.Orientation_270flip; break;
                    case ImxOrientation.kFlipOrientation180:
                        roxSource.Orientation = ROX.Orientation.Orientation_180flip; break;
                    case ImxOrientation.kFlipOrientation90:
                        roxSource.Orientation = ROX.Orientation.Orientation_90flip; break;
                    case ImxOrientation.kFlipOrientation0:
                        roxSource.Orientation = ROX.Orientation.Orientation_0flip; break;
                    // Any other value is written as Orientation_0 with a warning, so the
                    // conversion still succeeds.
                    default:
                        roxSource.Orientation = ROX.Orientation.Orientation_0;
                        Log.LogWarn("While in DummyImageSource.ConvertToROXObject, unexpected value {0} for mOrientation attribute - ignored", this.mOrientation.ToString());
                        break;
                }

                // A zero dimension, which only a load from an unspecified ROX field can produce,
                // is written as not specified. A load then convert round trip therefore keeps a
                // missing width or height missing instead of turning it into 0.
                roxSource.WidthSpecified = (mImageWidth == 0 ? false : true);
                roxSource.Width = mImageWidth;

                roxSource.HeightSpecified = (mImageHeight == 0 ? false : true);
                roxSource.Height = mImageHeight;
            }
            catch (System.Exception e)
            {
                // The whole exception text goes to the log, because the caller only receives the
                // error code.
                Log.LogErr("Unexpected exception while in DummyImageSource.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.kcetFailedConversion;
            }
        }

        /// <summary>
        /// Converts a new ROX.Source to a newly created DummyImageSource
        /// object.
        /// </summary>
        public override void LoadFromROXObject(ROX.Source source, ROX.Order order, SessionData sessionData, ITrackLoadProgress tracker)
        {
            // Only DummyImage sources are accepted; any other source type throws before this
            // instance changes.
            if (source.SourceType != ROX.SourceType.DummyImage)
            {
                throw new System.Exception("DummyImageSource.LoadFromROXObject called with ROX.Source of type " + source.SourceType.ToString());
            }

            // An unspecified width or height is stored as 0, which the constructor would reject
            // but this load path allows.
            mImageWidth = source.WidthSpecified ? source.Width : 0;
            mImageHeight = source.HeightSpecified ? source.Height : 0;
            // Reset before the switch below, so an unrecognized ROX orientation leaves the image
            // upright rather than keeping an earlier value.
            mOrientation = ImxOrientation.kNormalOrientation;

            base.LoadFromROXObject(source, order, sessionData, tracker);

            // Reverses the mapping in ConvertToROXObjectSourceAttributes. For example,
            // Orientation_90flip loads as kFlipOrientation90 and is written back as
            // Orientation_90flip.
            switch (source.Orientation)
            {
                case ROX.Orientation.Orientation_0:          mOrientation = ImxOrientation.kNormalOrientation; break;
                case ROX.Orientation.Orientation_90:         mOrientation = ImxOrientation.kRotateOrientation90; break;
                case ROX.Orientation.Orientation_270:        mOrientation = ImxOrientation.kRotateOrientation270; break;
                case ROX.Orientation.Orientation_180:        mOrientation = ImxOrientation.kRotateOrientation180; break;
                case ROX.Orientation.Orientation_90flip:     mOrientation = ImxOrientation.kFlipOrientation90; break;
                case ROX.Orientation.Orientation_270flip:    mOrientation = ImxOrientation.kFlipOrientation270; break;
                case ROX.Orientation.Orientation_180flip:    mOrientation = ImxOrientation.kFlipOrientation180; break;
                case ROX.Orientation.Orientation_0flip:      mOrientation = ImxOrientation.kFlipOrientation0; break;
                default:
                    Log.LogWarn("Unrecognized ROX.Orientation value \"{0}\" in DummyImageSource.LoadFromROXObject", source.Orientation.ToString());
                    break;
            }

            // Links the ROX source back to this instance once loading has finished.
            source.RetailObject = this;
        }
        

        /// <summary>
        /// Adding a dummy image to an order is not supported, and this throws whenever it is
        /// called.
        /// </summary>
        public override Velneto.RetailPlatform.BusinessObjects.IBusinessObj AddObjectToOrder(
            Velneto.RetailPlatform.BusinessObjects.IBusinessObj order, 
            Velneto.RetailPlatform.BusinessObjects.IBusinessObj relatedObject,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            throw new NotImplementedException("AddObjectToOrder");
        }

        /// <summary>
        /// Throws on every call, as AddObjectToOrder does.
        /// </summary>
        protected override Velneto.RetailPlatform.BusinessObjects.IBusinessObj DoAddObjectToOrder(
            Velneto.RetailPlatform.BusinessObjects.IBusinessObj order, 
            Velneto.RetailPlatform.BusinessObjects.IBusinessObj media, 
            out ConversionErrorType err)
        {
            throw new NotImplementedException("DoAddObjectToOrder");
        }

        // The DummyImageSource is a Dummy and should not be converted to BusObj
        public override void LoadFromBusinessObject(
            object orderObj, 
            object busObj, 
            object parentObj, 
            ITrackLoadProgress tracker,
            LoadedData ld)
        {
            // Throws on every call, so a dummy source can only be built through a constructor or
            // LoadFromROXObject.
            throw new NotImplementedException("LoadFromBusinessObject");
        }

        // A pretty-printed summary string of this ImageSource object
        public override string GetSummary(int indentCount)
        {
            // Stays empty when indentCount is zero or negative.
            string indentString = "";

            if (indentCount > 0)
            {
                // The format "{0,N}" right-aligns an empty string in a field N wide, giving N
                // spaces; indentCount 4 builds "{0,4}" and yields four spaces.
                indentString = String.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(indentString);
            sb.Append("DummyImageSource\n");
            sb.Append(indentString);
            sb.Append("{\n");

            // Members sit four spaces deeper than the braces; with indentCount 4 the braces get 4
            // spaces and each member line gets 8.
            DumpMembers(sb, indentString + "    ");

            sb.Append(indentString);
            sb.Append("}\n");

            return sb.ToString();
        }

        protected override void DumpMembers(StringBuilder sb, string indent)
        {
            // Writes the stored pre-rotation values, not the swapped ones reported by
            // MaxHorizontalResolution and MaxVerticalResolution.
            AppendSimple(sb, indent, "ImageWidth", mImageWidth);
            AppendSimple(sb, indent, "ImageHeight", mImageHeight);
            AppendSimple(sb, indent, "Orientation", this.mOrientation);
        }
        #endregion

        #region "ImageSource inheritors must override..."

        public override string FactoryID
        {
            // Reading this property throws on every call.
            get { throw new NotImplementedException("FactoryID"); }
        }

        public override Velneto.RetailPlatform.BusinessObjects.Inserters.IInsertUserInput Inserter
        {
            // Reading this property throws on every call as well.
            get { throw new NotImplementedException("Inserter"); }
        }

        public override ROX.SourceType ROXTypeOfSource
        {
            // Matches the only source type that LoadFromROXObject accepts.
            get { return ROX.SourceType.DummyImage; }
        }

        public override string TypeOfSource
        {
            get { return "DummyImageSource"; }
        }

        protected override string OnDiskColorSpace
        {
            // Agrees with the constant source set up in DoIdentifyTransforms, which uses sRGB with
            // three 8-bit channels.
            get { return ColorSpaceNames.Srgb8; }
        }

        protected override string EffectiveOnRampEnhanceMode
        {
            // Apply no on-ramp edits.
            get { return null; }
        }
        #endregion

        #region Transform-related methods

        /// <summary>
        /// Looks up two transforms by name in xformList and configures them; each one is released
        /// in a finally block even if configuring it throws. The constant source always gets the
        /// stored pre-rotation width and height, and the reorient step, added only for a non-normal
        /// orientation, turns that canvas to its final shape.
        /// </summary>
        protected override void DoIdentifyTransforms(ITransformList xformList, ImageSize sourceRes, object clientData)
        {
            ITransform transform = null;

            try
            {
                // Looking up a name that xformList lacks, or a cast failure, throws here; the
                // catch logs it and throws it again, and the finally still releases whatever was
                // obtained.
                transform = xformList["ConstantSource_sRGB-8"];
                // The transform's Xform is used as an IImxConstantSource, whose every pixel
                // carries the fixed three-channel code set below.
                IImxConstantSource cSource = (IImxConstantSource)transform.Xform;
                cSource.UnitOfMeasure = ImxSpatialUnit.kUOM_Pixel;
                // Width and height may be 0 after a load from a ROX source that did not specify
                // them; they are passed through unchanged.
                cSource.ImageWidth = (double)mImageWidth;
                cSource.ImageHeight = (double)mImageHeight;
                cSource.ColorSpace = ImxColorSpace.kICSsRGB;
                cSource.Channels = 3;
                cSource.DataType = ImxDataType.kIDT_Char;

                // R/G/B triple corresponding to RetailPlatformViewer_Garden.png at the time that this
                // unit test code was added
                cSource.Code0 = 160.0;
                // Code0..Code2 give the value of each of the three channels in turn.
                cSource.Code1 = 32.0;
                cSource.Code2 = 240.0;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught when adding ConstantOp transform to the set of transforms : {0}", e.ToString());
                throw e; // pass the exception on up
            }
            finally
            {
                // Release runs whether or not the configuration above succeeded, and nulling the
                // variable lets the same local be reused for the reorient transform.
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }

            // An upright image needs no reorient step, so SourceReorient is requested only for the
            // other seven orientations.
            if (mOrientation != ImxOrientation.kNormalOrientation)
            {
                // This block has no catch, so a failure here is not logged and reaches the caller
                // after the transform is released.
                try
                {
                    transform = xformList["SourceReorient"];
                    IImxReorientOperation reorientOp = (IImxReorientOperation)transform.Xform;

                    // The stored ImxOrientation is passed through as it is, including flip values
                    // that the Rotation property cannot express.
                    reorientOp.Orientation = mOrientation;
                }
                finally
                {
                    if (transform != null)
                    {
                        transform.Release();
                        transform = null;
                    }
                }
            }
        }

        protected override IInputHelper InputHelper
        {
            // Returns null, so this source offers no input helper.
            get { return null; }
        }

        #endregion

        #region Data members

        private int mImageWidth;    // width as understood prior to any metadata-specified rotation
        private int mImageHeight;   // height as understood prior to any metadata-specified rotation
        /// <summary>
        /// Set by the constructor, LoadFromROXObject and the Rotation setter. Rotation and both
        /// resolution getters read it under mImageInformationLock, while the ROX conversion and
        /// DoIdentifyTransforms read it without the lock.
        /// </summary>
        private ImxOrientation mOrientation;
        
        /// <summary>
        /// Shared monitor for orientation and size reads and writes; it is protected, so derived
        /// classes can take the same lock.
        /// </summary>
        protected Lock mImageInformationLock = new Lock();
        /// <summary>
        /// Kept out of serialization; the initializer sets it to true, so a newly constructed
        /// instance counts as unsaved.
        /// </summary>
        [NonSerialized()]
        private bool mDirty = true;

        #endregion Data members
        #region Curation Interface Overrides

        public override string CurationFileName
        {
            get { return base.CurationFileName; }
            // Each curation setter passes the value to the base and then marks the object Dirty,
            // even when the value is unchanged.
            set
            {
                base.CurationFileName = value;
                this.Dirty = true;
            }
        }

        public override string ClientPath
        {
            get
            {
                return base.ClientPath;
            }
            set
            {
                base.ClientPath = value;
                this.Dirty = true;
            }
        }

        public override string DateTimeOriginal
        {
            get
            {
                return base.DateTimeOriginal;
            }
            set
            {
                base.DateTimeOriginal = value;
                this.Dirty = true;
            }
        }

        public override string MD5Hash
        {
            get
            {
                return base.MD5Hash;
            }
            set
            {
                base.MD5Hash = value;
                this.Dirty = true;
            }
        }
#endregion Curation Interface Overrides


        #region Image Access Interface Overrides

        /// <summary>
        /// Reports the height after metadata rotation. With 4000x3000 stored and a 270-degree
        /// orientation, this returns 4000.0 and Width returns 3000.0.
        /// </summary>
        public override double Height
        {
            get { return (double)this.MaxVerticalResolution; }
        }

        public override double Width
        {
            get { return (double)this.MaxHorizontalResolution; }
        }
        
        /// <summary>
        /// Get/set the orientation
        /// </summary>
        public override Orientation Orientation
        {
            get
            {
                // Goes through Rotation, so a flipped orientation is logged there as invalid and
                // comes out here as Orientation_0.
                switch (Rotation)
                {
                    case ImageRotation.Rotate_0: 
                        return Orientation.Orientation_0;

                    case ImageRotation.Rotate_90:
                        return Orientation.Orientation_90;

                    case ImageRotation.Rotate_180:
                        return Orientation.Orientation_180;

                    case ImageRotation.Rotate_270:
                        return Orientation.Orientation_270;
                }

                // Per base class Orientation property, getter always returns a value
                return Orientation.Orientation_0;
            }

            set
            {
                // Only the four plain rotations can be set this way; any other value throws
                // ArgumentException and leaves mOrientation unchanged.
                switch (value)
                {
                    case Orientation.Orientation_0: Rotation = ImageRotation.Rotate_0; break;
                    case Orientation.Orientation_90: Rotation = ImageRotation.Rotate_90; break;
                    case Orientation.Orientation_180: Rotation = ImageRotation.Rotate_180; break;
                    case Orientation.Orientation_270: Rotation = ImageRotation.Rotate_270; break;
                    default:
                        throw new System.ArgumentException("Attempt to set unrecognized value (" + value.ToString() +
                                                           ") for DummyImageSource.Orientation", "Orientation");
                }
            }
        }


        #region Not Yet Implemented Image Access Interface Overrides

        /// <summary>
        /// Returns an empty string for every key, whatever keyName is.
        /// </summary>
        public override string GetMetaData(string keyName)
        {
            /////////////////////////////////////////////////////
            // This method does not currently appear to be used, and supporting
            // its functionality would be rather involved
            /////////////////////////////////////////////////////
            return "";
        }

        /// <summary>
        /// Callers all receive the same static array and not a copy.
        /// </summary>
        public override ImageSize[] GetAvailableResolutions()
        {
            return msAvailableResolutionsArr;
        }

        /// <summary>
        /// Truncates the double height back to int; the value is already whole because it comes
        /// from an int resolution.
        /// </summary>
        public int HeightPixels
        {
            get { return (int)Height; }
        }

        public int WidthPixels
        {
            get { return (int)Width; }
        }

        public override string InputTypeIdentifier
        {
            get
            {
                return msInputType;
            }
        }

        /// <summary>
        /// Returns Unknown, so no capture device is ever reported for this source.
        /// </summary>
        public override DeviceSourceType CaptureDeviceType
        {
            get { return DeviceSourceType.Unknown; }
        }

        /// <summary>
        /// Holds mImageInformationLock for the whole base call, so a Rotation setter on another
        /// thread, which takes the same lock, cannot change mOrientation partway through. Because
        /// the lock statement is re-entrant on one thread, getters here that lock again do not
        /// block.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            lock (mImageInformationLock)
            {
                base.IdentifyTransforms(xformList, sourceRes, editExclusions);
            }
        }

        /// <summary>
        /// Wraps the base call in the same lock, for the same reason as IdentifyTransforms.
        /// </summary>
        public override void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, Object clientData)
        {
            lock (mImageInformationLock)
            {
                base.IdentifyTransforms2(xformList, sourceRes, editExclusions, clientData);
            }
        }

        /// <summary>
        /// The maximum reachable horizontal (prior to any selected rotation)
        /// that can be achieved for the image described by this instance.
        /// </summary>
        public override int MaxHorizontalResolution
        {
            // Quarter-turn orientations swap the axes; the four upright or half-turn cases
            // (normal, 180, flip 0, flip 180) keep the stored width. For example, 4000x3000 with
            // kRotateOrientation90 returns 3000 here.
            get 
            {           
                int maxHorizRes = 0;

                lock (mImageInformationLock)
                {
                    switch (mOrientation)
                    {
                        case ImxOrientation.kNormalOrientation:
                        case ImxOrientation.kFlipOrientation0:
                        case ImxOrientation.kFlipOrientation180:
                        case ImxOrientation.kRotateOrientation180:
                            maxHorizRes = mImageWidth; 
                            break;

                        default:
                            maxHorizRes = mImageHeight;  // increased resolution possible as we rotate pi/2
                            break;
                    }
                }

                return maxHorizRes;
            }
        }

        /// <summary>
        /// The maximum reachable vertical resolution (prior to any selected rotation)
        /// that can be achieved for the image described by this instance.
        /// </summary>
        public override int MaxVerticalResolution
        {
            // Mirrors MaxHorizontalResolution: the same four orientations keep the stored height,
            // and every other orientation returns the stored width, so 4000x3000 turned 90 degrees
            // gives 4000.
            get 
            {
                int maxVertRes = 0;

                lock (mImageInformationLock)
                {
                    switch (mOrientation)
                    {
                        case ImxOrientation.kNormalOrientation:
                        case ImxOrientation.kFlipOrientation0:
                        case ImxOrientation.kFlipOrientation180:
                        case ImxOrientation.kRotateOrientation180:
                            maxVertRes = mImageHeight;
                            break;

                        default:
                            maxVertRes = mImageWidth;  // increased resolution possible as we rotate pi/2
                            break;
                    }
                }

                return maxVertRes;
            }
        }

        /// <summary>
        /// The getter always returns an empty string. The setter accepts null or empty silently and
        /// throws for any other value.
        /// </summary>
        public override string OriginalFileName
        {
            // The DummyImageSource doesn't deal with media that has a file name.

            get { return ""; }

            set 
            { 
                if(!String.IsNullOrEmpty(value))
                {
                    // Throwing an exception here is best stable since we don't know what the expectatuion
                    // would have been if one had been able to attempt to set the file name
                    throw new System.Exception("OriginalFileName cannot be set on DummyImageSource");
                } 
            }
        }

        public override IImageEditHelper EditHelper
        {
            get { return null; }
        }
        #endregion Not Yet Implemented Image Access Interface Overrides

        // Used here and elsewhere in determining baseline resolution
        public override bool HasImageData
        {
            // Returns true even though no pixels are stored, because DoIdentifyTransforms can
            // always produce a constant image from the stored size.
            get { return true; }
        }

        /// <summary>
        /// Indicator of whether or not the image data of the image for
        /// this image source can be retrieved.  In affect, this tells
        /// the caller whether or not image process functions (which
        /// require data) can apply to this image source.
        /// </summary>
        public override bool CanGetImageData
        {
            // Follows HasImageData, so this always returns true as well.
            get { return HasImageData; }
        }
    
        public override ImageRotation Rotation
        {
            get
            {
                // Starts at Rotate_0, so any flip orientation, which the switch does not handle,
                // is logged and reported as no rotation.
                ImageRotation rot = ImageRotation.Rotate_0;

                lock(mImageInformationLock)
                {
                    switch (mOrientation)
                    {
                        case ImxOrientation.kNormalOrientation: 
                            rot = ImageRotation.Rotate_0;
                            break;
 
                        case ImxOrientation.kRotateOrientation180: 
                            rot = ImageRotation.Rotate_180;
                            break;
 
                        case ImxOrientation.kRotateOrientation270: 
                            rot = ImageRotation.Rotate_270;
                            break;
 
                        case ImxOrientation.kRotateOrientation90: 
                            rot = ImageRotation.Rotate_90;
                            break;
 
                        default: 
                            Log.LogErr("DummyImageSource.ImageRotation.Get, invalid rotation value: " + mOrientation.ToString());
                            break;
                    }
                }

                return rot;
            }

            // Writing a Rotation always results in a plain rotation, so any earlier flip is lost.
            // An unrecognized value is logged and leaves mOrientation as it was.
            set
            {
                lock(mImageInformationLock)
                {
                    switch (value)
                    {
                        case ImageRotation.Rotate_0:
                            mOrientation = ImxOrientation.kNormalOrientation;
                            break;

                        case ImageRotation.Rotate_180:
                            mOrientation = ImxOrientation.kRotateOrientation180;
                            break;

                        case ImageRotation.Rotate_270:
                            mOrientation = ImxOrientation.kRotateOrientation270;
                            break;

                        case ImageRotation.Rotate_90:
                            mOrientation = ImxOrientation.kRotateOrientation90;
                            break;

                        default:
                            Log.LogErr("DummyImageSource.ImageRotation.Set, invalid rotation value: " + value.ToString());
                            break;
                    }
                }
            }
        }
        #endregion Image Access Interface Overrides


    }
}
