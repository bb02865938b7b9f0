/*
 * Manages a DVD product that can also carry a generated slide-show movie built from an ordered
 * list of product items. Each chosen item is wrapped in a CustomMovieInput that owns a subsampled
 * copy of its image. Subsampling runs in one of two ways: the inputs are queued to the session's
 * "mike" IProductSetupMgmt, or a dedicated background thread processes them and reports progress
 * through OnCreateSubsampledMovieInputsEvent. When the DVD inputs are set up, the subsampled
 * images, titles, theme, pan-zoom flag and music track become one GeneratedMovie, placed just
 * after the product items. Toggling IncludeMovieOnDVD adds or removes a fixed reserved byte count
 * from the DVD total. The list order of _movieInputs sets both the movie order and the IComparer
 * order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Text;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiPanel;

namespace Velneto.PM.MIKEObjects
{	
	/// <summary>
	/// Handles all aspects of DVD Products - Slide shows and show n tell movies.
	/// </summary>
	[Serializable] public class MovieDVDProductInstance : DVDProductInstance, ICustomMovieSupport, IComparer
    {

        // Product Instance Configuration element names, attribute names, and global constants

        private const string DVD_MAX_MOVIE_SIZE_VALUE_NAME = "DVD Maximum Movie Size";
        /// <summary>
        /// Config value names, all read once in the constructor from the product instance config
        /// path; the max movie size is the fixed byte count reserved on the DVD for the movie.
        /// </summary>
        private const string MOVIE_INPUT_FILENAME_PREFIX_VALUE_NAME = "Movie Input Filename Prefix";
        private const string MOVIE_INPUTS_SUBFOLDER_VALUE_NAME = "Subfolder for Movie Input Files";
        private const string DEFAULT_SUBSAMPLED_IMAGE_LONG_DIMENSION_VALUE_NAME = "Default Subsampled Image Long Dimension";

        /// <summary>
        /// Bytes charged against the DVD total while the movie is included; BytesConsumedByMovie
        /// returns this value unchanged.
        /// </summary>
        private long _dvdMaxMovieSize;
        /// <summary>
        /// Gates SetupMovieInputs and the invalidation in NotificationOfEdit; change it only
        /// through IncludeMovieOnDVD so the byte total stays in step.
        /// </summary>
        private bool _dvdIncludesMovie;
        /// <summary>
        /// Ordered CustomMovieInput entries; list position is the movie order and the sort key used
        /// by Compare. Dispose sets this to null, so members that read it must not be called
        /// afterwards.
        /// </summary>
        private ArrayList _movieInputs;
        private string _movieThemeName;
        private bool _movieEnablePanZoom;
        private AudioSource _movieMusicTrackAudioSource;
        /// <summary>
        /// Movie value that is also registered in the additional-files list by the TheMovie setter.
        /// </summary>
        private string _theMovie;
        private VideoSource _movieVideoSource;
        /// <summary>
        /// Starts at 0, so AddMovieInput throws on the first call until MaxInputsAllowedInMovie is
        /// set.
        /// </summary>
        private int _maxInputsForMovie;
        /// <summary>
        /// Taken from config, handed to each new CustomMovieInput, and pushed to existing inputs by
        /// LongestDimensionForSubsampledImageInPixels.
        /// </summary>
        private int _longestDimensionForSubsampledImage;
        private string _movieInputsSubfolder;
        private string _movieInputFilenamePrefix;
        /// <summary>
        /// The worker thread is excluded from serialization, so after a restore the field is null
        /// and no worker is recorded as running.
        /// </summary>
        [NonSerialized]
        private Thread _createSubsampledMovieInputsThread;
        private string _movieMusicTrack = "";
        private ArrayList _movieTitles = new ArrayList();
        /// <summary>
        /// Lower bound handed to every new input; 100 unless the MinLongestDimension property
        /// changes it.
        /// </summary>
        private int _minLongestDimensionForSubsampledImage = 100;

        /// <summary>
        /// Raised from DoCreateSubsampledMovieInputs, which runs on the worker thread, so handlers
        /// run there and not on the caller's thread.
        /// </summary>
        public virtual event CreateSubsampledMovieInputsEventHandler OnCreateSubsampledMovieInputsEvent;

        /// <summary>
        /// Constructor -  allow base classes to handle whatever functionality they can.
        /// </summary>
        public MovieDVDProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath) :
        base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
            // The list is created before the config reads, so it exists even if a read below
            // throws.
            _movieInputs = new ArrayList();

            _dvdMaxMovieSize = Cfg.GetLong(productInstanceConfigDataPath, DVD_MAX_MOVIE_SIZE_VALUE_NAME);
            _movieInputsSubfolder = Cfg.GetString(productInstanceConfigDataPath, MOVIE_INPUTS_SUBFOLDER_VALUE_NAME);
            _movieInputFilenamePrefix = Cfg.GetString(productInstanceConfigDataPath, MOVIE_INPUT_FILENAME_PREFIX_VALUE_NAME);
            _longestDimensionForSubsampledImage = Cfg.GetInt(productInstanceConfigDataPath, DEFAULT_SUBSAMPLED_IMAGE_LONG_DIMENSION_VALUE_NAME);
        }

        /// <summary>
        /// Stops the worker thread first, so it no longer walks _movieInputs while the inputs and
        /// sources are disposed, then disposes the base class.
        /// </summary>
        public override void Dispose()
        {
            if (_disposed)
                return;

            // The field is cleared before Abort, so later calls see no running worker. The worker
            // catches the abort, calls ResetAbort and exits through its finally block, which
            // clears the field again.
            Thread subsampledMovieInputThread;
            if ((null != _createSubsampledMovieInputsThread))
            {
                subsampledMovieInputThread = _createSubsampledMovieInputsThread;
                _createSubsampledMovieInputsThread = null;
                subsampledMovieInputThread.Abort("Aborting the background create sub-sampled movie inputs thread");
            }

            IDisposable disposi = null;

            // dispose this object's resources
            if (null != _movieInputs)
            {
                // Each entry is disposed only if it implements IDisposable; the list is then
                // cleared and dropped.
                for (int i = 0; i < _movieInputs.Count; i++)
                {
                    disposi = _movieInputs[i] as System.IDisposable;
                    if (null != disposi)
                        disposi.Dispose();
                }
                _movieInputs.Clear();
                _movieInputs = null;
            }

            if (null != _movieVideoSource) {
                disposi = _movieVideoSource as System.IDisposable;
                if (null != disposi)
                    disposi.Dispose();
                _movieVideoSource = null;
            }

            if (null != _movieMusicTrackAudioSource)
            {
                disposi = _movieMusicTrackAudioSource as System.IDisposable;
                if (null != disposi)
                    disposi.Dispose();
                _movieMusicTrackAudioSource = null;
            }
            // The base is disposed after this class's resources; _disposed is set last so a second
            // call returns at the top.
            base.Dispose();
            _disposed = true;
        }

        /// <summary>
        /// Gets the number of actual DVDs to be created.
        /// </summary>
        public override int NumberOfDVDsToBeCreated
        {
            get
            {
                // Only product items count: a DVD holding just the movie, with no product items,
                // reports 0 DVDs.
                int nNumberOfDVDs = 0;
                if (_productItemIDs.Count > 0)
                    nNumberOfDVDs = 1;
                return nNumberOfDVDs;
            }
        }

        #region Movie related properties and methods

        public bool IncludeMovieOnDVD
        {
            get
            {
                return _dvdIncludesMovie;
            }

            set
            {
                // The byte total is adjusted only on a real change, so repeated sets do not
                // double-count. Example with a reserved size of 500 and a total of 1000: setting
                // true gives 1500, setting true again leaves 1500, and setting false returns to
                // 1000. The new total is not checked against capacity here.
                if (_dvdIncludesMovie != value)
                {
                    if (_dvdIncludesMovie)
                        _totalBytesForFilesOnDVD -= BytesConsumedByMovie();
                    else
                        _totalBytesForFilesOnDVD += BytesConsumedByMovie();
                }
                _dvdIncludesMovie = value;
            }
        }

        /// <summary>
        /// This value is passed to LicensedAudio as the movie's audio input in SetupMovieInputs; it
        /// starts as an empty string.
        /// </summary>
        public string MovieMusicTrack
        {

            get
            {
                return _movieMusicTrack;
            }

            set
            {
                _movieMusicTrack = value;
            }
        }

        public string TheMovie
        {
            get
            {
                return _theMovie;
            }

            set
            {
                // Swaps the registered additional file: the old value is removed only if it is in
                // the list, and the new one is added only if it is non-null. Setting null
                // therefore just unregisters the old movie.
                if (_theMovie != null && FileInAdditionalFilesList(_theMovie))
                    RemoveAdditionalFileForProduct(_theMovie);
                _theMovie = value;
                if (_theMovie != null)
                    AddAdditionalFileForProduct(_theMovie);
            }
        }

        /// <summary>
        /// Lowering the limit below the current count removes nothing; it only blocks further
        /// additions.
        /// </summary>
        public int MaxInputsAllowedInMovie
        {
            get
            {
                return _maxInputsForMovie;
            }

            set
            {
                _maxInputsForMovie = value;
            }
        }

        public int CurrentNumberOfMovieInputs
        {
            get
            {
                return _movieInputs.Count;
            }
        }

        /// <summary>
        /// Builds the array in movie order by resolving each input's ProductItemID through
        /// GetProductItemFromID.
        /// </summary>
        public IProductItem[] MovieInputs() {
            IProductItem[] productItems = new IProductItem[_movieInputs.Count];
            for (int i = 0; i < _movieInputs.Count; i++)
                productItems[i] = GetProductItemFromID(((CustomMovieInput)_movieInputs[i]).ProductItemID);
            return productItems;
        }

        public bool CanMovieInputBeAdded(IProductItem newMovieInput)
        {
            // The decision rests only on the count against the limit, the same test that makes
            // AddMovieInput throw.
            bool bInputCanBeAdded = true;
            if (_movieInputs.Count >= _maxInputsForMovie)
                bInputCanBeAdded = false;

            return bInputCanBeAdded;
        }

        public void AddMovieInput(IProductItem movieInputToAdd)
        {
            if (_movieInputs.Count >= _maxInputsForMovie)
                throw new Exception("DVDProductInstance:AddMovieInput - new movie input cannot be added, the maximum number of  inputs (" + _maxInputsForMovie +
                    ") are already defined");

            // The new input takes the current dimension settings, filename prefix, subfolder and
            // session. Nothing here checks for duplicates, so the same item can be added twice.
            CustomMovieInput movieInput = new CustomMovieInput(movieInputToAdd.Identifier,
                _longestDimensionForSubsampledImage, _minLongestDimensionForSubsampledImage, _movieInputFilenamePrefix,
                _movieInputsSubfolder, _session);

            _movieInputs.Add(movieInput);
        }

        public void RemoveMovieInput(IProductItem movieInputToRemove)
        {
            bool bItemFound = false;
            // Scans from the end and stops at the first match, so with duplicates the last
            // occurrence is removed.
            for (int i = (_movieInputs.Count - 1); i >= 0; i--)
                if (((CustomMovieInput)_movieInputs[i]).ProductItemID.Equals(movieInputToRemove.Identifier))
                {
                    try {
                        CustomMovieInput movieInput = _movieInputs[i] as CustomMovieInput;
                        // remove the product setup request if it is still on the background processor queue
                        if (SubsampledImageStatus.SubsampledImageNeeded == movieInput.SubsampledImageState) {
                            IProductSetupMgmt productSetup = this._session.GetBusinessObject("mike") as IProductSetupMgmt;
                            productSetup.RemoveProductSetupRequest(movieInput);
                        }
                        // resolve the sub-sample in process state if it is in that state
                        switch (movieInput.SubsampledImageState)	{
                            case SubsampledImageStatus.SubsampledImageInProcess:
                                ManualResetEvent miPause = new ManualResetEvent(false);
                                while (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInProcess) {
                                    miPause.WaitOne(200, false);
                                }
                                break;
                            case SubsampledImageStatus.SubsampledImageReady:
                            case SubsampledImageStatus.SubsampledImageFailed:
                            case SubsampledImageStatus.SubsampledImageInvalidated:
                                break;
                        }
                        // Deletion failures and other errors in this block are logged and
                        // swallowed, so the entry is still removed from the list below.
                        movieInput.DeleteSubsampledImageFile();
                    }
                    catch (Exception deleteEx) {
                        EventLogger.LogErr("RemoveMovieInput - exception removing movie input from DVD product, exception = " + deleteEx.ToString());
                    }
                    _movieInputs.RemoveAt(i);
                    bItemFound = true;
                    break;
                }

            // Thrown only when no entry matched the identifier.
            if (!bItemFound)
                throw new Exception("DVDProductInstance:RemoveMovieInput - an input with item ID = " + movieInputToRemove.Identifier.ItemID + " was not found in the list of movie inputs");
        }

        public void MoveMovieInput(int existingInputIndex, int newInputIndex)
        {
            // Both indices are validated before anything moves, so an invalid call leaves the list
            // untouched.
            if (newInputIndex >= _movieInputs.Count || newInputIndex < 0)
                throw new Exception("DVDProductInstance:MoveMovieInput - new index for movie input move = " + newInputIndex + " is out range, only " + _movieInputs.Count + " exist");

            if (existingInputIndex >= _movieInputs.Count || existingInputIndex < 0)
                throw new Exception("DVDProductInstance:MoveMovieInput - existing index for movie input move = " + existingInputIndex + " is out range, only " + _movieInputs.Count + " exist");

            // The item is read before the equal-index shortcut, so an out-of-range index has
            // already been rejected by the checks above.
            CustomMovieInput movieItemToMove = (CustomMovieInput)_movieInputs[existingInputIndex];
            if (existingInputIndex == newInputIndex)  // nothing to do
                return;
            else if (existingInputIndex > newInputIndex) {
                // Backward move example: [A,B,C,D] moving 3 to 1 removes D to give [A,B,C], then
                // inserts it at 1 to give [A,D,B,C].
                _movieInputs.RemoveAt(existingInputIndex);
                _movieInputs.Insert(newInputIndex, movieItemToMove);
            } else {
                // Forward move example: [A,B,C,D] moving 1 to 3 inserts a placeholder to give
                // [A,B,C,D,null], removes B to give [A,C,D,null], then stores B at 3 to give
                // [A,C,D,B]. The list length is unchanged.
                _movieInputs.Insert((newInputIndex + 1), null);
                _movieInputs.RemoveAt(existingInputIndex);
                _movieInputs[newInputIndex] = movieItemToMove;
            }
        }

        public int LongestDimensionForSubsampledImageInPixels {
            get {
                return _longestDimensionForSubsampledImage;
            }
            set {
                // Stored first so inputs added later also get the new value, then pushed to every
                // existing input.
                _longestDimensionForSubsampledImage = value;
                // go through all the movie inputs and set that parameter
                // If there is a subsampled file already made, it will be invalidated and a new one done based upon the size
                for (int i = 0; i < _movieInputs.Count; i++)
                {
                    CustomMovieInput movieInput = GetMovieInput(i);
                    movieInput.LongDimensionInPixels = value;
                }
            }
        }

        public int MinLongestDimensionForSubsampledImageInPixels
        {
            get
            {
                return _minLongestDimensionForSubsampledImage;
            }
            set
            {
                // As with the long dimension, the new value is kept for future inputs and applied
                // to all current ones.
                _minLongestDimensionForSubsampledImage = value;
                // go through all the movie inputs and set that parameter
                // If there is a subsampled file already made, it will be invalidated and a new one done based upon the size
                for (int i = 0; i < _movieInputs.Count; i++)
                {
                    CustomMovieInput movieInput = GetMovieInput(i);
                    movieInput.MinLongDimensionInPixels = value;
                }
            }
        }

        /// <summary>
        /// Hands work to the shared product-setup queue instead of this instance's own thread. It
        /// does nothing while the dedicated worker from CreateSubsampledMovieInputs is still
        /// running.
        /// </summary>
        public void InitiateBackgroundSubsampling()
        {
            // this functionality is already processing
            if (null != _createSubsampledMovieInputsThread) {
                EventLogger.LogInfo("InitiateBackgroundSubsampling called when asynchronous processing is already underway");
                return;
            }

            // start the processes that create the sub-sampled images
            try {
                IProductSetupMgmt productSetup = this._session.GetBusinessObject("mike") as IProductSetupMgmt;
                // Only Needed and Invalidated inputs are queued; InProcess, Ready and Failed ones
                // are left alone. If an exception occurs partway, the inputs queued before it stay
                // queued.
                for (int i = 0; i < _movieInputs.Count; i++) {
                    CustomMovieInput movieInput = GetMovieInput(i);
                    if ((movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageNeeded) ||
                        (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInvalidated)) {
                        productSetup.QueueProductSetupRequest(movieInput);
                    }
                }

                // Processing is switched on after queuing, so the queue starts with all of this
                // product's requests present.
                if (!productSetup.ProductSetupProcessingActive)
                    productSetup.ProductSetupProcessingActive = true;
            }
            catch (Exception setupEx)
			{
                EventLogger.LogErr("InitiateBackgroundSubsampling - exception setting up movie inputs for background processing, exception = " + setupEx.ToString());
				// The original exception is logged here and also kept as the inner exception of
				// the one rethrown.
				throw new Exception("DVDProductInstance:InitiateBackgroundSubsampling - unable to setup movie inputs for background processing", setupEx);
			}
        }

        /// <summary>
        /// Pauses the shared queue before withdrawing requests. Inputs already InProcess are not
        /// withdrawn and finish or fail on their own.
        /// </summary>
        public void SuspendBackgroundSubsampling() {
            // suspend background processing and remove the items from the background queueu
            try {
                IProductSetupMgmt productSetup = this._session.GetBusinessObject("mike") as IProductSetupMgmt;
                if (productSetup.ProductSetupProcessingActive)
                    productSetup.ProductSetupProcessingActive = false;
                for (int i = 0; i < _movieInputs.Count; i++) {
                    CustomMovieInput movieInput = GetMovieInput(i);
                    if ((movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageNeeded) ||
                        (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInvalidated)) {
                        productSetup.RemoveProductSetupRequest(movieInput);
                    }
                }
            }
            catch (Exception suspendEx)
            {
                EventLogger.LogErr("SuspendBackgroundSubsampling - exception suspending background processing for movie inputs, exception = " + suspendEx.ToString());
                throw new Exception("DVDProductInstance:SuspendBackgroundSubsampling - unable to suspend background processing for movie inputs", suspendEx);
            }
        }

        public int MovieInputsRemainingToBeSubsampled {
            get {
                int nRemaining = 0;
                for (int i = 0; i < _movieInputs.Count; i++) {
                    CustomMovieInput movieInput = (CustomMovieInput)_movieInputs[i];
                    // Example: inputs Ready, Ready, Failed, InProcess and Needed give 2; failed
                    // inputs are not counted as remaining.
                    if (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageNeeded ||
                        movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInvalidated ||
                        movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInProcess)
                        nRemaining++;
                }
                return nRemaining;
            }
        }

        /// <summary>
        /// Runs subsampling on this instance's own thread. Only one such thread may run at a time;
        /// the worker clears the field when it ends, so the method can be called again after
        /// completion.
        /// </summary>
        public void CreateSubsampledMovieInputs() {
            if (null != _createSubsampledMovieInputsThread)
                throw new Exception("DVDProductInstance:CreateSubsampledMovieInputs - this method was invoked once already, a thread to do the work for this method is still running");

            try {
                _createSubsampledMovieInputsThread = new Thread(new ThreadStart(DoCreateSubsampledMovieInputs));
                _createSubsampledMovieInputsThread.Name = "DVDProductInstance CreateSubsampledMovieInputs Thread";
                // As a background thread it does not keep the process alive. The apartment state
                // is set before Start, since it cannot be changed once the thread runs.
                _createSubsampledMovieInputsThread.IsBackground = true;
                _createSubsampledMovieInputsThread.SetApartmentState(ApartmentState.STA);
                _createSubsampledMovieInputsThread.Start();
            }
            catch (Exception subsampledEx) {
                throw new Exception("DVDProductInstance:CreateSubsampledMovieInputs - exception creating thread to do the work", subsampledEx);
            }
        }
     
        public SubsampledMovieInputFileInfo[] GetSubsampledMovieInputs()
        {
            // The result array is parallel to _movieInputs; a file name is given only for Ready
            // inputs and is null for every other state.
            SubsampledMovieInputFileInfo[] subsampledInputs = new SubsampledMovieInputFileInfo[_movieInputs.Count];
            for (int i = 0; i < _movieInputs.Count; i++)
            {
                CustomMovieInput movieInput = GetMovieInput(i);
                if (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageReady)
                    subsampledInputs[i] = new SubsampledMovieInputFileInfo(movieInput.SubsampledImageState, movieInput.SubsampledFileName);
                else
                    subsampledInputs[i] = new SubsampledMovieInputFileInfo(movieInput.SubsampledImageState, null);
            }

            return subsampledInputs;
        }

        /// <summary>
        /// Passed to GeneratedMovie as the movie theme when the DVD inputs are set up.
        /// </summary>
        public string TheMovieThemeName
        {
            get
            {
                return _movieThemeName;
            }

            set
            {
                _movieThemeName = value;
            }
        }

        /// <summary>
        /// Passed to GeneratedMovie to turn the pan-and-zoom effect on or off.
        /// </summary>
        public bool EnablePanZoomEffect
        {
            get
            {
                return _movieEnablePanZoom;
            }

            set
            {
                _movieEnablePanZoom = value;
            }
        }

        /// <summary>
        /// Titles keep the order in which they are added; nothing here removes duplicates.
        /// </summary>
        public void AddMovieTitle(string strMovieTitle)
        {
            _movieTitles.Add(strMovieTitle);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored titles through the array.
        /// </summary>
        public string[] MovieTitles() {
            if (null == this._movieTitles)
                return null;
            string[] titles = new string[this._movieTitles.Count];
            for (int i = 0; i < this._movieTitles.Count; i++) {
                titles[i] = (string)this._movieTitles[i];
            }
            return titles;
        }

        public void RemoveAllMovieTitles()
        {
            _movieTitles.Clear();
        }

        #endregion

        #region Implementation
        /// <summary>
        /// The logger is held in a static field on ProductInstance and created lazily. If it
        /// already exists, it is returned unchanged with whatever name it was first given.
        /// </summary>
        protected override LoggingHelper EventLogger
        {
            get
            {
                if (ProductInstance._eventLogger == null)
                    ProductInstance._eventLogger = new LoggingHelper("MovieDVDProductInstance");
                return ProductInstance._eventLogger;
            }
        }

        /// <summary>
        /// The base handles the edit first. When the movie is included, the first input built from
        /// the edited item is marked Invalidated, so the next subsampling pass by either route
        /// redoes its image.
        /// </summary>
        public override void NotificationOfEdit(string editName, ProductItemIdentifier itemID) {
            base.NotificationOfEdit(editName, itemID);
            if (!IncludeMovieOnDVD)
                return;

            try {
                for (int i = 0; i < _movieInputs.Count; i++) {
                    CustomMovieInput movieInput = (CustomMovieInput)_movieInputs[i];
                    if (movieInput.ProductItemID.Equals(itemID)) {
                        movieInput.InvalidateSubsampledImageFile();
                        break;
                    }
                }
            }
            catch (Exception editEx) {
                throw new Exception("DVDProductInstance:NotificationOfEdit - exception while checking movie inputs for image edit being applied", editEx);
            }
        }

        // Add a product item to a DVD product.
        //	1) Consider the most common case  - the media is the Destination.  
        //	     - Except for the last Product Item on the media, all Product Items must consume the same number of bytes.
        //	     - A given media can hold a specific maximum number of Product Items.
        //		 - A given media can hold a specific total number of bytes.
        //		 - The only way a Product Item cannot be added is if there is no room for another Product Item OR the total bytes 
        //		   defined for the Media is exceeded.
        //	2) If the total bytes for the media would be exceeded with the insertion of the item,
        //		 an exception is thrown.
        // Throws an exception under any conditions that would cause another instance of this product to be required.
        // Again the amount of bytes consumed is the Artifact size (input file to no input file created).
        public override void AddProductItem(IProductItem item) {
            // The capacity check runs after the base call, so it reflects the item just added;
            // this method does not undo that work when it throws.
            base.AddProductItem(item);

            if (_totalBytesForFilesOnDVD > _dvdTotalBytesAvailable)
                throw new Exception("DVDProductInstance:AddProductItem - the item added causes the number of available bytes on the DVD to be exceeded");
        }

        // Override base class method to handle addition of movie as an input to the DVD product
        protected override void SetupDVDProductInputs() {
            // The base sets up the product item inputs. The movie then goes in at one past the
            // item count; for example, 3 items put the movie at index 4.
            base.SetupDVDProductInputs();
            Velneto.RetailPlatform.ShoppingCart.IProductInfo outputProduct = ProductInfo;
            SetupMovieInputs(outputProduct, _productItemIDs.Count + 1);
        }

        /// <summary>
        /// Body of the worker thread. The first pass counts inputs needing work so events can
        /// report progress against a total. The second pass processes them one at a time.
        /// </summary>
        private void DoCreateSubsampledMovieInputs() {
            int numberOfInputsToProcess = 0;
            int numberOfInputsProcessed = 0;
            try {
                // count all the movie inputs that need to be subsampled
                // also, determine if there are errors encountered along the way - if there are no inputs to sub-sample, then there can be no errors
                for (int i = 0; i < _movieInputs.Count; i++)
                {
                    CustomMovieInput movieInput = (CustomMovieInput)_movieInputs[i];
                    if (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageNeeded || 
                        movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInvalidated) {
                        numberOfInputsToProcess++;
                    }
                }
                // Example with three inputs needing work, the second failing: Started(3,0),
                // Progress(3,1), Error(3,2,id), Progress(3,2), Progress(3,3), then Complete(3,3)
                // with CompletedWithErrors.
                SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.SubsamplingStarted, numberOfInputsToProcess, numberOfInputsProcessed, null,
                    CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.InProcess);

                bool subsamplingEncounteredErrors = false;
                for (int i = 0; i < _movieInputs.Count; i++)
                {
                    CustomMovieInput movieInput = (CustomMovieInput)_movieInputs[i];
                    if (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageNeeded || movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageInvalidated) {
                        numberOfInputsProcessed++;
                        IProductSetupTask prodTask = movieInput as IProductSetupTask;
                        if (null != prodTask) {
                            // Each input runs its setup-task sequence inline on this thread. A
                            // failed init counts as an error, but the input still counts as
                            // processed.
                            if (prodTask.InitForProductSetupTask()) {
                                prodTask.DoProductSetupTask();
                                prodTask.ProductSetupTaskComplete();
                            }
                            else subsamplingEncounteredErrors = true;
                        }
                        // if completion status failed, set an error
                        if (movieInput.SubsampledImageState == SubsampledImageStatus.SubsampledImageFailed) {
                            SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.SubsamplingError, numberOfInputsToProcess, numberOfInputsProcessed, movieInput.ProductItemID,
                                CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.InProcess);
                            subsamplingEncounteredErrors = true;
                        }
                        SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.SubsamplingProgress, numberOfInputsToProcess, numberOfInputsProcessed, movieInput.ProductItemID,
                            CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.InProcess);
                    }
                }
                CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus completionStatus = CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.CompletedSuccessfully;
                if (subsamplingEncounteredErrors)
                    completionStatus = CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.CompletedWithErrors;
                SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.SubsamplingComplete, numberOfInputsToProcess, numberOfInputsProcessed, null,
                    completionStatus);
            }
            catch (ThreadAbortException) {
                // ResetAbort lets the abort from Dispose end the thread quietly; in that case no
                // Complete event is sent.
                System.Threading.Thread.ResetAbort();
            }
            catch (Exception subsampleEx) {
                // log this exception and report completion with errors
                EventLogger.LogErr("DoCreateSubsampledMovieInputs - exception creating sub-sampled movie inputs, exception = " + subsampleEx.ToString());
                // Any other exception still produces a Complete event with CompletedWithErrors,
                // carrying the counts reached so far.
                SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.SubsamplingComplete, numberOfInputsToProcess, numberOfInputsProcessed, null,
                    CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus.CompletedWithErrors);
            }
            finally
            {
                // Clearing the field in finally lets CreateSubsampledMovieInputs start a new
                // worker however this one ends.
                _createSubsampledMovieInputsThread = null;
            }
        }

        protected void SendCreateSubsampledMovieInputsEvent(CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType eventType
                                                           , int movieInputsToProcess, int movieInputsProcessed, ProductItemIdentifier productItemID
                                                           , CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsCompletionStatus completionStatus)
        {
            // Handler exceptions are logged and swallowed, so a failing subscriber cannot stop the
            // worker's loop.
            if (null != OnCreateSubsampledMovieInputsEvent) {
                try {
                    CreateSubsampledMovieInputsEventArgs createSubTopEvent = new CreateSubsampledMovieInputsEventArgs(eventType, movieInputsToProcess, movieInputsProcessed, productItemID, completionStatus);
                    OnCreateSubsampledMovieInputsEvent(this, createSubTopEvent);
                }
                catch (Exception subEx)
                {
                    EventLogger.LogErr("SendCreateSubsampledMovieInputsEvent - Exception caught sending event, exception = " + subEx.ToString());
                }
            }
        }
       
        /// <summary>
        /// Returns the input at an index from 0 to Count-1. An index above Count gets this method's
        /// exception; Count itself or a negative index reaches the ArrayList indexer, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private CustomMovieInput GetMovieInput(int index) {
            if (index > _movieInputs.Count)
                throw new Exception("DVDProductInstance:GetMovieInput - index (" + index.ToString() + ") into the movie inputs is out of range (" + _movieInputs.Count + ")");

            // An entry of any other type raises an exception instead of being returned as null.
            CustomMovieInput movieInput = _movieInputs[index] as CustomMovieInput;
            if (null == movieInput)
                throw new Exception("DVDProductInstance:GetMovieInput - movie input is not a CustomMovieInput");

            return movieInput;
        }

        /*
        Configure the movie as an input to the DVD product.
        Performs the following:
            1) Gets the movie title, photo input & music input.
            2) Sets the photo and music inputs as the input of the movie.
            3) Puts the movie in the DVD product as the next logical movie.
            4) Set the DVD product to accept the movie as its input.
        */
        private void SetupMovieInputs(Velneto.RetailPlatform.ShoppingCart.IProductInfo dvdProduct, int nextProductIndex) {
            // With the movie excluded, the DVD holds only the base product items.
            if (!IncludeMovieOnDVD)
                return;

            try {
                string[]            movieTitles = MovieTitles();

                // The movie that will be the DVD
                GeneratedMovie      theDVDMovie = new GeneratedMovie(_theMovie, _movieThemeName, _movieEnablePanZoom, movieTitles);

                // The file name and size of each subsampled image are read whatever its
                // SubsampledImageState.
                int                 movieInputCount = _movieInputs.Count;
                SubsampledImage[]   subsampleInputs = new SubsampledImage[movieInputCount];

                // create the video sources to stuff into the model item
                for (int i = 0; i < subsampleInputs.Length; i++)
                {
                    // Each input is resolved to its product item, whose source must be an
                    // IImageSource; any other source fails the cast and is rethrown below as the
                    // wrapped setup exception.
                    CustomMovieInput movieInput = (CustomMovieInput)_movieInputs[i];

                    IProductItem prodItem = GetProductItemFromID(movieInput.ProductItemID);

                    IImageSource imageSource = (IImageSource)prodItem.InputSource.Source;
                    subsampleInputs[i] = new SubsampledImage(imageSource, movieInput.SubsampledFileName, movieInput.SubsampledFileImageWidth, movieInput.SubsampledFileImageHeight);
                }

                // add the video sources
                for (int i = 0; i < subsampleInputs.Length; i++)
                    theDVDMovie.AddInput(subsampleInputs[i]);

                // create the music audio source and stuff it in the model item
                LicensedAudio   lAudio = new LicensedAudio(_movieMusicTrack);
                // Audio is added after all images, so the images keep movie order at the front of
                // the movie's inputs.
                theDVDMovie.AddInput(lAudio);

                // set the contructed movie in the product
                dvdProduct[nextProductIndex] = theDVDMovie;

                // set the newly added product input to the be the source of the artifact that it is
                Velneto.RetailPlatform.ShoppingCart.IProductInfo3 prodInfo3 = dvdProduct as Velneto.RetailPlatform.ShoppingCart.IProductInfo3;
                Velneto.RetailPlatform.BusinessObjects.ProductInputFlags flags = Velneto.RetailPlatform.BusinessObjects.ProductInputFlags.Artifact;
                    flags |= Velneto.RetailPlatform.BusinessObjects.ProductInputFlags.AltSrcPath;  // set the product input to use an alternate source path instead 
                // Marks the movie slot as an artifact with an alternate source path. If the
                // product is not an IProductInfo3, the null reference is caught and rethrown
                // wrapped.
                prodInfo3.SetProductInputFlags(nextProductIndex, flags);
            }
            catch (Exception setupEx) {
                throw new Exception("DVDProductInstance:SetupMovieInputs - exception setting up the movie as an input to the DVD product", setupEx);
            }
        }

        /// <summary>
        /// Returns the configured reserve, not a measured file size, so the DVD byte total does not
        /// depend on the movie actually produced.
        /// </summary>
        private long BytesConsumedByMovie()
        {
            return _dvdMaxMovieSize;
        }

        // find the position of the product item that was asked for as per its ID.
        // returns -1 if the product is not found
        private int FindProductItemInMovieInputs(ProductItemIdentifier prodItemID) {
            // Returns the position of the first match, or -1 for a null list, a null identifier or
            // no match. Errors at one index are logged and the scan moves on.
            int intPosition = -1;
            if (null != this._movieInputs && null != prodItemID) {
                for (int i = 0; i < this._movieInputs.Count; i++) {
                    try {
                        CustomMovieInput movieInput = GetMovieInput(i);
                        if (movieInput.ProductItemID.Equals(prodItemID)) {
                            intPosition = i;
                            break;
                        }
                    }
                    catch (Exception findEx) {
                        EventLogger.LogErr("FindProductItemInMovieInputs - exception finding product item in movie input, exception = " + findEx.ToString());
                    }
                }
            }
            return intPosition;
        }
        #endregion

        #region IComparer Members

        /// <summary>
        /// Sorts identifiers so that movie inputs come first, in list order, followed by the
        /// remaining items ordered by InputSourceID. Arguments that are not identifiers compare
        /// equal. Example: with inputs [P3,P1], P3 sorts before P1, and P1 sorts before an item P7
        /// that is not in the list. Each call scans the list twice.
        /// </summary>
        public int Compare(object x, object y) {
            ProductItemIdentifier prodItem1 = x as ProductItemIdentifier;
            ProductItemIdentifier prodItem2 = y as ProductItemIdentifier;
            if (null == prodItem1 || null == prodItem2)
                return 0;

            int result = 0;
            int posFirst = FindProductItemInMovieInputs(prodItem1);
            int posSecond = FindProductItemInMovieInputs(prodItem2);
            bool foundFirst = (posFirst >= 0);
            bool foundSecond = (posSecond >= 0);
            if (foundFirst && foundSecond) {
                // compare the two integers to see which would be first
                result = posFirst.CompareTo(posSecond);
            } else if (foundFirst) {
                result = -1;
            } else if (foundSecond) {
                result = 1;
            } else {
                // Neither identifier is a movie input, so the order falls back to the items'
                // InputSourceID. If either item cannot be resolved, the result stays 0.
                IProductItem pi1 = GetProductItemFromID(prodItem1);
                IProductItem pi2 = GetProductItemFromID(prodItem2);
                if (null != pi1 && null != pi2)
                    result = pi1.InputSourceID.CompareTo(pi2.InputSourceID);
            }

            return result;
        }

        #endregion

        #region Checkpointing

        /// <summary>
        /// Adds nothing beyond the base; the movie inputs are checked on restore instead.
        /// </summary>
        public override void PrepareForCheckpoint()
        {
            base.PrepareForCheckpoint();
        }

        #region Checkpointing - Restore support

        // Checkpoint restore sanity check for a MovieDVDProductInstance.
        // Runs the sanity check on each custom movie input, then on the base class.
        public override void CheckpointRestoreSanityCheck(ISession session) {
            // Check the custom movie inputs
            foreach (CustomMovieInput movieInput in this._movieInputs) {
                // Each input is checked before the base. Every entry must be a CustomMovieInput,
                // or the foreach cast throws.
                movieInput.CheckpointRestoreSanityCheck(session);
            }
            base.CheckpointRestoreSanityCheck(session);
        }

        #endregion
        #endregion
    }
}
