using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Refactored/consolidated common code of all the imaging source implementations(most noteably
    /// BitmapSource, ImxSource, ScannerSource), consequently it has the same relationship to other
    /// imaging sources as ImageObject in earlier versions had to the other source types
    /// Note that there is also an ImageObject class defined in the Imaging.Framework DLL.   Although
    /// related to a degree, the two should not be thought of as the same.   The Framework DLL ImageObject
    /// is an implementation of IImageDataSupplier.    The ImageObjects ImageSource class is something closer
    /// to a Source object.    The relationship between these classes is probably a source of confusion.
    /// </summary>
    [Serializable]
    public abstract class ImageSource : Source, ISource6, IRenderable2, IRenderable, IImageSource2, IImageSource, ISource2, ISource, IImageDataSupplier, IInitTransforms, IInitTransforms2, IImageResolutionSupplier, IGetChains
    {
        #region Public API pieces used both in framework and outside of framework
        public abstract IImageEditHelper EditHelper { get; }

        //Raw pixels have been saved to hard disk and shopping cart conversion is complete
        public abstract bool HasImageData { get; }
        //Is it possible to get raw pixels to construct a thumbnail, for example for writing to a SideA barcode
        public abstract bool CanGetImageData { get; }
        public abstract ImageRotation Rotation { get; set; }
        public abstract double Height { get; }
        public abstract double Width { get; }

        public abstract string GetMetaData(string keyName);

        public abstract DeviceSourceType CaptureDeviceType { get; }

        public abstract string InputTypeIdentifier { get; }

        public abstract ImageSize[] GetAvailableResolutions();
        public abstract int MaxHorizontalResolution { get; }
        public abstract int MaxVerticalResolution { get; }

        [DllImport ("kernel32.dll", EntryPoint="GlobalFree", SetLastError = true)]
        public static extern int GlobalFree(int Memory);

        #endregion Public API pieces used both in framework and outside of framework

        public ImageSource()
        {
            mCheckSourceReadability = Cfg.GetBool("InputTypes", "ByDefaultCheckImageSourceReadability", false);
        }

        public static string OnRampEnhanceMode
        {
            get
            {
                if(mOnRampEnhanceMode == null)
                {
                    // First time: determine the proper value in the config file.
                    mOnRampEnhanceMode = Cfg.GetString("InputTypes", "DefaultOnRampEnhanceMode", "none");
                }

                return mOnRampEnhanceMode;
            }

            set
            {
                // A null or empty value means: revert back to default.
                if(value == null || value.Length == 0)
                {
                    mOnRampEnhanceMode = null;
                }
                else
                {
                    // Else, simply set the property.
                    mOnRampEnhanceMode = value;
                }
            }
        }

        /// <summary>
        /// This tag has the form
        /// ES|FL which means enhanced
        /// if((ESIRA+DSIRA)>16) SIR /(ESIRA+DSIRA) else SIR/14 or
        /// ES|FLIR
        /// if((ESIRA+DSIRA)>16) SIRA+DSIRA else 16
        /// This tag should be packaged in the DigitalOrderEntity
        /// </summary>
        public virtual string ImageSourceTag
        {
            get
            {
                if (mImageSourceTag != null)
                {
                    return mImageSourceTag;
                }

                string inputTypeID = this.InputTypeIdentifier;
                string inputSection = "InputTypes\\Identifiers\\" + inputTypeID;
                string result = "";
                if (Cfg.GetBool("InputTypes", "UseEnhancedImageSourceTag", false))
                {
                    if (Cfg.ValueExists(inputSection, "ImageSourceTagEnhanced"))
                    {
                        result = Cfg.GetString(inputSection, "ImageSourceTagEnhanced");
                    }
                    else if (Cfg.ValueExists("InputTypes\\Identifiers\\Default", "ImageSourceTagEnhanced"))
                    {
                        result = Cfg.GetString("InputTypes\\Identifiers\\Default", "ImageSourceTagEnhanced");
                    }
                    if ((result != null) && (result.Length > 0))
                    {
                        mImageSourceTag = result;
                        return result;
                    }
                }
                if (Cfg.ValueExists(inputSection, "ImageSourceTag"))
                {
                    result = Cfg.GetString(inputSection, "ImageSourceTag");
                    if ((result != null) && (result.Length > 0))
                    {
                        mImageSourceTag = result;
                        return result;
                    }
                }
                result = Cfg.GetString("InputTypes\\Identifiers\\Default", "ImageSourceTag");
                mImageSourceTag = result;
                return result;
            }
        }


        /// <summary>
        /// If this property is explicitly set on a given instance
        /// of ImageSource, this property overrides the value of "ByDefault".
        /// </summary>
        public bool CheckSourceReadabilityDuringShoppingCartConversion
        {
            get
            {
                return mCheckSourceReadability;
            }
            set
            {
                mCheckSourceReadability = value;
            }
        }

        protected bool CheckSourceReadability(string fileSourceTransformLabel)
        {
            bool doMetaDataReadabilityCheck = Cfg.GetBool("InputTypes", "ReadabilityCheckIncludesMetaData", true);
            int megaPixelLimit = Cfg.GetInt("InputTypes", "MaxMegaPixelsForReadabilityRender", 10);

            // If there isn't a mega-pixel limit defined, and we aren't supposed to
            // check metadata, then we don't have to read any pixels.   Return true.
            if (megaPixelLimit <= 0 && (doMetaDataReadabilityCheck == false))
            {
                return true;
            }

            if (mCopiedFileName == null)
            {
                base.Log.LogWarn("ImageSource.CheckSourceReadability called before image was copied to hard disk (original filename = \"{0}\")", mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>");
                return true;
            }

            //
            // Copy-pasted from OrderType.CheckImageSourceReadability
            //

            ITransform fileTransform = null;
            ITransform memSinkTransform = null;
            try
            {
                fileTransform = TransformPool.CheckOut(fileSourceTransformLabel);

                FileReaderTransform frt = fileTransform as FileReaderTransform;
                frt.SetupSource(mCopiedFileName, false);

                IMXCOMIMAGESOURCECTRLLib.IImxSource fileSource = (IMXCOMIMAGESOURCECTRLLib.IImxSource)fileTransform.Xform;

                //if image saved to hard disk is still in a valid form
                if (!fileSource.StatusOK())
                {
                    base.Log.LogErr("IImxSource.StatusOK returned false for file \"{0}\" (original filename = \"{1}\")", mCopiedFileName, mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>");
                    return false;
                }

                IMXNOPOPERATIONCTRLLib.IEKCMetaDataRead mdr;
                if (doMetaDataReadabilityCheck)
                {
                    mdr = (IMXNOPOPERATIONCTRLLib.IEKCMetaDataRead)fileTransform.Xform;
                    try
                    {
                        mdr.GetMetaData("*");
                    }
                    catch (Exception e)
                    {
                        base.Log.LogErr("Exception caught when calling IEKCMetaDataRead.GetMetaData(\"*\") for image file \"{0}\" (original filename = \"{1}\").  Exception was: {2}", mCopiedFileName, mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>", e.ToString());
                        return false;
                    }
                }

                if (megaPixelLimit <= 0)
                {
                    return true;
                }

                //it is desired to see if the image can be rendered to memory w/o error.  This is
                //desirable mostly on downstatream nodes who outside of the normal ECW workflow where
                //file formats (such as JPEG2000) can only be read with plugins that come with ECW

                int numValidResolutions = fileSource.GetNumResolutions(0);

                int maxHorzRes = 0;
                int maxVertRes = 0;
                for (int i = 0; i < numValidResolutions; i++)
                {
                    int horzRes = fileSource.GetHorzResolution(0, i);
                    int vertRes = fileSource.GetVertResolution(0, i);

                    if (((horzRes * vertRes) / 1000000) <= megaPixelLimit)
                    {
                        if ((horzRes > maxHorzRes) || (vertRes > maxVertRes))
                        {
                            maxHorzRes = horzRes;
                            maxVertRes = vertRes;
                        }
                    }
                }

                // First time under new code base, encountered an image with no defined non-arbitrary resolutions.
                // Don't know if this is an artifact of some bad intermediate processing, or legitimate codec behavior.
                if (maxHorzRes == 0 || maxVertRes == 0)
                {
                    base.Log.LogWarn("ImageSource.CheckSourceReadability does not handle images with no non-arbitrary resolutions or when all advertised non-arbitrary resolutions are greater than {0} mega-pixels (filename = \"{1}\") (original filename = \"{2}\")", megaPixelLimit, mCopiedFileName, mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>");
                    return true;
                }

                // From the color space of the input, look up the data type and number of channels for this color space
                string colorSpaceOfImage = fileSource.GetColorSpace(0).ToString();
                string colorSpaceConfigSection = "ColorSpaceConversion\\ImxColorSpaceInformation\\" + colorSpaceOfImage;

                // Perform a direct in-memory render at non-arbitrary resolutions
                memSinkTransform = TransformPool.CheckOut("MemSink");
                IMXMEMORYSINKCTRLLib.IImxMemorySink memSink = (IMXMEMORYSINKCTRLLib.IImxMemorySink)memSinkTransform.Xform;
                // My understanding of the purpose of this source is that we don't need the performance of
                // planar rendering.  However, if we can discover differently, we'll want to make this same
                // change to other code that sets up a memory sink.
                memSink.PixelOrganization = IMXMEMORYSINKCTRLLib.ImxPixelOrganization.IMX_PACKED_PIXELS;
                memSink.DataType = (IMXMEMORYSINKCTRLLib.ImxDataType)Cfg.GetInt(colorSpaceConfigSection, "ImxDataType", (int)IMXMEMORYSINKCTRLLib.ImxDataType.IMX_UINT8);
                memSink.Channels = Cfg.GetInt(colorSpaceConfigSection, "NumberOfChannels", 3);
                memSink.ImageWidth = maxHorzRes;
                memSink.ImageHeight = maxVertRes;
                memSink.Offset = 0;

                memSink.ImageSource = fileSource.ControlName();

                try
                {
                    memSink.Render();
                }
                catch (Exception e)
                {
                    base.Log.LogErr("The image file \"{0}\" (original filename = \"{1}\") could not be rendered to memory.  Exception was: {2}", mCopiedFileName, mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>", e.ToString());
                    return false;
                }

                int bufHandle = memSink.ImageHandle;
                GlobalFree(bufHandle);
            }
            catch (Exception e)
            {
                base.Log.LogWarn("Unexpected exception caught in ImageSource.CheckSourceReadability for file \"{0}\" (original filename = \"{1}\"): {2}", mCopiedFileName, mOriginalSourceFileName != null ? mOriginalSourceFileName : "<null>", e.ToString());
            }
            finally
            {
                if (memSinkTransform != null)
                {
                    memSinkTransform.Release();
                }
                if (fileTransform != null)
                {
                    fileTransform.Release();
                }
            }

            return true;
        }

        #region Pixel-related methods
        #region IRenderable implementation

        /// <summary>
        /// This property is here for completeness, it is unlikely true ROI is meaningfull, at least until you
        /// can buy some part of one image... At least the prospect of having ROI here
        /// allows a uniform interface by IImx* nodes which the subclasses of this are, but in general not a generic
        /// Framework actor (neither IImageDataSupplier or IRenderable, although a ProductEditor for instance uses an
        /// ImageSource via GetChain, and a couple of clients use the HasRoi property)
        /// Always returns the whole canvas for this class.
        /// </summary>
        public virtual Roi RegionOfInterest
        {
            get
            {
                Roi newRoi = new Roi(0, 0, 1.0, 1.0);

                return newRoi;
            }
            set
            {
                throw new System.InvalidOperationException("Can't set ROI on a source.");
            }
        }

        //As with ROI above, Rotation is more common at the BusinessObjects layer, however there are
        //a couple hard coders who are forced to use Orientation because IImxEditOrientation for now doesn't
        //understand IPR (image processing rotation) as an operation...

        #region Curation: what is known of the picture's origin

        /// <summary>The name the picture's file had where it was curated (e.g. chosen in an app).</summary>
        public virtual string CurationFileName { get; set; }

        /// <summary>The picture's path on the customer's device.</summary>
        public virtual string ClientPath { get; set; }

        /// <summary>When the picture was taken, as its origin gave it.</summary>
        public virtual string DateTimeOriginal { get; set; }

        /// <summary>The MD5 hash of the picture's file, as its origin gave it.</summary>
        public virtual string MD5Hash { get; set; }

        #endregion

        /// <summary>
        /// Can't set orientation on a source.
        /// </summary>
        public virtual Orientation Orientation
        {
            get
            {
                return Orientation.Landscape;
            }
            set
            {
                throw new System.InvalidOperationException("Can't set orientation on a source.");
            }
        }

        /// <summary>
        /// This class has no internal supplier.
        /// </summary>
        public virtual IImageDataSupplier Supplier
        {
            get
            {
                return null;
            }
        }

        public virtual void DumpGraph(string filename, ImageSize resolution)
        {
            ITransform chain = null;
            try
            {
                // Get a chain to the monitor target color space by default
                // Since we're using color space abstraction:
                chain = GetChain(ColorSpaceNames.Monitor, resolution, null);

                IMXNOPOPERATIONCTRLLib.IImxTransform xform = chain.Xform as IMXNOPOPERATIONCTRLLib.IImxTransform;
                if (xform != null) xform.DumpGraph(filename);
                else
                {
                    IMXCOMIMAGESOURCECTRLLib.IImxSource src = chain.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource;
                    if (src != null) src.DumpGraph(filename);
                }
            }
            finally
            {
                if (chain != null)
                {
                    chain.Release();
                }
            }
        }

        /// <summary>
        /// This is a device-specific property which indicates how much area an input image is rotated to.   
        /// This in combination with ProductInputWidth is how the application measures how many prints to
        /// allow per spoolme page.   In English, print 8 upright but 9 rotated 90 degrees the two dimensions
        /// are swapped.
        /// Returns Height.
        /// </summary>
        public virtual double ProductInputHeight
        {
            get
            {
                return this.Height;
            }
        }

        /// <summary>
        /// This is a device-specific property, which applies to single-image and spoolme only, and applies only 
        /// with 5x7, 6x8x5 and 8x10 media, indicating when portrait images should be rotated for printing on this device,
        /// They do not know what media will be used when using this property, it is strictly an orientation issue.
        /// Historically the rule here was total pixel area on screen, but I think accurate quantity analysis would use the
        /// listing that derives from 
        /// bo.Location.CalcPrintAreaCoverage(media.ProductWidth, Product.ProductHeight)
        /// Returns Width.
        /// </summary>
        public virtual double ProductInputWidth
        {
            get
            {
                return this.Width;
            }
        }

        /// <summary>
        /// Create an IP (imaging pipeline), consisting of a series of ECW Transforms known as IMX objects.
        /// </summary>
        /// <param name="colorSpace">
        /// A string that represents the ColorSpace to which you want the output image rasters to
        /// be expressed.   Example usage is to ask for output expressed suitable for monitor display.   Legal values for
        /// this parameter are the Velneto-specific color space names strings defined in ColorSpaceNames.
        /// </param>
        /// <param name="res">
        /// Resolution you want returned.   See Cshared\ImagingCommon\Imaging.cs for a description of the class ImageSize.
        /// </param>
        /// <param name="editExclusions">
        /// An empty string, or comma-delimited list of edit tokens (defined in ECGetChainContext.cs), controlling whether the
        /// output image has user-editing changes made to it.    This facility enables rendering the image in a mode that
        /// matches how the customer may have last left the image in kiosk UI.
        /// </param>
        /// <returns>
        /// An ITransform (ECW IMX object), which you are then supposed to use by calling the Render API.   This resulting Transform was itself checked
        /// out of the TransformPool, and therefore you should Release() it when you are finished with it.
        /// See example in SimpleImageTest.cs in nodes\Framework\FrameworkTestHarness.
        /// </returns>
        virtual public ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions, bool bFullChain, bool bKeepList, bool bForFulfillment, object clientData)
        {
            if (Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.DoesGetChain)
            {
                // Cross-thread COM support.    There are assumptions that the threading model in IUIViewManager will suppress running
                // the below code.
                return Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain, bKeepList, bForFulfillment, clientData);
            }

            // Note: in the case of ImageSource objects that have more
            // than one source object, these object get replicated to all
            // associated source transforms during a MakeChain operation
            // through the MultiSourceHelper class. This makes these source
            // objects act more like a regular filter in the chain. This
            // pattern only works if all source objects are the same type.

            // Create a new transform list
            using (TransformList xformList = new TransformList())
            {
                // Tell the image source which transforms it needs
                //
                //For example PPO will add a TIFF Memory Source stage if the image handle has changed since
                //this class implements IGetChains.   If we don't totally understand what's going on here,
                //(probably don't), history tells us image handles will get leaked.
                IdentifyTransforms2(xformList, res, editExclusions, clientData);

                // Now make the chain
                ITransform chain = xformList.MakeChain(colorSpace, null);
                //make initialization calls to the transforms that have been identified by calling IdentifyTransforms2:
                try
                {
                    InitTransforms2(xformList, res, editExclusions, clientData);
                }
                catch
                {
                    if (chain != null)
                    {
                        chain.Release();
                    }

                    throw;
                }

                return chain;
            }
        }

        /// <summary>
        /// This the most important part of the IRenderable interface.    FrameworkGetChain returns an IMX (Transform) object that contains
        ///the rendered image.   This API returns a device-independent image, which must be either saved to a file, or 
        ///placed on a device of some sort (examples printer or monitor) to be fully used.
        ///This facility is documented in the Input Framework Manual in the ImageObjects chapter.
        /// </summary>
        /// <param name="colorSpace"></param>
        /// <param name="res"></param>
        /// <param name="editExclusions"></param>
        /// <returns></returns>
        public override ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return FrameworkGetChain(colorSpace, res, editExclusions, true, false, false, null);
        }

        public override bool SuppliesChain
        {
            get
            {
                // This class implements GetChain
                return true;
            }
        }

        /// <summary>
        /// Callers are supposed to use FrameworkGetChain if the caller knows what an Image Source is.   
        /// </summary>
        /// <param name="maxSize"></param>
        /// <returns></returns>
        public override System.Drawing.Image GetImage(uint maxSize)
        {
            // This class implements GetChain
            throw new System.NotImplementedException("ImageSource implements IRenderable.GetChain instead of IRenderable.GetImage");
        }
        #endregion IRenderable implementation
        #region IImageResolutionSupplier Implementation

        public virtual ITransform GetChain2(string colorSpace, ImageSize res, string editExclusions, object clientData)
        {
            return FrameworkGetChain(colorSpace, res, editExclusions, true, false, false, clientData);
        }

        #endregion IImageResolutionSupplier Implementation
        #region IImageDataSupplier Implementation
        /// <summary>
        /// ImageSource.IdentifyTransforms may be called at any time
        /// that the caller has access to an image source.
        /// A derived class of ImageSource may implement this API
        /// by identifying sets of tranforms by name and number
        /// which as part of a TransformList.
        /// </summary>
        /// <param name="xformList">
        /// Empty shared object to be filled with setup
        /// for the image pipeline.
        /// </param>
        /// <param name="sourceRes">
        /// Native resolution of the image Source that
        /// the coller object must know in order to build
        /// an optimally working image pipeline
        /// </param>
        /// <param name="editExclusions">
        /// Style and scope to render image edits
        ///Options are
        ///editExclusions is "" or ECGetChainContext.GetChain_ALL_EDITS
        ///              returns a rendering of all edits performed by the user
        ///editExclusions is ECGetChainContext.GetChain_UNEDITED
        ///              returns a rendering of the source image in the
        ///              scan crop state when it was created by a scan operation.
        ///editExclusions is ECGetChainContext.GetChain_REMOVE_CAP
        ///              returns a rendering of all edits performed by the user
        ///              but with all no reorientation caps removed.
        ///editExclusions is ECGetChainContext.GetChain_NO_CAPS
        ///              returns a rendering of all edits performed by the user
        ///              but you may choose to turn off two default image pipeline
        ///              constraints that the image be both the height and width
        ///              or the size of the canvas.
        ///
        ///EditExclusions is a comma seperated list 
        /// Possible values are
        ///Rotation
        ///Flip
        ///VertDistort
        ///HorzDistort
        ///Crop
        ///Color
        ///Txt
        ///</param>
        virtual public void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Identify the image pipeline
            IdentifyTransforms2(xformList, sourceRes, editExclusions, ChainSourceType.NEW);
        }

        /// <summary>
        /// ImageSource.InitTransforms provides a mechanism for derived classes
        /// to initialize transforms defined in an imaging pipeline instance
        /// </summary>
        /// <param name="xformList">
        /// Preidentified image pipeline as created by IdentifyTransforms
        /// </param>
        /// <param name="sourceRes">
        /// Source image resolution, please note that the context is still
        /// the image source and as such not the output image resolution
        /// </param>
        /// <param name="editExclusions">
        /// Type and manner of edits to include in image pipeline initialization
        ///Options are
        ///editExclusions is "" or ECGetChainContext.GetChain_ALL_EDITS
        ///              returns a rendering of all edits performed by the user
        ///editExclusions is ECGetChainContext.GetChain_UNEDITED
        ///              returns a rendering of the source image in the
        ///              scan crop state when it was created by a scan operation.
        ///editExclusions is ECGetChainContext.GetChain_REMOVE_CAP
        ///              returns a rendering of all edits performed by the user
        ///              but with all no reorientation caps removed.
        ///editExclusions is ECGetChainContext.GetChain_NO_CAPS
        ///              returns a rendering of all edits performed by the user
        ///              but you may choose to turn off two default image pipeline
        ///              constraints that the image be both the height and width
        ///              or the size of the canvas.
        ///
        ///EditExclusions is a comma seperated list 
        /// Possible values are
        ///Rotation
        ///Flip
        ///VertDistort
        ///HorzDistort
        ///Crop
        ///Color
        ///Txt
        /// </param>
        virtual public void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Initialize the image pipeline
            InitTransforms2(xformList, sourceRes, editExclusions, ChainSourceType.NEW);
        }

        /// <summary>
        /// Let this class implement both generations of APIs to transform identification and initialization,
        /// to let it service both the original caller and new callers
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        /// <param name="editExclusions"></param>
        virtual public void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, object clientData)
        {
            // Let the derived class build its imaging pipeline, i.e., the string of transforms needed
            DoIdentifyTransforms(xformList, sourceRes, clientData);

            // Now apply the transforms that the source provider dictates
            IInputHelper inputHelper = this.InputHelper;
            if (inputHelper != null)
            {
                string[] sourceTransforms = inputHelper.GetSourceTransforms();
                if (sourceTransforms != null)
                {
                    for (int n = 0; n < sourceTransforms.Length; n++)
                    {
                        xformList.Add(sourceTransforms[n]);
                    }
                }
            }
        }

        /// <summary>
        /// Let this class implement both generations of APIs to transform identification and initialization,
        /// to let it service both the original caller and new callers
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        /// <param name="editExclusions"></param>
        virtual public void InitTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, object clientData)
        {
            //Do nothing - derived classes may wish to do something here
        }

        /// <summary>
        /// Let the derived classes implement the guts of transform identification
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        protected abstract void DoIdentifyTransforms(ITransformList xformList, ImageSize sourceRes, object clientData);

        protected abstract IInputHelper InputHelper { get; }

        protected abstract string OnDiskColorSpace { get; }

        protected abstract string EffectiveOnRampEnhanceMode { get; }

        #endregion IImageDataSupplier Implementation

        #endregion Pixel-related methods
        #region Source-derived Business Object-related methods

        public override bool ValidForSaveToArchiveItem
        {
            get
            {
                return base.ValidForSaveToArchiveItem && CanGetImageData; 
            }
        }

        public override string FactoryID
        {
            get
            {
                return "Frame";
            }
        }

        public override IInsertUserInput Inserter
        {
            get
            {
                return new ImageInserter();
            }
        }

        #region ROX Support
        /// <summary>
        /// Identifies the source as a user image source
        /// </summary>
        public override ROX.SourceType ROXTypeOfSource
        {
            get
            {
                return ROX.SourceType.USERIMAGE;
            }
        }

        #endregion //ROX Support
        protected override IBusinessObj DoAddObjectToOrder(IBusinessObj order, IBusinessObj media, out ConversionErrorType err)
        {
            IBusinessObj img = null;
            err = ConversionErrorType.SYSTEM;

            IInsertUserInput tempInserter = null;
            try
            {
                tempInserter = Inserter;
                if (tempInserter == null)
                {
                    base.Log.LogErr("Null inserter object in ImageSource.DoAddObjectToOrder");
                    return null;
                }
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when getting inserter: {0}", e.ToString());
                return null;
            }
            IInsertUserImage inserter = tempInserter as IInsertUserImage;
            if (inserter == null)
            {
                base.Log.LogErr("While in ImageSource.DoAddObjectToOrder, inserter object does not implement IInsertUserImage");
                return null;
            }
            // determine based on orientation and size what width/height and rotation to send
            // Note that only rotate 0 and rotate 180 are supported by current production software.
            int rotation = 0;
            int width = 0;
            int height = 0;
            ImageRotation sourceRot;
            try
            {
                sourceRot = this.Rotation;
                switch (sourceRot)
                {
                    case ImageRotation.Rotate_0:
                        width = this.MaxHorizontalResolution;
                        height = this.MaxVerticalResolution;
                        rotation = 0;
                        break;
                    case ImageRotation.Rotate_90:
                        height = this.MaxHorizontalResolution;
                        width = this.MaxVerticalResolution;
                        rotation = 90;
                        break;
                    case ImageRotation.Rotate_180:
                        width = this.MaxHorizontalResolution;
                        height = this.MaxVerticalResolution;
                        rotation = 180;
                        break;
                    case ImageRotation.Rotate_270:
                        height = this.MaxHorizontalResolution;
                        width = this.MaxVerticalResolution;
                        rotation = 270;
                        break;
                    default:
                        throw new Exception("Unexpected value " + sourceRot.ToString() + " for ImageSource.Rotation");
                }
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when getting image size and rotation: {0}", e.ToString());
                return null;
            }
            string factoryID;
            string originalName;
            string copiedName;
            string inputTypeID;
            string onDiskColorSpace;
            string frameMediaType;
            string enhanceModeUsed;
            try
            {
                factoryID = this.FactoryID;
                originalName = this.OriginalFileName;
                copiedName = this.CopiedFileName;
                inputTypeID = InputTypeIdentifier;
                onDiskColorSpace = OnDiskColorSpace;
                frameMediaType = ImageSourceTag;
                enhanceModeUsed = EffectiveOnRampEnhanceMode;
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when getting misc. characteristics of image: {0}", e.ToString());
                return null;
            }
            try
            {
                img = (IBusinessObj)inserter.AddUserImageToOrder(order, media, factoryID, originalName, copiedName, width, height, rotation, inputTypeID, onDiskColorSpace, frameMediaType, enhanceModeUsed, this.mAttributes);
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when calling AddUserImageToOrder against inserter: {0}", e.ToString());
                return null;
            }

            err = ConversionErrorType.BACKOUT;//"error type is weird but the framework uses this for no error
            return img;
        }
        #endregion Source-derived Business Object-related methods
        #region Candidates RWM removed from parent class HWObject

        public override string GetSummary(int indentCount)
        {
            string indentStr = "";
            if (indentCount > 0)
            {
                indentStr = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder result = new StringBuilder();
            result.Append(indentStr);
            result.Append("ImageSource\n");
            result.Append(indentStr);
            result.Append("{\n");

            DumpMembers(result, indentStr + "    ");

            result.Append(indentStr);
            result.Append("}\n");

            return result.ToString();
        }

        #endregion Candidates RWM removed from parent class HWObject

        /// <summary>
        /// This method should be called from HardCopyScanSourceTransform or its derivatives (ScannerSource2008) 
        /// or from any Media decorder for SIDEA bar code tagging only.
        /// It is called only for scan sources to insert scanner specific metadata into the image pipeline.
        /// The image pipeline is acquired by calling IdentifyTransforms on the HCR scan source tag.
        /// </summary>
        /// <param name="xformList">
        /// Place where the image pipeline is located.
        /// </param>
        /// <param name="dpiScanResolution">
        /// In dpi. will always be scanners max and dominant axis only (this is how scanners are setup normally).
        /// This is used to set the FocalPlaneResolution in the meta data.
        /// </param>
        /// <param name="filmScan">
        /// True if film scan else false (i.e. it is a print scan).
        /// This is used to specify to the print scan flag in the meta data.
        /// </param>
        protected virtual void InsertScannerMetaData(ITransformList xformList, float dpiScanResolution, bool filmScan)
        {
            ITransform meta = null;
            try
            {
                meta = xformList["ScannerMetadata"];
                IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite mdw = (IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite)meta.Xform;

                LoadMetaDataRegistry(mdw);

                // Scanners always return meta-data in inches.
                byte resolutionUnitEnum = (byte)IMXNOPOPERATIONCTRLLib.CA_LE_METADATA_RESOLUTION_UNIT.CA_LE_METADATA_RESOLUTION_UNIT_IN;

                byte digitalProcessImageSourceEnum = (byte)(filmScan ?
                    IMXNOPOPERATIONCTRLLib.CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE.CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE_FILM_SCANNER
                    :
                    IMXNOPOPERATIONCTRLLib.CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE.CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE_REFLECTION_PRINT_SCANNER);

                int digitalProcessImageSourceEK = digitalProcessImageSourceEnum;

                string make = GetMakeMetadataValue();
                string model = GetModelMetadataValue();
                string software = GetSoftwareMetadataValue();
                string modelVersion = GetModelAndVersionMetadataValue();

                SetMetadataValue(mdw, "ImageContainer.DisplayXResolution", dpiScanResolution);
                SetMetadataValue(mdw, "ImageContainer.DisplayYResolution", dpiScanResolution);
                SetMetadataValue(mdw, "ImageContainer.DisplayResolutionUnit", resolutionUnitEnum);
                SetMetadataValue(mdw, "CaptureDevice.FocalPlaneXResolution", dpiScanResolution);
                SetMetadataValue(mdw, "CaptureDevice.FocalPlaneYResolution", dpiScanResolution);
                SetMetadataValue(mdw, "CaptureDevice.FocalPlaneResolutionUnit", resolutionUnitEnum);
                SetMetadataValue(mdw, "DigitalProcess.ImageSource", digitalProcessImageSourceEnum);
                SetMetadataValue(mdw, "DigitalProcess.ImageSourceEK", digitalProcessImageSourceEK);
                SetMetadataValue(mdw, "CaptureDevice.Make", make);
                SetMetadataValue(mdw, "CaptureDevice.Model", model);
                SetMetadataValue(mdw, "CaptureDevice.Software", software);
                SetMetadataValue(mdw, "CaptureDevice.Scanner.ModelAndVersion", modelVersion);
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.InsertScannerMetaData({0}, {1}, {2}): {3}", xformList != null ? "xformList" : "null", dpiScanResolution, filmScan, e.ToString());
            }
            finally
            {
                if (meta != null)
                {
                    meta.Release();
                    meta = null;
                }
            }
        }

        static protected void LoadMetaDataRegistry(IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite mdw)
        {
            if (!mLoadedMetaDataRegistry)
            {
                // So we don't have to use Double-Checked Locking anti-pattern, use lock to make sure we lock thread at this critical code.
                lock (mLoadLock)
                {
                    if (!mLoadedMetaDataRegistry)
                    {
                        //emptystring means ImageSource\Scanner Metadata.
                        mdw.LoadMetaDataRegistryFile("", IMXNOPOPERATIONCTRLLib.TALNORIO_MMA_DUPLICATE_ENTRY_MODE.CMDRF_EXCLUDE_DUPLICATE);
                        mLoadedMetaDataRegistry = true;
                    }
                }
            }
        }

        private void SetMetadataValue(IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite mdw, string metadataKey, object metadataValue)
        {
            try
            {
                mdw.SetMetaData(metadataKey, metadataValue);
            }
            catch (Exception e)
            {
                base.Log.LogErr("Exception caught in ImageSource.SetMetadataValue({0}, {1}, {2}): {3}", mdw != null ? "mdw" : "null", metadataKey != null ? metadataKey : "null", metadataValue != null ? metadataValue.ToString() : "null", e.ToString());
            }
        }

        protected virtual string GetMakeMetadataValue()
        {
            if (mMakeMetadataValue == null)
            {
                mMakeMetadataValue = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Make", "Value", null);

                if (mMakeMetadataValue == null)
                {
                    mMakeMetadataValue = GetMetadataConfigIndirect("CaptureDevice.Make");
                }
            }

            return mMakeMetadataValue;
        }

        protected virtual string GetModelMetadataValue()
        {
            if (mModelMetadataValue == null)
            {
                mModelMetadataValue = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Model", "Value", null);

                if (mModelMetadataValue == null)
                {
                    mModelMetadataValue = GetMetadataConfigIndirect("CaptureDevice.Model");
                }
            }

            return mModelMetadataValue;
        }

        protected virtual string GetSoftwareMetadataValue()
        {
            if (mSoftwareMetadataValue == null)
            {

                string softwarePrefix = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Software Prefix", "Value", null);

                if (softwarePrefix == null)
                {
                    softwarePrefix = GetMetadataConfigIndirect("CaptureDevice.Software Prefix");
                }

                string softwareSuffix = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Software Suffix", "Value", null);

                if (softwareSuffix == null)
                {
                    softwareSuffix = GetMetadataConfigIndirect("CaptureDevice.Software Suffix");
                }

                if (softwarePrefix == null || softwarePrefix.Length == 0)
                {
                    if (softwareSuffix == null || softwareSuffix.Length == 0)
                    {
                        mSoftwareMetadataValue = "";
                    }
                    else
                    {
                        mSoftwareMetadataValue = softwareSuffix;
                    }
                }
                else
                {
                    if (softwareSuffix == null || softwareSuffix.Length == 0)
                    {
                        mSoftwareMetadataValue = softwarePrefix;
                    }
                    else
                    {
                        mSoftwareMetadataValue = softwarePrefix + " " + softwareSuffix;
                    }
                }

            }

            return mSoftwareMetadataValue;
        }

        protected virtual string GetModelAndVersionMetadataValue()
        {
            if (mModelAndVersionMetadataValue == null)
            {
                string modelAndVersionPrefix = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Scanner.ModelAndVersion Prefix", "Value", null);

                if (modelAndVersionPrefix == null)
                {
                    modelAndVersionPrefix = GetMetadataConfigIndirect("CaptureDevice.Scanner.ModelAndVersion Prefix");
                }

                string modelAndVersionSuffix = Cfg.GetString("ScanSourceSettings\\Metadata\\CaptureDevice.Scanner.ModelAndVersion Suffix", "Value", null);

                if (modelAndVersionSuffix == null)
                {
                    modelAndVersionSuffix = GetMetadataConfigIndirect("CaptureDevice.Scanner.ModelAndVersion Suffix");
                }

                if (modelAndVersionPrefix == null || modelAndVersionPrefix.Length == 0)
                {
                    if (modelAndVersionSuffix == null || modelAndVersionSuffix.Length == 0)
                    {
                        mModelAndVersionMetadataValue = "";
                    }
                    else
                    {
                        mModelAndVersionMetadataValue = modelAndVersionSuffix;
                    }
                }
                else
                {
                    if (modelAndVersionSuffix == null || modelAndVersionSuffix.Length == 0)
                    {
                        mModelAndVersionMetadataValue = modelAndVersionPrefix;
                    }
                    else
                    {
                        mModelAndVersionMetadataValue = modelAndVersionPrefix + " " + modelAndVersionSuffix;
                    }
                }

            }

            return mModelAndVersionMetadataValue;
        }

        /// <summary>
        /// This method will first extract the 'ConfigValue' string from the metadataKey/Capture Device section.
        /// This string will point to an actual value that will be returned.
        /// The value will be returned as a string, regardless of it's true data type.
        /// 
        /// e.g. InputTypes\Identifiers\VELNETO_Scanner_ID2\Metadata\CaptureDevice.Model
        /// 
        /// [CaptureDevice.Model]
        /// ConfigValue = InputTypes\Identifiers\VELNETO_Scanner_ID2\CaptureDevice.Model
        /// 
        /// [InputTypes\Identifiers\VELNETO_Scanner_ID2\]
        /// CaptureDevice.Model = VELNETO_Scanner_ID2
        /// 
        /// [VELNETO_Scanner_ID2\Metadata\CaptureDevice.Model]
        /// DataType = string
        /// 
        /// e.g. InputTypes\Identifiers\VELNETO_Scanner_ID2\Metadata\ImageContainer.DisplayXResolution
        /// 
        /// [ImageContainer.DisplayXResolution]
        /// ConfigValue = InputTypes\Identifiers\VELNETO_Scanner_ID2\ImageContainer.DisplayXResolution
        /// 
        /// [InputTypes\Identifiers\VELNETO_Scanner_ID2\]
        /// ImageContainer.DisplayXResolution = 300
        /// 
        /// [InputTypes\Identifiers\VELNETO_Scanner_ID2\Metadata\ImageContainer.DisplayXResolution]
        /// DataType = float
        /// 
        /// e.g. InputTypes\Identifiers\VELNETO_Scanner_ID2\Metadata\CaptureDevice.MaxAperture
        /// 
        /// [CaptureDevice.MaxAperture]
        /// ConfigValue = InputTypes\Identifiers\VELNETO_Scanner_ID2\CaptureDevice.MaxAperture
        /// 
        /// [InputTypes\Identifiers\VELNETO_Scanner_ID2\]
        /// CaptureDevice.MaxAperture = 1.8
        /// 
        /// [InputTypes\Identifiers\VELNETO_Scanner_ID2\Metadata\CaptureDevice.MaxAperture]
        /// DataType = double
        /// </summary>
        /// <param name="metadataKey"></param>
        /// <returns>The metadata key as a string value.</returns>
        protected string GetMetadataConfigIndirect(string metadataKey)
        {
            string configValueString = Cfg.GetString("ScanSourceSettings\\Metadata\\" + metadataKey, "ConfigValue", null);
            string dataType = Cfg.GetString("ScanSourceSettings\\Metadata\\" + metadataKey, "DataType", null);

            if (configValueString == null || dataType == null)
            {
                return "";
            }

            int lastBackslashIndex = configValueString.LastIndexOf("\\");

            if (lastBackslashIndex <= 0 || lastBackslashIndex == configValueString.Length - 1)
            {
                return "";
            }

            string configSection = configValueString.Substring(0, lastBackslashIndex);
            string configValueKey = configValueString.Substring(lastBackslashIndex + 1);

            // Strings are the easy part.
            if (dataType == "string")
            {
                return Cfg.GetString(configSection, configValueKey, "");
            }

            if (dataType == "int")
            {
                int intValue = Cfg.GetInt(configSection, configValueKey, 0);
                return intValue.ToString();
            }

            if (dataType == "byte")
            {
                int intValue = Cfg.GetInt(configSection, configValueKey, 0);
                return intValue.ToString();
            }

            if (dataType == "short")
            {
                int intValue = Cfg.GetInt(configSection, configValueKey, 0);
                return intValue.ToString();
            }

            if (dataType == "float")
            {
                float floatValue = Cfg.GetFloat(configSection, configValueKey, 0.0f);
                return floatValue.ToString();
            }

            if (dataType == "double")
            {
                double doubleValue = Cfg.GetDouble(configSection, configValueKey, 0.0);
                return doubleValue.ToString();
            }

            if (dataType == "bool")
            {
                bool boolValue = Cfg.GetBool(configSection, configValueKey, true);
                return boolValue.ToString();
            }

            // Unknown metadata type.
            return "";
        }
		
		protected virtual string EmbeddedProfileTempFolder
        {
            get
            {
                if (mEmbeddedProfileTempFolder != null && mEmbeddedProfileTempFolder.Length > 0)
                    return mEmbeddedProfileTempFolder;

                mEmbeddedProfileTempFolder = PathAccessor.Qualify("{embedded-profiles-root-temp}");
                return mEmbeddedProfileTempFolder;
            }
        }

        protected virtual string EmbeddedProfileSaveFolder
        {
            get
            {
                // Let caller override the default.
                if (mEmbeddedProfileSaveFolder != null && mEmbeddedProfileSaveFolder.Length > 0)
                    return mEmbeddedProfileSaveFolder;

                // Else, use configuration file's default value.
                mEmbeddedProfileSaveFolder = PathAccessor.Qualify("{embedded-profiles-root-save}");
                return mEmbeddedProfileSaveFolder;
            }
        }

        protected virtual string EmbeddedProfileUniqueFilePathName
        {
            get
            {
                string directoryPathName = EmbeddedProfileTempFolder;
                if (!Directory.Exists(directoryPathName))
                {
                    Directory.CreateDirectory(directoryPathName);
                }
                return directoryPathName + "\\Profile_" + Guid.NewGuid().ToString() + ".icm";
            }
        }

        /// <summary>
        /// Called while processing the shopping cart to move any
        /// embedded profile file to its permanent location for export.
        /// </summary>
        /// <param name="embeddedProfileFilePathName">Full pathname of
        /// embedded profile file.</param>
        /// <returns>Returns the full pathname of the moved file, if
        /// successful, else null.</returns>
        protected virtual string MoveEmbeddedProfileFileToSaveFolder(string embeddedProfileFilePathName)
        {
            string callString = string.Format("ImageSource.MoveEmbeddedProfileFileToSaveFolder({0}) for ImageSource with Identifier {1}", embeddedProfileFilePathName, Identifier);
            base.Log.LogDebug(callString);
            try
            {
                if (!Directory.Exists(EmbeddedProfileSaveFolder))
                {
                    Directory.CreateDirectory(EmbeddedProfileSaveFolder);
                }

                string profileFileNameWithExt = Path.GetFileName(embeddedProfileFilePathName);
                string newProfileFilePathName = EmbeddedProfileSaveFolder + "\\" + profileFileNameWithExt;

                // File already moved?    We should never have to do this, but when binary composing
                // merging two images, we may copy the image-dependent data (caption, crop) from
                // one composited image to another, but this internal data references the child images,
                // not the parent composed image, and hence has inconsistent paths to the embedded
                // profile file.   This problem will take some rework to fix.
                if (File.Exists(newProfileFilePathName))
                {
                    base.Log.LogWarn("Embedded profile file <{0}>has already been moved to the save folder. Saved pathname is {1}", embeddedProfileFilePathName != null ? embeddedProfileFilePathName : "null", newProfileFilePathName);
                    return newProfileFilePathName;
                }

                File.Move(embeddedProfileFilePathName, newProfileFilePathName);
                return newProfileFilePathName;
            }
            catch (Exception e)
            {
                base.Log.LogErr("Unable to move embedded profile file <{0}> to save folder. Exception was {1}", embeddedProfileFilePathName, e.ToString());
                return null;
            }
        }

        #region Members

        //if true the readability of the source (via checking meta data and pixels) is checked during shopping cart
        //creation.  This may have more galvanic reaction than anticipated
        private bool mCheckSourceReadability;

        private string mMakeMetadataValue;

        private string mModelMetadataValue;

        private string mSoftwareMetadataValue;

        private string mModelAndVersionMetadataValue;

        //A tag used to indicate line light, image sharpen and threshold scanner operations performance at time
        //of creation of an this instance.   This tag shows up in cart images and the hfi.
        protected string mImageSourceTag;

        private static string mOnRampEnhanceMode = null;

        //Path to the temporary folder where profiles are stored :{link-share}\ACUSTOMERID\embedded-profiles\[product-type-name]\temp
        //product-type-name:[cart-image|job-images|batch-batch-images|order-actions|edit-print|5x7|6x8.5|8x10|print|dvd-tray|cd-tray]
        protected string mEmbeddedProfileTempFolder;

        //Path folder where profiles are stored :{link-share}\ACUSTOMERID\embedded-profiles\[product-type-name]\save
        //product-type-name:[cart-image|job-images|batch-batch-images|order-actions|edit-print|5x7|6x8.5|8x10|print|dvd-tray|cd-tray]
        protected string mEmbeddedProfileSaveFolder;

        // So we don't have to use a Double-Checked Locking anti-pattern.
        private static bool mLoadedMetaDataRegistry = false;
        private static object mLoadLock = new Object();

        #endregion Members
    }
}
