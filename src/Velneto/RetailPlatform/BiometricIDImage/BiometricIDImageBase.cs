/*
 * Holds a biometric ID photo document (country, document type, age bracket and image file),
 * resolves its document spec and product spec from configuration, and turns an analyzed image into
 * a printable order in a hot folder. Changing any defining input clears the cached specs and
 * resets AnalysisStatus to AnalysisResultsUnknown, so a derived class's AnalyzeImage must run
 * again before PlaceOrder accepts the document. PlaceOrder checks the status, builds a bundle of
 * sheet and certificate products plus optional extra sheets, renders each product to a JPEG,
 * prices them through a shopping cart, and writes an ISI XML order, an asset map and a Begin.xml
 * trigger into one order folder. The ProductEdits created when the filename is set is shared by
 * analysis rendering, crop and tilt access, product inputs and GetChain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Collections;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ISIXML;

namespace Velneto.RetailPlatform.BiometricIDImage
{    
    /// <summary>
    /// A Biometric ID Image document: image file and parameters needed to define what 
    /// kind of document and image file this is.
    /// </summary>
    [Serializable]
    public abstract class BiometricIDImageBase : IBiometricIDImage, IRenderable, IPersistentObject
    {
        #region Properties

        /// <summary>
        /// Gets the document's country code
        /// </summary>
        public string CountryCode
        {
            get
            {
                return mCountryCode;
            }
            set
            {
                // Only a real change resets state. The document spec, product spec and the three
                // bundle values all derive from country and document type, so they are cleared
                // here and looked up again on next access. Any earlier analysis no longer applies,
                // so AnalysisStatus returns to AnalysisResultsUnknown.
                if (mCountryCode != value)
                {
                    mCountryCode = value;
                    mSpec = null;
                    mProductSpec = null;
                    mBundleGroupId = null;
                    mSheetProductIdentifier = null;
                    mCertificateProductIdentifier = null;
                    AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                    Dirty = true;
                }
            }
        }
        /// <summary>
        /// Gets the document's type ("passport", etc)
        /// </summary>
        public string DocumentType
        {
            get
            {
                return mDocumentType;
            }
            set
            {
                // Same reset as CountryCode, because the product spec and the ProductBundle lookup
                // are keyed by country and document type together, and either value changing makes
                // all cached lookups stale.
                if (mDocumentType != value)
                {
                    mDocumentType = value;
                    mSpec = null;
                    mProductSpec = null;
                    mBundleGroupId = null;
                    mSheetProductIdentifier = null;
                    mCertificateProductIdentifier = null;
                    AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the age bracket index for this document.  Note that a return value
        /// of -1 allows the GetSpecs() method to return a generic BiometricIDDocumentSpec.
        /// Otherwise, GetSpecs() will attempt to resolve to an age bracket spec.
        /// </summary>
        public int AgeBracketIndex
        {
            get
            {
                return mAgeBracketIndex;
            }
            set
            {
                // Unlike the country and type setters, only the document spec is cleared. The
                // product spec and bundle rows are looked up by country and document type alone,
                // so they stay valid when only the age bracket moves.
                if( mAgeBracketIndex != value )
                {
                    mAgeBracketIndex = value;
                    mSpec = null;
                    AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                    Dirty = true;
                }
            }
        }
        /// <summary>
        /// Gets or sets the pathname to this document's image file.  Setting a new pathname
        /// resets the analysis status and creates the product edits for the image.
        /// </summary>
        public string ImageFilename
        {
            get
            {
                return mFilename;
            }
            set
            {
                // A new filename replaces the whole ProductEdits with one built on a fresh file
                // image source. Any crop, tilt or other edits placed on the previous image are
                // dropped along with the analysis status, and the products, crop properties and
                // GetChain all work on the new edits from then on.
                if (mFilename != value)
                {
                    mFilename = value;
                    AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                    Dirty = true;
                    FileImageSource src = new FileImageSource(mFilename);
                    // Reading AnalysisParams here loads the analysis settings on first use. When
                    // those settings carry an enhance-mode override, it is passed to the image
                    // source before the edits are built on top of it, so analysis and rendering
                    // both see that mode.
                    if (!String.IsNullOrEmpty(this.AnalysisParams.OnRampEnhanceModeOverride))
                    {
                        src.OnRampEnhanceModeOverride = this.AnalysisParams.OnRampEnhanceModeOverride;
                    }
                    src.MediaObj = new InputMedia();
                    mProdEdits = new ProductEdits(new ImageEdits(src));
                }
            }
        }
        /// <summary>
        /// Gets or sets the resource id of the image file. For I2R, this is the bin/workinprogress guid.
        /// </summary>
        public string ImageFilenameResourceID
        {
            get
            {
                return mImageFilenameResourceID;
            }
            set
            {
                // Only marks the object dirty. The resource id plays no part in analysis or spec
                // resolution, so the analysis status and cached specs are kept.
                if (mImageFilenameResourceID != value)
                {
                    mImageFilenameResourceID = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the BiometricIDDocumentSpec defining this document.  Will return
        /// null if the spec cannot be resolved.
        /// </summary>
        public BiometricIDDocumentSpec DocumentSpec
        {
            get
            {
                // Resolved lazily and cached in mSpec until a setter clears it. Each resolution
                // also writes AnalysisStatus: the lookup's error, InternalAnalysisError for a null
                // result, or AnalysisResultsUnknown on success.
                if( mSpec == null )
                {
                    BiometricIDErrorType errtype;

                    // if AgeBracketIndex == -1 the GetDocumentSpec() method will return a generic spec.
                    mSpec = BiometricIDImageConfigHelper.GetDocumentSpec(CountryCode, DocumentType, AgeBracketIndex, out errtype);
                    // A reported error wins over any returned spec. The spec is discarded so the
                    // next access retries the lookup, and the error stays in AnalysisStatus for
                    // callers to read.
                    if (errtype != BiometricIDErrorType.NoError)
                    {
                        AnalysisStatus = errtype;
                        mSpec = null;
                        Log.LogErr(String.Format("BiometricIDImageBase.DocumentSpec: GetDocumentSpec({0},{1},{2}) failed with error {3}",CountryCode,DocumentType,AgeBracketIndex,errtype));
                    }

                    else if (mSpec == null)
                    {
                        AnalysisStatus = BiometricIDErrorType.InternalAnalysisError;
                        Log.LogErr(String.Format("BiometricIDImageBase.DocumentSpec: GetDocumentSpec({0},{1},{2}) returned a null result", CountryCode, DocumentType, AgeBracketIndex));
                    }
                    else
                    {
                        AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                    }
                    // Dirty is set on every resolution attempt, whether or not it succeeded,
                    // because AnalysisStatus and the cached spec may both have changed.
                    Dirty = true;
                }
                return mSpec;

            }
            set
            {
                // Assigning a spec directly bypasses the configuration lookup. Assigning null
                // makes the next get resolve it again from country, type and age bracket.
                this.mSpec = value;
                // changing the spec invalidates any existing analysis results
                AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
                Dirty = true;
            }
        }

        /// <summary>
        /// Gets the status of the document analysis. This status is reset to
        /// BiometricIDErrorType.AnalysisResultsUnknown whenever any critical input has been changed;
        /// analysis must be performed by calling AnalyzeImage() after which AnalysisStatus will
        /// provide the analysis result (BiometricIDErrorType.NoError if no error occurred).
        /// Any code can read this property at any time but only this class and derived classes
        /// can set it.
        /// </summary>
        public BiometricIDErrorType AnalysisStatus { get; protected set; }

        /// <summary>
        /// The crop region that analysis placed on the image (the crop edit of its ProductEdits), kept when
        /// an override replaces it; null before analysis.
        /// </summary>
        public Roi AnalysisCropRoi
        {
            // Until an override is set, this reads the crop edit live. Once CropOverrideRoi has
            // been set, the snapshot taken at that moment is returned instead, because from then
            // on the crop edit holds the override.
            get { return mAnalysisCropRoi ?? ReadCropRoi(); }
        }

        /// <summary>
        /// The crop region that replaces the analysis crop on the image's crop edit. It must have the analysis crop's
        /// aspect ratio in image pixels (within 1%); setting null restores the analysis crop.
        /// </summary>
        public Roi CropOverrideRoi
        {
            get { return mCropOverrideRoi; }
            set
            {
                // Read before anything is written. This captures the analysis crop while the crop
                // edit still holds it, or returns the earlier snapshot when an override is already
                // in place.
                Roi analysisRoi = AnalysisCropRoi;
                if (value != null)
                {
                    if (analysisRoi == null || mProdEdits == null)
                        throw new InvalidOperationException("BiometricIDImageBase.CropOverrideRoi: the image has no analysis crop to override");
                    // The ratio difference is measured relative to the analysis ratio. With an
                    // analysis ratio of 0.75 and an override ratio of 0.7426, the difference is
                    // 0.0074, which is 0.99% of 0.75, so it is accepted. An override ratio of
                    // 0.7407 gives 1.23% and throws ArgumentException.
                    double analysisAR = analysisRoi.Width / analysisRoi.Height;
                    double overrideAR = value.Width / value.Height;
                    if (Math.Abs(analysisAR - overrideAR) * 100 / analysisAR > 1.0)
                        throw new ArgumentException(String.Format("BiometricIDImageBase.CropOverrideRoi: aspect ratio {0} differs from the analysis crop's {1}", overrideAR, analysisAR));
                }
                // Storing the snapshot makes AnalysisCropRoi stop reading the crop edit, which the
                // lines below overwrite.
                mAnalysisCropRoi = analysisRoi;
                mCropOverrideRoi = value;
                // With a null value the analysis crop is written back, which undoes the override
                // on the edit.
                Roi applied = value ?? analysisRoi;
                if (applied != null && mProdEdits != null)
                {
                    // BeginEdit and EndEdit bracket the write of the crop region parameter on the
                    // crop edit of mProdEdits.
                    IEditFormHelper editHelper = mProdEdits.BeginEdit(EditNames.CropName, false);
                    editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(applied));
                    mProdEdits.EndEdit(true);
                }
                Dirty = true;
            }
        }

        /// <summary>
        /// The angle of the image's tilt correction edit, or null when the edit is not in the image's chain.
        /// </summary>
        public double? TiltCorrectionAngle
        {
            get
            {
                // Null covers both a missing ProductEdits and an image whose chain has no tilt
                // correction edit. Callers can therefore tell no correction apart from a
                // zero-degree one.
                if (mProdEdits == null || !mProdEdits.EditIsInChain(EditNames.TiltCorrectName))
                    return null;
                IEditFormHelper helper = mProdEdits.GetEdit(EditNames.TiltCorrectName) as IEditFormHelper;
                return helper == null ? (double?)null : helper.ReadNamedDoubleParameter(ParameterNames.TiltCorrectAngle);
            }
        }

        // the crop region of the image's crop edit (null if it has none)
        private Roi ReadCropRoi()
        {
            // Returns null when there are no edits, when the crop edit is not in the chain, or
            // when the edit does not expose IEditFormHelper.
            if (mProdEdits == null || !mProdEdits.EditIsInChain(EditNames.CropName))
                return null;
            IEditFormHelper helper = mProdEdits.GetEdit(EditNames.CropName) as IEditFormHelper;
            return helper == null ? null : helper.ReadNamedRoiParameter(ParameterNames.CropRegion);
        }


        /// <summary>
        /// Returns the face quality graders of this document's spec, or null if
        /// there is no document spec.
        /// </summary>
        public IFaceQualityGrader[] Graders
        {
            get
            {
                // Goes through DocumentSpec, so reading Graders may trigger the spec lookup and
                // update AnalysisStatus as a side effect.
                if (DocumentSpec != null)
                {
                    return DocumentSpec.FaceQualityGraders;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the failing graders in the configured failure report order: graders
        /// graded Bad first, followed by graders graded Neutral.  Returns an empty array
        /// unless AnalysisStatus is UnacceptableFaceQuality.
        /// </summary>
        public IFaceQualityGrader[] FailedGraders
        {
            get
            {
                System.Collections.Generic.List<IFaceQualityGrader> list = new System.Collections.Generic.List<IFaceQualityGrader>();
                // Graders are filtered only when analysis reported unacceptable face quality. Any
                // other status yields an empty array, never null.
                if (AnalysisStatus == BiometricIDErrorType.UnacceptableFaceQuality)
                {
                    // Bad graders come first, in the order their names appear in
                    // FaceGraderFailureReportOrder; a grader whose name is absent from that list
                    // is not reported. For example, with report order Crop, Tilt and a Bad Tilt
                    // grader plus a Neutral Crop grader, the result is Tilt then Crop.
                    IEnumerable<IFaceQualityGrader> results = Graders.Where(x => x.Grade != null && x.Grade == FaceQualityGradeType.Bad);

                    foreach (string graderName in BiometricIDImageConfigHelper.FaceGraderFailureReportOrder)
                    {
                        if (results.Any(x => x.Name == graderName))
                            list.AddRange(results.Where(x => x.Name == graderName));
                    }
                    // Neutral graders are appended in the same report order, so every Bad grader
                    // precedes every Neutral one.
                    results = Graders.Where(x => x.Grade != null && x.Grade == FaceQualityGradeType.Neutral);
                    foreach (string graderName in BiometricIDImageConfigHelper.FaceGraderFailureReportOrder)
                    {
                        if (results.Any(x => x.Name == graderName))
                            list.AddRange(results.Where(x => x.Name == graderName));
                    }
                }
                return list.ToArray();
            }
        }
        /// <summary>
        /// Gets the photo layout of this document's spec, or null if there is no document spec.
        /// </summary>
        public IdPhotoLayout PhotoLayout
        {
            get
            {
                // Like Graders, this reads DocumentSpec and may trigger the spec lookup on first
                // access.
                if (DocumentSpec != null)
                    return DocumentSpec.PhotoLayout;
                return null;
            }
        }

        /// <summary>
        /// Gets an interface to the analysis parameters from the config.xml
        /// </summary>
        public AnalysisParams AnalysisParams
        {
            get
            {
                // Loaded once and cached. A null result flags InternalAnalysisError, and because
                // mParams stays null, the load is retried on the next access.
                if (mParams == null)
                {
                    mParams = BiometricIDImageConfigHelper.GetAnalysisSettings();
                    if (mParams == null)
                    {
                        AnalysisStatus = BiometricIDErrorType.InternalAnalysisError;
                        Log.LogErr("BiometricIDImageBase.AnalysisParams: GetAnalysisSettings() returned a null result");
                    }
                }
                return mParams;
            }
        }
        #endregion // Properties

        #region Public methods

        /// <summary>
        /// Analyzes the image for faces, face quality, tilt value and the fit-cropness and
        /// returns the resulting analysis status.
        /// </summary>
        public abstract BiometricIDErrorType AnalyzeImage();

        /// <inheritDoc/>
        public virtual void PlaceOrder(string claimId, int quantity, bool bOverride, bool bSubmitToCrib)
        {
            // bOrderCreated drives the cleanup in the finally block below. It becomes true only
            // after the ISI XML order has been written, so any failure before that point removes
            // the partly built order folder.
            bool bOrderCreated = false;
            string loc = String.Format("BiometricIDImage.PlaceOrder(claimId={0}, quantity={1}, bOverride={2}, bSubmitToCrib={3})", claimId, quantity, bOverride, bSubmitToCrib);

            // An unanalyzed document is refused and NoError passes. UnacceptableFaceQuality passes
            // only when bOverride is set and no Crop grader failed, because a crop failure is
            // refused even with override. Every other status is refused.
            if (AnalysisStatus == BiometricIDErrorType.AnalysisResultsUnknown)
            {
                Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: must call AnalyzeImage() before placing order", loc)));
            }
            else if (AnalysisStatus != BiometricIDErrorType.NoError)
            {
                if( AnalysisStatus == BiometricIDErrorType.UnacceptableFaceQuality )
                {
                    if (FailedGraders.FirstOrDefault(x => x.Name == "Crop") != null)
                    {
                        Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: AnalyzeImage() returned a CropBounds failure. Order cannot be placed.", loc)));
                    }
                    else if (!bOverride)
                    {
                        Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: AnalyzeImage() returned UnacceptableFaceQuality and override == false. Order cannot be placed.", loc)));
                    }
                }
                else
                {
                    Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: cannot place order when AnalysisStatus={1}", loc, AnalysisStatus.ToString())));
                }
            }
            // The product spec is looked up by country and document type. Everything below depends
            // on it: the bundle identifiers, spec filenames and destination.
            if (MyProductSpec == null)
            {
                Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: unable to get product specification for CountryCode={1} and DocumentType={2}", loc, CountryCode, DocumentType)));
                return;
            }
            // Quantity counts ID sheets. A quantity of 1 orders the bundle alone, and each unit
            // above 1 adds one copy of the additional sheet product.
            if (quantity < 1)
            {
                Log.LogErrAndThrow(new InvalidOperationException(String.Format("{0}: order quantity must be > 0", loc)));
            }

            // With bSubmitToCrib false, the call ends here after validation, so nothing is
            // rendered and no order folder is created.
            if( bSubmitToCrib == false )
            {
                return ;
            }
            ProductInfo[] products = null;
            try
            {
                // Products are built before the folder exists, so a failure here leaves nothing on
                // disk to clean up.
                products = CreateTheProducts(claimId, quantity);
            }
            catch (Exception e)
            {
                products = null;
                Log.LogErrAndThrow(new Exception(String.Format("{0}: error occurred while creating products => {1}", loc, e.ToString())));
            }
            bool folderWasCreated = false;
            string orderFolder = null;
            try
            {
                // folderWasCreated is set right after CreateDirectory returns, so a failure while
                // building the folder path skips the folder cleanup in the finally block.
                orderFolder = CribOrderFolderName(claimId);
                Directory.CreateDirectory(orderFolder);
                folderWasCreated = true;
                // The bundle and the additional sheet are found by product tag. The additional
                // sheet is null when quantity is 1, and RenderAssets then renders only the bundle
                // parts.
                ProductInfo bundle = products.FirstOrDefault(x => x.ProductTag == ProductBundleIdentifier);
                ProductInfo additionalSheet = products.FirstOrDefault( x => x.ProductTag == AdditionalSheetProductIdentifier );
                Asset[] assets = RenderAssets(claimId, orderFolder, bundle, additionalSheet);
                if (assets == null || assets.Length == 0)
                {
                    bOrderCreated = false;
                    throw new InvalidOperationException(" the collection of asset pathnames is empty. This is unexpected!");
                }
                // bSubmitToCrib is always true at this point, because the false case returned
                // before any product was built.
                CreateISIXMLOrder(claimId, orderFolder, assets, products, bSubmitToCrib);
                bOrderCreated = true;
            }
            catch (Exception e)
            {
                Log.LogErr("BiometricIDImage:PlaceOrder(claimId={0}, bOverride={1}, bSubmitToCrib={2}) failed with exception => {3}", new object[]{ claimId, bOverride, bSubmitToCrib, e.ToString()});
                throw e;
            }
            finally
            {
                // Cleanup deletes each file in the order folder and then the folder itself,
                // ignoring every error. The exception rethrown by the catch block is the one that
                // reaches the caller.
                if (!bOrderCreated)
                {
                    try
                    {
                        if (folderWasCreated)
                        {
                            // try to erase the orders folder, but ignore failures.
                            string[] files = Directory.GetFiles(orderFolder);
                            foreach (string file in files)
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch { ; }
                            }
                            try
                            {
                                Directory.Delete(orderFolder);
                            }
                            catch { ; }
                        }
                    }
                    catch { ; }
                }
            }
            return;
        }
        #endregion // Public methods

        #region Abstract methods and properties
        /// <summary>
        /// Every ID Photo-derived class must provide a logging object.
        /// </summary>
        protected abstract LoggingHelper Log { get; }
        #endregion // Abstract properties

        #region Protected methods
        /// <summary>
        /// Returns true if the image file points to a valid image that we can read. Returns
        /// false if the file has not been set yet or if it is not valid.  Derived classes
        /// do not need to override this method.
        /// </summary>
        protected virtual bool IsValidForAnalysis()
        {
            // Checks run in order, and the first failure decides the result. The filename, file
            // and edit checks set AnalysisStatus themselves, while the spec and params checks rely
            // on their getters to record the error.
            if (String.IsNullOrEmpty(ImageFilename))
            {
                Log.LogErr("BiometricIDImageBase.IsValidForAnalysis(): image analysis requested but ImageFilename is not set");
                AnalysisStatus = BiometricIDErrorType.ImageFileNotFound;
                return false;
            }
            else if (!File.Exists(ImageFilename))
            {
                Log.LogErr(String.Format("BiometricIDImageBase.IsValidForAnalysis(): ImageFilename {0} does not exist", ImageFilename));
                AnalysisStatus = BiometricIDErrorType.ImageFileNotFound;
                return false;
            }
            else if (mProdEdits == null)
            {
                Log.LogErr("BiometricIDImageBase.IsValidForAnalysis(): image analysis requested but ProductEdits is null");
                AnalysisStatus = BiometricIDErrorType.InternalAnalysisError;
                return false;
            }
           
            else if (DocumentSpec == null)
            {
                return false;
            }
            else if( this.AnalysisParams == null )
            {
                return false;
            }
            else if (AnalysisStatus != BiometricIDErrorType.AnalysisResultsUnknown)
            {
                // Reached only when all inputs are in place. A status other than
                // AnalysisResultsUnknown means analysis has already produced a result for these
                // inputs, or a getter above recorded an error, so analysis is not repeated.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the image edited as specified for analysis and resizes it at the given size
        /// for the product specified.  Returns null in the event of an error with the Log errors.
        /// Image is not cropped or tilt-corrected.
        /// </summary>
        /// <param name="AnalysisImageMaxDimension">
        /// the maximum dimensions for the rendered image 
        /// </param>
        protected Image RenderAnalysisImage(int AnalysisImageMaxDimension)
        {
            System.Drawing.Image img = null;
            try
            {
                // The request is queued on the shared render queue, and the call waits until the
                // image is returned. The size argument limits the longest dimension of the
                // rendered image.
                RenderRequest request = new RenderRequest("BiometricIDImage analysis image", mProdEdits, null, (uint)AnalysisImageMaxDimension);
                // Crop and tilt correction are excluded so analysis sees the whole, uncorrected
                // image. The exclusions are given as a comma-separated list of edit names.
                request.EditExclusions = EditNames.CropName + "," + EditNames.TiltCorrectName;

                RenderThread.Queue.AddAndWait(request, out img);
            }
            catch (Exception e)
            {
                // Both a render exception and a null image end as InternalAnalysisError with a
                // null return, so callers only need to test the result for null.
                AnalysisStatus = BiometricIDErrorType.InternalAnalysisError;
                Log.LogErr("BiometricIDImageBase.RenderAnalysisImage(): render of image {0} failed with exception: {1}", ImageFilename, e.ToString());
                return null;
            }
            if (img == null)
            {
                AnalysisStatus = BiometricIDErrorType.InternalAnalysisError;
                Log.LogErr("BiometricIDImageBase.RenderAnalysisImage(): render of image {0} resulted int a null system drawing image", ImageFilename);
                return null;
            }
            return img;
        }
        #endregion // Protected methods
        
         #region Private methods
        /// <summary>
        /// Cached until country or document type changes. A null lookup result is not cached and is
        /// retried on each access.
        /// </summary>
        protected ProductSpec MyProductSpec
        {
            get
            {
                if (mProductSpec == null)
                {
                    mProductSpec = BiometricIDImageConfigHelper.GetProductSpec(CountryCode, DocumentType);
                }
                return mProductSpec;
            }
        }

        /// <summary>
        /// These three pass straight through to MyProductSpec and need it to be non-null;
        /// PlaceOrder checks that before any of them is read.
        /// </summary>
        protected string ProductBundleIdentifier
        {
            get{ return MyProductSpec.ProductBundleIdentifier;}
        }
        protected string AdditionalSheetProductIdentifier
        {
            get { return MyProductSpec.AdditionalSheetProductIdentifier; }
        }
        protected string ProductDestination
        {
            get{ return MyProductSpec.ProductDestination;}
        }

        protected int BundleGroupId
        {
            get
            {
                // The bundle group id, sheet id and certificate id are filled together by one
                // lookup. This getter reads .Value, so the lookup must either fill mBundleGroupId
                // or throw.
                if (!mBundleGroupId.HasValue)
                {
                    GetProductBundleInfoFromBO();
                }
                return mBundleGroupId.Value;
            }
        }

        protected string SheetProductIdentifier
        {
            get 
            {
                // Shares the single ProductBundle lookup with BundleGroupId. That lookup is
                // skipped once mBundleGroupId has a value, so all three fields are set together
                // and cleared together by the country and type setters.
                if (mSheetProductIdentifier == null)
                {
                    GetProductBundleInfoFromBO();
                }
                return mSheetProductIdentifier; 
            }
        }

        protected string CertificateProductIdentifier
        {
            get
            {
                if (mCertificateProductIdentifier == null)
                {
                    GetProductBundleInfoFromBO();
                }
                return mCertificateProductIdentifier;
            }
        }

        /// <summary>
        /// Gets the pre-fetch bundle information.
        /// </summary>
        protected void GetProductBundleInfoFromBO()
        {
            // Once mBundleGroupId is set, all three values are taken as current and no query runs.
            if (!mBundleGroupId.HasValue)
            {
                // Both filter values are quote-escaped before being placed in the row filter. The
                // bundle must map to exactly two ProductBundle rows: the first supplies the bundle
                // group id and the sheet product, and the second supplies the certificate product.
                IRow[] rows = ProductBundleCollection.GetRows(true, String.Format("[BundleName] = '{0}' AND [Destination] = '{1}'", EscapeFilterValue(ProductBundleIdentifier), EscapeFilterValue(ProductDestination)));
                if (rows.Length != 2)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has to have two records in the ProductBundle table", ProductBundleIdentifier, ProductDestination), "bundleProductInfo-missing ProductBundle row");
                }
                // The null checks apply to the first row, whose ProductIdentifier and
                // BundleGroupId are read below.
                if (rows[0]["ProductIdentifier"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null ProductIdentifier", ProductBundleIdentifier, ProductDestination), "bundleProductInfo-ProductBundle missing ProductIdentifier");
                }
                if (rows[0]["BundleGroupId"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null BundleGroupId", ProductBundleIdentifier, ProductDestination), "bundleProductInfo- ProductBundle missing BundleGroupId");
                }

                mBundleGroupId = (int)rows[0]["BundleGroupId"];
                mSheetProductIdentifier = (string)rows[0]["productidentifier"];
                mCertificateProductIdentifier = (string)rows[1]["productidentifier"];
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted filter literal; for
            // example, a'b becomes a''b. Null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        protected ProductInfo[] CreateTheProducts(string claimId, int quantity)
        {
            // Builds the product set for an order. For quantity 3 the result has two entries: the
            // bundle (one copy, with the sheet and certificate as its two parts) and the
            // additional sheet product with 2 copies. For quantity 1 only the bundle is returned.
            List<ProductInfo> retval = new List<ProductInfo>();

            ProductInfo bundle = new ProductInfo(ProductBundleIdentifier, ProductDestination);
            bundle.NumberOfCopies = 1;
            bundle.BundleGroupId = BundleGroupId;
            retval.Add(bundle);

            ProductInfo bundlePart1 = new ProductInfo(SheetProductIdentifier, ProductDestination);
            // Both bundle parts and the extra sheet take the same mProdEdits as input. Each one
            // renders the same edited image through its own product spec file.
            bundlePart1.AddInput(mProdEdits);
            bundlePart1.NumberOfCopies = 1;
            string full_spec_filename = PathAccessor.Qualify(MyProductSpec.ProdSpecFilename);
            bundlePart1.SetSpecFileName(full_spec_filename, false);

            ProductInfo bundlePart2 = new ProductInfo(CertificateProductIdentifier, ProductDestination);
            bundlePart2.AddInput(mProdEdits);
            bundlePart2.NumberOfCopies = 1;
            full_spec_filename = PathAccessor.Qualify(MyProductSpec.CertificateSpecFilename);
            bundlePart2.SetSpecFileName(full_spec_filename, false);

            bundle.AddBundleParts(new ProductInfo[]{bundlePart1, bundlePart2 });

            if (quantity > 1)
            {
                ProductInfo extra = new ProductInfo(this.AdditionalSheetProductIdentifier, ProductDestination);
                extra.AddInput(mProdEdits);
                extra.NumberOfCopies = quantity - 1;
                // The extra sheets use the sheet's spec file rather than a spec of their own, so
                // they are rendered with the same spec as the bundle's sheet.
                full_spec_filename = PathAccessor.Qualify(MyProductSpec.ProdSpecFilename);
                extra.SetSpecFileName(full_spec_filename, false);
                retval.Add(extra);
            }
            return retval.ToArray();
        }

        private IRowCollectionBase ProductBundleCollection
        {
            get
            {
                // Created on first use and not serialized. After deserialization it is fetched
                // again through a new BOFactory.
                if (mProductBundleCollection == null)
                {
                    BOFactory bo_factory = new BOFactory();
                    mProductBundleCollection = bo_factory.GetBO("ProductBundleCollection") as IRowCollectionBase;
                }
                return mProductBundleCollection;
            }
        }
        /// <summary>
        /// Returns a shopping cart holding the given products and their bundle parts, each
        /// with the configured modifiers set on it.
        /// </summary>
        /// <param name="productSet">the collection of products for the claim</param>
        /// <returns>the shopping cart that contains the product set</returns>
        protected Velneto.RetailPlatform.ShoppingCart.ShoppingCart CreateShoppingCart(ProductInfo[] productSet)
        {
            // Each bundle's parts are added right after the bundle, so the cart holds the bundle,
            // its sheet and its certificate, then any extra sheet. Each product gets the
            // configured modifiers as it is added.
            Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            foreach (ProductInfo p in productSet)
            {
                AddProductToCart(cart, p);
                if (p.IsABundle)
                {
                    foreach (ProductInfo pp in p.BundleParts)
                    {
                        AddProductToCart(cart, pp);
                    }
                }
            }
            return cart;
        }

        private void AddProductToCart(Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart, ProductInfo prod)
        {
            SetModifiersOnProduct(prod);
            cart.AddProduct(prod);
        }

        private void SetModifiersOnProduct(ProductInfo prod)
        {

            // Modifiers are reread from configuration on each call, and with none configured the
            // product is left untouched. Products that are not shopping cart items are skipped.
            if (Modifiers != null && Modifiers.Length > 0)
            {
                IShoppingCartItem item = prod as IShoppingCartItem;
                if (item != null)
                {
                    // Every item that receives modifiers also gets MultiPageGroupNumber 1.
                    item.MultiPageGroupNumber = 1;
                    foreach (string m in Modifiers)
                    {
                        item.Modifiers.AddModifier(m);
                    }
                }
            }
        }

        protected Asset[] RenderAssets(string claimId, string orderFolder, ProductInfo bundle, ProductInfo additionalSheet)
        {
            // Renders each bundle part to a JPEG named after its product tag in the order folder.
            // A part is added only when RenderProductToFile reports success.
            List<Asset> assets = new List<Asset>();
            foreach (ProductInfo product in bundle.BundleParts)
            {
                Asset target = RenderAsset(orderFolder, product);
                if (target != null)
                {
                    assets.Add(target);
                }
            }
            // The additional sheet is not rendered separately; its file is a copy of the rendered
            // sheet JPEG. First requires the sheet asset to exist and throws
            // InvalidOperationException otherwise.
            if (additionalSheet != null)
            {
                Asset sourceIDAsset = assets.First(x => x.ProductIdentifier == this.SheetProductIdentifier);
                string filename = String.Format("{0}\\{1}.jpg",orderFolder, additionalSheet.ProductTag);
                File.Copy(sourceIDAsset.Path, filename);
                Asset asset = new Asset(filename);
                asset.ProductIdentifier = additionalSheet.ProductTag;
                assets.Add(asset);
            }
            return assets.ToArray();
        }

        private Asset RenderAsset(string orderFolder, ProductInfo product)
        {
            // The file is named orderFolder\tag.jpg, and the tag also becomes the asset's
            // ProductIdentifier. Later steps use it to match assets to products.
            string path = String.Format("{0}\\{1}.jpg", orderFolder, product.ProductTag);
            Asset target = null;
            if (RenderProductToFile(product, path))
            {
                target = new Asset(path);
                target.ProductIdentifier = product.ProductTag;
            }
            return target;
        }

        /// <summary>
        /// Render the contents of 'product' to the filename path specified.
        /// </summary>
        /// <returns>true if the rendering succeeded, false if it didn't</returns>
        protected bool RenderProductToFile(ProductInfo product, string path)
        {
            bool result = false;
            ITransform chain = null;
            try
            {
                // The chain is built in 8-bit sRGB at 300 DPI. The output's longest side is the
                // larger product dimension rounded up; for example, 599.2 by 800.4 gives 801.
                chain = product.GetChain(ColorSpaceNames.Srgb8, ImageSize.DPI300, null);
                double maxOrigDimension = Math.Max(product.Width, product.Height);
                RenderUtilities.RenderToFile(chain, path, (int)Math.Ceiling(maxOrigDimension));
                result = true;

            }
            catch (Exception e)
            {
                result = false;
                Log.LogErrAndThrow(new Exception(string.Format("RenderAssets: error while rendering asset for {0}", product.ProductTag), e));
            }
            finally
            {
                // The chain is released in finally, so it is freed whether rendering succeeded or
                // threw.
                if (chain != null)
                {
                    chain.Release();
                }
                chain = null;
            }
            return result;
        }


        protected PricingCalculator GetPricingCalculator(Asset[] assets , ProductInfo[] prodSet)
        {
            PricingCalculator calc = null;
            try
            {
                // The calculator is initialised from a shopping cart holding the same products as
                // the order. It uses billing currency, two decimal places, tax on everything and
                // detailed line items, which the later steps read back by line type.
                Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = CreateShoppingCart(prodSet);

                ShoppingCartOrderAccessor accessor = new ShoppingCartOrderAccessor();
                accessor.InitFromOrder(cart);
                calc = new PricingCalculator();
                // Whether prices include tax comes from the indirect configuration lookup in
                // TaxesInclusive. CreateOrderLine later reads it back to decide whether subtotal
                // fields are written.
                calc.PricesIncludeTax = TaxesInclusive;
                calc.CurrencyMode = eCurrencyMode.MODE_CURRENCY_BILLING;
                calc.DecimalPlaces = 2;
                calc.TaxEverything = true;
                calc.CalcDetailedLineItems = true;
                calc.InitFromOrder(accessor);
            }
            catch (Exception e)
            {
                calc = null;
                Log.LogErrAndThrow(e, "GetPricing: exception occurred while creating pricing calculator:\n" + e.ToString());
            }
            return calc;
        }

        private void GetOrderSubTotalAndTotal(PricingCalculator calc , out decimal? subTotal, out decimal? totalAmt)
        {
            // Only the first SUBTOTAL line and the first TOTAL line are read. Either value stays
            // null when the calculator has no such line, and CreateISIXMLOrder then leaves that
            // field unset.
            subTotal = null;
            totalAmt = null;
            int numLineItems = calc.GetNumLineItems(eLineType.SUBTOTAL);
            if (numLineItems > 0)
            {
                string sItemID, sDesc1, sDesc2;
                int quantity;
                decimal unitAmt, unitPrice, amount;
                calc.GetLineItem(eLineType.SUBTOTAL, 0, out sItemID, out sDesc1, out sDesc2, out quantity, out unitAmt, out unitPrice, out amount);
                subTotal = amount;
            }
            numLineItems = calc.GetNumLineItems(eLineType.TOTAL);
            if (numLineItems > 0)
            {
                string sItemID, sDesc1, sDesc2;
                int quantity;
                decimal unitAmt, unitPrice, amount;
                calc.GetLineItem(eLineType.TOTAL, 0, out sItemID, out sDesc1, out sDesc2, out quantity, out unitAmt, out unitPrice, out amount);
                totalAmt = amount;
            }
            numLineItems = calc.GetNumLineItems(eLineType.DISCOUNT);
            if (numLineItems > 0)
            {
                string sItemID, sDesc1, sDesc2;
                int quantity;
                decimal unitAmt, unitPrice, amount;
                calc.GetLineItem(eLineType.DISCOUNT, 0, out sItemID, out sDesc1, out sDesc2, out quantity, out unitAmt, out unitPrice, out amount);
            }
        }

        private OrderPricingTypeTaxes[] GetOrderTaxes(PricingCalculator calc)
        {
            // Returns null rather than an empty array when there are no tax lines, so the order's
            // Taxes field is left unset.
            int numLineItems = calc.GetNumLineItems(eLineType.TAX);
            if (numLineItems == 0)
            {
                return null;
            }

            string sItemID, sDesc1, sDesc2;
            int quantity;
            decimal unitAmt, unitPrice, amount;
            OrderPricingTypeTaxes[] taxes = new OrderPricingTypeTaxes[numLineItems];
            for (int i = 0; i < numLineItems; i++)
            {
                taxes[i] = new OrderPricingTypeTaxes();
                calc.GetLineItem(eLineType.TAX, i, out sItemID, out sDesc1, out sDesc2, out quantity, out unitAmt, out unitPrice, out amount);
                taxes[i].desc = sDesc1;
                taxes[i].Value = amount;
                // The line's unit amount is scaled by 100 into the percentage; for example, 0.0825
                // becomes 8.25.
                taxes[i].Percentage = unitAmt * 100;
                taxes[i].PercentageSpecified = true;
            }
            return taxes;
        }
        private OrderLineType[] GetCharges(PricingCalculator calc)
        {
            // Each charge line becomes an order line with id CHARGELINE_0, CHARGELINE_1 and so on.
            // Its description is translated through the metric-or-English key lookup, and it
            // carries subtotal fields only.
            int numLineItems = calc.GetNumLineItems(eLineType.CHARGE);
            if( numLineItems == 0 )
            {
                return null;
            }
            string sItemID, sDesc1, sDesc2;
            int quantity;
            decimal unitAmt, unitPrice, amount;
            OrderLineType[] charges = new OrderLineType[numLineItems];
            for (int i = 0; i < numLineItems; i++)
            {
                charges[i] = new OrderLineType();
                calc.GetLineItem(eLineType.CHARGE, i, out sItemID, out sDesc1, out sDesc2, out quantity, out unitAmt, out unitPrice, out amount);
                charges[i].OrderLineID = "CHARGELINE_" + i.ToString();
                charges[i].Quantity = quantity.ToString();
                charges[i].ProductCode = new OrderLineTypeProductCode();
                charges[i].ProductCode.Description = GetTranslationForKeyFromMediaSupport(sDesc1);
                charges[i].ProductCode.Value = sItemID;
                charges[i].ProductType = ProductTypeType.Charge;
                charges[i].ProductTypeSpecified = true;
                charges[i].Priceable = new PriceableType();
                charges[i].Priceable.Pricing = new PricingType();
                charges[i].Priceable.Pricing.currency = this.CurrencySymbol;
                charges[i].Priceable.Pricing.SubTotalEachSpecified = true;
                charges[i].Priceable.Pricing.SubTotalEach = unitAmt;
                charges[i].Priceable.Pricing.SubTotalSpecified = true;
                charges[i].Priceable.Pricing.SubTotal = amount;
            }
            return charges;
        }
        private OrderLineType[] GetFees(PricingCalculator calc)
        {

            // Fee lines use the third description field as an external SKU and, when it is
            // present, attach it as an additional product code of type SKU. Quantity is always
            // written as 1, and only totals are set, with TotalEach equal to the line amount.
            int numLineItems = calc.GetNumLineItems(eLineType.FEE);
            if (numLineItems == 0)
            {
                return null;
            }
            string sItemID, sDesc1, externalSKU;
            int quantity;
            decimal unitAmt, unitPrice, amount;
            OrderLineType[] fees = new OrderLineType[numLineItems];
            for (int i = 0; i < numLineItems; i++)
            {
                fees[i] = new OrderLineType();
                calc.GetLineItem(eLineType.FEE, i, out sItemID, out sDesc1, out externalSKU, out quantity, out unitAmt, out unitPrice, out amount);
                fees[i].OrderLineID = "FEELINE_" + i.ToString();
                fees[i].Quantity = "1";
                fees[i].ProductCode = new OrderLineTypeProductCode();
                // Unlike charges, the fee description is looked up directly by item id, without
                // the metric-or-English key step.
                fees[i].ProductCode.Description = MediaSupportInstance.GetTextString(sItemID);
                fees[i].ProductCode.Value = sItemID;
                if (!String.IsNullOrEmpty(externalSKU))
                {
                    fees[i].AdditionalProductCode = new OrderLineTypeAdditionalProductCode[1];
                    fees[i].AdditionalProductCode[0] = new OrderLineTypeAdditionalProductCode();
                    fees[i].AdditionalProductCode[0].Type = "SKU";
                    fees[i].AdditionalProductCode[0].ProductCode = externalSKU;
                }
                fees[i].ProductType = ProductTypeType.Charge;
                fees[i].ProductTypeSpecified = true;
                fees[i].Priceable = new PriceableType();
                fees[i].Priceable.Pricing = new PricingType();
                fees[i].Priceable.Pricing.currency = this.CurrencySymbol;
                fees[i].Priceable.Pricing.TotalEachSpecified = true;
                fees[i].Priceable.Pricing.TotalEach = amount;
                fees[i].Priceable.Pricing.Total = amount;
            }
            return fees;
        }
        
        
        private List<ProductLineItem> GetProductLineItems(PricingCalculator calc)
        {
            // Groups product lines by subtype. Each main product line starts a new group, and the
            // media or related fee lines that follow attach to the latest group; lines of other
            // subtypes are skipped. For subtypes main, media fee, main, related fee at indices 0
            // to 3, the result is 0 with [1] and 2 with [3].
            List<ProductLineItem> productItems = new List<ProductLineItem>();

            int numProductLineItems = calc.GetNumLineItems(eLineType.PRODUCT);
            ProductLineItem curProduct = null;
            for (int i = 0; i < numProductLineItems; i++)
            {
                string sItemID=null, sDesc1 = null, externalSKU = null;
                int quantity = 0;
                decimal unitAmt=0, unitPrice=0, amount=0;
                eLineItemSubType subType = default(eLineItemSubType);
                calc.GetLineItem(eLineType.PRODUCT, i, out sItemID, out sDesc1, out externalSKU, out quantity, out unitAmt, out unitPrice, out amount, out subType);
                if (subType == eLineItemSubType.eLINE_ITEM_SUBTYPE_MAIN_PRODUCT)
                {
                    curProduct = new ProductLineItem();
                    curProduct.LineItemIndex = i;
                    curProduct.RelatedLineItemIndices = new List<int>();
                    productItems.Add(curProduct);
                }
                else if ((subType == eLineItemSubType.eLINE_ITEM_SUBTYPE_MEDIA_FEE) || (subType == eLineItemSubType.eLINE_ITEM_SUBTYPE_RELATED_FEE))
                {
                    // Relies on the calculator listing each main product line before the fee lines
                    // that belong to it.
                    curProduct.RelatedLineItemIndices.Add(i);
                }
            }
            return productItems;
        }

        /// <summary>
        /// One main product line index plus the indices of the fee lines priced with it.
        /// </summary>
        internal class ProductLineItem
        {
            public int LineItemIndex;
            public List<int> RelatedLineItemIndices;
        }
        
        /// <summary>
        /// Turns one grouped product line into order lines: the main line or lines, then one line
        /// per related fee. The last main line's ReferenceOrderLineID lists the fee line ids.
        /// </summary>
        private OrderLineType[] CreateOrderLinesForProduct(PricingCalculator calc, ProductLineItem item, Asset[] assets)
        {
            List<OrderLineType> orderLines = new List<OrderLineType>();
            string sItemID = default(string), externalSKU = default(string), sDesc1 = default(string);
            int quantity = 0;
            decimal unitAmt = 0, unitPrice = 0, amount = 0;
            object pricable = null;
            int pivotIndex = 0;
            string sCaption = null;
            eLineItemSubType subType = default(eLineItemSubType);
            List<UsageInfo> usage = null;
            string sCategory = null;

            orderLines = new List<OrderLineType>();
            calc.GetLineItem(eLineType.PRODUCT, item.LineItemIndex, out sItemID, out sDesc1, out externalSKU, out quantity, out unitAmt, out unitPrice, out amount, out pricable, out pivotIndex, out sCaption, out subType, out usage, out sCategory);
            OrderLineType idProduct = null;
            if (sItemID == this.ProductBundleIdentifier)
            {
                //if there is a sheet product AND a particular asset is configured  for the sheet ...
                Asset sheet = assets.FirstOrDefault(x => x.ProductIdentifier == this.SheetProductIdentifier);
                idProduct = CreateOrderLine(item.LineItemIndex.ToString() + "A", ProductTypeType.Physical, this.SheetProductIdentifier, externalSKU, quantity, unitAmt, amount, calc.PricesIncludeTax, sheet);
                orderLines.Add(idProduct);
                Asset cert = assets.FirstOrDefault(x => x.ProductIdentifier == this.CertificateProductIdentifier);
                idProduct = CreateOrderLine(item.LineItemIndex.ToString() + "B", ProductTypeType.Physical, this.CertificateProductIdentifier, null, quantity, 0,0, calc.PricesIncludeTax, cert);
                orderLines.Add(idProduct);
            }
            else
            {
                // Any other product, such as the additional sheet, maps to the asset whose
                // ProductIdentifier equals its item id. When nothing matches, the line has no
                // asset.
                Asset asset = assets.FirstOrDefault(x => x.ProductIdentifier == sItemID);
                idProduct = CreateOrderLine(item.LineItemIndex.ToString(), ProductTypeType.Physical, sItemID, externalSKU, quantity, unitAmt, amount, calc.PricesIncludeTax, asset);
                orderLines.Add(idProduct);
            }

            if (item.RelatedLineItemIndices != null && item.RelatedLineItemIndices.Count > 0)
            {
                // idProduct is the last line built above, so for a bundle the fee references are
                // placed on the certificate line (suffix B).
                idProduct.ReferenceOrderLineID = new string[item.RelatedLineItemIndices.Count];
                for (int rli = 0; rli < item.RelatedLineItemIndices.Count; rli++)
                {
                    calc.GetLineItem(eLineType.PRODUCT, item.RelatedLineItemIndices[rli], out sItemID, out sDesc1, out externalSKU, out quantity, out unitAmt, out unitPrice, out amount, out pricable, out pivotIndex, out sCaption, out subType, out usage, out sCategory);
                    // Related fees become Charge lines and media fees become Fee lines. Each fee
                    // line id uses its own calculator index; for example, index 1 gives
                    // ORDERLINE_1.
                    ProductTypeType productType = (subType == eLineItemSubType.eLINE_ITEM_SUBTYPE_RELATED_FEE ? ProductTypeType.Charge : ProductTypeType.Fee);
                    OrderLineType li = CreateOrderLine(item.RelatedLineItemIndices[rli].ToString(), productType, sItemID, externalSKU, quantity, unitAmt, amount, calc.PricesIncludeTax, null);
                    idProduct.ReferenceOrderLineID[rli] = li.OrderLineID;
                    orderLines.Add(li);
                }
            }
            return orderLines.ToArray();
        }

        private OrderLineType CreateOrderLine(string orderLineSuffix, ProductTypeType productType, string sItemID, string sUPC,  int quantity, decimal solePrice, decimal amount, bool pricesIncludeTax, Asset a)
        {
            OrderLineType ol = new OrderLineType();

            // The asset's id must already be assigned; CreateISIXMLOrder numbers the assets before
            // building lines. A null asset leaves AssetItem unset.
            if (a != null)
            {
                ol.AssetItem = new AssetIDType[1];
                ol.AssetItem[0] = new AssetIDType();
                ol.AssetItem[0].AssetID = a.AssetID;
            }


            ol.OrderLineID = "ORDERLINE_" + orderLineSuffix;
            ol.Quantity = quantity.ToString();
            ol.ProductCode = new OrderLineTypeProductCode();
            // The description is the localized text for the internal item id. The product code
            // value is the external name mapped in IncomingProductMap.
            ol.ProductCode.Description = GetTranslationForKeyFromMediaSupport(sItemID);
            string externalProductName = GetExternalProductName(sItemID);
            ol.ProductCode.Value = externalProductName;
            if (!String.IsNullOrEmpty(sUPC))
            {
                ol.AdditionalProductCode = new OrderLineTypeAdditionalProductCode[1];
                ol.AdditionalProductCode[0] = new OrderLineTypeAdditionalProductCode();
                ol.AdditionalProductCode[0].Type = "SKU";
                ol.AdditionalProductCode[0].ProductCode = sUPC;
            }
            ol.ProductType = productType;
            ol.ProductTypeSpecified = true;
            ol.Priceable = new PriceableType();
            ol.Priceable.Pricing = new PricingType();
            ol.Priceable.Pricing.currency = this.CurrencySymbol;
            // When prices exclude tax, the pre-tax subtotal fields are written too. Totals are
            // written in both cases from the same unit price and amount.
            if (!pricesIncludeTax)
            {
                ol.Priceable.Pricing.SubTotalEachSpecified = true;
                ol.Priceable.Pricing.SubTotalEach = solePrice;
                ol.Priceable.Pricing.SubTotalSpecified = true;
                ol.Priceable.Pricing.SubTotal = amount;
            }
            ol.Priceable.Pricing.TotalEachSpecified = true;
            ol.Priceable.Pricing.TotalEach = solePrice;
            ol.Priceable.Pricing.Total = amount;
            return ol;
        }

        private BOFactory BOFactory
        {
            get
            {
                // Created on first use and not serialized, so it is recreated after
                // deserialization.
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
                return mBOFactory;
            }
        }

        private IRowCollection IncomingProductMapColl
        {
            get
            {
                // Fetched once from the business object factory. A failure is logged through
                // LogErrAndThrow with the original exception text.
                try
                {
                    if (mIncomingProductMapColl == null)
                    {
                        mIncomingProductMapColl = BOFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                    }
                }
                catch (Exception e)
                {
                    Log.LogErrAndThrow(new Exception(String.Format("Exception while getting IncomingProductMap collection from the BusinessObjects. => {0}",e.ToString())));
                }
                return mIncomingProductMapColl;
            }
        }

        private string GetExternalProductName(string prodIdentifier)
        {
            string externalProdName = null;
            // The filter matches enabled IncomingProductMap rows for this product and the fixed
            // originator, adding a media surface clause only when MediaSurface is non-null. Every
            // value is quote-escaped.
            string filter = String.Format("productIdentifier='{0}' AND originator='{1}' AND enabled=1", EscapeFilterValue(prodIdentifier), EscapeFilterValue(this.ISIOrderOriginator));
            if (this.MediaSurface != null)
            {
                filter += String.Format(" AND mediasurface='{0}'", EscapeFilterValue(this.MediaSurface));
            }
            IRow[] externalProdNV = IncomingProductMapColl.GetRows(true, filter);
            // When several rows match, the first one supplies the external product name.
            if (externalProdNV.Length == 0)
            {
                Log.LogErrAndThrow(new InvalidDataException(string.Format("IncomingProductMap does not contain row for filter=\"{0}\"", filter)));
            }
            externalProdName = (string)externalProdNV[0]["externalproductname"];
            return externalProdName;
        }

        private string NetPartnerID
        {
            get
            {
                // The order header values below are read from BiometricIDImage\OrderProperties on
                // every access. Each call passes a default as the third argument.
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "NetPartnerID", "BiometricIDPhoto");
            }
        }
        private string NetVendorID
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "NetVendorID", "BiometricIDPhoto");
            }
        }
        private string ApplicationName
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "ApplicationName", "BiometricIDPhoto");
            }
        }
        private string ConsumerID
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "ConsumerID", "BiometricIDPhoto");
            }
        }
        private string CustomerLastName
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "CustomerLastName", "BiometricIDPhoto");
            }
        }
        private string CustomerPhoneNumber
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "CustomerPhoneNumber", "xxx-xxxx");
            }
        }

        private string NetBranding
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "NetBranding", "BiometricIDPhoto.NetBranding");
            }
        }

        private string ISIOrderOriginator
        {
            get
            {
                // Fixed originator used to select IncomingProductMap rows.
                return "ISILocal2Retail";
            }
        }
        private string MediaSurface
        {
            get
            {
                return null;
            }
        }

        private string[] Modifiers
        {
            get
            {
                // The value is split on commas and each entry is trimmed, so " A , B,C " yields A,
                // B and C. An empty or missing value gives null.
                string modifiersString = Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "Modifiers");
                if (!String.IsNullOrEmpty(modifiersString))
                {
                    string[] modifiers = modifiersString.Trim().Split(new char[] { ',' });
                    modifiers = modifiers.Select(x => x.Trim()).ToArray();
                    return modifiers;
                }
                else
                {
                    return null;
                }
            }
        }

        private IMediaSupport MediaSupportInstance
        {
            get
            {
                if (mMediaSupportInstance == null)
                {
                    // The shared MediaSupport instance is cached, and its CurrentLanguage is set
                    // once, on first access, from the language reached through the indirect config
                    // lookup. When no language resolves, only a warning is logged.
                    mMediaSupportInstance = MediaSupport.Instance;
                    string language = GetAppConfigValue("LanguageValueName");
                    if (!string.IsNullOrEmpty(language))
                    {
                        mMediaSupportInstance.CurrentLanguage = language;
                    }
                    else
                    {
                        Log.LogWarn("Unable to resolve config value BiometricIDImage\\OrderProperties\\LanguageValueName  -- language to use for localization will not be set.");
                    }
                }
                return mMediaSupportInstance;
            }
        }

        private string GetTranslationForKeyFromMediaSupport(string key)
        {
            // Maps the key to its metric-or-English variant before fetching the localized text.
            key = MediaSupportInstance.GetMetricOrEnglishKey(key);
            return MediaSupportInstance.GetTextString(key);
        }

        private string GetAppConfigValue(string valueName)
        {
            // Two-step lookup: the OrderProperties value names another config location as
            // path\valueName and is split at the last backslash. For example,
            // AppPrices\Settings\Currency reads value Currency from AppPrices\Settings. A value
            // without a backslash, or ending in one, yields null, and any exception is logged as a
            // warning and also yields null.
            string configValue = null;
            try
            {
                string assocValue = Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", valueName, null);
                if (!String.IsNullOrEmpty(assocValue))
                {
                    int lastBackslashInEntryPointYieldingSet = assocValue.LastIndexOf("\\");
                    if (lastBackslashInEntryPointYieldingSet >= 0 && 
                        //not all of assocValue is entry point. rest of string must specify value name under this entry point.
                        lastBackslashInEntryPointYieldingSet < (assocValue.Length - 1))
                    {
                        string entryPoint = assocValue.Substring(0, lastBackslashInEntryPointYieldingSet);
                        string entryPointValueName = assocValue.Substring(lastBackslashInEntryPointYieldingSet + 1);
                        configValue = Velneto.RetailPlatform.Config.Cfg.GetString(entryPoint, entryPointValueName, null);
                    }
                }
            }
            catch( Exception e )
            {
                Log.LogWarn("EXCEPTION while attempting to fetch config value for {0} => {1}", valueName, e.ToString());
                configValue = null;
            }
            return configValue;
        }

        private string PriceSettingsCfgKey
        {
            get
            {
                // Cached once fetched. An empty value only logs a warning.
                if( mPriceSettingsCfgKey == null )
                {
                    mPriceSettingsCfgKey = Velneto.RetailPlatform.Config.Cfg.GetString("BiometricIDImage\\OrderProperties", "PriceSettings");
                    if ( String.IsNullOrEmpty(mPriceSettingsCfgKey) )
                    {
                        Log.LogWarn("Config value BiometricIDImage\\OrderProperties\\PriceSettings is not set -- app's PriceSettings will not be used.");
                    }
                }
                return mPriceSettingsCfgKey;
            }
        }
        private CurrencyType CurrencySymbol
        {
            get
            {
                // Resolved once per instance. PriceCurrencyValueName names a currency set under
                // Pricing\Currencies, whose CurrencySymbol must parse as a CurrencyType member
                // name. Every failure path, including an exception, leaves USD.
                if ( mCurrencySymbol == null)
                {
                    mCurrencySymbol = CurrencyType.USD; //default to something in case an exception occurs
                    try
                    {
                        string priceCurrencyValueName = GetAppConfigValue("PriceCurrencyValueName");
                        if (String.IsNullOrEmpty(priceCurrencyValueName))
                        {
                            Log.LogWarn("Unable to access application's PriceSettings. Will assume USD currency symbol.");
                        }
                        else
                        {
                            string currencySymbol = Velneto.RetailPlatform.Config.Cfg.GetString(String.Format("Pricing\\Currencies\\{0}", priceCurrencyValueName), "CurrencySymbol");
                            if (String.IsNullOrEmpty(currencySymbol))
                            {
                                Log.LogWarn("Unable to lookup Pricing\\\\Currencies\\\\{0}\\\\CurrencySymbol. Will assume USD currency symbol.", priceCurrencyValueName);
                            }
                            else
                            {
                                CurrencyType parsedCurrencySymbol;
                                if (Enum.TryParse<CurrencyType>(currencySymbol, out parsedCurrencySymbol))
                                {
                                    mCurrencySymbol = parsedCurrencySymbol;
                                }
                                else
                                {
                                    Log.LogWarn("Unable to map Pricing\\Currencies\\{0}\\CurrencySymbol, \"{0}\" to an ISI.CurrencyType. Will assume USD currency symbol.", currencySymbol);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.LogErr("An exception occurred while looking up the CurrencySymbol in the PricingSettings and/or Pricing Config sets => {0}", e.ToString());
                        mCurrencySymbol = CurrencyType.USD;
                    }
                }
                return mCurrencySymbol.Value;
            }
        }

        private bool TaxesInclusive
        {
            get
            {
                // Read on every access. Only a value equal to True, ignoring case, makes prices
                // tax-inclusive; a missing value or any other text means false.
                bool result = false;
                string taxValueName = GetAppConfigValue("PriceIncludesTaxValueName");
                if (String.IsNullOrEmpty(taxValueName))
                {
                    Log.LogWarn("Unable to access application's PriceSettings. Will assume TaxesInclusive=false.");
                }
                else if (String.Compare(taxValueName, Boolean.TrueString, true) == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the name CribOrderFolder based on claimId... returned as fully qualified file folder system pathname.
        /// </summary>
        private string CribOrderFolderName(string claimId)
        {
            // The folder is the qualified CribHotfolderPath, then Orders, then U followed by ten
            // timestamp digits, an underscore and the claim id. For claim C42, the last part is U,
            // ten digits, then _C42.
            string orderFolderPath = Velneto.RetailPlatform.Config.Cfg.GetString("CribService\\Private", "CribHotfolderPath");
            orderFolderPath = PathAccessor.Qualify(orderFolderPath);
            orderFolderPath += "\\Orders";
            string szDate = GetDate(DateFormat.FOR_FOLDER_NAME);
            string fullCribSubmissionFolder = orderFolderPath + "\\U" + szDate + "_" + claimId;
            return fullCribSubmissionFolder;
        }

        enum DateFormat
        {
            FOR_FOLDER_NAME,
            FOR_BEGIN_XML
        }
        /// <summary>
        /// Builds the timestamp from local time and pads each part to two digits. The year appears
        /// only in the BeginBatch format.
        /// </summary>
        private string GetDate(DateFormat fmt)
        {
            string szDate;
            System.DateTime systemDate = System.DateTime.Now;
            szDate = systemDate.ToString();
            string szDay, szMonth, szYear, szHour, szMinute, szSecond;
            szDay = systemDate.Day.ToString();
            szMonth = systemDate.Month.ToString();
            szYear = systemDate.Year.ToString();
            szHour = systemDate.Hour.ToString();
            szMinute = systemDate.Minute.ToString();
            szSecond = systemDate.Second.ToString();
            if (fmt == DateFormat.FOR_BEGIN_XML)
            {
                // return in the BeginBatch format:
                szDate = szYear + "-" + szMonth.PadLeft(2, '0') + "-" + szDay.PadLeft(2, '0') + "T" + szHour.PadLeft(2, '0') + ":" + szMinute.PadLeft(2, '0') + ":" + szSecond.PadLeft(2, '0');
            }
            else if (fmt == DateFormat.FOR_FOLDER_NAME)
            {
                // Month, day, hour, minute and second are each padded to two digits and joined
                // without separators. For example, 9 hours, 5 minutes and 2 seconds contribute
                // 090502 at the end.
                szDate = (szMonth.PadLeft(2, '0') + szDay.PadLeft(2, '0') + szHour.PadLeft(2, '0') + szMinute.PadLeft(2, '0') + szSecond.PadLeft(2, '0'));
            }
            return szDate;
        
        }
        /// <summary>
        /// Builds the ISI XML order and writes it into the order folder, and the order of steps
        /// matters. Assets get their ids before order lines reference them, the .isi file is saved
        /// before the asset files are moved, and Begin.xml is written last.
        /// </summary>
        protected Order CreateISIXMLOrder(string claimId, string orderFolder, Asset[] assets, ProductInfo[] productSet, bool bSubmitToCrib)
        {
            Order order = null;
            try
            {
                #region Order
                order = new Order();
                order.ID = claimId;
                order.date = DateTime.Now;
                order.type = Velneto.RetailPlatform.ISIXML.OrderType.Product;
                order.version = "2.4.1";
                #endregion
                #region Order.Header
                order.Header = new OrderHeader();
                order.Header.SourceService = new SourceServiceType();
                order.Header.SourceService.netId = this.NetPartnerID;
                order.Header.SourceService.Application = new ApplicationType();
                order.Header.SourceService.Application.Name = this.ApplicationName;
                order.Header.SourceService.Application.Version = "1.0";
                #endregion
                #region Order.Body

                order.Body = new OrderBody();
                order.Body.OrderProperties = new OrderPropertiesType();
                #region Order.Body.OrderProperties.ConsumerDetails
                order.Body.OrderProperties.ConsumerDetails = new ConsumerDetailsType();
                order.Body.OrderProperties.ConsumerDetails.ConsumerID = ConsumerID;
                order.Body.OrderProperties.ConsumerDetails.ConsumerAddressID = "CONSUMERADDR_1";
                #endregion
                #region Order.Body.AddressList
                order.Body.AddressList = new AddressType[1];
                order.Body.AddressList[0] = new AddressType();
                {  // For passport submission
                    // The single address reuses the consumer's address id, so the consumer details
                    // point at it.
                    order.Body.AddressList[0].AddressID = order.Body.OrderProperties.ConsumerDetails.ConsumerAddressID;
                    order.Body.AddressList[0].Name = CustomerLastName;
                    order.Body.AddressList[0].Phone = CustomerPhoneNumber;
                }
                #endregion
                #region Order.Body.VendorDetails
                order.Body.OrderProperties.VendorDetails = new VendorDetailsType();
                order.Body.OrderProperties.VendorDetails.VendorID = NetVendorID; // Equivalent to Lab ID
                order.Body.OrderProperties.VendorDetails.VendorOrderID = claimId;
                ExtensibleDataType extensibleDataType = new ExtensibleDataType();
                extensibleDataType.Key = "Branding";
                extensibleDataType.Value = GetTranslationForKeyFromMediaSupport(this.NetBranding);
                order.Body.OrderProperties.OrderPropertiesDetails = new ExtensibleDataType[1];
                order.Body.OrderProperties.OrderPropertiesDetails[0] = extensibleDataType;

                #endregion
                #region Order.Body.FulfillmentOptions
                order.Body.OrderProperties.FulfillmentOptions = new FulfillmentOptionsType();
                // Image enhancement is turned off and Fill is requested. The Specified flags are
                // set because XmlSerializer writes optional value fields only when their Specified
                // flag is true.
                order.Body.OrderProperties.FulfillmentOptions.ImageEnhancementSpecified = true;
                order.Body.OrderProperties.FulfillmentOptions.ImageEnhancement = false;
                order.Body.OrderProperties.FulfillmentOptions.FitOrFillSpecified = true;
                order.Body.OrderProperties.FulfillmentOptions.FitOrFill = FulfillmentOptionsTypeFitOrFill.Fill;
                #endregion
                #region Order.Body.OrderProperties.Pricing
                // The calculator is built from the same product set, so its line items correspond
                // to the rendered assets.
                PricingCalculator calc = this.GetPricingCalculator(assets, productSet);


                order.Body.OrderProperties.Pricing = new OrderPricingType();

                decimal? subTotal; decimal? totalAmt;
                GetOrderSubTotalAndTotal(calc,out subTotal, out totalAmt);
                order.Body.OrderProperties.Pricing.currency = this.CurrencySymbol;
                if (subTotal != null)
                {
                    order.Body.OrderProperties.Pricing.SubTotalSpecified = true;
                    order.Body.OrderProperties.Pricing.SubTotal = subTotal.Value;
                }
                if (totalAmt != null)
                {
                    // Total is written whenever the calculator has a total line, without a
                    // Specified flag, unlike SubTotal.
                    order.Body.OrderProperties.Pricing.Total = totalAmt.Value;
                }

                OrderPricingTypeTaxes[] taxes = GetOrderTaxes(calc);
                if (taxes != null)
                {
                    order.Body.OrderProperties.Pricing.Taxes = taxes;
                }
                #endregion
                #region Order.Body.PaymentDetails
                order.Body.OrderProperties.PaymentDetails = new PaymentDetailsType();
                order.Body.OrderProperties.PaymentDetails.PaymentMethod = "Pickup";
                #endregion
                #region Order.Body.AssetList Assets
                // Asset ids are numbered AssetID_0, AssetID_1 and so on in list order. They must
                // be set here, before the order lines are built, because CreateOrderLine copies
                // each asset's AssetID.
                if (assets.Length > 0)
                {
                    order.Body.AssetList = new AssetType[assets.Length];
                    for (int i = 0; i < assets.Length; i++)
                    {
                        assets[i].AssetID = "AssetID_" + i.ToString();
                        order.Body.AssetList[i] = assets[i].CreateAssetItem();
                    }
                }
                #endregion
                #region Order.Body.OrderLineList
                List<OrderLineType> orderLines = new List<OrderLineType>();
                List<ProductLineItem> productLines = this.GetProductLineItems(calc);
                // Product lines come first, followed by charge lines and then fee lines.
                for (int pli = 0; pli < productLines.Count; pli++)
                {
                    OrderLineType[] productLinesToAdd = CreateOrderLinesForProduct(calc, productLines[pli], assets);
                    orderLines.AddRange(productLinesToAdd);
                }
                
                //charges
                OrderLineType[] lines = GetCharges(calc);
                if (lines != null)
                {
                    orderLines.AddRange(lines);
                }
                //fees
                lines = GetFees(calc);
                if( lines != null )
                {
                    orderLines.AddRange(lines);
                }
                order.Body.OrderLineList = orderLines.ToArray();
                #endregion Orderlines
                #endregion
                #region Order - write to .isi file (xml)

                // for order file
                string szOrderPath = orderFolder + "\\" + claimId + "_xml.isi";
                // Saved as claimId_xml.isi in the order folder before the asset files are moved.
                Saver.Save(order, null, szOrderPath);
                #endregion //write the orderfile to the order folder

                #region Asset Map File (holds new filenames)
                // for asset map file
                string szAssetMapPath = orderFolder + "\\AssetMap.xml";
                // AssetMap.xml starts as an empty Configuration element and is then filled through
                // an XmlDocConfigSet pointing at the same file.
                using (System.IO.StreamWriter assetMapFile = new System.IO.StreamWriter(szAssetMapPath))
                {
                    assetMapFile.WriteLine("<Configuration>");
                    assetMapFile.WriteLine("</Configuration>");
                    assetMapFile.Close();
                }
                ConfigSetDef OptionConfigDef = new ConfigSetDef();
                OptionConfigDef.Access = "Full";
                OptionConfigDef.Location = szAssetMapPath;
                OptionConfigDef.Name = "AssetMap";
                OptionConfigDef.Options = null;
                OptionConfigDef.SetType = "Xml";
                XmlDocConfigSet AssetConfigSet = new XmlDocConfigSet();
                AssetConfigSet.Definition = OptionConfigDef;
                for (int i = 0; i < assets.Length; i++)
                {
                    // Each rendered JPEG is moved to its TargetFileName inside the order folder,
                    // and the map records the asset id against that file name. For example,
                    // AssetID_0 maps to the sheet's target name.
                    string targetFileName = orderFolder + "\\" + assets[i].TargetFileName;
                    File.Move(assets[i].Path, targetFileName);
                    AssetConfigSet.SetValue("AssetMap", assets[i].AssetID, assets[i].TargetFileName);
                }
                #endregion
                #region Send the Crib job... i.e., aka start the "Crum Crib Service"
                // bSubmitToCrib decides whether Begin.xml is written. Without it, the folder holds
                // the order but no Begin file.
                if (bSubmitToCrib)
                {
                    SubmitCribOrder(orderFolder);
                }
                #endregion Crib Request
            }
            catch (Exception e)
            {
                // Any failure goes to LogErrAndThrow, and PlaceOrder's cleanup removes the partial
                // folder.
                order = null;
                Log.LogErrAndThrow(e, "CreateISIXMLOrder: Exception while creating order:\n" + e.ToString());
            }
            return order;
        }

        private void SubmitCribOrder(string orderFolder)
        {
            // The Begin content is written to zzzzz.xml first and then renamed. Begin.xml
            // therefore appears in the folder only after its writer has been closed.
            string szZZZZZPath = orderFolder + "\\zzzzz.xml";
            string szBeginPath = orderFolder + "\\Begin.xml";
            using (System.IO.StreamWriter Begin = new System.IO.StreamWriter(szZZZZZPath))
            {
                Begin.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                Begin.WriteLine("<BeginOrder>");
                // Uses the BeginBatch timestamp format: year, month and day joined by dashes, then
                // T, then hours, minutes and seconds joined by colons, all in local time.
                Begin.WriteLine("\t<DateTime>{0}</DateTime>", GetDate(DateFormat.FOR_BEGIN_XML));
                Begin.WriteLine("\t<PreferredMedia>{0}</PreferredMedia>", "Thermal");
                Begin.WriteLine("\t<PreferredFlow>{0}</PreferredFlow>", "Hold");
                Begin.WriteLine("</BeginOrder>");
            }
            File.Move(szZZZZZPath, szBeginPath);
        }
        #endregion // Private methods
        
            

        #region IPersistentObject
        /// <inheritDoc/>
        public bool Dirty { get; set; }

        /// <inheritDoc/>
        public string StorageName
        {
            // Fixed storage name shared by every derived class.
            get { return "BiometricIDImage"; }

        }

        public long DBRecordId { get; set; }

        /// <inheritDoc/>
        public DateTime LastModified { get; set; }

        /// <inheritDoc/>
        public void OnLoaded(IObjectStore store, IObjectRecord record) { }
        /// <inheritDoc/>
        public void OnSaved(IObjectStore store, IObjectRecord record) { }
        /// <inheritDoc/>
        public void OnSaving(IObjectStore store, IObjectRecord record) { }
        #endregion IPersistentObject

       #region IRenderable
       public bool SuppliesChain
       {
           // Always true: renderers are expected to call GetChain, since GetImage throws
           // NotSupportedException.
           get { return true; }
       }
       public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
       {
           // Returns null and logs when no image filename has been set yet, because ProductEdits
           // only exists after ImageFilename is assigned.
           if (mProdEdits != null)
           {
               return mProdEdits.GetChain(colorSpace, res, editExclusions);
           }
           Log.LogErr("BiometricIDImage.GetChain() called and there is no ProductEdits.");
           return null;
       }
       public Image GetImage(uint maxSize)
       {
           throw new NotSupportedException("BiometricIDImage does not supply images; use GetChain() instead.");
       }
       #endregion //IRenderable

        #region Data members
        //
        // document spec bits
        //
        private string mCountryCode;
        private string mDocumentType;
        /// <summary>
        /// -1 selects the generic document spec until an age bracket is set.
        /// </summary>
        private int mAgeBracketIndex = -1;

        //
        // image bits
        //
        private string mFilename;

        // Analysis results
        private BiometricIDDocumentSpec mSpec;
        /// <summary>
        /// Null until CropOverrideRoi is first set. While it is null, AnalysisCropRoi reads the
        /// crop edit directly.
        /// </summary>
        private Roi mAnalysisCropRoi;
        private Roi mCropOverrideRoi;
        /// <summary>
        /// Loaded from configuration on first access to AnalysisParams.
        /// </summary>
        private AnalysisParams mParams;

        // RenderService bits
        protected ProductEdits mProdEdits;
        private string mImageFilenameResourceID = null;

        protected ProductSpec mProductSpec;

        /// <summary>
        /// Nullable, so a missing value means the ProductBundle lookup has not run. The country and
        /// type setters clear the three bundle fields together.
        /// </summary>
        protected int? mBundleGroupId;
        protected string mSheetProductIdentifier;
        protected string mCertificateProductIdentifier;

        /// <summary>
        /// The non-serialized members are caches rebuilt by their getters. After deserialization
        /// they are null and are fetched again on first use; mCurrencySymbol is nullable so that
        /// its getter can detect this.
        /// </summary>
        [NonSerialized]
        private IRowCollectionBase mProductBundleCollection;
        [NonSerialized]
        private BOFactory mBOFactory;
        [NonSerialized]
        private IRowCollection mIncomingProductMapColl;
        [NonSerialized]
        private CurrencyType? mCurrencySymbol = null;
        /// <summary>
        /// Encapsulates the localization implementation
        /// </summary>
        [NonSerialized]
        private IMediaSupport mMediaSupportInstance;

        [NonSerialized]
        private string mPriceSettingsCfgKey;


        /// <summary>
        /// Starts with empty country and type, the generic age bracket and no edits. DocumentSpec
        /// and ProductEdits are built only after the setters run, and Dirty starts true, so a new
        /// instance counts as changed.
        /// </summary>
        public BiometricIDImageBase()
        {
            mCountryCode = "";
            mDocumentType = "";
            mAgeBracketIndex = -1;
            mFilename = "";
            mSpec = null;
            mParams = null;
            mProdEdits = null;
            this.AnalysisStatus = BiometricIDErrorType.AnalysisResultsUnknown;
            mImageFilenameResourceID = null;
            this.Dirty = true;
        }

        #endregion // Data members

    }
}
