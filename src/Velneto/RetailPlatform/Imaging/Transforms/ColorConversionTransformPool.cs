/*
 * Keeps a process-wide cache of embedded-profile color conversion transforms, keyed by source ID,
 * so later images from the same source can reuse a configured ICC combine object. Both public
 * methods take one static lock and call Setup, which reads configuration once and creates the
 * empty pool. CheckOut returns a cached entry when its count is exactly one; otherwise GetNewXform
 * builds a transform from TransformPool, which is filed and evicts the earliest-filed entry when
 * the pool is full. Flush releases every cached entry and empties both collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class ColorConversionTransformPool
    {
        // these fields are used to configure the xforms in the pool
        private static int mMaxPoolSize = -1;
        private static string mXformName = null;
        /// <summary>
        /// Guards every static field. CheckOut and Flush hold it for their whole body, and Setup,
        /// FixUpTheProfilePath and GetNewXform are only called while it is held.
        /// </summary>
        private static object mLock = new object();

        // this is used to configure all checked-in xforms
        private static string mOutputProfilePath = null;
        // these are used to configure each checked-out xform
        private static IMXICCCOMBINECTRLLib.ImxIccProfileType mInProfileType;
        private static IMXICCCOMBINECTRLLib.ImxIccProfileIntent mInProfileIntent;
        private static IMXICCCOMBINECTRLLib.ImxIccProfileType mOutProfileType;
        private static IMXICCCOMBINECTRLLib.ImxIccProfileIntent mOutProfileIntent;
        private static IMXICCCOMBINECTRLLib.ImxColorSpace mOutColorSpace;
        private static IMXICCCOMBINECTRLLib.ImxDataType mOutDataType;

        // the xform pool
        private static Hashtable mXforms = null;
        /// <summary>
        /// Source IDs in the order they were filed; index 0 is evicted first. Reusing an entry does
        /// not move its key.
        /// </summary>
        private static ArrayList mChronologicalKeys = null;

        /// <summary>
        /// Also acts as the run-once flag for Setup: non-null means configuration has already been
        /// attempted.
        /// </summary>
        private static LoggingHelper mLog = null;
        private static bool mIgnoreBadProfiles = false;

        public static ITransform CheckOut (int sourceID, string inputProfilePath)
        {
            lock (mLock)
            {
                Setup();

                // if the pool size is less than zero, then we're not using a pool,
                // and we're supposed to act like a pure transform factory
                bool usePool = (mMaxPoolSize > 0);
                if (mXforms != null)
                {
                    ITransform xform = mXforms[sourceID] as ITransform;
                    if (xform != null)
                    {
                        // An entry already exists for this ID, so a new object is never filed over
                        // it, even when the cached one is in use.
                        usePool = false;
                        // Only an entry whose count is exactly one is reused. For example, an
                        // entry at count 1 is returned at count 2, and a second CheckOut for the
                        // same ID before release sees 2 and gets a new transform that is not
                        // filed.
                        if (1 == xform.ReferenceCount)
                        {
                            FixUpTheProfilePath(xform, inputProfilePath);
                            xform.AddRef();
                            return xform;
                        }
                    }
                }
                else
                {
                    // there is no pool to file a new xform in
                    usePool = false;
                }

                ITransform newXform = GetNewXform(inputProfilePath);
                if (usePool && (newXform != null))
                {
                    // removed the least-recently-used (LRU) xform
                    if (mXforms.Count >= mMaxPoolSize)
                    {
                        // get the source ID for the least-recently-used xform
                        int qToRemove = (int)mChronologicalKeys[0];
                        // remove the source ID
                        mChronologicalKeys.RemoveAt(0);
                        // get the LR used
                        ITransform oldXform = (mXforms[qToRemove] as ITransform);
                        // remove from the xform pool
                        mXforms.Remove(qToRemove);
                        // Drops the reference that was taken when the evicted transform was filed.
                        if (oldXform != null)
                        {
                            oldXform.Release();
                        }
                    }

                    // filed the new xform in the pool

                    newXform.AddRef();
                    // The AddRef above is the pool's own reference, separate from the one returned
                    // to the caller. The key goes to the end of the eviction order.
                    mChronologicalKeys.Add(sourceID);
                    mXforms[sourceID] = newXform;
                }
                return newXform;
            }
        }
        /// <summary>
        /// Points a reused ICC combine object at a new input profile, switching caching off around
        /// the change as GetNewXform does. The same path, or an object that is not ICC, leaves it
        /// untouched. Exceptions are swallowed so the reused transform is still returned.
        /// </summary>
        private static void FixUpTheProfilePath(ITransform xform, string inputProfilePath)
        {
            try
            {
                IMXICCCOMBINECTRLLib.IImxICCCombineAgg iccXform = xform.Xform as IMXICCCOMBINECTRLLib.IImxICCCombineAgg;
                if (iccXform == null)
                {
                    return;
                }
                if (iccXform.ProfilePath0 == inputProfilePath)
                {
                    return;
                }

                iccXform.CacheProfiles = false;
                iccXform.ProfilePath0 = inputProfilePath;
                iccXform.CacheProfiles = true;
            }
            catch (Exception)
            {
            }
        }

        public static void Flush ()
        {
            lock (mLock)
            {
                Setup();
                if (mXforms == null)
                {
                    // nothing to dump
                    return;
                }
                // Each release is guarded separately so one failing entry does not stop the rest.
                // Both collections are cleared afterwards either way.
                foreach (DictionaryEntry xform in mXforms)
                {
                    try
                    {
                        ITransform xf = (ITransform)xform.Value;
                        xf.Release();
                    }
                    catch (Exception e)
                    {
                        mLog.LogErr("EXCEPTION in ColorConversionTransformPool.Flush: {0}", e.ToString());
                    }
                }
                mChronologicalKeys.Clear();
                mXforms.Clear();
            }
        }

        /// <summary>
        /// read in the transform parameters and create the xform pool
        /// </summary>
        private static void Setup()
        {
            // mLog is set before the try, so Setup runs only once even if reading configuration
            // throws. Fields not read by then keep their defaults; for example, mMaxPoolSize stays
            // -1, which turns filing off.
            if (null != mLog)
            {
                return;
            }

            mLog = new LoggingHelper("ColorConversionTransformPool");
            mLog.LogInfo("Setting up ColorConversionTransformPool");
            try
            {
                mChronologicalKeys = new ArrayList();
                mXforms = new Hashtable();

                // A size of zero or less makes CheckOut a plain factory that files nothing. The
                // default is 10.
                mMaxPoolSize = Cfg.GetInt("Transforms", "EmbeddedProfilePoolSize", 10);
                mXformName = Cfg.GetString("Transforms", "EmbeddedProfileConversionXform");
                mIgnoreBadProfiles = Cfg.GetBool("InputTypes", "IgnoreBadEmbeddedProfiles", false);

                // The configured transform's input and output color spaces select the
                // ColorSpaceConversion sections that supply profile types, intents and the output
                // profile path.
                string key = "Transforms\\" + mXformName;
                string inColorSpaceString = Cfg.GetString(key, "InputColorSpaces");
                string outColorSpaceString = Cfg.GetString(key, "OutputColorSpace");

                key = "ColorSpaceConversion\\" + inColorSpaceString + "\\FromConversion";
                mInProfileType = (IMXICCCOMBINECTRLLib.ImxIccProfileType)Cfg.GetInt(key, "ProfileType");
                mInProfileIntent = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)Cfg.GetInt(key, "ProfileIntent");

                key = "ColorSpaceConversion\\" + outColorSpaceString + "\\ToConversion";
                mOutputProfilePath = PathAccessor.Qualify(Cfg.GetString(key, "ProfilePath"));
                mOutProfileType = (IMXICCCOMBINECTRLLib.ImxIccProfileType)Cfg.GetInt(key, "ProfileType");
                // Without its own ProfileIntent, the output side reuses the input intent.
                mOutProfileIntent = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)Cfg.GetInt(key, "ProfileIntent", (int)mInProfileIntent);
                mOutColorSpace = (IMXICCCOMBINECTRLLib.ImxColorSpace)Cfg.GetInt(key, "ImxColorSpace");
                mOutDataType = (IMXICCCOMBINECTRLLib.ImxDataType)Cfg.GetInt(key, "ImxDataType");
            }
            catch (Exception e)
            {
                mLog.LogErr("EXCEPTION in ColorConversionTransformPool.Setup: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Checks out a fresh ICC combine transform and configures it: the input profile in slot 0,
        /// the configured output profile in slot 1, plus output color space and data type. On any
        /// exception the checkout is released and null is returned.
        /// </summary>
        private static ITransform GetNewXform(string inputProfilePath)
        {
            if (inputProfilePath == null)
            {
                mLog.LogErr("Null profile path passed to ColorConversionTransformPool.GetNewXform");
                return null;
            }
            mLog.LogInfo("Executing ColorConversionTransformPool.GetNewXform(\"{0}\")", inputProfilePath);

            ITransform transform = null;

            try
            {
                transform = TransformPool.CheckOut(mXformName);
                if (null == transform)
                {
                    mLog.LogErr("While in ColorConversionTransformFactory.GetNewXform, TransformPool.CheckOut(\"{0}\") returned null",
                        (mXformName == null) ? "null-string" : mXformName);
                    return null;
                }

                IMXICCCOMBINECTRLLib.IImxICCCombineAgg agg = (IMXICCCOMBINECTRLLib.IImxICCCombineAgg)(transform.Xform);
                // Caching stays off while the profiles and settings change and is turned back on
                // only after all of them are set.
                agg.CacheProfiles = false;
                agg.ProfilePath0 = inputProfilePath;
                agg.ProfileType0 = mInProfileType;
                agg.ProfileIntent0 = mInProfileIntent;
                agg.ProfilePath1 = mOutputProfilePath;
                agg.ProfileType1 = mOutProfileType;
                agg.ProfileIntent1 = mOutProfileIntent;
                agg.ColorSpace = mOutColorSpace;
                agg.DataType = mOutDataType;
                agg.CacheProfiles = true;

                // The ignore-bad-profiles option exists only on the newer interface; objects
                // without it skip this step.
                if (agg is IMXICCCOMBINECTRLLib.IImxICCCombineAgg3)
                {
                    ((IMXICCCOMBINECTRLLib.IImxICCCombineAgg3)agg).IgnoreBadProfiles = mIgnoreBadProfiles;
                }
            }
            catch (Exception e)
            {
                mLog.LogErr("EXCEPTION in ColorConversionTransformPool.GetNewXform(\"{0}\"): {1}", inputProfilePath, e.ToString());
                
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
            return transform;
        }
    }
}
