using System;

using Velneto.RetailPlatform.Input;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXCOMFILESINKCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ImxSpatialUnit = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit;

namespace Velneto.RetailPlatform.Imaging.ImageObjects {
    /// <summary>
    /// Only the fields outside the NonSerialized groups survive serialization. Order caches, the
    /// ROX label and the logger are rebuilt after a round trip, and Log creates its helper lazily
    /// for that reason.
    /// </summary>
    [ Serializable ]
    public class SubsampledImage : ISubsampledImage, IConvertObject, IConvertArtifactInput,
                                   ILoadFromBusinessObject,  IConvertToROXObject,
                                   ILoadFromROXObject<ROX.SubsampledImage> {
    //------------------------------------------------------------------------
    // ISubsampledImage member data
    //------------------------------------------------------------------------
        private IImageSource mSource;
        private string mFilename;
        /// <summary>
        /// Pixel width of the subsampled file. AddObjectToOrder rejects values below 1.
        /// </summary>
        private int mWidth;
        private int mHeight;
        private ProductEdits mProductEdits;
        /// <summary>
        /// Target length in pixels for the longer side. It is checked to be positive only by the
        /// ProductEdits constructor, and LoadFromBusinessObject resets it to 0.
        /// </summary>
        private int mLongDim;
        /// <summary>
        /// Extension with a leading dot, used to build the output file name in DoSubsampling.
        /// </summary>
        private string mFileExtension;
        /// <summary>
        /// Order ID of the last successful DoSubsampling. AddObjectToOrder compares against it so
        /// that the same order is not rendered twice.
        /// </summary>
        private int mLastSubsampledOrderID;
        //------------------------------------------------------------------------
        // IConvertObject / IConvertArtifactInput member data
        //------------------------------------------------------------------------
        [ NonSerialized() ] private LoggingHelper mLog;
        /// <summary>
        /// Order reference the cached mBO and mLastErr belong to, compared by reference identity
        /// rather than by ID.
        /// </summary>
        [ NonSerialized() ] private IBusinessObj mLastOrder;
        [ NonSerialized() ] private IBusinessObj mBO;
        /// <summary>
        /// No_Data means nothing has been attempted since the last reset. AddObjectToOrder treats
        /// that state specially on cancellation.
        /// </summary>
        [ NonSerialized() ] private ConversionErrorType mLastErr;
    //------------------------------------------------------------------------
    // IConvertToROXObject / ILoadFromROXObject member data
    //------------------------------------------------------------------------
        [ NonSerialized() ] string mROXLabel;
    //------------------------------------------------------------------------
        public SubsampledImage() {}

        /// <summary>
        /// Builds the predefined form. A null source is accepted here but fails later in
        /// AddObjectToOrder, while a non-null source that cannot convert itself is rejected at
        /// once.
        /// </summary>
        public SubsampledImage( IImageSource source, string filename, int width, int height ) {
            if ( source != null && !(source is IConvertObject) ) {
                throw new Exception( "Image source passed to SubsampledImage constructor must implement IConvertObject" );
            }
            mSource = source;
            mFilename = filename;
            mWidth = width;
            mHeight = height;
        }

        public SubsampledImage( ProductEdits peg, int longDim, string subsampledFileFormat ) {
            if ( peg == null ) {
                throw new ArgumentNullException( "peg", "You cannot pass a null ProductEdits reference to the SubsampledImage constructor" );
            }
            if ( longDim <= 0 ) {
                throw new ArgumentOutOfRangeException( "longDim", longDim, "The longDim value passed to the ProductEdits constructor must be greater than zero" );
            }
            mProductEdits = peg;
            mLongDim = longDim;
            // Normalizes the extension: null or empty gives ".jpg", "png" becomes ".png", and
            // ".tif" is kept as given.
            if ( subsampledFileFormat == null || subsampledFileFormat.Length == 0 ) {
                mFileExtension = ".jpg";
            } else if ( subsampledFileFormat[ 0 ] == '.' ) {
                mFileExtension = subsampledFileFormat;
            } else {
                mFileExtension = '.' + subsampledFileFormat;
            }
        }

        /// <summary>
        /// The setter enforces the same IConvertObject rule as the first constructor, because
        /// AddObjectToOrder delegates frame creation to the source through that interface.
        /// </summary>
        public IImageSource SourceImage {
            get { return mSource; }
            set {
                if ( mProductEdits != null ) {
                    throw new Exception( "You cannot set the SourceImage property on a SubsampledImage that was passed a ProductEdits object at construction time" );
                }
                if ( value != null && !(value is IConvertObject) ) {
                    throw new Exception( "SourceImage passed to SubsampledImage must implement IConvertObject" );
                }
                mSource = value;
            }
        }

        public string Filename {
            get { return mFilename; }
            set {
                if ( mProductEdits != null ) {
                    throw new Exception( "You cannot set the Filename property on a SubsampledImage that was passed a ProductEdits object at construction time" );
                }
                mFilename = value;
            }
        }

        public int Width {
            get { return mWidth; }
            set {
                if ( mProductEdits != null ) {
                    throw new Exception( "You cannot set the Width property on a SubsampledImage that was passed a ProductEdits object at construction time" );
                }
                mWidth = value;
            }
        }

        public int Height {
            get { return mHeight; }
            set {
                if ( mProductEdits != null ) {
                    throw new Exception( "You cannot set the Height property on a SubsampledImage that was passed a ProductEdits object at construction time" );
                }
                mHeight = value;
            }
        }

        /// <summary>
        /// Renders the ProductEdits chain to a new file in the order's asset folder, sized so that
        /// its longer side is at most mLongDim. On success it records source, file, size and order
        /// ID. It returns false after logging any exception and leaves the earlier field values in
        /// place.
        /// </summary>
        public bool DoSubsampling( int nOrderID ) {
            if ( mProductEdits == null ) {
                throw new Exception( "You cannot call DoSubsampling against a SubsampledImage, unless you created it using the version of the constructor that takes a ProductEdits object and a target length for the longer dimension of the subsampled image" );
            }
            // These are declared outside the try so the finally block can release whatever was
            // created before a failure.
            ITransform rgbChain = null;
            IImxResSelectOperation resSelect = null;
            IImxComFileSink comFileSink = null;
            try {
                // The folder is created if missing, so the first subsampled image of an order does
                // not fail on a missing directory.
                string assets = Source.GetAssetStorageFolder( nOrderID );
                if ( !System.IO.Directory.Exists( assets ) ) {
                    System.IO.Directory.CreateDirectory( assets );
                }
                // The supplier's inner object must be an IImageSource that is also an ISource,
                // because both casts throw otherwise and the exception turns into a false return.
                IImageDataSupplier supplier = mProductEdits.Supplier;
                IImageSource sourceImage = (IImageSource) supplier.Supplier;
                // The base name joins the folder, the source identifier and "-sub", separated with
                // a backslash.
                string outputFilenameBase = assets + @"\" + ( (ISource) sourceImage ).Identifier + "-sub";
                // Probes numbered names until one is free, so an earlier render is never
                // overwritten. If "-sub1.jpg" and "-sub2.jpg" exist, the file becomes "-sub3.jpg".
                int sufix = 1;
                string subsampledFilename = outputFilenameBase + sufix.ToString() + mFileExtension;
                while ( System.IO.File.Exists( subsampledFilename ) ) {
                    ++sufix;
                    subsampledFilename = outputFilenameBase + sufix.ToString() + mFileExtension;
                }
                // Requests an sRGB 8-bit chain at preview size with no edit exclusions. Its
                // transform supplies both the aspect ratio and the list of available resolutions.
                rgbChain = mProductEdits.GetChain( ColorSpaceNames.Srgb8, ImageSize.Preview, null );
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform transform = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform) rgbChain.Xform;
                // Width and height of the first image in the transform give the aspect ratio used
                // for the computed side below.
                double nImageWidth = transform.GetWidth( 0 );
                double nImageHeight = transform.GetHeight( 0 );
                // Finds the resolution with the largest horizontal size and keeps its paired
                // vertical size. For example, with 512x384 and 1024x768 available, it keeps
                // 1024x768.
                int nResolutions = transform.GetNumResolutions( 0 );
                int lightlyBlurredWidth = 0;
                int lightlyBlurredHeight = 0;
                for ( int nCount = 0; nCount < nResolutions; ++nCount ) {          
                    int horzRes = transform.GetHorzResolution( 0, nCount );     
                    if ( horzRes > lightlyBlurredWidth ) {         
                        lightlyBlurredWidth = horzRes;                                 
                        lightlyBlurredHeight = transform.GetVertResolution( 0, nCount );        
                    }   
                }               
                // If no usable resolution was reported, both sides become Int32.MaxValue. That
                // value exceeds any mLongDim, so the clamp below takes the target size from
                // mLongDim and the aspect ratio instead.
                if ( lightlyBlurredWidth == 0 || lightlyBlurredHeight == 0 ) {
                    lightlyBlurredWidth = Int32.MaxValue;
                    lightlyBlurredHeight = lightlyBlurredWidth;
                }
                // The largest resolution is kept as it is unless its long side exceeds mLongDim,
                // so this path never enlarges beyond what the transform offers.
                int nResampleWidth = lightlyBlurredWidth;
                int nResampleHeight = lightlyBlurredHeight;
                // For a 3000x2000 image with the 1024x768 resolution and mLongDim 800, the width
                // wins, giving 800 x (int)(800*2000/3000) = 800x533. With mLongDim 1200, 1024x768
                // is kept.
                if ( nImageWidth > nImageHeight ) {
                    if ( lightlyBlurredWidth > mLongDim ) {
                        nResampleWidth = mLongDim;
                        nResampleHeight = (int) ( mLongDim * ( nImageHeight / nImageWidth ) );
                    }
                } else {
                    // Square and portrait images take this branch, so for a square image the
                    // height is clamped and the width is computed.
                    if ( lightlyBlurredHeight > mLongDim ) {
                        nResampleHeight = mLongDim;
                        nResampleWidth = (int) ( mLongDim * ( nImageWidth / nImageHeight ) );
                    }
                }
                // The resolution selector picks the requested fixed resolution from the
                // transform's output. Operations are linked by passing control names, not object
                // references.
                resSelect = new ImxResSelectOperationClass();
                resSelect.UseFixedResolution = true;
                resSelect.XResolution = nResampleWidth;
                resSelect.YResolution = nResampleHeight;
                resSelect.ImageSource = transform.ControlName();
                // The file sink pulls from the selector and writes the file when Render is called.
                // The fields below are updated only after that call returns.
                comFileSink = new ImxComFileSinkClass();
                comFileSink.Filename = subsampledFilename;
                comFileSink.ImageSource = resSelect.ControlName();
                comFileSink.Render();
                // The source becomes the supplier's image, so AddObjectToOrder later builds the
                // frame from the original image that the edits were applied to.
                mSource = sourceImage;
                mFilename = subsampledFilename;
                mWidth = nResampleWidth;
                mHeight = nResampleHeight;
                mLastSubsampledOrderID = nOrderID;
            } catch ( Exception e ) {
                // Failures are logged and reported as false rather than thrown. AddObjectToOrder
                // then returns null with a Fail error.
                Log.LogErr( "Exception caught in SubsampledImage.DoSubsampling({0}): {1}", nOrderID, e.ToString() );
                return false;
            } finally {
                // ReleaseComObject is repeated until the wrapper's reference count reaches zero,
                // so the COM object is freed at this point rather than at garbage collection.
                if ( comFileSink != null ) {
                    while ( System.Runtime.InteropServices.Marshal.ReleaseComObject( comFileSink ) > 0 ) {
                    }
                }
                if ( resSelect != null ) {
                    while ( System.Runtime.InteropServices.Marshal.ReleaseComObject( resSelect ) > 0 ) {
                    }
                }
                // The chain is released through its own Release method, not through
                // ReleaseComObject.
                if ( rgbChain != null ) {
                    rgbChain.Release();
                    rgbChain = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes any chain-supplying renderable to outputPath with its longer side set to exactly
        /// longDim, using bilinear resampling. Unlike DoSubsampling, it does not cap the size at
        /// the chain's largest resolution, so small images are enlarged. It does not touch instance
        /// state, and it returns false after logging on bad input or any exception.
        /// </summary>
        public static bool Render( IRenderable renderable, int longDim, string outputPath, string editExclusions ) {
            ITransform rgbChain = null;
            IImxResampleOperation resample = null;
            IImxComFileSink comFileSink = null;
            try {
                // Each check logs through its own helper because a static method cannot use the
                // instance Log property.
                if ( renderable == null ) {
                    LoggingHelper log0 = new LoggingHelper( "SubsampledImage" );
                    log0.LogErr( "null IRenderable passed to SubsampledImage.Render" );
                    return false;
                }
                if ( !renderable.SuppliesChain ) {
                    LoggingHelper log1 = new LoggingHelper( "SubsampledImage" );
                    log1.LogErr( "IRenderable passed to SubsampledImage.Render does not provide an image chain" );
                    return false;
                }
                if ( longDim <= 0 ) {
                    LoggingHelper log2 = new LoggingHelper( "SubsampledImage" );
                    log2.LogErr( "Invalid longDim value {0} passed to SubsampledImage.Render", longDim );
                    return false;
                }
                if ( outputPath == null || outputPath.Length == 0 ) {
                    LoggingHelper log3 = new LoggingHelper( "SubsampledImage" );
                    log3.LogErr( "Null or empty output path passed to SubsampledImage.Render" );
                    return false;
                }
                // editExclusions is passed straight to the chain so the caller can leave some
                // edits out of the rendered result.
                rgbChain = renderable.GetChain( ColorSpaceNames.Srgb8, ImageSize.Preview, editExclusions );
                string chainControlName = null;
                double w = 0.0;
                double h = 0.0;
                // The chain's transform is either an IImxTransform or, when that cast fails, an
                // IImxSource. Only the control name and first-image size are needed from either
                // one.
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = rgbChain.Xform as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
                if ( xform != null ) {
                    chainControlName = xform.ControlName();
                    w = xform.GetWidth( 0 );
                    h = xform.GetHeight( 0 );
                } else {
                    // This is a hard cast, so a transform of any other type throws here and the
                    // method returns false.
                    IMXCOMIMAGESOURCECTRLLib.IImxSource source = (IMXCOMIMAGESOURCECTRLLib.IImxSource) rgbChain.Xform;
                    chainControlName = source.ControlName();
                    w = source.GetWidth( 0 );
                    h = source.GetHeight( 0 );
                }
                int resWidth = 0;
                int resHeight = 0;
                // For a 3000x2000 image and longDim 600, this gives 600 x (int)(600*2000/3000) =
                // 600x400. Square images take the else branch, with the height set to longDim.
                if ( w > h ) {
                    resWidth = longDim;
                    resHeight = (int) ( resWidth * h / w );
                } else {
                    resHeight = longDim;
                    resWidth = (int) ( resHeight * w / h );
                }
                // Fixed scaling in pixel units makes the resampler output exactly resWidth by
                // resHeight.
                resample = new ImxResampleOperationClass();
                resample.FixedScaling = true;
                resample.UnitOfMeasure = ImxSpatialUnit.ImxSpatialUnitPixel;
                resample.ImageWidth = resWidth;
                resample.ImageHeight = resHeight;
                resample.Mode = ImxResamplingMode.ImxModeResample;
                resample.Type = ImxResamplingType.ImxTypeBilinear;
                resample.ImageSource = chainControlName;
                // The sink renders the resampled output to outputPath. Any existing file there is
                // handled by the sink, with no numbering as in DoSubsampling.
                comFileSink = new ImxComFileSinkClass();
                comFileSink.Filename = outputPath;
                comFileSink.ImageSource = resample.ControlName();
                comFileSink.Render();
                // Returning here still runs the finally block, which releases the COM objects
                // before the caller sees true.
                return true;
            } catch ( Exception e ) {
                // The exception path falls through to the final return false.
                LoggingHelper log4 = new LoggingHelper( "SubsampledImage" );
                log4.LogErr( "Exception caught in SubsampledImage.Render: {0}", e.ToString() );
            } finally {
                if ( comFileSink != null ) {
                    // Release errors are swallowed so that a cleanup failure does not escape the
                    // finally block and replace the method's result.
                    try {
                        while ( System.Runtime.InteropServices.Marshal.ReleaseComObject( comFileSink ) > 0 ) {
                        }
                    } catch {
                    }
                    comFileSink = null;
                }
                if ( resample != null ) {
                    try {
                        while ( System.Runtime.InteropServices.Marshal.ReleaseComObject( resample ) > 0 ) {
                        }
                    } catch {
                    }
                    resample = null;
                }
                if ( rgbChain != null ) {
                    try {
                        rgbChain.Release();
                    } catch {
                    }
                    rgbChain = null;
                }
            }
            // Reached only through the catch block, because every other path returns inside the
            // try.
            return false;
        }

        //------------------------------------------------------------------------
        // IConvertObject member functions
        //------------------------------------------------------------------------
        public ConversionErrorType LastConversionError { get { return mLastErr; } }

        /// <summary>
        /// Always throws, so callers cannot remove this object from an order through this
        /// interface.
        /// </summary>
        public void RemoveObjectFromOrder() {
            throw new NotImplementedException( "Velneto.RetailPlatform.Imaging.ImageObjects.SubsampledImage does not implement IConvertObject.RemoveObjectFromOrder" );
        }

        /// <summary>
        /// Adds an Image row to the source's frame for the given order and returns it. Repeat calls
        /// with the same order reference return the cached row and error. Because mLastOrder and a
        /// Fail error are stored before any work, a failed attempt is also returned from the cache
        /// until a cancellation or a Dump call clears it.
        /// </summary>
        public IBusinessObj AddObjectToOrder(       IBusinessObj               order
                                           ,        IBusinessObj               relatedObject
                                           ,        ICheckConversionCancellation check
                                           ,   out  ConversionErrorType        err       ) {
            // Cancellation before any work changes the stored error only if nothing had been
            // attempted yet, so an earlier Success or Fail is kept.
            if ( check != null && check.ConversionCancelled ) {
                if ( mLastErr == ConversionErrorType.No_Data ) {
                    mLastErr = ConversionErrorType.Cancelled;
                    }
                err = ConversionErrorType.Cancelled;
                return null;
                }
            // The comparison is by reference, so a different object for the same order ID is
            // treated as a new order.
            if ( mLastOrder != null && object.ReferenceEquals( mLastOrder, order ) ) {
                err = mLastErr;
                return mBO;
                }
            mLastOrder = order;
            mBO = null;
            // Fail is stored up front. Each early return below therefore leaves the caller and the
            // cache with Fail unless a later step sets something else.
            mLastErr = ConversionErrorType.Fail;
            err = mLastErr;
            int nOrderID = (int) order.Id;
            // Rendering happens only once per order ID. A second call for the same ID reuses the
            // file and size from the first.
            if ( mProductEdits != null && mLastSubsampledOrderID != nOrderID ) {
                if ( !DoSubsampling( nOrderID ) ) {
                    return null;
                    }
                }
            if ( mSource == null ) {
                Log.LogErr( "SubsampledImage.AddObjectToOrder called, but the subsampled image does not refer to an image source" );
                return null;
                }
            if ( mFilename == null || mFilename.Length == 0 ) {
                Log.LogErr( "SubsampledImage.AddObjectToOrder called, but the subsampled image does not refer to an image file" );
                return null;
                }
            if ( mWidth < 1 ) {
                Log.LogErr( "SubsampledImage.AddObjectToOrder called, but the current value for Width ({0}) is invalid", mWidth );
                return null;
                }
            if ( mHeight < 1 ) {
                Log.LogErr( "SubsampledImage.AddObjectToOrder called, but the current value for Height ({0}) is invalid", mHeight );
                return null;
                }
            // cmrErr starts as Fail, so an exception thrown by the source's AddObjectToOrder is
            // reported as Fail.
            IBusinessObj imageFrame = null;
            ConversionErrorType cmrErr = ConversionErrorType.Fail;
            // The source is expected to produce the Frame row that owns the ImageCollection this
            // image is added to.
            IConvertObject asIConvertObject = mSource as IConvertObject;
            if ( asIConvertObject == null ) {
                Log.LogErr( "While in SubsampledImage.AddObjectToOrder, image source does not implement IConvertObject" );
                return null;
                }
            try {
                // Null is passed as the related object, and the same cancellation checker is
                // forwarded so the source can stop early.
                imageFrame = asIConvertObject.AddObjectToOrder( order, null, check, out cmrErr );
                if ( imageFrame == null && cmrErr != ConversionErrorType.Cancelled ) {
                    Log.LogErr( "While in SubsampledImage.AddObjectToOrder, call to AddObjectToOrder against image source returned null" );
                    }
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddObjectToOrder, while calling AddObjectToOrder against image source: {0}", e.ToString() );
                }
            // The source's error becomes this object's error. A cancellation also clears the order
            // cache so the next call for the same order retries instead of returning the cached
            // cancellation.
            if ( imageFrame == null ) {
                mLastErr = cmrErr;
                err = cmrErr;
                if ( cmrErr == ConversionErrorType.Cancelled ) {
                    mLastOrder = null;
                    mBO = null;
                    }
                return null;
                }
            IRowCollection imageCollection = null;
            try {
                // The true argument is passed along with the child name, and the result must be an
                // IRowCollection or the cast throws and is logged.
                imageCollection = (IRowCollection) ( (IRow) imageFrame ).GetChild( "ImageCollection", true );
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddObjectToOrder, while getting ImageCollection from Frame: {0}", e.ToString() );
                }
            if ( imageCollection == null ) {
                Log.LogErr( "Null ImageCollection in SubsampledImage.AddObjectToOrder" );
                return null;
                }
            // Each successful pass through here adds one new Image row to the frame. Repeated adds
            // for one order are avoided only by the order cache above.
            IRow newImage = null;
            try {
                newImage = imageCollection.AddRow( "Image" );
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddObjectToOrder, while adding Image to ImageCollection: {0}", e.ToString() );
                return null;
                }
            // If any attribute fails to set, the half-filled row is deleted so the frame is not
            // left with an incomplete Image.
            try {
                newImage[ "imagefile" ] = (object) mFilename;
                // Width and height are stored as floats. LoadFromBusinessObject reads them back
                // through a double unbox.
                newImage[ "width" ] = (object) (float) mWidth;
                newImage[ "height" ] = (object) (float) mHeight;
                newImage[ "wipcolorspace" ] = (object) 0;
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddObjectToOrder, while setting attribute on new Image business object: {0}", e.ToString() );
                try {
                    ( (IRowCollectionBase) imageCollection ).DeleteRow( newImage );
                    } catch ( Exception e2 ) {
                    Log.LogErr( "Exception caught in SubsampledImage.AddObjectToOrder, while calling DeleteRow against ImageCollection: {0}", e2.ToString() );
                    }
                return null;
                }
            // Only this path stores a non-null row together with Success, so a cached non-null mBO
            // always comes with a Success error.
            mBO = newImage;
            mLastErr = ConversionErrorType.Success;
            err = mLastErr;
            return mBO;
            }

        /// <summary>
        /// Clears the per-order cache so the next AddObjectToOrder does full work. When asked, it
        /// also passes the request up to the source, always forwarding true. The ROX label is
        /// cleared separately by DumpROXLabels.
        /// </summary>
        public void DumpCachedBOReferences( bool bForwardCallToUpstreamObjects ) {
            mLastOrder = null;
            mBO = null;
            mLastErr = ConversionErrorType.No_Data;
            if ( bForwardCallToUpstreamObjects && mSource != null ) {
                IConvertObject asIConvertObject = mSource as IConvertObject;
                if ( asIConvertObject != null ) {
                    asIConvertObject.DumpCachedBOReferences( true );
                    }
                }
            }

        /// <summary>
        /// For this class the input and general caches are the same, so both calls clear the same
        /// state.
        /// </summary>
        public void DumpCachedInputBOReferences( bool bForwardCallToUpstreamObjects ) {
            DumpCachedBOReferences( bForwardCallToUpstreamObjects );
            }

        //------------------------------------------------------------------------
        // IConvertArtifactInput member functions
        //------------------------------------------------------------------------
        public IBusinessObj AddArtifactInputToOrder(    IBusinessObj                order
                                                   ,    IBusinessObj                artifact
                                                   ,    ICheckConversionCancellation check
                                                   ,    out ConversionErrorType     err       ) {
            // Adds the image, through AddObjectToOrder, and then links it to the artifact with a
            // new OrderArtifactInput row that records the image row's ID and name. Each call adds
            // a new link row even when the image row comes from the cache.
            if ( check != null && check.ConversionCancelled ) {
                err = ConversionErrorType.Cancelled;
                return null;
                }
            // Fail is the default so that any early return after this point reports failure.
            err = ConversionErrorType.Fail;
            IBusinessObj boImageFrame = null;
            try {
                // Null is passed as the related object, so this method's artifact is not used in
                // creating the image row.
                boImageFrame = this.AddObjectToOrder( order, null, check, out err );
                if ( boImageFrame == null ) {
                    if ( err != ConversionErrorType.Cancelled ) {
                        Log.LogErr( "While in SubsampledImage.AddArtifactInputToOrder, an error was returned by SubsampledImage.AddObjectToOrder" );
                        }
                    return null;
                    }
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddArtifactInputToOrder, when calling SubsampledImage.AddObjectToOrder: {0}", e.ToString() );
                return null;
                }
            // A non-null row is returned by AddObjectToOrder only with Success, so this check is a
            // second gate before the link row is built.
            if ( err != ConversionErrorType.Success ) {
                return null;
                }
            // err is reset to Fail because it still holds Success from the image step, and every
            // return below until the last must report failure.
            err = ConversionErrorType.Fail;
            IRowCollection artifactInputCollection = null;
            try {
                // Unlike the ImageCollection lookup, this call passes no second argument, and any
                // exception is logged and ends the method.
                artifactInputCollection = (IRowCollection) ((IRow) artifact).GetChild( "ArtifactInputCollection" );
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddArtifactInputToOrder, when getting ArtifactInputCollection: {0}", e.ToString() );
                return null;
                }
            IRow artifactInput = null;
            try {
                // A row added here is not removed if setting its attributes fails below.
                artifactInput = artifactInputCollection.AddRow( "OrderArtifactInput" );
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddArtifactInputToOrder, when adding new OrderArtifactInput to ArtifactInputCollection: {0}", e.ToString() );
                return null;
                }
            try {
                // The link records the image row's ID and name. LoadFromBusinessObject later reads
                // these back as inputBOId and inputBOName.
                artifactInput[ "inputboid" ] = boImageFrame.Id;
                artifactInput[ "inputboname" ] = boImageFrame.Name;
                } catch ( Exception e ) {
                Log.LogErr( "Exception caught in SubsampledImage.AddArtifactInputToOrder, when setting attributes on new OrderArtifactInput: {0}", e.ToString() );
                return null;
                }
            err = ConversionErrorType.Success;
            return artifactInput;
            }

        /// <summary>
        /// Created on first use because mLog is NonSerialized and is null after deserialization.
        /// </summary>
        protected LoggingHelper Log {
            get {
                if ( mLog == null ) {
                    mLog = new LoggingHelper( "SubsampledImage" );
                    }
                return mLog;
                }
            }

        /// <summary>
        /// Rebuilds a predefined-form instance from a stored link row. It follows inputBOId to the
        /// Image row in ld.ImageBOs, reads the file, size and frame ID from it, and finds the
        /// already-loaded frame source in ld.sourceObjs. It then registers itself there under the
        /// Image row's ID and name. It throws rather than returning an error when any lookup fails.
        /// </summary>
        public void LoadFromBusinessObject(      Object     orderObj
                                          ,      Object     busObj
                                          ,      Object     parentObj
                                          ,      ITrackLoadProgress tracker
                                          ,      LoadedData ld     ) {
            // Get data to set on my new instance, including source object, if any
            IImageSource           source = null;
            // Missing columns fall back to these defaults. A null or DBNull filename stays null,
            // and a missing size stays 0.
            int           sourceFrameId = 0;
            String        filename      = null;
            int           width         = 0;
            int           height        = 0;
            Object        tmp           = null;

            // busObj must be an IRow, which the direct cast enforces.
            IRow boImage = (IRow) busObj;
            // Both sides are typed as string, so this is a value comparison. Any input type other
            // than "Image" is rejected.
            if ((String) boImage["inputBOName"] != "Image") {
                throw new Exception( "Unexpected value for inputBOName (\"" + boImage["inputBOName"].ToString() + "\") in busObj passed to SubsampledImage.LoadFromBusinessObject" );
                }
            // A lookup miss is detected only by a null result, so ld.ImageBOs must return null,
            // rather than throw, for unknown IDs.
            IRow boFrame = (IRow) ld.ImageBOs[ boImage["inputBOId"] ];
            if ( boFrame == null ) {
                throw new Exception( "While in SubsampledImage.LoadFromBusinessObject, could not find Image BO in LoadedData.ImageBOs for id = " + boImage["inputBOId"].ToString() );
                }
            // frameid must unbox as an int and is used below as the key of the owning frame's
            // source object.
            sourceFrameId = (int) boFrame["frameid"];
            tmp = boFrame["imagefile"];
            if ( tmp != null && !Convert.IsDBNull( tmp ) ) {
                filename = (string) tmp;
                }
            tmp = boFrame["width"];
            if ( tmp != null && !Convert.IsDBNull( tmp ) ) {
                // The stored size must be boxed as a double for this unbox to succeed, and the
                // fraction is truncated.
                width = (int) (double) tmp;
                }
            tmp = boFrame["height"];
            if ( tmp != null && !Convert.IsDBNull( tmp ) ) {
                height = (int) (double) tmp;
                }
            // The frame's source must have been loaded and registered before this object, because
            // it is looked up rather than created here.
            tmp = ld.sourceObjs[ BOKey.Key( sourceFrameId, "Frame" ) ];
            if ( tmp == null ) {
                throw new Exception( "While in SubsampledImage.LoadFromBusinessObject, could not find source object in LoadedData.sourceObjs for id = " + sourceFrameId.ToString() + " and factory id = \"Frame\"" );
                }
            source = (IImageSource) tmp;
            // Now, get down to business
            mSource = source;
            // The edits, long side, extension and last order ID are cleared, so the loaded
            // instance behaves as the predefined form: its setters work and DoSubsampling throws.
            mFilename = filename;
            mWidth = width;
            mHeight = height;
            mProductEdits = null;
            mLongDim = 0;
            mFileExtension = null;
            mLastSubsampledOrderID = 0;
                // ISubsampledImage data
            mLastOrder = (IBusinessObj) orderObj;
            // Caching the loaded row with Success for orderObj makes a later AddObjectToOrder with
            // the same order return this row instead of adding a duplicate Image.
            mBO = boFrame;
            mLastErr = ConversionErrorType.Success;
                // IConvertObject and IConvertArtifactInput data
            ld.sourceObjs.Add( BOKey.Key( (int) ( (IBusinessObj) boFrame ).Id, ( (IBusinessObj) boFrame ).Name ), this );
            }

        //------------------------------------------------------------------------
        public object ConvertToROXObject(       ROX.Order                   order       ,
                                                object                      relatedObj  ,
                                                ROX.SessionData             sessionData ,
                                                ICheckConversionCancellation check  ,
                                          out   ConversionErrorType         err         ) {
            // Builds the ROX form of this image. After a conversion that reaches label generation,
            // later calls return only a reference to that label until DumpROXLabels clears it.
            // Early returns on cancellation or failure leave no label, so the next call converts
            // again. Exceptions are logged and return the partly built object with Fail.
            ROX.SubsampledImage rc = null;
            // err starts at Success and is overwritten by each nested conversion, so the value
            // seen at the end comes from the last step that ran.
            err = ConversionErrorType.Success;
            try {
                // check is dereferenced without a null test, unlike in the order methods. A null
                // value throws and is reported through the catch block as Fail.
                if ( check.ConversionCancelled ) {
                    err = ConversionErrorType.Cancelled;
                    return null;
                    }
                rc = new ROX.SubsampledImage();
                // The reference-only object skips both data sections and label generation, so
                // repeat references in one order share a single full entry.
                if ( mROXLabel != null ) {
                    // We've been through here before in this order.
                    rc.Reference = mROXLabel;
                    return rc;
                    }
                if ( mFilename != null && mFilename.Length > 0 && mWidth > 0 && mHeight > 0 && mSource != null ) {
                    // The "predefined subsampled image" portion of the ROX.SubsampledImage has been filled in
                    rc.Predefined = new ROX.PredefinedSubsampledImage();
                    if ( mFilename != null && mFilename.Length > 0 ) {
                        rc.Predefined.SubsampledFileName = mFilename;
                        }
                    if ( mWidth > 0 ) {
                        rc.Predefined.Width = mWidth;
                        }
                    if ( mHeight > 0 ) {
                        rc.Predefined.Height = mHeight;
                        }
                    if ( mSource != null ) {
                        IConvertToROXObject asIConvertToROXObject = mSource as IConvertToROXObject;
                        if ( asIConvertToROXObject == null ) {
                            Log.LogErr( "SubsampledImage.ConvertToROXObject failed, because the SubsampledImage's Source does not implement IConvertToROXObject" );
                            err = ConversionErrorType.Fail;
                            return rc;
                            }
                        // The source is converted with rc as its related object, and its error
                        // becomes this method's error.
                        rc.Predefined.Source = asIConvertToROXObject.ConvertToROXObject( order, rc, sessionData, check, out err ) as ROX.Source;
                        // On cancellation, rc is returned without a label and mROXLabel stays
                        // null.
                        if ( err == ConversionErrorType.Cancelled ) {
                            Log.LogWarn( "SubsampledImage.ConvertToROXObject is returning a partially defined ROX.SubsampledImage, because the operation was cancelled" );
                            return rc;
                            }
                        if ( err != ConversionErrorType.Success ) {
                            Log.LogErr( "SubsampledImage.ConvertToROXObject failed, because the conversion of its Source failed" );
                            err = ConversionErrorType.Fail;
                            return rc;
                            }
                        }
                    }
                if ( mLongDim > 0 && mFileExtension != null && mFileExtension.Length > 0 && mProductEdits != null ) {
                    //The "autogenerated subsampled image" portion of the ROX.SubsampledImage has been filled in
                    rc.Autogenerated = new ROX.AutogeneratedSubsampledImage();
                    if ( mLongDim > 0 ) {
                        rc.Autogenerated.LongDimension = mLongDim;
                        }
                    if ( mFileExtension != null && mFileExtension.Length > 0 ) {
                        rc.Autogenerated.FileExtension = mFileExtension;
                        }
                    if ( mProductEdits != null ) {
                        // ProductEdits is converted the same way as the source, with the same
                        // cancel and fail handling.
                        IConvertToROXObject asIConvertToROXObject = mProductEdits as IConvertToROXObject;
                        if ( asIConvertToROXObject == null ) {
                            Log.LogErr( "SubsampledImage.ConvertToROXObject failed, because the SubsampledImage's ProductEdits does not implement IConvertToROXObject" );
                            err = ConversionErrorType.Fail;
                            return rc;
                            }
                        // Conversion through the same order and session data lets the ProductEdits
                        // object reuse or create its own ROX entry.
                        rc.Autogenerated.ProductEdits = asIConvertToROXObject.ConvertToROXObject( order, rc, sessionData, check, out err ) as ROX.ProductEdits;
                        if ( err == ConversionErrorType.Cancelled ) {
                            Log.LogWarn( "SubsampledImage.ConvertToROXObject is returning a partially defined ROX.SubsampledImage, because the operation was cancelled" );
                            return rc;
                            }
                        if ( err != ConversionErrorType.Success ) {
                            Log.LogErr( "SubsampledImage.ConvertToROXObject failed, because the conversion of its ProductEdits failed" );
                            err = ConversionErrorType.Fail;
                            return rc;
                            }
                        }
                    }
                // The label comes from the session's subsampled-image collection and is cached so
                // later conversions in this session return only a reference.
                rc.Label = sessionData.SubsampledImages.GenerateLabel();
                mROXLabel = rc.Label;
            } catch ( Exception e ) {
                // Any exception in this method, including a failed nested conversion that throws,
                // ends here and is reported as Fail.
                Log.LogErr( "Exception caught in SubsampledImage.ConvertToROXObject: {0}", e.ToString() );
                err = ConversionErrorType.Fail;
                }
            // On most failure paths rc is still returned with an error code, so callers must check
            // err rather than test for null.
            return rc;
        }
        //------------------------------------------------------------------------
        public void DumpROXLabels() {
            // Clears this label and always forwards the request to the source and the edits, so
            // the next ROX conversion rebuilds the whole tree.
            mROXLabel = null;
            if ( mSource != null ) {
                IConvertToROXObject asIConvertToROXObject = mSource as IConvertToROXObject;
                if ( asIConvertToROXObject != null ) {
                    asIConvertToROXObject.DumpROXLabels();
                    }
                }
            if ( mProductEdits != null ) {
                IConvertToROXObject asIConvertToROXObject = mProductEdits as IConvertToROXObject;
                if ( asIConvertToROXObject != null ) {
                    asIConvertToROXObject.DumpROXLabels();
                    }
                }
            }
        //------------------------------------------------------------------------
        public void LoadFromROXObject(       ROX.SubsampledImage subsampledImage
                                     ,       ROX.Order           order          
                                     ,       ROX.SessionData     sessionData    
                                     ,       ITrackLoadProgress  tracker      ) {
            // Populate myself
            mLastOrder = null;
            // The order cache is reset because a ROX load has no business row for any order. The
            // next AddObjectToOrder therefore does full work.
            mBO = null;
            mLastErr = ConversionErrorType.No_Data;
            // Fields of a section that is absent from the ROX data keep their current values and
            // are not cleared.
            mROXLabel = null;	// If I should get converted to ROX again, pretend you have never seem me before
            // The predefined section supplies the file, size and source.
            if ( subsampledImage.Predefined != null ) {
                mFilename = subsampledImage.Predefined.SubsampledFileName;
                mWidth = subsampledImage.Predefined.Width;
                mHeight = subsampledImage.Predefined.Height;
                // The file and size are copied even when the ROX source is missing, and in that
                // case mSource keeps its previous value.
                if ( subsampledImage.Predefined.Source != null ) {
                    // The reference is resolved in the session first. An object already loaded for
                    // that ROX source is reused, and otherwise one is loaded and cast to
                    // IImageSource.
                    ROX.Source src = subsampledImage.Predefined.Source.Resolve( sessionData );
                    // The direct cast throws if the resolved retail object is not an IImageSource.
                    mSource = (IImageSource) ( src.RetailObject ?? Source.LoadFromROX( src, order, sessionData, tracker ) );
                    }
                }
            if ( subsampledImage.Autogenerated != null ) {
                mLongDim = subsampledImage.Autogenerated.LongDimension;
                mFileExtension = subsampledImage.Autogenerated.FileExtension;
                if ( subsampledImage.Autogenerated.ProductEdits != null ) {
                    // As with the source, an edits object already attached to the resolved ROX
                    // entry is shared instead of loaded a second time.
                    ROX.ProductEdits peg = subsampledImage.Autogenerated.ProductEdits.Resolve( sessionData );
                    // The retail object must be a ProductEdits, because the direct cast throws
                    // otherwise.
                    if ( peg.RetailObject != null ) {
                        mProductEdits = (ProductEdits) peg.RetailObject;
                        }
                    else {
                        // A new ProductEdits is created and then filled through its ROX loader
                        // with the same order, session and tracker.
                        mProductEdits = new ProductEdits();
                        ( (ILoadFromROXObject<ROX.ProductEdits>) mProductEdits ).LoadFromROXObject( peg, order, sessionData, tracker );
                        }
                    }
                }
            // Populate my encapsulating ROX object
            subsampledImage.RetailObject = this;
            }

        }
    //------------------------------------------------------------------------
    }
