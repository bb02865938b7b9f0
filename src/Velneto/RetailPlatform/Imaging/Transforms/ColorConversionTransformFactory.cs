/*
 * Builds and configures color-conversion imaging transform objects from configuration. Init picks
 * one of two setups. If a "Transforms\<label>" key exists, it reads up to four profile slots, plus
 * LUT and pixel-range settings, from the Setup subkey. Otherwise it parses the label as
 * "<src>-to-<dst>", filling slot 0 from the source's FromConversion key and slot 1 from the
 * destination's ToConversion key. CreateNewTransform later reads those fields: it returns a no-op
 * operation when both profile paths match, and otherwise configures the object the base class
 * creates as either a LUT operation or an ICC combiner. Init must run before any transform is
 * created, since until then the fields hold only -1 and empty-string sentinels.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// This is a transform factory for generic color conversion (as opposed to factories
	/// that push a CPC through, but produce an unrelated color conversion pipeline).  
	/// 
	/// If the label has its own "Transforms\&lt;label&gt;" config key, the factory is
	/// initialized by the base class, and up to four profiles (ProfilePath0..3 with their
	/// ProfileType and ProfileIntent), the IMX color space and data type, a LUT filename
	/// and the min/max pixel values are read from "Transforms\&lt;label&gt;\Setup".
	/// Profiles with an empty path are not initialized.
	/// 
	/// Otherwise the label must be composed of a source color space and a destination
	/// color space joined by "-to-", and the transform will be initialized as follows:
	/// 
	/// source profile == [ColorSpaceConversion\<SrcColorSpace>\FromConversion]ProfilePath
	/// source intent == [ColorSpaceConversion\<SrcColorSpace>\FromConversion]ProfileIntent
	/// 
	/// dest profile == [ColorSpaceConversion\<DstColorSpace>\ToConversion]ProfilePath
	/// dest intent == [ColorSpaceConversion\<DstColorSpace>\ToConversion]ProfileIntent
	/// 
	/// If the source and destination profiles are the same, a no-op transform is created.
	/// </summary>
	public class ColorConversionTransformFactory : SimpleTransformFactory
	{
		/// <summary>
		/// Set only by the label-parsing branch of Init, when the source and destination profile
		/// paths are equal. It makes CreateNewTransform skip the base class and create a no-op
		/// operation instead.
		/// </summary>
		protected bool mUseNoOp;
		/// <summary>
		/// There are four profile slots, each made of a path, a type and an intent. A slot whose
		/// path is empty is never passed to the combiner, so an unused slot can keep its -1 type
		/// and intent.
		/// </summary>
		protected string mProfile0Path;
		protected int mProfile0Type;
		protected Int32 mProfile0Intent;
		protected string mProfile1Path;
		protected int mProfile1Type;
		protected Int32 mProfile1Intent;
		protected string mProfile2Path;
		protected int mProfile2Type;
		protected Int32 mProfile2Intent;
		protected string mProfile3Path;
		protected int mProfile3Type;
		protected Int32 mProfile3Intent;
		/// <summary>
		/// Color space and data type are passed to both the LUT and the combiner objects. The
		/// label-parsing branch requires both to be non-negative.
		/// </summary>
		protected int mImxColorSpace;
		protected Int32 mImxDataType;
		/// <summary>
		/// Used only when the created object is a LUT operation, and read only from an explicit
		/// Setup key; the label-parsing branch leaves it empty.
		/// </summary>
		protected string mLutFilename;
		protected int mMinPixelValue;	// Min color space value
		protected int mMaxPixelValue;	// Max color space value


        /// <summary>
        /// Every numeric setting starts at -1 and every path at "". These are the same defaults
        /// Init passes to Cfg, so a negative value or an empty path means the setting was not
        /// configured.
        /// </summary>
        public ColorConversionTransformFactory()
        {
            mUseNoOp = false;
            mProfile0Path = "";
            mProfile0Type = -1;
            mProfile0Intent = -1;
            mProfile1Path = "";
            mProfile1Type = -1;
            mProfile1Intent = -1;
            mProfile2Path = "";
            mProfile2Type = -1;
            mProfile2Intent = -1;
            mProfile3Path = "";
            mProfile3Type = -1;
            mProfile3Intent = -1;
            mImxColorSpace = -1;
            mImxDataType = -1;
            mLutFilename = "";
            mMinPixelValue = -1;
            mMaxPixelValue = -1;
        }

        public override void Init(string label)
        {
            // An explicit transform entry takes precedence over parsing the label, even when the
            // label also contains "-to-".
            if (Cfg.KeyExists("Transforms\\" + label))
            {
                base.Init(label);

                // Cleared in both branches. Here it comes after base.Init, so nothing that call
                // assigns to it is kept.
                mPersister = null;
                string c = "Transforms\\" + label + "\\" + "Setup";
                // Nothing is validated in this branch. Missing keys leave -1 or an empty path, and
                // slots with an empty path are later skipped when the combiner is configured.
                mProfile0Path = PathAccessor.Qualify(Cfg.GetString(c, "ProfilePath0", ""));
                mProfile0Type = Cfg.GetInt(c, "ProfileType0", -1);
                mProfile0Intent = Cfg.GetInt(c, "ProfileIntent0", -1);
                mProfile1Path = PathAccessor.Qualify(Cfg.GetString(c, "ProfilePath1", ""));
                mProfile1Type = Cfg.GetInt(c, "ProfileType1", -1);
                mProfile1Intent = Cfg.GetInt(c, "ProfileIntent1", -1);
                mProfile2Path = PathAccessor.Qualify(Cfg.GetString(c, "ProfilePath2", ""));
                mProfile2Type = Cfg.GetInt(c, "ProfileType2", -1);
                mProfile2Intent = Cfg.GetInt(c, "ProfileIntent2", -1);
                mProfile3Path = PathAccessor.Qualify(Cfg.GetString(c, "ProfilePath3", ""));
                mProfile3Type = Cfg.GetInt(c, "ProfileType3", -1);
                mProfile3Intent = Cfg.GetInt(c, "ProfileIntent3", -1);
                mImxColorSpace = Cfg.GetInt(c, "ImxColorSpace", -1);
                mImxDataType = Cfg.GetInt(c, "ImxDataType", -1);
                mLutFilename = PathAccessor.Qualify(Cfg.GetString(c, "LutFilename", ""));
                mMinPixelValue = Cfg.GetInt(c, "MinPixelValue", -1);
                mMaxPixelValue = Cfg.GetInt(c, "MaxPixelValue", -1);

                // Explicit setup never uses the no-op transform, even if two slots share a path.
                mUseNoOp = false;
            }
            else
            {
                // IndexOf finds the first "-to-". So "A-to-B" gives source "A" and destination
                // "B", while "A-to-B-to-C" gives source "A" and destination "B-to-C".
                int i = label.IndexOf("-to-");
                if (i < 0)
                {
                    string s = String.Format("The label \"{0}\" is not acceptable for a color conversion transform, because it is not of the form \"<srccolorspace>-to-<dstcolorspace>\"",
                        label);
                    throw new System.Exception(s);
                }

                string srccolorspace = label.Substring(0, i);
                // Adding 4 skips the four characters of "-to-". For "sRGB-to-CMYK", i is 4, so the
                // source is "sRGB" and the destination starts at index 8, giving "CMYK".
                string dstcolorspace = label.Substring(i + 4);
                mLabel = label;
                // With no Transforms\<label> key, the base-class fields are filled here directly
                // rather than through base.Init. The IMX type comes from a shared Transforms
                // setting, which has a built-in default.
                mImxType = Cfg.GetString("Transforms", "ColorConversionDefaultImxType", "ImxICCCombineAgg.ImxICCCombineAgg");

                // The transform accepts exactly one input color space: the source.
                mInputColorSpaces = new string[] { srccolorspace };
                mOutputColorSpace = dstcolorspace;
                mPrecedence = -1;
                mPersister = null;

                string key = "ColorSpaceConversion\\" + srccolorspace + "\\FromConversion";
                mProfile0Path = PathAccessor.Qualify(Cfg.GetString(key, "ProfilePath", ""));
                mProfile0Type = Cfg.GetInt(key, "ProfileType", -1);
                mProfile0Intent = Cfg.GetInt(key, "ProfileIntent", -1);
                // Type and intent default to -1, so a negative value means the key is absent. Any
                // missing piece of the source setup aborts Init with an exception.
                if ((0 == mProfile0Path.Length) || (0 > mProfile0Type) || (0 > mProfile0Intent))
                {
                    string s = String.Format("Missing config data for key = \"{0}\".  Cannot initialize ColorConversionTransformFactory", key);
                    throw new System.Exception(s);
                }


                key = "ColorSpaceConversion\\" + dstcolorspace + "\\ToConversion";
                mProfile1Path = PathAccessor.Qualify(Cfg.GetString(key, "ProfilePath", ""));
                mProfile1Type = Cfg.GetInt(key, "ProfileType", -1);
                // The destination intent falls back to the source intent, so only the source key
                // has to supply an intent. The destination key also supplies the color space and
                // data type, and both are required.
                mProfile1Intent = Cfg.GetInt(key, "ProfileIntent", mProfile0Intent);
                mImxColorSpace = Cfg.GetInt(key, "ImxColorSpace", -1);
                mImxDataType = Cfg.GetInt(key, "ImxDataType", -1);
                if ((0 == mProfile1Path.Length) || (0 > mProfile1Type) ||
                    (0 > mProfile1Intent) || (0 > mImxColorSpace) || (0 > mImxDataType))
                {
                    string s = String.Format("Missing config data for key = \"{0}\".  Cannot initialize ColorConversionTransformFactory", key);
                    throw new System.Exception(s);
                }

                // The qualified paths are compared as exact strings. Equal paths would map a
                // profile onto itself, so a no-op is used instead. Paths that differ only in case
                // or spelling still get a real combiner.
                if (mProfile0Path == mProfile1Path)
                {
                    mUseNoOp = true;
                }
            }
        }

        /// <summary>
        /// Returns the configured transform object, or null if creation or configuration fails.
        /// Failures are logged rather than thrown.
        /// </summary>
        protected override object CreateNewTransform()
        {
            object obj = null;

            if (mUseNoOp)
            {
                try
                {
                    // The cast below checks that the new object implements the no-op interface. If
                    // it does not, the InvalidCastException is caught and null is returned.
                    obj = TransformHostThread.New("ImxNopOperation.ImxNopOperation");
					IMXNOPOPERATIONCTRLLib.IImxNopOperation noop = (IMXNOPOPERATIONCTRLLib.IImxNopOperation)obj;
                }
                catch (Exception e)
                {
                    Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("TransformFactory");
                    logger.LogErr("Exception caught while creating/initializing new IMX transform of type \"ImxNopOperation\" for label \"{0}\" and color space {1}: {2}",
                        mLabel, mImxColorSpace, e.ToString());
                    obj = null;
                }
            }
            else
            {
                // Anything other than a no-op comes from the base class. If the base class returns
                // null, null is returned unchanged.
                object obj2 = base.CreateNewTransform();

                if (null != obj2)
                {
                    // The LUT interface is checked first. An object implementing both interfaces
                    // would therefore be set up as a LUT, and its profile settings would be
                    // ignored.
                    IMXLUTOPERATIONCTRLLib.IImxLutOperation lut = obj2 as IMXLUTOPERATIONCTRLLib.IImxLutOperation;
                    if (null != lut)
                    {
                        try
                        {
                            lut.LutFilename = mLutFilename;
                            lut.ColorSpace = (IMXLUTOPERATIONCTRLLib.ImxColorSpace)mImxColorSpace;
                            lut.DataType = (IMXLUTOPERATIONCTRLLib.ImxDataType)mImxDataType;
                            lut.ColorSpaceMinPixelValue = mMinPixelValue;
                            lut.ColorSpaceMaxPixelValue = mMaxPixelValue;
                            obj = obj2;
                        }
                        catch (Exception e)
                        {
                            Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("TransformFactory");
                            logger.LogErr("LutTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
                            // Unlike the other failures in this method, this one returns directly,
                            // but the result is the same null.
                            return null;
                        }
                    }
                    else
                    {
                        IMXICCCOMBINECTRLLib.IImxICCCombineAgg combiner = obj2 as IMXICCCOMBINECTRLLib.IImxICCCombineAgg;
                        // An object that implements neither interface is logged, and null is
                        // returned because obj is still null.
                        if (null == combiner)
                        {
                            Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("TransformFactory");
                            logger.LogErr("IMX Transform created for label \"{0}\" does not implement IImxICCCombineAgg or IImxLutOperation",
                                mLabel);
                        }
                        else
                        {
                            try
                            {
                                // Only non-empty slots are written. In the label-parsing setup,
                                // that means slots 0 and 1.
                                if (mProfile0Path.Length > 0)
                                {
                                    combiner.ProfilePath0 = mProfile0Path;
                                    combiner.ProfileType0 = (IMXICCCOMBINECTRLLib.ImxIccProfileType)mProfile0Type;
                                    combiner.ProfileIntent0 = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)mProfile0Intent;
                                }

                                if (mProfile1Path.Length > 0)
                                {
                                    combiner.ProfilePath1 = mProfile1Path;
                                    combiner.ProfileType1 = (IMXICCCOMBINECTRLLib.ImxIccProfileType)mProfile1Type;
                                    combiner.ProfileIntent1 = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)mProfile1Intent;
                                }

                                if (mProfile2Path.Length > 0)
                                {
                                    combiner.ProfilePath2 = mProfile2Path;
                                    combiner.ProfileType2 = (IMXICCCOMBINECTRLLib.ImxIccProfileType)mProfile2Type;
                                    combiner.ProfileIntent2 = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)mProfile2Intent;
                                }

                                if (mProfile3Path.Length > 0)
                                {
                                    combiner.ProfilePath3 = mProfile3Path;
                                    combiner.ProfileType3 = (IMXICCCOMBINECTRLLib.ImxIccProfileType)mProfile3Type;
                                    combiner.ProfileIntent3 = (IMXICCCOMBINECTRLLib.ImxIccProfileIntent)mProfile3Intent;
                                }

                                combiner.ColorSpace = (IMXICCCOMBINECTRLLib.ImxColorSpace)mImxColorSpace;
                                combiner.DataType = (IMXICCCOMBINECTRLLib.ImxDataType)mImxDataType;
                                combiner.CacheProfiles = true;

                                // IgnoreBadProfiles exists only on the IImxICCCombineAgg3
                                // interface, so it is set only when the object supports that
                                // interface. Other combiners keep their own setting.
                                if( combiner is IMXICCCOMBINECTRLLib.IImxICCCombineAgg3 )
                                    ((IMXICCCOMBINECTRLLib.IImxICCCombineAgg3)combiner).IgnoreBadProfiles = false;
                                // obj is assigned only after every setting has succeeded, so a
                                // partly configured combiner is never returned.
                                obj = obj2;
                            }
                            catch (Exception e)
                            {
                                Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("TransformFactory");
                                logger.LogErr("Exception caught while initializing color conversion transform for label \"{0}\": {1}", mLabel, e.ToString());
                            }
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gives public access to the protected CreateNewTransform. It returns the raw object and
        /// keeps the same null-on-failure behavior.
        /// </summary>
        public object CreateImxXform()
        {
            return CreateNewTransform();
        }
	}	
}
