using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;

using IMXVIDEOFRAMESOURCECTRLLib;
using IMXREORIENTOPERATIONCTRLLib;
using IMXCOMFILESINKCTRLLib;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class VideoSource : Velneto.RetailPlatform.Input.Source, IVideoSource, IArchivableWithBoost, IConvertArtifactInput
    {
        private IInputMedia mFrameMedia = null;

        private ISerializer mSerializer;

        [NonSerialized]
        private object mOpenHandleLock = new object();

        #region Chain properties

        [NonSerialized]
        private ITransform mChain = null;
        /// <summary>
        /// Processed chain will be stored here
        /// </summary>
        private ITransform Chain
        {
            get { return mChain; }
            set { mChain = value; }
        }
        
        [NonSerialized]
        private ITransform mXformVideoFrameSource;
        private ITransform XformVideoFrameSource
        {
            get { return mXformVideoFrameSource; }
            set { mXformVideoFrameSource = value; }
        }

        #endregion Chain properties

        #region Open state properties

        #region Open state values cached from ImxVideoFrameSource opening/Xform access

        private TimeSpan? CachedDuration { get; set; } 
        private bool?     CachedFrameExtractionSupported { get; set; }
        private double?   CachedFrameRate { get; set; }
        private int?      CachedNumberOfFrames { get; set; }
        private string    CachedCodec { get; set; }
        private string    CachedFormat { get; set; }

        #endregion Open state values cached from ImxVideoFrameSource opening/Xform access

        private int OpenHandleCount { get; set; }

        #endregion Open state properties

        #region constructors

        public VideoSource() { }
        public VideoSource(string sourceFileName) : base(sourceFileName) { }
        public VideoSource(string sourceFileName, string copiedFileName) : this(sourceFileName)
        {
            // Exists just to initialize the data members that are unused by most sources but
            // necessary for copying data to the session directory.
            this.mCopiedFileName = copiedFileName;
            this.mDataWasCopied = true;
        }

        #endregion constructors

        #region Source overrides

        public override string TypeOfSource
        {
            get { return "VideoSource"; }
        }

        protected override string GetFactoryID()
        {
            return "VideoSource";
        }

        public override ROX.SourceType ROXTypeOfSource
        {
            get { return ROX.SourceType.Video; }
        }

        #region GetFileExtension

        protected override string GetFileExtension()
        {
            return null;
        }

        #endregion GetFileExtension

        #region GetSuppliesChain

        protected override bool GetSuppliesChain()
        {
            return false;
        }

        #endregion GetSuppliesChain

        #region GetImageObjectDbKey

        protected override string GetImageObjectDbKey(uint maxSize)
        {
            string sizeKey;
            
            // get the small icon and check the size - if the desired size is no larger, use small icon
            int SmallIconSize = Cfg.GetInt("InputSourceSettingsPrivate\\VideoSource", "InputSourceSmallIconSize");

			if (maxSize <= SmallIconSize)
                sizeKey = Cfg.GetString("InputSourceSettingsPrivate\\VideoSource", "InputSourceIconKeySmall");
            else
                sizeKey = Cfg.GetString("InputSourceSettingsPrivate\\VideoSource", "InputSourceIconKeyLarge");

            return sizeKey;
        }

        #endregion GetImageObjectDbKey

        protected override ITransform GetTransformChain(string colorSpace, ImageSize res, string editExclusions)
        {
            throw new NotImplementedException("VideoSource implements IRenderable.GetImage instead of IRenderable.GetChain");
        }

        #endregion Source overrides

        #region IVideoSource

        public void Close()
        {
            ITransform tempChain = null;
            ITransform tempXformVideoFrameSource = null;

            lock (mOpenHandleLock)
            {
                OpenHandleCount = Math.Max(0, OpenHandleCount - 1);
                if (OpenHandleCount == 0)
                {
                    if (Chain != null) 
                    {
                        tempChain = Chain;
                        Chain = null;
                    }
                    if (XformVideoFrameSource != null)
                    {
                        tempXformVideoFrameSource = XformVideoFrameSource;
                        XformVideoFrameSource = null;
                    }
                }
            }

            if (tempChain != null)
            {
                if (tempChain.ReferenceCount <= 0)
                    throw new Exception("ReferenceCount for the Chain Transform is <= 0, possibly missing an AddRef?");
                tempChain.Release();
            }

            if (tempXformVideoFrameSource != null)
            {
                if (tempXformVideoFrameSource.ReferenceCount <= 0)
                    throw new Exception("ReferenceCount for the XformVideoFrameSource Transform is <= 0, possibly missing an AddRef?");
                tempXformVideoFrameSource.Release();
            }
        }

        public TimeSpan Duration
        {
            get { return DurationImpl(() => { this.Open(); }); }
        }


        public TimeSpan ElapsedTime(int frameNumber)
        {
            if (frameNumber < 0 || frameNumber >= NumberOfFrames) throw new ArgumentOutOfRangeException("frameNumber");
            double ifr = FrameRate;
            if (ifr <= 0) throw new InvalidOperationException(String.Format("Calculation of ElapsedTime requires a Video with a FrameRate greater than zero.  Instead, the FrameRate = {0}", ifr));
            return TimeSpan.FromSeconds(frameNumber / ifr);
        }

        /// <summary>
        /// Returns a TemporaryFileImageSource referencing a disk-based image representation of the video frame.
        /// The caller is responsible for disposing of the ITemporaryFileImageSource (and hence deleting the file from disk).
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <returns></returns>
        public ITemporaryFileImageSource ExtractFrame(int frameNumber)
        {
            if (!FrameExtractionSupported) throw new NotSupportedException();
            if (!ProtectFromClose()) throw new InvalidOperationException("VideoSource.ExtractFrame called when the video is not open.");

            try
            {
                if (frameNumber < 0 || frameNumber >= NumberOfFrames) throw new ArgumentOutOfRangeException("frameNumber");

                string fileName = FileNameForFrame(frameNumber);
                ImxComFileSink filesink = null;
                try
                {
                    this.ImxVideoFrameSource.FrameNumber = frameNumber;
                    // Establish chain to convert video frame into temp file
                    filesink = new ImxComFileSink();
                    filesink.ImageSource = Chain.Xform is IMXVIDEOFRAMESOURCECTRLLib.IImxSource ? ((IMXVIDEOFRAMESOURCECTRLLib.IImxSource)Chain.Xform).ControlName() :  ((IMXLUTOPERATIONCTRLLib.IImxTransform)Chain.Xform).ControlName();
                    filesink.Filename = fileName;
                    filesink.Render();
                    // Return TemporaryFileImageSource referencing extracted frame
                    var ret = new TemporaryFileImageSource(fileName, "SDVideoFrame");

                    var originalFrameMeida = GetFrameMedia();
                    originalFrameMeida.TotalImages++;
                    originalFrameMeida.TotalInputs++;
                    ret.MediaObj = originalFrameMeida;

                    return ret;
                }
                catch (Exception e)
                {
                    Log.LogErr("VideoSource.ExtractFrame({0}), Problem setting up ImxVideoFrameSource chain with ImxComFileSink and calling Render() (exc = {1})", frameNumber, e);
                    return null;
                }
                finally
                {
                    if (filesink != null) while (System.Runtime.InteropServices.Marshal.ReleaseComObject(filesink) > 0) ;
                }
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Creates a copy of the common media used by all frames extracted from this video, then adds the frame-specific
        /// information to the copy.  The common media base will include the original image for the video file, but none
        /// of its image info.  
        /// </summary>
        /// <returns>InputMedia for a single video frame extracted to a temp file included built on top of the media for the
        /// overall video.</returns>
        public IInputMedia GetFrameMedia()
        {
            if (mFrameMedia != null) return mFrameMedia;

            string prefix = "";
            string suffix = "-Video";
            if (Cfg.ValueExists("VideoSource", "MediaFormatPrefix")) prefix = Cfg.GetString("VideoSource", "MediaFormatPrefix", prefix);
            if (Cfg.ValueExists("VideoSource", "MediaFormatSuffix")) suffix = Cfg.GetString("VideoSource", "MediaFormatSuffix", suffix);

            mFrameMedia = new InputMedia(MediaObj);
            mFrameMedia.MediaManufacturer = Format;
            mFrameMedia.MediaModel = Codec;
            mFrameMedia.TotalImages = 0;
            mFrameMedia.TotalInputs = 0;
            mFrameMedia.MediaFormat = prefix + mFrameMedia.MediaFormat + suffix;

            return mFrameMedia;
        }

        /// <summary>
        /// Returns a path that is within the FrameExtractionDirectory, and will serve as the filename to hold the extracted frame.
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <returns></returns>
        public string FileNameForFrame(int frameNumber)
        {
            TimeSpan elapsed = ElapsedTime(frameNumber);
            string baseDir = FrameExtractionDirectory;
            string baseFileNameWithoutExtension = String.Format("{0}_{1}{2}{3}", Path.GetFileNameWithoutExtension(OriginalFileName),
                                                                                 ((int)elapsed.TotalMinutes).ToString("00"), elapsed.Seconds.ToString("00"),
                                                                                 Math.Floor(frameNumber % FrameRate).ToString("00")
                                                                    );
            string baseExtension = "jpg";
            string finalOutputFileName = String.Format("{0}\\{1}.{2}", baseDir, baseFileNameWithoutExtension, baseExtension);

            int i = 1;
            while (File.Exists(finalOutputFileName))
            {
                finalOutputFileName = String.Format("{0}\\{1}({2}).{3}", baseDir, baseFileNameWithoutExtension, i, baseExtension);
                i++;
            }
            return finalOutputFileName;
        }

        /// <summary>
        /// Constructs and verifies existence of directory on disk that matches 
        /// the value found in Cfg.GetString("VideoSource", "FrameExtractionDirectory");
        /// </summary>
        public string FrameExtractionDirectory
        {
            get
            {
                string dir = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Cfg.GetString("VideoSource", "FrameExtractionDirectory", @"{system-base-root}\temp\VideoSourceFrameExtraction"));
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public virtual bool FrameExtractionSupported
        {
            get { return FrameExtractionSupportedImpl(() => { this.Open(); }); }
        }

        public double FrameRate
        {
            get { return FrameRateImpl(() => { this.Open(); }); }
        }

        /// <summary>
        /// There is no facility to extract a chain for a frame currently, as the chain
        /// returned contains only a transform capable of outputting CGS frames.
        /// </summary>
        /// <param name="colorSpace"></param>
        /// <param name="res"></param>
        /// <param name="editExclusions"></param>
        /// <param name="frameNumber"></param>
        /// <returns></returns>
        public ITransform GetChainForFrame(string colorSpace, ImageSize res, string editExclusions, int frameNumber)
        {
            return GetChainForFrameImpl(colorSpace, res, editExclusions, frameNumber, () => { this.Open(); });
        }

        public Image GetFrameImage(int frameNumber)
        {
            if (!FrameExtractionSupported) throw new NotSupportedException();
            if (!ProtectFromClose()) throw new InvalidOperationException("VideoSource.GetFrameImage called when the video is not open.");

            try
            {
                // Handle basic range
                if (frameNumber < 0 || frameNumber >= NumberOfFrames) throw new ArgumentOutOfRangeException("frameNumber");

                try
                {
                    VideoSourceRenderRequest request = new VideoSourceRenderRequest("VideoSourceRequest", this, null, 0, ImageSize.Auto, frameNumber);
                    Image frameImage = null;
                    RenderThread.Queue.AddAndWait(request, out frameImage);

                    return frameImage;
                }
                catch (Exception e)
                {
                    Log.LogErr("VideoSource.GetFrame({0}), Problem rendering the current frame with a VideoSourceRenderRequest (exc = {1})", frameNumber, e);
                    return null;
                }
            }
            finally
            {
                Close();
            }
        }

        public Image GetIFrameImage(int frameNumber, iFrameDirection direction, out int actualFrameNumber)
        {
            if (!FrameExtractionSupported) throw new NotSupportedException();
            if (!ProtectFromClose()) throw new InvalidOperationException("VideoSource.GetIFrameImage called when the video is not open.");

            try
            {
                // Handle basic range
                if (frameNumber < 0 || frameNumber >= NumberOfFrames) throw new ArgumentOutOfRangeException("frameNumber");

                // Nearest is handled by the quick query, which picks the closer of the previous and next iframes
                if (direction == iFrameDirection.nearest)
					return GetQuickFrameImage(frameNumber, out actualFrameNumber);

                actualFrameNumber = ImxVideoFrameSource.GetNextIFrameNumber(frameNumber, (int)direction);
                if (actualFrameNumber < 0)
                    return GetQuickFrameImage(frameNumber, out actualFrameNumber);
                else
                    return GetFrameImage(actualFrameNumber);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Same exact functionality as GetIFrameImage(frameNumber, iFrameDirection.nearest, out actualFrameNumber), but is optimized for speed of rendering instead of accuracy.  Preferred when the returned frame number is not important AND speed matters.
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <param name="actualFrameNumber"></param>
        /// <returns></returns>
		public Image GetQuickFrameImage(int frameNumber, out int actualFrameNumber)
		{
            if (!FrameExtractionSupported) throw new NotSupportedException();
            if (!ProtectFromClose()) throw new InvalidOperationException("VideoSource.GetQuickFrameImage called when the video is not open.");

            try
            {
                // Handle basic range
                if (frameNumber < 0 || frameNumber >= NumberOfFrames) throw new ArgumentOutOfRangeException("frameNumber");

                // Special handling needed in the case of frameNumber == NumberOfFrames-1, GetNextIFrameNumber returns -1 when passed this number, so we must force the previous iframe to be found, because we will be forcing them to request the current iframe which is all that's possible at this point, i.e. to give them the end of the video
                if (ImxVideoFrameSource.GetNextIFrameNumber(frameNumber + 1, -1) == frameNumber) // This handles the case of frameNumber == NumberOfFrames - 1
                    actualFrameNumber = frameNumber;
                else
                {
                    int NearestNextFrame = ImxVideoFrameSource.GetNextIFrameNumber(frameNumber, 1);          // This can return < 0 at the END of the video (if frameNumber is the last IFrame in the video) because Nearest Next is undefinable at that point.  (Nearest Prevs and Currents are not, however, definable)
                    int NearestPrevFrame = ImxVideoFrameSource.GetNextIFrameNumber(frameNumber, -1);         // This can return < 0 at the START of the video (if frameNumber is the first IFrame in the video)
                    if (NearestPrevFrame < 0)
                        actualFrameNumber = NearestNextFrame;
                    else if (NearestNextFrame < 0)
                        actualFrameNumber = NearestPrevFrame;
                    else if (NearestNextFrame >= 0 && NearestPrevFrame >= 0)
                        actualFrameNumber = ((frameNumber - NearestPrevFrame) >= (NearestNextFrame - frameNumber)) ? NearestNextFrame : NearestPrevFrame;
                    else        // Neither direction found an Iframe
                        actualFrameNumber = frameNumber;
                }

                return GetFrameImage(actualFrameNumber);
            }
            finally
            {
                Close();
            }
		}

        public int NumberOfFrames
        {
            get { return NumberOfFramesImpl(() => { this.Open(); }); }
        }

        public string Codec
        {
            get { return CodecImpl(() => { this.Open(); }); }
        }

        public string Format
        {
            get { return FormatImpl(() => { this.Open(); }); }
        }

        /// <summary>
        /// Opens a video source by checking out a transform from the TransformPool and configured the underlying
        /// ImxVideoFrameSource.  Reads the necessary properties off the ImxVideoFrameSource into cached properties on this object now that
        /// the object is open, so we don't access Activated Properties (which can possibly be very slow for QuickTimeSources).
        /// </summary>
        public void Open()
        {
            lock (mOpenHandleLock)
            {
                if (this.OpenHandleCount == 0)
                    this.Open(TransformPool.CheckOut("VideoFrameSource"));
                else
                    this.OpenHandleCount += 1;
            }
        }

        private System.Nullable<Orientation> mOrientation = null;

        /// <summary>
        /// Orientation to be applied to the final video image.  Normally this is read from Exif
        /// EKC metadata from the video source when the Orientation value is null.  Setting a value
        /// here will override the original, "auto-detected" value with the manual one.  A NULL value
        /// here won't auto-update however, it will need to be manually changed to the auto value.
        /// </summary>
        public Orientation? Orientation
        {
            get { return mOrientation; }
            set
            {
                mOrientation = value;
                if (!ProtectFromClose()) return;
                try
                {
                    ITransform previousT = null;
                    ITransform candidateT = Chain;
                    IImxReorientOperation reorientOperation = candidateT.Xform as IImxReorientOperation;
                    while (reorientOperation == null && candidateT != null)
                    {
                        previousT = candidateT;
                        candidateT = previousT.GetSource();

                        if (candidateT == null) // End of chain and we never found a reorient agg, if we have an Orientation value, we need to create a SourceReorient and add it into the chain
                        {
                            if (mOrientation != null)
                            {
                                ITransform SourceReorientT = TransformPool.CheckOut("SourceReorient");
                                IImxReorientOperation Reorient = (IImxReorientOperation)SourceReorientT.Xform;
                                Reorient.Orientation = ((Orientation)mOrientation).ToImxOrientation();
                                SourceReorientT.SetSource(Chain);
                                Chain.Release();
                                Chain = SourceReorientT;
                            }
                        }
                        else
                            reorientOperation = candidateT.Xform as IImxReorientOperation;
                    }

                    if (reorientOperation != null)
                    {
                        // If we have reorient agg already in the chain, and still no value then we need to remove the reorient agg fromt he chain
                        if (mOrientation == null)
                        {
                            ITransform parent = candidateT.GetSource();
                            candidateT.Release();
                            if (previousT == null)
                                this.Chain = parent;
                            else
                                previousT.SetSource(parent);
                        }
                        else
                        {
                            reorientOperation.Orientation = ((Orientation)mOrientation).ToImxOrientation();
                        }
                    }
                }
                finally
                {
                    Close();
                }
            }
        }

        #endregion IVideoSource

        #region IRenderable

        public override ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            int frameNumber = Cfg.GetInt("VideoSource", "DefaultFrameNumberForRender", 0);
            return GetChainForFrame(colorSpace, res, editExclusions, frameNumber);
        }

        public override bool SuppliesChain
        {
            get { return this.FrameExtractionSupported; }
        }

        /// <summary>
        /// Makes the video file of resolution <paramref name="res"/> available; true when it is (a local video file always is,
        /// a device's video is downloaded by its source).
        /// </summary>
        public virtual bool Fetch(ImageSize res)
        {
            return File.Exists(OriginalFileName);
        }

        /// <summary>
        /// The size above which a background copy of the video waits for a later attempt; 0: it never waits.
        /// </summary>
        protected virtual long MaxDeferSizeBytes
        {
            get { return 0L; }
        }

        public override void SaveToArchiveItem(IRow archiveItemBO)
        {
            this.SaveToArchiveItem(archiveItemBO, null);
        }

        public override void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData)
        {
            base.SaveToArchiveItem(archiveItemBO, clientData);
            ConversionErrorType err;
            ROX.SessionData sessionData = ROX.SessionData.Empty;
            ConvertToROXObject(null, null, sessionData, new NullCheckConversionCancellation(), out err);
            if (err != ConversionErrorType.Success)
                throw new ConversionToROXException(this.ToString() + "::SaveToArchiveItem, ConvertToROXObject returned the error = " + err);
            
            archiveItemBO["RoxDef"] = ROX.SessionSaver.Serialize(sessionData.Session);
            DumpROXLabels();            
        }

        public override void LoadFromArchiveItem(IRow archiveItemBO)
        {
            if (archiveItemBO["RoxDef"] == null)
                throw new ROXDataMissingException("ArchiveItem", (int)archiveItemBO.Id);

            ROX.Session session = ROX.SessionLoader.LoadXmlString((string)archiveItemBO["RoxDef"]);
            ROX.SessionData sessionData = new ROX.SessionData();
            session.UpdateSessionData(sessionData);
            ROX.Source[] externalSources = session.SourceDefinitions;
            ROX.Source[] internalSources = new ROX.Source[externalSources.Length];
            for (int i = 0; i < externalSources.Length; i++)
                internalSources[i] = externalSources[i].Resolve(sessionData);

            LoadFromROXObject(internalSources[0], null, sessionData, null);
            LoadFromArchiveItemWithoutDepersisting(archiveItemBO);
        }

        #endregion IRenderable

        #region Unit testable helpers for exposing open state methods

        internal TimeSpan DurationImpl(Action openAction)
        {
            if (!FrameExtractionSupportedImpl(openAction)) throw new NotSupportedException();
            if (CachedDuration != null) return CachedDuration.Value;
            return (TimeSpan)PerformOperationWithOpen(() => CachedDuration, () => TimeSpan.FromSeconds(0), openAction);
        }

        internal bool FrameExtractionSupportedImpl(Action openAction)
        {
            if (CachedFrameExtractionSupported != null) return CachedFrameExtractionSupported.Value;
            return (bool)PerformOperationWithOpen(() => CachedFrameExtractionSupported, () => false, openAction);
        }

        public double FrameRateImpl(Action openAction)
        {
            if (!FrameExtractionSupportedImpl(openAction)) throw new NotSupportedException();
            if (CachedFrameRate != null) return CachedFrameRate.Value;
            return (double)PerformOperationWithOpen(() => CachedFrameRate, () => 0d, openAction);
        }

        internal ITransform GetChainForFrameImpl(string colorSpace, ImageSize res, string editExclusions, int frameNumber, Action openAction)
        {
            if (!FrameExtractionSupportedImpl(openAction)) throw new NotSupportedException();
            Func<object> operation = () =>
            {
                this.ImxVideoFrameSource.FrameNumber = frameNumber;
                this.Chain.AddRef();
                return this.Chain;
            };
            return (ITransform)PerformOperationWithOpen(operation, () => null, openAction);
        }

        IImxVideoFrameSource ImxVideoFrameSource
        {
            get { return (IImxVideoFrameSource)XformVideoFrameSource.Xform; }
        }

        internal bool IsOpen
        {
            get { return OpenHandleCount > 0; }
        }

        internal int NumberOfFramesImpl(Action openAction)
        {
            if (!FrameExtractionSupportedImpl(openAction)) throw new NotSupportedException();
            if (CachedNumberOfFrames != null) return CachedNumberOfFrames.Value;
            return (int)PerformOperationWithOpen(() => CachedNumberOfFrames, () => 0, openAction);
        }

        internal string CodecImpl(Action openAction)
        {
            if (CachedCodec != null) return CachedCodec;
            return (string)PerformOperationWithOpen(() => CachedCodec, () => "unknown", openAction);
        }

        internal string FormatImpl(Action openAction)
        {
            if (CachedFormat != null) return CachedFormat;
            return (string)PerformOperationWithOpen(() => CachedFormat, () => "unknown", openAction);
        }

        internal void Open(ITransform xformVideoFrameSource)
        {
            // The only time we need to do anything at all is when the object is JUST opening
            bool opening = false;
            // Since the OpenHandleCount can change between multi-threaded accesses we must test 
            // the open state outside of the IsOpen property
            lock (mOpenHandleLock)
            {
                if (XformVideoFrameSource != null && XformVideoFrameSource != xformVideoFrameSource)
                    throw new InvalidOperationException("This VideoSource has been previously opened with a different XformVideoFrameSource.");

                if (OpenHandleCount == 0) opening = true;
            }

            ITransform tempChain = null;

            IImxVideoFrameSource myImxVideoFrameSource = null;
            ITransform tempXformVideoFrameSource = null;
            // Need to save the current value, since Orientation property changes requires opening the VideoSource to be
            // changed, it can cause a reentrancy if we are just opening, need to avoid this by using the mOrientation value here,
            // then checking out the Xforms in the "if" and returning them to the protected value once all actions succeed.
            Orientation? orientation = mOrientation;

            TimeSpan? duration = null;
            bool? isValid = null;
            double? frameRate = null;
            int? numberOfFrames = null;
            string codec = null;
            string format = null;

            if (opening)
            {
                try
                {
                    // Do these before any other work, in the event that one of the ISource or IRenderable members is called which can mess up chain construction
                    tempXformVideoFrameSource = xformVideoFrameSource;
                    myImxVideoFrameSource = (IImxVideoFrameSource)tempXformVideoFrameSource.Xform;
                    myImxVideoFrameSource.Filename = ImageFileName(OriginalFileNameContext.Default);
                    myImxVideoFrameSource.FrameNumber = 0;                                 // Opening for the first time, start the file on the first frame!  Needed by SizeOfVideo function!

                    // YccToRgb: Default to UHD; for SD go with HD (override via Cfg)
                    string YccToRgbConversionString = Cfg.GetString("VideoSource", "YccToRgbConversionOverride", "ImxYccToRgbConversionCCIR709d");
                    try { myImxVideoFrameSource.YccToRgbConversionOverride = (ImxYccToRgbConversionOverride)Enum.Parse(typeof(ImxYccToRgbConversionOverride), YccToRgbConversionString); }
                    catch (Exception e) { Log.LogWarn("VideoSource.Open - Problem parsing the configured YccToRgbConversionOverride [{0}], using default [ImxYccToRgbConversionCCIR709d], exc = {1}", YccToRgbConversionString == null ? "<null>" : YccToRgbConversionString, e.ToString()); myImxVideoFrameSource.YccToRgbConversionOverride = ImxYccToRgbConversionOverride.ImxYccToRgbConversionCCIR709d; }

                    tempXformVideoFrameSource.AddRef();                                    // Take ownership of the new transform
                    tempChain = tempXformVideoFrameSource;                         // Set the current chain to the reader, we are going to process and update this chain below with any later aggregator chains

                    if (orientation == null && myImxVideoFrameSource as FileReaderLib.IEKCMetaDataRead != null)
                    {
                        Orientation metaDataOrientation = ((FileReaderLib.IEKCMetaDataRead)myImxVideoFrameSource).GetMetaDataOrientation();                    // The VideoFrameSourceCtrl provides the GetMetaDataOrientation function which fetches the orientation from metadata being read off the source (be it exif or casio)
                        // ReadMetaData can either fail due to memory or not support the file/camera.  It can also succeed, but return .NoOrientation Orientation
                        // Both of these scenarios leave the orientation unset.
                        if (metaDataOrientation != Velneto.RetailPlatform.Imaging.Common.Orientation.NoOrientation)
                            orientation = metaDataOrientation;
                    }

                    if (orientation != null)
                    {
                        ITransform SourceReorientT = TransformPool.CheckOut("SourceReorient");
                        IImxReorientOperation Reorient = (IImxReorientOperation)SourceReorientT.Xform;
                        Reorient.Orientation = ((Orientation)orientation).ToImxOrientation();
                        SourceReorientT.SetSource(tempChain);
                        tempChain.Release();
                        tempChain = SourceReorientT;
                    }

                    // Video sources must be corrected to ensure the YCC video is properly converted to RGB video for use in the UI.
                    // This checkout of transforms is unmanaged, so its the responsibility of the method calling Source.Open to release the LUT at the proper time
                    if (Cfg.GetBool("VideoSource\\LUT", "Enabled", true))
                    {
                        string VideoSourceLutTransformName = Cfg.GetString(@"VideoSource\LUT", "TransformName", "VideoSourceLUT");
                        ITransform VideoSourceLutAgg = TransformPool.CheckOut(VideoSourceLutTransformName);
                        if (VideoSourceLutAgg == null) throw new InvalidTransformException(VideoSourceLutTransformName);

                        VideoSourceLutAgg.SetSource(tempChain);
                        tempChain.Release();
                        tempChain = VideoSourceLutAgg;
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("Problem setting up chain for the ImxVideoFrameSource (exc = {0})", e);
                    if (tempChain != null) tempChain.Release();
                    if (xformVideoFrameSource != null) xformVideoFrameSource.Release();
                    throw;
                }

                // By the time we are here, we can load the neccessary members of the class while in the open state, so no need to call .Open() again
                codec = (string)PerformOperation(() => myImxVideoFrameSource.Codec, () => null);
                format = (string)PerformOperation(() => myImxVideoFrameSource.Format, () => null);
                isValid = (bool)PerformOperation(() => ValidWithLegal("VideoSource\\Codecs", () => codec) && ValidWithLegal("VideoSource\\Formats", () => format), () => false);
                duration = (TimeSpan)PerformOperation(() => TimeSpan.FromSeconds(myImxVideoFrameSource.Duration), () => TimeSpan.FromSeconds(0));
                frameRate = (double)PerformOperation(() => myImxVideoFrameSource.FrameRate, () => 0d);
                numberOfFrames = (int)PerformOperation(() => myImxVideoFrameSource.NumberOfFrames, () => 0);
            }

            // Have to enclose in lock block, since the check for the proper opening condition should have a lock enabled around it
            lock (mOpenHandleLock)
            {
                // If we've already opened this object and we are trying to re-open it, we just need to increment the handle count
                // But if we are opening this for the first time, we need to set the underlying XformVideoFrameSource transform and chain transform
                // Also when opening for the first time, we need to set up the properties that are not service by the underlying VideoSource (because it is
                // managed by the ActivatedProperties mechanism), but are overwritten once the XformVideoFrameSource/VideoSource is "open."
                if (OpenHandleCount == 0)
                {
                    // Setup the Xforms
                    XformVideoFrameSource = tempXformVideoFrameSource;                  // Specifies the Xform for swapping in/out new filenames
                    Chain = tempChain;

                    // Setup the Cached stuff (available while open )
                    this.mOrientation = orientation; // use the local copy of orientation which can reflect the VFSrc meta data
                    CachedDuration = duration;
                    CachedFrameExtractionSupported = isValid;
                    CachedFrameRate = frameRate;
                    CachedNumberOfFrames = numberOfFrames;
                    CachedCodec = codec;
                    CachedFormat = format;
                }
                OpenHandleCount += 1;
            }
        }

        private object PerformOperation(Func<object> operation, Func<object> retreiveDefault)
        {
            try
            {
                return operation();
            }
            catch (Exception e)
            {
                Log.LogErr("Problem encountered while performing the operation against the VideoSource ({0}), returning false. (exc = {1})", OriginalFileName, e);
                return retreiveDefault();
            }
        }

        private object PerformOperationWithOpen(Func<object> operation, Func<object> retreiveDefault, Action openAction)
        {
            object returnValue;
            try
            {
                openAction();
                returnValue = PerformOperation(operation, retreiveDefault);
                Close();
            }
            catch (Exception e)
            {
                Log.LogErr("Problem encountered while opening and performing the operation against the VideoSource ({0}), returning the specified default value. (exc = {1})", OriginalFileName, e);
                returnValue = retreiveDefault();
            }
            return returnValue;
        }

        /// <summary>
        /// Used by VideoSource method to guarantee the VideoSource is not closed out from underneath them.
        /// </summary>
        private bool ProtectFromClose()
        {
            lock (mOpenHandleLock)
            {
                if (IsOpen)
                {
                    OpenHandleCount += 1;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// In the (current) case of video codecs, some video codecs are supported in general but enabled only for specific customer/approver combinations.
        /// Support areas
        ///     Legal  Called   Primary Use Case(s)
        ///       F      F      VideoFramerSource not initialized beyond open, we don't even read the properties so we can't use here
        ///       F      T      Default, only built in codec(s) support, only validate against the builtin license (bounce)
        ///       T      F      Enable approver/customer specific codecs - normal, production path for bouncing approved built in/enabled additional codec formats
        ///       T      T      Requires special configuration, Approver/customer specific codecs are still explicitly disabled, validate against all legal formats
        /// </summary>
        /// <param name="configKeyPath">Path to the legal key listing, legal attribute values from this path will be used to enable limiting/disabling.</param>
        /// <param name="imxVideoFrameSourceCtrlCall">Lambda wraps the call to the ImxVideoFrameSourceCtrl (VideoFrameSrc wrapper) instances,
        ///                                           Currently used in the codec as well as format case of usage.  Return the selector,
        ///                                           e.g. MyImxVideoFrameSourceCtrlInstance.Format simply as: "() => MyImxVideoFrameSourceCtrlInstance.Format</param>
        /// <returns></returns>
        private bool ValidWithLegal(string configKeyPath, Func<string> imxVideoFrameSourceCtrlCall)
        {
            string legalRequiresCheckValue;
            if (Cfg.CfgMgr.KeyAttributeExists(configKeyPath, "LegalRequiresCheck"))
            {
                // If the LegalRequiresCheck value is false don't bother checking the "legal" column, just return true to indicate the plugin is supported/(Valid)
                Cfg.CfgMgr.GetKeyAttributeValue(configKeyPath, "LegalRequiresCheck", out legalRequiresCheckValue);
                if (!bool.Parse(legalRequiresCheckValue))
                    return true;
            }

            // The "Key" column of the legals (configKeyPath) should be directly associated with the configuration key path, by checking the "legal" flags
            // associated with each value name for each validity we can verify we actually have the codec enabled (merely by it being present in the transform with an agg etc.)
            // doesn't mean we want to support it.
            List<string> legalValues = new List<string>(Cfg.GetValueNames(configKeyPath));
            return legalValues.Contains(imxVideoFrameSourceCtrlCall(), true);
        }

        #endregion Unit testable helpers for exposing open state methods

        #region ISavable

        public List<IDisposable> DisposableSources
        {
            get { return new List<IDisposable>(); }
        }

        public void SaveToArchiveItemBoost(IRow archiveItemBO, IArchiveItemClientData clientData)
        {
            base.SaveToArchiveItem(archiveItemBO, clientData);
            byte[] serializedSource = MySerializer.Serialize(this);
            if (serializedSource != null && serializedSource.Length > 0)
                archiveItemBO["Persist"] = serializedSource;
            else
                throw new SerializationException(this.ToString() + "::SaveToArchiveItemBoost, MySerializer.Serialize returned null or empty byte array");
        }

        public void SaveToArchiveItemBoost(IRow archiveItemBO)
        {
            SaveToArchiveItemBoost(archiveItemBO, null);
        }

        public IArchivable LoadFromArchiveItemBoost(IRow archiveItemBO)
        {
            byte[] serializedSource = (byte[])archiveItemBO["Persist"];

            VideoSource deserializedSource = null;

            try
            {
                deserializedSource = MySerializer.Deserialize(serializedSource) as VideoSource;
                deserializedSource.mOpenHandleLock = new object();

                deserializedSource.LoadFromArchiveItemWithoutDepersisting(archiveItemBO);
                return deserializedSource;
            }
            catch (Exception)
            {
                Log.LogErr("VideoSource.LoadFromArchiveItemBoost, failed to deserialize bytes in archiveItemBO[\"persist\"] ID={0}", archiveItemBO.Id);
            }
            return null;
        }

        private void LoadFromArchiveItemWithoutDepersisting(IRow archiveItemBO)
        {
            // We loaded from the optimized persistence object (the same object that calls this one), so we must set all properties specific
            // to the archive item
            base.LoadFromArchiveItem(archiveItemBO);
        }

        private ISerializer MySerializer
        {
            get
            {
                if (this.mSerializer == null) this.mSerializer = new Serializer(this.Log);
                return this.mSerializer;
            }
        }

        #endregion ISavable

        #region IArtifactInputObject

        public IBusinessObj AddArtifactInputToOrder(IBusinessObj order, IBusinessObj artifact, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if ((check != null) && (check.ConversionCancelled)) {
                err = ConversionErrorType.UserCanceled;
                return null;
            }

            err = ConversionErrorType.UnknownError;
            IBusinessObj source = null;
            try {
                source = AddObjectToOrder(order, null, check, out err);
                if (source == null) {
        			if (err != ConversionErrorType.UserCanceled)
                        Log.LogErr("While in VideoSource.AddArtifactInputToOrder, an error was returned by VideoSource.AddObjectToOrder");
                    return null;
                }
            } catch (Exception e) {
                Log.LogErr("Exception caught in VideoSource.AddArtifactInputToOrder, when calling VideoSource.AddObjectToOrder: {0}", e.ToString());
                return null;
            }

            // add OrderArtifactInput row to children.ArtifactInputCollection
            if (err != ConversionErrorType.Success) return null;
            err = ConversionErrorType.UnknownError;

            IRowCollection rColl = null;
            try {
                rColl = (IRowCollection)((IRow)artifact).GetChild("ArtifactInputCollection");
            } catch (Exception e){
                Log.LogErr("Exception caught in VideoSource.AddArtifactInputToOrder, when getting ArtifactInputCollection: {0}", e.ToString());
                return null;
            }

            IRow row = null;
            try {
                row = rColl.AddRow("OrderArtifactInput");
            } catch (Exception e){
                Log.LogErr("Exception caught in VideoSource.AddArtifactInputToOrder, when adding new OrderArtifactInput to ArtifactInputCollection: {0}", e.ToString());
                return null;
            }

            try {
                row["inputboid"] = source.Id;
                row["inputboname"] = source.Name;
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in VideoSource.AddArtifactInputToOrder, when setting attributes on new OrderArtifactInput: {0}", e.ToString());
                return null;
            }

            err = ConversionErrorType.Success;
            return row;
        }
        #endregion IArtifactInputObject Members
    }
}
