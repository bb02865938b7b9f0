/*
 * Computes an automatic crop region for an image by passing the work to one shared COM
 * auto-zoom-crop object that lives on a single background STA thread. Each public CalculateCrop
 * overload unwraps its input step by step (renderable, then transform chain, then COM transform or
 * source) until only a control name is left. The private string overload copies every setting into
 * a request, queues it under a static lock, wakes the worker and pumps Windows Forms messages
 * until the worker signals that request. Each setting comes from a per-instance override when one
 * is set, and otherwise from configuration in a section built from the transform label. The
 * thread, COM object, queue and wake-up event are static, so every instance shares them, and
 * failures are logged and returned as null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

using Config        = Velneto.RetailPlatform.Config.Cfg;
using LoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Instances hold only settings and logging; the crop work runs on the shared static worker
    /// further down, so separate instances with different settings still queue one after another
    /// behind the same thread.
    /// </summary>
    public class AutoCropCalculator
    {
        /// <summary>
        /// Three-state flag so a bool property can tell "never set on this instance" (Default, read
        /// from configuration) apart from an explicit false.
        /// </summary>
        private enum BoolParam {
            False   = 0,
            True    = 1,
            Default = 2,
        }

        /// <summary>
        /// Leaves the label null, so TransformLabel falls back to "AutoCrop" and settings are read
        /// from the Transforms\AutoCrop\Setup section.
        /// </summary>
        public AutoCropCalculator()
        {
            mTransformLabel = null;
        }


        public AutoCropCalculator( string transformLabel )
        {
            mTransformLabel = transformLabel;
        }

        public string TransformLabel {
            get {
                // A null label and an empty label are treated the same and both give "AutoCrop".
                if ( mTransformLabel == null || mTransformLabel.Length == 0 ) {
                    return "AutoCrop";
                } else {
                    return mTransformLabel;
                }
            }
            set {
                mTransformLabel = value;
                // Clearing the cached section path makes ConfigStr rebuild it from the new label
                // on its next read; without this, configuration lookups would keep using the old
                // label's section.
                mConfigStr      = null;
            }
        }

        public string MSDParameterFile {
            get {
                // A null backing field means "not overridden"; configuration is read again on
                // every get, not cached, and assigning null later returns the property to its
                // configured value. The other string properties below follow the same rule.
                if ( mMSDParameterFile == null ) {
                    return Config.Cfg.GetString( ConfigStr, "MSDParameterFile", null );
                } else {
                    return mMSDParameterFile;
                }
            }
            set {
                mMSDParameterFile = value;
            }
        }

        public string SDParameterFile {
            get {
                if ( mSDParameterFile == null ) {
                    return Config.Cfg.GetString( ConfigStr, "SDParameterFile", null );
                } else {
                    return mSDParameterFile;
                }
            }
            set {
                mSDParameterFile = value;
            }
        }

        public string FDParameterFile {
            get {
                if ( mFDParameterFile == null ) {
                    return Config.Cfg.GetString( ConfigStr, "FDParameterFile", null );
                } else {
                    return mFDParameterFile;
                }
            }
            set {
                mFDParameterFile = value;
            }
        }

        public string ASMFDTrainingDataDir {
            get {
                if ( mASMFDTrainingDataDir == null ) {
                    return Config.Cfg.GetString( ConfigStr, "ASMFDTrainingDataDir", null );
                } else {
                    return mASMFDTrainingDataDir;
                }
            }
            set {
                mASMFDTrainingDataDir = value;
            }
        }

        public string ASMSearchParameterFile {
            get {
                if ( mASMSearchParameterFile == null ) {
                    return Config.Cfg.GetString( ConfigStr, "ASMSearchParameterFile", null );
                } else {
                    return mASMSearchParameterFile;
                }
            }
            set {
                mASMSearchParameterFile = value;
            }
        }

        public string ASMModelFile {
            get {
                if ( mASMModelFile == null ) {
                    return Config.Cfg.GetString( ConfigStr, "ASMModelFile", null );
                } else {
                    return mASMModelFile;
                }
            }
            set {
                mASMModelFile = value;
            }
        }

        public string BaseName {
            get {
                if ( mBaseName == null ) {
                    // Unlike the other string settings, BaseName falls back to an empty string
                    // rather than null when configuration has no value.
                    return Config.Cfg.GetString( ConfigStr, "BaseName", "" );
                } else {
                    return mBaseName;
                }
            }
            set {
                mBaseName = value;
            }
        }

        public short AspectX {
            get {
                // Int16.MinValue marks "not set", so assigning Int16.MinValue makes the getter
                // read configuration again, with -1 when the key is missing. AspectY follows the
                // same rule.
                if ( mAspectX == Int16.MinValue ) {
                    return (short)Config.Cfg.GetInt( ConfigStr, "AspectX", -1 );
                } else {
                    return mAspectX;
                }
            }
            set {
                mAspectX = value;
            }
        }

        public short AspectY {
            get {
                if ( mAspectY == Int16.MinValue ) {
                    return (short)Config.Cfg.GetInt( ConfigStr, "AspectY", -1 );
                } else {
                    return mAspectY;
                }
            }
            set {
                mAspectY = value;
            }
        }

        public double FaceBoxScaleFactor {
            get {
                // NaN marks "not set", so assigning NaN returns the property to configuration. The
                // defaults here and in the two area properties are 1.70, 0.20 and 0.75.
                if ( Double.IsNaN( mFaceBoxScaleFactor ) ) {
                    return Config.Cfg.GetDouble( ConfigStr, "FaceBoxScaleFactor", 1.70 );
                } else {
                    return mFaceBoxScaleFactor;
                }
            }
            set {
                mFaceBoxScaleFactor = value;
            }
        }

        public double MaximumCropArea {
            get {
                if ( Double.IsNaN( mMaximumCropArea ) ) {
                    return Config.Cfg.GetDouble( ConfigStr, "MaximumCropArea", 0.20 );
                } else {
                    return mMaximumCropArea;
                }
            }
            set {
                mMaximumCropArea = value;
            }
        }

        public double MinimumCropArea {
            get {
                if ( Double.IsNaN( mMinimumCropArea ) ) {
                    return Config.Cfg.GetDouble( ConfigStr, "MinimumCropArea", 0.75 );
                } else {
                    return mMinimumCropArea;
                }
            }
            set {
                mMinimumCropArea = value;
            }
        }

        public bool AutoTrim {
            get {
                // Only the initial Default state reads configuration; the setter can store only
                // True or False, so once assigned on an instance there is no way back to the
                // configured value. The other bool properties work the same way, with their own
                // defaults.
                if ( mAutoTrim == BoolParam.Default ) {
                    return Config.Cfg.GetBool( ConfigStr, "AutoTrim", false );
                } else {
                    return mAutoTrim == BoolParam.True;
                }
            }
            set {
                // Any assignment, even false, replaces Default, so from then on the configured
                // value is ignored for this instance.
                mAutoTrim = value ? BoolParam.True : BoolParam.False;
            }
        }

        public bool ForceMaximumSize {
            get {
                if ( mForceMaximumSize == BoolParam.Default ) {
                    return Config.Cfg.GetBool( ConfigStr, "ForceMaximumSize", false );
                } else {
                    return mForceMaximumSize == BoolParam.True;
                }
            }
            set {
                mForceMaximumSize = value ? BoolParam.True : BoolParam.False;
            }
        }

        public bool PreservePortraitLandscape {
            get {
                if ( mPreservePortraitLandscape == BoolParam.Default ) {
                    return Config.Cfg.GetBool( ConfigStr, "PreservePortraitLandscape", true );
                } else {
                    return mPreservePortraitLandscape == BoolParam.True;
                }
            }
            set {
                mPreservePortraitLandscape = value ? BoolParam.True : BoolParam.False;
            }
        }

        public bool UseRuleOfThirds {
            get {
                if ( mUseRuleOfThirds == BoolParam.Default ) {
                    return Config.Cfg.GetBool( ConfigStr, "UseRuleOfThirds", false );
                } else {
                    return mUseRuleOfThirds == BoolParam.True;
                }
            }
            set {
                mUseRuleOfThirds = value ? BoolParam.True : BoolParam.False;
            }
        }

        public bool UseRuleOfThirdsForAspectRatioResize {
            get {
                if ( mUseRuleOfThirdsForAspectRatioResize == BoolParam.Default ) {
                    return Config.Cfg.GetBool( ConfigStr, "UseRuleOfThirdsForAspectRatioResize", true );
                } else {
                    return mUseRuleOfThirdsForAspectRatioResize == BoolParam.True;
                }
            }
            set {
                mUseRuleOfThirdsForAspectRatioResize = value ? BoolParam.True : BoolParam.False;
            }
        }



        /// <summary>
        /// Builds an sRGB 8-bit display-size chain for the image with the given edits excluded,
        /// computes the crop from that chain and releases the chain in the finally block on every
        /// path. Returns null when the image is null, the chain is null or any exception occurs.
        /// </summary>
        [CLSCompliant(false)]
        public Roi CalculateCrop( IRenderable image, string editExclusions )
        {
            ITransform xform = null;
            try {
                if ( image == null ) {
                    Log.LogErr( "NULL IRenderable passed to AutoCropCalculator.CalculateCrop" );
                    return null;
                }

                // The chain obtained here is owned by this method, which is why the finally block
                // releases it after the crop has been computed.
                xform = image.GetChain( ColorSpaceNames.Srgb8, ImageSize.Display, editExclusions );

                if ( xform == null ) {
                    Log.LogErr( "IRenderable.GetChain returned NULL in AutoCropCalculator.CalculateCrop" );
                    return null;
                }


                Roi crop = CalculateCrop( xform );
                if ( crop == null ) {
                    Log.LogWarn( "AutoCropCalculator.CalculateCrop(ITransform), called from AutoCropCalculator.CalculateCrop(IRenderable,string), returned null" );
                }
                return crop;

            } catch ( Exception e ) {
                Log.LogErr( "Exception caught in AutoCropCalculator.CalculateCrop(IRenderable,string): {0}", e.ToString() );
            } finally {
                // A failure in Release is logged as a warning and swallowed inside the finally
                // block, so it cannot replace the crop already chosen as the return value.
                if ( xform != null ) {
                    try {
                        xform.Release();
                    } catch ( Exception e ) {
                        Log.LogWarn( "Exception caught in AutoCropCalculator.CalculateCrop(IRenderable,string) when releasing ITransform: {0}", e.ToString() );
                    }
                    xform = null;
                }
            }
            // Reached only when the catch above has logged an exception.
            return null;
        }

        /// <summary>
        /// Chooses the next overload by the runtime type of the object wrapped in the chain.
        /// IImxTransform is tested first, then IImxSource, and any other type is logged and gives
        /// null. The chain is not released here; the caller keeps ownership of it.
        /// </summary>
        public Roi CalculateCrop( ITransform xform )
        {
            try {
                if ( xform == null ) {
                    Log.LogErr( "NULL ITransform passed to AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                object xformObject = xform.Xform;
                if ( xformObject == null ) {
                    Log.LogErr( "ITransform.Xform returned null in AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                Roi crop = null;
                // An object implementing both interfaces takes this first branch.
                if ( xformObject is IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform ) {
                    crop = CalculateCrop( (IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform)xformObject );
                    if ( crop == null ) {
                        Log.LogWarn( "AutoCropCalculator.CalculateCrop(IImxTransform), called from AutoCropCalculator.CalculateCrop(ITransform), returned null" );
                    }
                } else if ( xformObject is IMXMEMORYSOURCECTRLLib.IImxSource ) {
                    crop = CalculateCrop( (IMXMEMORYSOURCECTRLLib.IImxSource)xformObject );
                    if ( crop == null ) {
                        Log.LogWarn( "AutoCropCalculator.CalculateCrop(IImxSource), called from AutoCropCalculator.CalculateCrop(ITransform), returned null" );
                    }
                } else {
                    Log.LogErr( "Object returned by ITransform.Xform in AutoCropCalculator.CalculateCrop is not an IImxTransform or IImxSource" );
                }
                return crop;
            } catch ( Exception e ) {
                Log.LogErr( "Exception caught in AutoCropCalculator.CalculateCrop(ITransform): {0}", e.ToString() );
            }
            return null;
        }

        /// <summary>
        /// Reduces the COM transform to its control name, which is the only thing passed to the
        /// background thread. A null or empty name is logged and gives null.
        /// </summary>
        [CLSCompliant(false)]
        public Roi CalculateCrop( IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform xform )
        {
            try {
                if ( xform == null ) {
                    Log.LogErr( "NULL IImxTransform passed to AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                String controlName = xform.ControlName();
                if ( controlName == null || controlName.Length == 0 ) {
                    Log.LogErr( "NULL or empty string returned by IImxTransform::ControlName in AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                Roi crop = CalculateCrop( controlName );
                if ( crop == null ) {
                    Log.LogWarn( "AutoCropCalculator.CalculateCrop(string), called from AutoCropCalculator.CalculateCrop(IImxTransform), returned null" );
                }
                return crop;
            } catch ( Exception e ) {
                Log.LogErr( "Exception caught in AutoCropCalculator.CalculateCrop(IImxTransform): {0}", e.ToString() );
            }
            return null;
        }

        /// <summary>
        /// Same as the IImxTransform overload, but for a source object; both end in the private
        /// string overload.
        /// </summary>
        [CLSCompliant(false)]
        public Roi CalculateCrop( IMXMEMORYSOURCECTRLLib.IImxSource src )
        {
            try {
                if ( src == null ) {
                    Log.LogErr( "NULL IImxSource passed to AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                String controlName = src.ControlName();
                if ( controlName == null || controlName.Length == 0 ) {
                    Log.LogErr( "NULL or empty string returned by IImxSource::ControlName in AutoCropCalculator.CalculateCrop" );
                    return null;
                }
                Roi crop = CalculateCrop( controlName );
                if ( crop == null ) {
                    Log.LogWarn( "AutoCropCalculator.CalculateCrop(string), called from AutoCropCalculator.CalculateCrop(IImxSource), returned null" );
                }
                return crop;
            } catch ( Exception e ) {
                Log.LogErr( "Exception caught in AutoCropCalculator.CalculateCrop(IImxSource): {0}", e.ToString() );
            }
            return null;
        }


        /// <summary>
        /// Built once and cached as "Transforms\" + label + "\Setup"; for the label "AutoCrop" this
        /// gives Transforms\AutoCrop\Setup. The TransformLabel setter clears the cache so the path
        /// follows label changes.
        /// </summary>
        private string ConfigStr {
            get {
                if ( mConfigStr == null ) {
                    mConfigStr = "Transforms\\" + TransformLabel + "\\Setup";
                }
                return mConfigStr;
            }
        }


        /// <summary>
        /// Created on first use per instance. The worker thread makes its own LoggingHelper with
        /// the same name because it runs static code that has no instance.
        /// </summary>
        private LoggingHelper Log {
            get {
                if ( mLog == null ) {
                    mLog = new LoggingHelper( "AutoCropCalculator" );
                }
                return mLog;
            }
        }


        #region CalculateCrop Request-Queueing Implementation

        /// <summary>
        /// Hands one crop job to the shared worker and blocks until it finishes. The property
        /// getters run here on the caller's thread while the request is built, so configuration is
        /// read at call time, and changing a property afterwards does not affect a request already
        /// queued.
        /// </summary>
        private Roi CalculateCrop( string controlName )
        {
            AutoCropRequest req = null;
            try {
                //
                //  If we have never performed an Auto-Crop request
                //  then we create the background thread
                //
                if ( mAutoCropThread == null ) {
                    
                    // The worker is created on the first request only and then reused for the rest
                    // of the process; the field is assigned only after Start, so the thread
                    // already exists when the field becomes non-null.
                    Thread newThread = new Thread( AutoCropThreadMain );
                    newThread.Name = "AutoCropThread";
                    // STA so the COM crop object created later on this thread lives in a
                    // single-threaded apartment, and every call to it is made from this one
                    // thread.
                    newThread.SetApartmentState( ApartmentState.STA );
                    // Marked background so its endless loop does not keep the process alive at
                    // exit.
                    newThread.IsBackground = true;
                    newThread.Start();
                    mAutoCropThread = newThread;
                }
                    
                //
                //  Allocate the request on each invocation,
                //  and copy-in all the parameters
                //
                req = new AutoCropRequest(
                    controlName,
                    MSDParameterFile,
                    SDParameterFile,
                    FDParameterFile,
                    ASMFDTrainingDataDir,
                    ASMSearchParameterFile,
                    ASMModelFile,
                    BaseName,
                    AspectX, AspectY,
                    FaceBoxScaleFactor,
                    MaximumCropArea, MinimumCropArea,
                    AutoTrim,
                    ForceMaximumSize,
                    PreservePortraitLandscape,
                    UseRuleOfThirds,
                    UseRuleOfThirdsForAspectRatioResize
                    );

                    
                //
                //  Queue up the request and wake up the background thread
                //
                lock ( mLock ) {
                    // The queue is first-in first-out and shared by every instance; mLock is the
                    // same lock the worker takes before removing items.
                    mRequestQueue.Add( req );
                }
                // Signalled after the lock is released. One Set is enough even if several callers
                // have queued requests, because the worker empties the whole queue each time it
                // wakes.
                mRequestReady.Set();
            
                //
                //  Wait for the request to complete
                //
                while ( ! req.RequestDone.WaitOne( 200, false ) ) {
                    // Waits in 200 ms slices and pumps the Windows Forms message queue between
                    // them, so a UI caller keeps handling messages meanwhile. There is no overall
                    // timeout; the loop ends only when the worker sets RequestDone.
                    System.Windows.Forms.Application.DoEvents();
                }

                //
                //  Return the results to the caller
                //
                if ( req.ROI == null ) {
                    // A null ROI means the worker caught an exception or had no COM object; it is
                    // logged and still returned to the caller as null.
                    Log.LogWarn( "Auto-Crop background thread failed to define a region-of-interest" );
                }
                return req.ROI;
            
            } catch ( Exception e ) {
                Log.LogErr( "Exception caught in AutoCropCalculator.CalculateCrop(string): {0}", e.ToString() );
            } finally {

                //
                //  Clean up the per-request signaling mechanism
                //
                req.Cleanup();

            }
            // Reached only when the catch above has logged an exception.
            return null;
        }


        /// <summary>
        /// Per-call record that carries a copy of every setting to the worker and brings the ROI
        /// back. The worker writes ROI before setting RequestDone, so the caller reads ROI only
        /// after its wait has ended.
        /// </summary>
        private class AutoCropRequest
        {
            public AutoCropRequest( string controlName, string msdParameterFile, string sdParameterFile, string fdParameterFile, string asmfdTrainingDataDir, string asmSearchParameterFile, string asmModelFile, string baseName, short aspectX, short aspectY, double faceBoxScaleFactor, double maximumCropArea, double minimumCropArea, bool autoTrim, bool forceMaximumSize, bool preservePortraitLandscape, bool useRuleOfThirds, bool useRuleOfThirdsForAspectRatioResize )
            {
                ROI = null;
                // Starts unsignalled; only the worker sets it, once, after finishing the request.
                RequestDone = new AutoResetEvent( false );
                ControlName = controlName;
                MSDParameterFile = msdParameterFile;
                SDParameterFile = sdParameterFile;
                FDParameterFile = fdParameterFile;
                ASMFDTrainingDataDir = asmfdTrainingDataDir;
                ASMSearchParameterFile = asmSearchParameterFile;
                ASMModelFile = asmModelFile;
                BaseName = baseName;
                AspectX = aspectX;
                AspectY = aspectY;
                FaceBoxScaleFactor = faceBoxScaleFactor;
                MaximumCropArea = maximumCropArea;
                MinimumCropArea = minimumCropArea;
                AutoTrim = autoTrim;
                ForceMaximumSize = forceMaximumSize;
                PreservePortraitLandscape = preservePortraitLandscape;
                UseRuleOfThirds = useRuleOfThirds;
                UseRuleOfThirdsForAspectRatioResize = useRuleOfThirdsForAspectRatioResize;
            }

            /// <summary>
            /// Releases the event handle; called by the waiting caller in its finally block after
            /// the worker has signalled.
            /// </summary>
            public void Cleanup ()
            {
                if ( RequestDone != null ) RequestDone.Close();
            }

            public string ControlName;
            public AutoResetEvent RequestDone;
            /// <summary>
            /// Stays null unless the worker gets a crop rectangle from the COM object.
            /// </summary>
            public Roi ROI;

            public string MSDParameterFile;
            public string SDParameterFile;
            public string FDParameterFile;
            public string ASMFDTrainingDataDir;
            public string ASMSearchParameterFile;
            public string ASMModelFile;
            public string BaseName;
            public short AspectX;
            public short AspectY;
            public double FaceBoxScaleFactor;
            public double MaximumCropArea;
            public double MinimumCropArea;
            public bool AutoTrim;
            public bool ForceMaximumSize;
            public bool PreservePortraitLandscape;
            public bool UseRuleOfThirds;
            public bool UseRuleOfThirdsForAspectRatioResize;
        }


        /// <summary>
        /// Sets the static reference to null before constructing, so a failed construction leaves
        /// null rather than the previous object, and callers test for null before using it. Runs
        /// only on the worker thread.
        /// </summary>
        private static void CreateAutoCropXform( LoggingHelper log )
        { 
            try {
                log.LogInfo( "Background Auto-Crop Thread Is Creating The ImxAutoZoomCropOperation" );
                mAutoCropXform = null;
                mAutoCropXform = new IMXAUTOZOOMCROPOPERATIONCTRLLib.ImxAutoZoomCropOperationClass();
            } catch ( Exception e ) {
                log.LogErr( "Exception caught when creating ImxAutoZoomCropOperation: {0}", e.ToString() );
            }
        }


        /// <summary>
        /// Runs forever on the worker thread: it waits for mRequestReady, then takes requests from
        /// the front of the queue one at a time until the queue is empty, then waits again. Because
        /// there is only one worker, all crop requests from all instances run one after another.
        /// </summary>
        private static void AutoCropThreadMain()
        {
            LoggingHelper log = new LoggingHelper( "AutoCropCalculator" );

            //
            //  NOTE: we don't actually create our Auto-Crop xform here -- we create it with the first
            //        auto-crop request, so that any required configuration is present.
            //

            while ( true ) {

                //
                //  Wait for a request to do work
                //
                log.LogInfo( "Background Auto-Crop Thread Is Waiting For Work" );
                // The COM object is not created before this first wait but on the first request,
                // as the note above explains.
                TransformHostThread.Wait( mRequestReady );

                //
                //  Pull a request from the queue as long as we can,
                //  then go back to sleep
                //
                AutoCropRequest req = null;
                // Emptying the queue in this inner loop handles requests that arrive during
                // processing without another wake-up. If their Set left the event signalled, the
                // next wait returns at once, finds the queue empty and goes back to waiting, which
                // is harmless.
                while ( true ) {
                    
                    //
                    //  Pull the next item off the queue, if any
                    //
                    lock ( mLock ) {
                        // Only the removal happens under the lock; processing happens outside it,
                        // so callers can keep queuing while a request runs.
                        if ( mRequestQueue.Count > 0 ) {
                            req = (AutoCropRequest)mRequestQueue[ 0 ];
                            mRequestQueue.RemoveAt( 0 );
                        }
                    }

                    //  
                    //  Break out if the queue is empty
                    //
                    if ( req == null ) break;
                    
                    //
                    //  Process it
                    //
                    ProcessAutoCropRequest( req, log );

                    //
                    //  Loop because no further processing can
                    //  possibly be required for this request
                    //
                    req = null;
                }
            }
        }
            
        /// <summary>
        /// Creates the COM object on the first request, points it at the request's image, copies in
        /// every setting, then reads the crop rectangle into the request. Any exception is logged
        /// and leaves ROI null, and RequestDone is set on every path so the waiting caller always
        /// wakes.
        /// </summary>
        private static void ProcessAutoCropRequest( AutoCropRequest req, LoggingHelper log )
        {
            log.LogInfo( "Background Auto-Crop Thread Is Starting A Request" );

            try {

                //
                //  If we haven't created the xform yet, create it now
                //
                if ( mAutoCropXform == null ) {
                    // If creation fails, mAutoCropXform stays null and the steps below are
                    // skipped, giving a null ROI.
                    CreateAutoCropXform( log );
                }

                //
                //  Setup the per-request properties (we only get here if we successfully created the chain object above)
                //
                if ( mAutoCropXform != null ) {
                    try {
                        // ImageSource is set before the other settings, and it is the step that
                        // can trigger recreation of the object below.
                        mAutoCropXform.ImageSource = req.ControlName;
                    } catch ( Exception e ) {
                        COMException ce = e as COMException;
                        // Only a COMException with this exact HRESULT leads to recreating the
                        // object and retrying once; any other exception is rethrown to the outer
                        // catch. If the retry fails too, that exception also goes to the outer
                        // catch.
                        if ( ce == null || ce.ErrorCode != unchecked((int)0x800401FB) ) {
                            // A bare throw keeps the original stack trace for the outer catch's
                            // log entry.
                            throw;
                        }
                        log.LogWarn( "ImxAutoZoomCropOperation::put_ImageSource failed with error code {0} -- this may be the mysterious \"idle COM object goes away problem\" -- will create a new IMX control and try again", ce.ErrorCode );
                        CreateAutoCropXform( log );
                        if ( mAutoCropXform != null ) {
                            mAutoCropXform.ImageSource = req.ControlName;
                        }
                    }
                }

                if ( mAutoCropXform != null ) {
                    // Every setting is written on every request because the one COM object is
                    // reused; otherwise values from the previous request, possibly from an
                    // instance with different settings, would stay in effect.
                    mAutoCropXform.MSDParameterFile     = req.MSDParameterFile;
                    mAutoCropXform.SDParameterFile      = req.SDParameterFile;
                    mAutoCropXform.FDParameterFile      = req.FDParameterFile;
                    mAutoCropXform.ASMFDTrainingDataDir = req.ASMFDTrainingDataDir;
                    mAutoCropXform.ASMSearchParameterFile = req.ASMSearchParameterFile;
                    mAutoCropXform.ASMModelFile         = req.ASMModelFile;
                    mAutoCropXform.BaseName             = req.BaseName;
                    mAutoCropXform.AspectX              = req.AspectX;
                    mAutoCropXform.AspectY              = req.AspectY;
                    mAutoCropXform.FaceBoxScaleFactor   = req.FaceBoxScaleFactor;
                    mAutoCropXform.MaximumCropArea      = req.MaximumCropArea;
                    mAutoCropXform.MinimumCropArea      = req.MinimumCropArea;
                    mAutoCropXform.AutoTrim             = req.AutoTrim;
                    mAutoCropXform.ForceMaximumSize     = req.ForceMaximumSize;
                    mAutoCropXform.PreservePortraitLandscape = req.PreservePortraitLandscape;
                    mAutoCropXform.UseRuleOfThirds      = req.UseRuleOfThirds;
                    mAutoCropXform.UseRuleOfThirdsForAspectRatioResize = req.UseRuleOfThirdsForAspectRatioResize;
                }

                //
                //  Retrieve the results
                //
                if ( mAutoCropXform != null ) {
                    double ll, ur, lr, ul;
                    // The four values returned by GetCropRect are passed straight to the Roi
                    // constructor in the same order, with no change.
                    mAutoCropXform.GetCropRect( out ll, out ur, out lr, out ul );
                    req.ROI = new Roi( ll, ur, lr, ul );
                }
            } catch ( Exception e ) {
                log.LogErr( "Exception caught in AutoCropCalculator.ProcessRequest: {0}", e.ToString() );
            }

            //
            //  Inform the waiting caller that we are done
            //
            if ( req.RequestDone != null ) {
                // Runs after the try/catch, so the caller is woken whether the request succeeded
                // or failed.
                req.RequestDone.Set();
            }

            log.LogInfo( "Background Auto-Crop Thread Has Completed A Request" );
        }

        
        /// <summary>
        /// Assigned only on the first request; the thread then runs for the rest of the process.
        /// </summary>
        private static Thread mAutoCropThread = null;
        /// <summary>
        /// Created, replaced and used only on the worker thread, which keeps all COM calls in its
        /// apartment.
        /// </summary>
        private static IMXAUTOZOOMCROPOPERATIONCTRLLib.IImxAutoZoomCropOperation mAutoCropXform = null;
        /// <summary>
        /// Guards mRequestQueue for both the callers that add requests and the worker that removes
        /// them.
        /// </summary>
        private static object mLock = new object();
        /// <summary>
        /// Holds AutoCropRequest objects in arrival order; the worker takes index 0 first.
        /// </summary>
        private static System.Collections.ArrayList mRequestQueue = new System.Collections.ArrayList();
        /// <summary>
        /// Auto-reset, so each wait consumes one signal; the drain loop is what keeps requests from
        /// being missed.
        /// </summary>
        private static AutoResetEvent mRequestReady = new AutoResetEvent( false );

        #endregion



        #region Private Data

        private string mTransformLabel;
        private string mMSDParameterFile;
        private string mSDParameterFile;
        private string mFDParameterFile;
        private string mASMFDTrainingDataDir;
        private string mASMSearchParameterFile;
        private string mASMModelFile;
        private string mBaseName;

        /// <summary>
        /// Cache for ConfigStr; cleared whenever the label changes.
        /// </summary>
        private string mConfigStr;
        private LoggingHelper mLog;

        /// <summary>
        /// Sentinel meaning "not set" for the two aspect fields, so the getters fall back to
        /// configuration.
        /// </summary>
        private const Int16 CDefaultIntValue = Int16.MinValue;

        private Int16 mAspectX = CDefaultIntValue;
        private Int16 mAspectY = CDefaultIntValue;

        /// <summary>
        /// NaN means "not set" for these three doubles, so the getters fall back to configuration.
        /// </summary>
        private double mFaceBoxScaleFactor          = Double.NaN;
        private double mMaximumCropArea             = Double.NaN;
        private double mMinimumCropArea             = Double.NaN;

        /// <summary>
        /// All five flags start as Default, so a new instance reads every flag from configuration
        /// until one is assigned.
        /// </summary>
        private BoolParam mAutoTrim                = BoolParam.Default;
        private BoolParam mForceMaximumSize        = BoolParam.Default;
        private BoolParam mPreservePortraitLandscape = BoolParam.Default;
        private BoolParam mUseRuleOfThirds         = BoolParam.Default;
        private BoolParam mUseRuleOfThirdsForAspectRatioResize = BoolParam.Default;

        #endregion
    }
}
