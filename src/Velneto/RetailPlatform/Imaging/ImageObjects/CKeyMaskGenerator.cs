/*
 * Produces a PNG chroma-key mask file for an image by handing a request to a static background STA
 * thread that drives a chain of Imx COM controls. GenerateMask builds a CKeyTrait from the
 * device's configuration and picks a filename. DoGenerateMask then turns the renderable into an
 * Imx control name and queues a GenerateMaskRequest. The calling thread pumps Windows Forms
 * messages until the request's done event fires. The worker takes requests from the queue under
 * mLock and wires the controls in order: analysis, optional dynamic calibration through a memory
 * sink, memory source and nop stage, then chroma cut and a PNG sink, before rendering. Errors on
 * the worker are stored on the request and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;						// Mutex, ManualResetEvent etc
using System.Runtime.InteropServices;		// Marshal
using System.Windows.Forms;					// Application

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.RpCommonCode;	// ComCachedReference
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using System.Text;
using IMXCKEYANALYSISOPERATIONCTRLLib;		// ImxCKeyAnalysisOperationCtrl
using IMXCKEYCHROMACUTOPERATIONCTRLLib;		// ImxComCKeyChromaCutOperationCtrl
using IMXPNGIMAGESINKCTRLLib;				// ImxPngImageSinkCtrl
using IMXMEMORYSOURCECTRLLib;               // ImxMemorySourceCtrl
using IMXMEMORYSINKCTRLLib;                 // ImxMemorySinkCtrl
using IMXNOPOPERATIONCTRLLib;               // ImxNopOperationCtrl

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Each instance holds only a device ID and its derived config key. The worker thread, the
    /// queue and the Imx controls are static, so every instance shares them.
    /// </summary>
    public class CKeyMaskGenerator : IGenerateMask, ISummarize
    {
        /// <summary>
        /// The setter rejects null and empty values and derives the device's config key. For
        /// example, "cam1" yields
        /// "MaskGeneratorConfig\MaskGeneratorIDs\CKeyMaskGenerator\CameraList\cam1", which
        /// CreateTrait later reads from.
        /// </summary>
        public string DeviceID
        {
            get { return mDeviceID; }
            set
            {
                if (value == null || value == "")
                {
                    throw new ArgumentException("cannot be null or empty string", "DeviceID");
                }
                mDeviceID = value;
                mDeviceConfigKey = mConfigKey + "\\CameraList\\" + mDeviceID;
            }
        }
        /// <summary>
        /// Both fields stay at their initial values until DeviceID is assigned. GenerateMask and
        /// GetSummary depend on the derived key through CreateTrait.
        /// </summary>
        string mDeviceID = "";
        string mDeviceConfigKey = "";
        
		/// <summary>
		/// This constructor leaves DeviceID unset, so it must be assigned before GenerateMask or
		/// GetSummary are called.
		/// </summary>
		public CKeyMaskGenerator()
		{
		}

        /// <summary>
        /// Constructor
        /// Sets DeviceID
        /// </summary>
        public CKeyMaskGenerator(string deviceID)
        {
            // Goes through the property so the empty check and the config key derivation both
            // apply.
            DeviceID = deviceID;
        }

        #region IGenerateMask Implementation

        /// <summary>
        /// Gerenate the mask of the given IRenderable.
        /// </summary>
        /// <param name="renderable">The renderable is to used to generate the mask.</param>
        /// <param name="maskFilenameWithoutExt">The full path of the mask file consists of
        ///         the path buidl from the Mask Generator configuration (ref 
        ///         MaskGeneratorConfig\MaskFilePath) and the filename given, and exclude the 
        ///         extension. The extension is added according to the mask generator.<br></br>
        ///         If value is null or empty string, a unique filename for the image being masked
        ///         will be generated.</param>
        /// <param name="maskGenTrait">The ITrait used by the mask generator to generate the mask.</param>
        /// <returns>The filename of the mask file generated. The suffix of the mask filename is added
        ///     according to the mask generator. e.g. .msk file is created by the Alpha Mask Generator
        ///     and .png file is created by the CKey Mask Generator</returns>
        public string GenerateMask(IRenderable renderable, string maskFilenameWithoutExt, out ITrait maskGenTrait)
        {
            if (renderable == null)
                throw new ArgumentNullException("renderable");
            // The trait is built before any directory or filename work. A device with missing
            // configuration therefore throws ArgumentException before anything is created on disk.
            maskGenTrait = CreateTrait();
            // if maskFilename is null or zero length, create a unique filename
            string fileNameWithoutExt = maskFilenameWithoutExt;
            if (string.IsNullOrEmpty(maskFilenameWithoutExt))
            {
                // With no caller-supplied name, the configured MaskFilePath is qualified and
                // created if it does not exist. A failure to create it is rethrown as
                // ArgumentException with the original as the inner exception.
                string maskPath =
                    Config.Cfg.GetString("MaskGeneratorConfig", "MaskFilePath");
                if (!string.IsNullOrEmpty(maskPath))
                {
                    maskPath = PathAccessor.Qualify(maskPath);
                }
                try
                {
                    if (!System.IO.Directory.Exists(maskPath))
                    {
                        System.IO.Directory.CreateDirectory(maskPath);
                    }
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Unable to create directory, " + maskPath, ex);
                }
                // The ".png" extension is passed to CreateUniqueFilename, and its result is used
                // as is for both the mask file and the return value.
                fileNameWithoutExt = FileHelper.CreateUniqueFilename(maskPath, "mask", mDefaultExt);
            }
            else
                fileNameWithoutExt += mDefaultExt;
            // Blocks until the background thread has finished this request, and throws if the
            // request recorded an error.
            DoGenerateMask(renderable, fileNameWithoutExt, maskGenTrait);
            return fileNameWithoutExt;
        }

        /// <summary>
        /// The Generator ID of the mask generator in concrete class.
        /// </summary>
        public string MaskGeneratorID { get { return mGeneratorID; } }

        #endregion


        #region ISummarize Implementation

        /// <summary>
        /// Get the summary of the Maks Generator.
        /// </summary>
        public string GetSummary(int indentCount)
        {
            // The indent comes from a composite-format width: indentCount 4 builds "{0,4}", which
            // pads "" to four spaces. Zero or a negative count gives no indent.
            StringBuilder sb = new StringBuilder();
            string indent = "";
            if (indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "");

            string maskPath = Config.Cfg.GetString("MaskGeneratorConfig", "MaskFilePath");
            if (!string.IsNullOrEmpty(maskPath))
            {
                maskPath = PathAccessor.Qualify(maskPath);
            }
            sb.Append(indent);
            sb.Append("MaskFilePath = ");
            sb.Append(maskPath);
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MaskGeneratorID = ");
            sb.Append(MaskGeneratorID);
            sb.Append("\n");
            // The extension is read from the generator-level key and falls back to ".png" when
            // empty. A missing leading dot is added, so "msk" is reported as ".msk".
            string maskFileExtension =
                Config.Cfg.GetString(mConfigKey, "MaskFileExtension");     // eg. "msk"
            if (maskFileExtension == null || maskFileExtension == "")
                    maskFileExtension = mDefaultExt;
            if(maskFileExtension[0] != '.')
                maskFileExtension = "." + maskFileExtension;
            sb.Append(indent);
            sb.Append("MaskFileExtension = ");
            sb.Append(maskFileExtension);
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("TraitType = CKeyTrait\n");
            // Doubling the indent nests the device lines one level deeper, so a four-space indent
            // becomes eight.
            indent += indent;
            sb.Append(indent);
            sb.Append("DeviceID = ");
            sb.Append(DeviceID);
            sb.Append("\n");
            // A fresh trait is built from current configuration for the summary. This throws if
            // the device key or its CKeyParameterFile is missing. The nested summary receives
            // indentCount + 1.
            IMaskGeneratorTrait trait = (IMaskGeneratorTrait)CreateTrait();
            sb.Append((trait as ISummarize).GetSummary(indentCount + 1));
            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Based on the configuration create the required trait for CKey device.
        /// </summary>
        ITrait CreateTrait()
        {
            // Precondition: the device key must exist under CameraList, otherwise no trait can be
            // built.
            if (!Cfg.KeyExists(mDeviceConfigKey))
                throw new ArgumentException("missing config data for " + mDeviceConfigKey);

            CKeyTrait trait = new CKeyTrait();
            // EnableLinearComposite:
            //      uses the device level or default to the mask generation level. This is not 
            //      be the EnableLinearComposite for the while workflow
            // No point to log anything if these is no EnableLinearComposite under neither
            // device nor the Mask Generation settings.
            if (Cfg.ValueExists(mDeviceConfigKey, "EnableLinearComposite"))
            {
                trait.EnableLinearComposite =
                    Cfg.GetBool(mDeviceConfigKey, "EnableLinearComposite", true);   // default is true, it is called "EnableLinearComposite"
            }
            else
            {
                trait.EnableLinearComposite =
                    Cfg.GetBool(mConfigKey, "EnableLinearComposite", true);
            }

            // The parameter file is mandatory. An empty or absent value throws rather than
            // producing a trait without it.
            string path = Cfg.GetString(mDeviceConfigKey, "CKeyParameterFile");
            if (!string.IsNullOrEmpty(path))
            {
                trait.CKeyParameterFile = PathAccessor.Qualify(path);
            }
            else
            {
                throw new ArgumentException("missing config data for "
                    + mDeviceConfigKey + "\\CKeyParameterFile");
            }

            // Decision table for the calibration file. If Dynamic is absent, a non-empty
            // CKeyCalibrationFile is used, otherwise dynamic calibration applies. If Dynamic is
            // true, calibration is dynamic even when a file is configured. If Dynamic is false,
            // CKeyCalibrationFile is read and must be non-empty.
            bool? isDynCal = null;
            if (Cfg.ValueExists(mDeviceConfigKey, "Dynamic"))
            {
                isDynCal = Cfg.GetBool(mDeviceConfigKey, "Dynamic");
            }
            string ckeyCalibrationFile;
            if (isDynCal == null)
            {
                // compatibility with ADK 3.0
                ckeyCalibrationFile = null;     // default to dynamic
                if (Cfg.ValueExists(mDeviceConfigKey, "CKeyCalibrationFile"))
                {
                    // For backward compatibility,
                    // allow CKeyCalibrationFile field to override Dynamic field
                    ckeyCalibrationFile =
                        Cfg.GetString(mDeviceConfigKey, "CKeyCalibrationFile");
                }

                if (string.IsNullOrEmpty(ckeyCalibrationFile))
                {
                    ckeyCalibrationFile = null;     // default to dynamic
                }
            }
            else if (isDynCal.Value)
            {
                ckeyCalibrationFile = null;         // default to dynamic, Dynamic flag was true
            }
            else
            {
                ckeyCalibrationFile = Cfg.GetString(mDeviceConfigKey, "CKeyCalibrationFile");
            }

            // A null value means dynamic calibration, so trait.CKeyCalibrationFile is left unset.
            // A non-null empty value can only come from the Dynamic=false branch, and it throws.
            if (ckeyCalibrationFile != null)        // non-dynamic
            {
                if (!string.IsNullOrEmpty(ckeyCalibrationFile))
                {
                    trait.CKeyCalibrationFile = PathAccessor.Qualify(ckeyCalibrationFile);
                }
                else
                {
                    throw new ArgumentException("missing config data for "
                        + mDeviceConfigKey + "\\CKeyCalibrationFile");
                }
            }

            return trait;
        }


        #region "internal implementation"

        /// <summary>
        /// Created lazily for the instance-side methods. The static worker methods cannot reach
        /// this field, so they receive their own LoggingHelper as a parameter.
        /// </summary>
        LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("CKeyMaskGenerator");
                }
                return mLog;
            }
        }

        /// <summary>
        /// Requests an 8-bit sRGB high-resolution chain from the renderable and passes it on. The
        /// transform is released in finally whether or not mask generation succeeds. A failure
        /// during release is only logged as a warning, so it does not replace an exception already
        /// being rethrown.
        /// </summary>
        [System.CLSCompliant(false)]
        public void DoGenerateMask(IRenderable renderable, string maskFilename, ITrait trait)
        {
            ITransform xform = null;
            try
            {
                xform = renderable.GetChain(ColorSpaceNames.Srgb8, ImageSize.HighRes, null);
                if (xform == null)
                {
                    Log.LogErr("IRenderable.GetChain returned NULL in CKeyMaskGenerator.DoGenerateMask(IRenderable, string, ITrait)");
                }
                DoGenerateMask(xform, maskFilename, trait);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in CKeyMaskGenerator.DoGenerateMask(IRenderable, string, ITrait): {0}", ex.ToString());
                throw;
            }
            finally
            {
                if (xform != null)
                {
                    try
                    {
                        xform.Release();
                    }
                    catch (Exception ex)
                    {
                        Log.LogWarn("Exception caught in CKeyMaskGenerator.DoGenerateMask(IRenderable, string, ITrait) when releasing ITransform: {0}", ex.ToString());
                    }
                    xform = null;
                }
            }
        }

        /// <summary>
        /// Extracts the Imx control name from the transform's inner object, which must implement
        /// either the analysis library's IImxTransform or the memory-source IImxSource. A null
        /// inner object, another type or an empty name is logged and returns normally, so no
        /// request is queued and no error reaches the caller.
        /// </summary>
        [System.CLSCompliant(false)]
        public void DoGenerateMask(ITransform xform, string maskFilename, ITrait trait)
        {
            try
            {
                if (xform == null)
                {
                    Log.LogErr("NULL ITransform in CKeyMaskGenerator.DoGenerateMask(ITransform, string, ITrait)");
                }
                object innerXform = xform.Xform;
                if (innerXform == null)
                {
                    Log.LogErr("ITransform.Xform returned null in CKeyMaskGenerator.DoGenerateMask(ITransform, string, ITrait)");
                    return;
                }

                string controlName = null;
                if (innerXform is IMXCKEYANALYSISOPERATIONCTRLLib.IImxTransform)
                {
                    controlName = (innerXform as IMXCKEYANALYSISOPERATIONCTRLLib.IImxTransform).ControlName();
                }
                else if (innerXform is IMXMEMORYSOURCECTRLLib.IImxSource)
                {
                    controlName = (innerXform as IMXMEMORYSOURCECTRLLib.IImxSource).ControlName();
                }
                else
                {
                    Log.LogErr("Object returned by ITransform.Xform in CKeyMaskGenerator.DoGenerateMask(ITransform, string, ITrait) is not an IImxTransform or IImxSource");
                    return;
                }
                if (controlName == null || controlName.Length == 0)
                {
                    Log.LogErr("ControlName in CKeyMaskGenerator.DoGenerateMask(ITransform, string, ITrait) is invalid");
                    return;
                }

                DoGenerateMask(controlName, maskFilename, trait);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in CKeyMaskGenerator.DoGenerateMask(ITransform, string, ITrait): {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Only a CKeyTrait is accepted; any other trait is logged and ignored without queuing a
        /// request.
        /// </summary>
        void DoGenerateMask(string controlName, string maskFilename, ITrait Trait)
        {
            GenerateMaskRequest request = null;
            try
            {
                CKeyTrait ckeyTrait = Trait as CKeyTrait;
                if (ckeyTrait == null)
                {
                    Log.LogErr("ITrait passed to DoGenerateMask(string, string, ITrait) is not a CKeyTrait");
                    return;
                }

                // create the background thread
                if (mGenerateMaskThread == null)
                {
                    // The worker starts on the first call. STA gives the COM controls a
                    // single-threaded apartment. IsBackground lets the process exit while the
                    // thread waits forever.
                    Thread thread = new Thread(CKeyMaskGeneratorThreadMain);
                    thread.Name = "CKeyMaskGeneratorThread";
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    mGenerateMaskThread = thread;
                }

                request = new GenerateMaskRequest(controlName, maskFilename, ckeyTrait);
                // The queue is shared with the worker thread, so the add happens under mLock
                // before mRequestReady wakes the worker.
                Monitor.Enter(mLock);
                try
                {
                    mRequestQueue.Add(request);
                }
                finally
                {
                    Monitor.Exit(mLock);
                }
                mRequestReady.Set();

                // Waits in 200 ms slices and calls DoEvents between them, so the calling thread
                // keeps dispatching window messages while the worker renders.
                while (!request.RequestDone.WaitOne(200, false))
                {
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised in this method itself are only logged. Worker failures instead
                // arrive through request.Error and are rethrown below.
                Log.LogErr("Exception caught in CKeyMaskGenerator.DoGenerateMask(string, string, ITrait): {0}", ex.ToString());
            }
            finally
            {
                // request object may be accessed by background thread, don't delete unless it's done
                if (request != null)
                    request.Cleanup();
            }
            // The worker's exception becomes the inner exception, and the message names the mask
            // file that failed.
            if (request != null && request.Error != null)
                throw new Exception("CKeyMaskGenerator failed to generate the mask " + maskFilename, request.Error);
        }

        /// <summary>
        /// Each Create method sets its field to null first, so a failed construction leaves null
        /// behind and the matching Hookup skips that control. Errors are logged, not thrown. All of
        /// them run on the worker thread.
        /// </summary>
        static void CreateCKeyAnalysisXform(LoggingHelper log)
        {
            try
            {
                mCKeyAnalysisXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxCKeyAnlysisOperation");
                mCKeyAnalysisXform = new ImxCKeyAnalysisOperation();
                mCKeyAnalysisXform.Label = "CKeyMaskGenerator.CKeyAnalysis";
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxCKeyAnalysisOperation: {0}", ex.ToString());
            }
        }
        static void CreateCKeyChromaCutXform(LoggingHelper log)
        {
            try
            {
                mChromaCutXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxCKeyChromaCutOperation");
                mChromaCutXform = new ImxCKeyChromaCutOperation();
                mChromaCutXform.Label = "CKeyMaskGenerator.CKeyChromaCut";
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxCKeyChromaCutOperation: {0}", ex.ToString());
            }
        }
        static void CreatePngSinkXform(LoggingHelper log)
        {
            try
            {
                mPngSinkXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxPngImageSink");
                mPngSinkXform = new ImxPngImageSink();
                mPngSinkXform.Label = "CKeyMaskGenerator.PngSink";
                // Apply Reduced image
                if (mPngSinkXform is IImxPngImageSink2)
                {
                    // Applied only when the control also implements IImxPngImageSink2.
                    // ReducedResImage defaults to 0 and AntiAliasLevel to 0.5, both read from the
                    // generator key's PngSettings subkey.
                    double reduceRes =
                        Cfg.GetDouble(mConfigKey + @"\PngSettings",
                            "ReducedResImage", 0);
                    double antiAliasLevel =
                        Cfg.GetDouble(mConfigKey + @"\PngSettings",
                            "AntiAliasLevel", 0.5);
                    (mPngSinkXform as IImxPngImageSink2).ReducedResImage = reduceRes;
                    (mPngSinkXform as IImxPngImageSink2).AntiAliasLevel = antiAliasLevel;
                }
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxPngImageSink: {0}", ex.ToString());
            }
        }
        static void CreateMemSourceXform(LoggingHelper log)
        {
            try
            {
                mMemSrcXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxMemorySource");
                mMemSrcXform = new ImxMemorySource();
                mMemSrcXform.Label = "CKeyMaskGenerator.MemorySrc";
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxMemorySource: {0}", ex.ToString());
            }
        }
        static void CreateMemSinkXform(LoggingHelper log)
        {
            try
            {
                mMemSinkXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxMemorySink");
                mMemSinkXform = new ImxMemorySink();
                mMemSinkXform.Label = "CKeyMaskGenerator.MemorySink";
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxMemorySink: {0}", ex.ToString());
            }
        }
        static void CreateNopXform(LoggingHelper log)
        {
            try
            {
                mNopXform = null;
                log.LogInfo("Background CKeyMaskGenerator Thread Is Creating The ImxNopOperation");
                mNopXform = new ImxNopOperation();
                mNopXform.Label = "CKeyMaskGenerator.Nop";
            }
            catch (Exception ex)
            {
                log.LogErr("Exception caught when creating ImxNopOperation: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// The worker loops forever. It waits on mRequestReady in 500 ms slices and pumps messages
        /// so Imx events are dispatched. Once signalled, it drains the whole queue oldest-first.
        /// Several Set calls on an AutoResetEvent can collapse into one wake-up, and draining
        /// ensures no queued request is left behind.
        /// </summary>
        static void CKeyMaskGeneratorThreadMain()
        {
            LoggingHelper log = new LoggingHelper("CKeyMaskGenerator");
            while (true)
            {
                log.LogInfo("Background CKeyMaskGenerator Thread Is Waiting For Work");
                while (!mRequestReady.WaitOne(500, false))
                {
                    Application.DoEvents();	// Need to do this to ensure that IMX events are dispatched.
                }

                // req is reset to null after each request, so a null after the locked check means
                // the queue is empty and the loop returns to waiting.
                GenerateMaskRequest req = null;
                while (true)
                {
                    Monitor.Enter(mLock);
                    try
                    {
                        if (mRequestQueue.Count > 0)
                        {
                            req = mRequestQueue[0];
                            mRequestQueue.RemoveAt(0);
                        }
                    }
                    finally
                    {
                        Monitor.Exit(mLock);
                    }
                    if (req == null)
                        break;

                    ProcessGenerateMaskRequest(req, log);
                    // dispose the interop objects
                    req = null;
                }
            }
        }

        /// <summary>
        /// Runs entirely on the worker thread. It reuses the static controls, rewires their sources
        /// for this request, and always signals RequestDone whether rendering succeeded or failed.
        /// </summary>
        static void ProcessGenerateMaskRequest(GenerateMaskRequest req, LoggingHelper log)
        {
            log.LogInfo("Background GenerateMask Thread Is Starting A Request");

            try
            {
                HookupCKeyAnalysis(req, log);

                bool doDynamicCal = true;
                string tagSource = null;
                object ckeyCalibrationInfo = null;

                // A calibration object already held by the trait is handed to the analysis
                // control, and dynamic calibration is skipped. Leftover calibration info from a
                // previous request is cleared first.
                if (mCKeyAnalysisXform != null)
                {
                    mCKeyAnalysisXform.ClearCalibrationInfo();
                    ckeyCalibrationInfo = req.CKeyParms.GetCKeyCalibrationObj();
                    if (ckeyCalibrationInfo != null)
                    {
                        // If there is calibration info available, we don't need to do dynamic calibration
                        // If there is no calibration info available, we'll create it in the background
                        doDynamicCal = false;
                        mCKeyAnalysisXform.CKeyCalibrationInfo = ckeyCalibrationInfo;
                    }
                    mCKeyAnalysisXform.ParameterFileName = req.CKeyParms.CKeyParameterFile;
                }
                // Dynamic path: the analysis output is rendered into a one-channel memory sink
                // sized from the analysis resolution. The sink's image handle then feeds a memory
                // source marked as alpha. A nop stage overrides size and unit with the analysis
                // physical dimensions, so the chroma cut and PNG sink read this calibrated image
                // as their tag source.
                if (doDynamicCal)
                {
                    // We need the result of dynamic calibration, therefore we need
                    // to render the CKey before greyscale analysis.
                    HookupMemSink(mCKeyAnalysisXform, req, log);

                    int imgWidth = mCKeyAnalysisXform.GetHorzResolution(0, 0);
                    int imgHeight = mCKeyAnalysisXform.GetVertResolution(0, 0);
                    mMemSinkXform.ImageWidth = imgWidth;
                    mMemSinkXform.ImageHeight = imgHeight;
                    mMemSinkXform.Channels = 1;
                    try
                    {
                        mMemSinkXform.Render();
                    }
                    catch (Exception ex)
                    {
                        // The rethrown exception carries only the text of the original, not the
                        // original as an inner exception.
                        throw new Exception("Render for Dynamic Calibration failed : " + ex.ToString());
                    }

                    HookupMemSrc(mMemSinkXform, req, log);	// add photo size
                    mMemSrcXform.ImageWidth = mMemSinkXform.ImageWidth;
                    mMemSrcXform.ImageHeight = mMemSinkXform.ImageHeight;
                    mMemSrcXform.Channels = mMemSinkXform.Channels;
                    mMemSrcXform.ColorSpace = IMXMEMORYSOURCECTRLLib.ImxColorSpace.IMX_COLORSPACE_ALPHA;

                    HookupNop(mMemSrcXform.ControlName(), req, log);
                    mNopXform.ImageWidth = mCKeyAnalysisXform.GetWidth(0);
                    mNopXform.ImageHeight = mCKeyAnalysisXform.GetHeight(0);
                    mNopXform.UnitOfMeasure = mCKeyAnalysisXform.GetUnit(0);
                    mNopXform.OverrideImageSize = true;

                    tagSource = mNopXform.ControlName();
                    // The analysis control produced calibration info during this render, and it is
                    // read back here for the chroma cut.
                    ckeyCalibrationInfo = mCKeyAnalysisXform.CKeyCalibrationInfo;
                }
                else   // not doing dynamic calibration, CKeyAnalysisXform is the tag source for ImxCKeyChromaCut directly
                {
                    tagSource = mCKeyAnalysisXform.ControlName();
                }

                HookupChromaCut(tagSource, req, log);
                // The chroma cut receives the calibration info in both paths. After a dynamic run,
                // the info is also stored on the trait through SetCKeyCalibrationObj.
                if (ckeyCalibrationInfo != null)
                {
                    IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup setup = mChromaCutXform as IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup;
                    setup.CKeyCalibrationInfo = ckeyCalibrationInfo;
                    if (doDynamicCal)
                    {
                        req.CKeyParms.SetCKeyCalibrationObj(ckeyCalibrationInfo);
                    }
                    // We do not have to Release, when we are going to null
                    ckeyCalibrationInfo = null;

                }

                (mChromaCutXform as IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup).CKeyParameterFileName = req.CKeyParms.CKeyParameterFile;

                // The PNG sink takes the chroma cut as its image and the same tag source as the
                // chroma cut. StatusOK is called before Render writes the file named in the
                // request.
                HookupPngSink(mChromaCutXform.ControlName(), tagSource, req, log);
                mPngSinkXform.Filename = req.MaskFilename;

                mPngSinkXform.StatusOK();
                mPngSinkXform.Render();
            }
            catch (Exception ex)
            {
                // The exception is kept on the request rather than rethrown, so the worker thread
                // survives and the waiting caller rethrows it.
                log.LogErr("Exception caught in CKeyMaskGenerator.ProcessRequest: {0}", ex.ToString());
                req.Error = ex;
            }
            finally
            {
                // Calibration info is cleared and sources are disconnected after every request,
                // successful or not. This leaves the shared controls unbound before the next
                // request rewires them.
                if (mCKeyAnalysisXform != null)
                    mCKeyAnalysisXform.ClearCalibrationInfo();
                if (mChromaCutXform != null)
                    (mChromaCutXform as IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup).ClearCalibrationInfo();
                // Always try to set these to NULL so there are no circular references when the controls get disposed
                if(mPngSinkXform != null)
                    mPngSinkXform.ImageSource = null;
                if (mMemSinkXform != null)
                    mMemSinkXform.ImageSource = null;
                if (mMemSrcXform != null)
                    mMemSrcXform.ImageHandle = 0;   // Set to HV_NULL
            }

            // Signalled outside the try so the caller wakes on both success and failure. It must
            // happen after Error is assigned, because the caller reads Error once the wait ends.
            if (req.RequestDone != null)
            {
                req.RequestDone.Set();
            }

            log.LogInfo("Background CKeyMaskGenerator Thread Has Completed A Request");
        }

        /// <summary>
        /// Every Hookup method follows this pattern: create the control lazily, connect its input,
        /// and on a COMException with this one specific error code recreate the control and retry
        /// once. Any other exception, or a second failure, propagates to
        /// ProcessGenerateMaskRequest.
        /// </summary>
        static void HookupCKeyAnalysis(GenerateMaskRequest req, LoggingHelper log)
        {
            if (mCKeyAnalysisXform == null)
            {
                CreateCKeyAnalysisXform(log);
            }
            if (mCKeyAnalysisXform != null)
            {
                try
                {
                    mCKeyAnalysisXform.ImageSource = req.ControlName;
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    // If this error occurs, it means that a previous IMX control is no longer connected to
                    // the IMX framwork -- we are at the mercy of the IMX framework at this point.
                    // Perhaps the same object was used in a previous request and is releasing its hold
                    // on the underlying source in the IMX framework. This could be due to the fact that
                    // the COM object was held during a period where no calls were made to it.
                    // This must be debugged by IMX.
                    // The only workaround remains catch the error when it happens,
                    // recreate the object and proceed.
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;
                    // Setting other objects from the pool may work though
                    log.LogWarn("ImxCKeyAnalysis::put_ImageSource failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreateCKeyAnalysisXform(log);
                    if (mCKeyAnalysisXform != null)
                    {
                        mCKeyAnalysisXform.ImageSource = req.ControlName;
                    }
                }
            }
        }
        /// <summary>
        /// The chroma cut reads the original image from the request's control and its tags from
        /// analysisInput. That input is the analysis control, or the nop stage after dynamic
        /// calibration.
        /// </summary>
        static void HookupChromaCut(string analysisInput, GenerateMaskRequest req, LoggingHelper log)
        {
            if (mChromaCutXform == null)
            {
                CreateCKeyChromaCutXform(log);
            }
            if (mChromaCutXform != null)
            {
                try
                {
                    mChromaCutXform.ImageSource = req.ControlName;
                    mChromaCutXform.TagSource = analysisInput;
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;

                    log.LogWarn("ImxCKeyChromaCut::put_ImageSource failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreateCKeyChromaCutXform(log);
                    if (mChromaCutXform != null)
                    {
                        mChromaCutXform.ImageSource = req.ControlName;
                        mChromaCutXform.TagSource = analysisInput;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the other stages, the PNG sink's image source is the chroma cut, not the original
        /// control.
        /// </summary>
        static void HookupPngSink(string chromaCut, string tagSrc, GenerateMaskRequest req, LoggingHelper log)
        {
            if (mPngSinkXform == null)
            {
                CreatePngSinkXform(log);
            }
            if (mPngSinkXform != null)
            {
                try
                {
                    mPngSinkXform.ImageSource = chromaCut;
                    mPngSinkXform.TagSource = tagSrc;
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;

                    log.LogWarn("ImxPngImageSink::put_ImageSource failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreatePngSinkXform(log);
                    if (mPngSinkXform != null)
                    {
                        mPngSinkXform.ImageSource = chromaCut;
                        mPngSinkXform.TagSource = tagSrc;
                    }
                }
            }
        }
        // Connect a mem sink to xform
        static void HookupMemSink(IMXCKEYANALYSISOPERATIONCTRLLib.IImxTransform xform, GenerateMaskRequest req, LoggingHelper log)
        {
            // Connects the memory sink to the analysis control's output so the analysis can be
            // rendered into memory for dynamic calibration.
            if (mMemSinkXform == null)
            {
                CreateMemSinkXform(log);
            }
            if (mMemSinkXform != null)
            {
                try
                {
                    mMemSinkXform.ImageSource = xform.ControlName();
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;

                    log.LogWarn("ImxMemorySink::put_ImageSource failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreateMemSinkXform(log);
                    if (mMemSinkXform != null)
                    {
                        mMemSinkXform.ImageSource = xform.ControlName();
                    }
                }
            }
        }
        // Connect mem src to iimxsink
        static void HookupMemSrc(IMXMEMORYSINKCTRLLib.IImxMemorySink memSink, GenerateMaskRequest req, LoggingHelper log)
        {
            // The memory source is linked by image handle rather than control name, so the sink
            // must already have rendered before this call.
            if (mMemSrcXform == null)
            {
                CreateMemSourceXform(log);
            }
            if (mMemSrcXform != null)
            {
                try
                {
                    mMemSrcXform.ImageHandle = memSink.ImageHandle;
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;

                    log.LogWarn("ImxMemorySource::put_ImageHandle failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreateMemSourceXform(log);
                    if (mMemSrcXform != null)
                    {
                        mMemSrcXform.ImageHandle = memSink.ImageHandle;
                    }
                }
            }
        }
        /// <summary>
        /// The nop stage reads from the memory source's control name; its size fields are set by
        /// the caller after hookup.
        /// </summary>
        static void HookupNop(string input, GenerateMaskRequest req, LoggingHelper log)
        {
            if (mNopXform == null)
            {
                CreateNopXform(log);
            }
            if (mNopXform != null)
            {
                try
                {
                    mNopXform.ImageSource = input;
                }
                catch (Exception ex)
                {
                    COMException comex = ex as COMException;
                    if (comex == null || comex.ErrorCode != -2147220997)
                        throw;

                    log.LogWarn("ImxNopOperation:put_ImageSource failed with error code {0} -- " +
                        "this may be the mysterious \"idle COM object goes away problem\" -- will create " +
                        "a new IMX control and try again",
                        comex.ErrorCode);
                    CreateNopXform(log);
                    if (mNopXform != null)
                    {
                        mNopXform.ImageSource = input;
                    }
                }
            }
        }

        /// <summary>
        /// Calls ReleaseComObject until the reference count reaches zero, swallows any exception,
        /// and always nulls the caller's reference.
        /// </summary>
        static void Release(ref object comObj)
        {
            if (comObj != null)
            {
                try
                {
                    while (true)
                    {
                        if (Marshal.ReleaseComObject(comObj) <= 0)
                            break;
                    }
                }
                catch { }
                comObj = null;
            }
        }

        #endregion


        #region data...

        /// <summary>
        /// The generator ID also forms the generator-level config key below.
        /// </summary>
        static string mGeneratorID = "CKeyMaskGenerator";
        // config key to mask generator ID, e.g. "MaskGeneratorConfig\MaskGeneratorIDs\CKeyMaskGenerator"
        static string mConfigKey =
            @"MaskGeneratorConfig\MaskGeneratorIDs\" + mGeneratorID;
        /// <summary>
        /// Every mask file GenerateMask produces gets this extension.
        /// </summary>
        static string mDefaultExt = ".png";

        // thread stuff
        static Thread mGenerateMaskThread = null;


        // IMX operations
        static IImxCKeyAnalysisOperation2 mCKeyAnalysisXform = null;
        /// <summary>
        /// These controls are static, so one set is shared by all instances. They are created,
        /// wired and rendered only from the worker thread's call chain.
        /// </summary>
        static IImxCKeyChromaCutOperation mChromaCutXform = null;
        static IImxPngImageSink mPngSinkXform = null;
        static IImxMemorySource mMemSrcXform = null;
        static IImxMemorySink mMemSinkXform = null;
        static IImxNopOperation mNopXform = null;

        // queue of requests
        static object mLock = new object();
        /// <summary>
        /// Callers add to the queue and the worker removes from it; both sides lock mLock.
        /// </summary>
        static List<GenerateMaskRequest> mRequestQueue = new List<GenerateMaskRequest>();
        /// <summary>
        /// Auto-reset, so each wait consumes one signal. The worker's drain loop covers requests
        /// whose signals merged into one.
        /// </summary>
        static AutoResetEvent mRequestReady = new AutoResetEvent(false);

        /// <summary>
        /// Shared between the calling thread and the worker. The worker writes Error and sets
        /// RequestDone; the caller reads Error only after RequestDone fires.
        /// </summary>
        class GenerateMaskRequest
        {
            public string ControlName;
            public AutoResetEvent RequestDone;
            public string MaskFilename;
            public CKeyTrait CKeyParms;
            public Exception Error;
            public GenerateMaskRequest(string controlName, string maskFilename, CKeyTrait ckeyParms)
            {
                // Each request gets its own event, so concurrent callers wake only for their own
                // request.
                RequestDone = new AutoResetEvent(false);

                // make local copies
                MaskFilename = maskFilename;
                ControlName = controlName;
                CKeyParms = ckeyParms;
            }

            // Clean up after the background thread is done with us
            public void Cleanup()
            {
                if (RequestDone != null)
                {
                    RequestDone.Close();
                }
            }
        }

        /// <summary>
        /// Backing field for the lazily created Log property, held per instance.
        /// </summary>
        LoggingHelper mLog = null;

        #endregion
    }
}
