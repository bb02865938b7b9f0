/*
 * Creates color-adjust transform objects that have SBA turned on, with its parameters taken from
 * configuration. Init calls base.Init and then reads every parameter from
 * "Transforms\<label>\Setup". CreateNewTransform has the base class make the object, checks that
 * it implements IImxColorAdjustOperation3, and applies the stored values. Init must run first, and
 * any failure during creation is logged and yields null.
 */
using System;

using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// This class allows you to create Transforms which have SBA turned on 
	/// (in contradiction to its default behavior).
	/// </summary>
	public class SbaTransformFactory : SimpleTransformFactory
	{
		IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace mColorSpace;
		double mIlluminant;
		double mNeutralPoint;
		double mGreenMag;
		double mSbaEdgeOffsetConstant;
		double mSbaWeightedStripOffsetConstant;
		double mSfsFactor;
		double mBrightness;
		double mContrast;
		int mSBAAlgorithm;


		public SbaTransformFactory()
		{
		}

		public override void Init( string label )
		{
			base.Init(label);
			string key = "Transforms\\" + label + "\\" + "Setup";
			// Only SBAAlgorithm is read with a default (0); the other keys are read without one.
			mColorSpace = (IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace)Cfg.GetInt(key, "ColorSpace");
			mIlluminant = Cfg.GetDouble(key, "SBAIlluminant");
			mNeutralPoint = Cfg.GetDouble(key, "SBANeutral");
			mGreenMag = Cfg.GetDouble(key, "SBAGreenMagenta");
			mSbaEdgeOffsetConstant = Cfg.GetDouble(key, "SBAEdgeConstant");
			mSbaWeightedStripOffsetConstant = Cfg.GetDouble(key, "SBAWSRXConstant");
			mSfsFactor = Cfg.GetDouble(key, "SBASFSFactor");
			mBrightness = Cfg.GetDouble(key, "SBABrightness");
			mContrast = Cfg.GetDouble(key, "SBAContrast");
			mSBAAlgorithm = Cfg.GetInt(key, "SBAAlgorithm", 0);
		}

		protected override Object CreateNewTransform()
		{
			object o = base.CreateNewTransform();
			if (o == null) return null;

			// An object without this interface cannot take the SBA settings, so it is logged and
			// dropped.
			IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation3 imglib = o as IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation3;
			if (imglib == null)
			{
				Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper( "TransformFactory" );
				logger.LogErr("SbaTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxColorAdjustOperation2");
				return null;
			}

			try
			{
				imglib.ColorSpace = mColorSpace;
				// ColorSpace is set before SetupDefaultsForSbaOverride, and the configured values
				// are assigned after it, so they are applied on top of any defaults it installs.
				// Keep this order when adding settings.
				imglib.SetupDefaultsForSbaOverride();
				imglib.RunSba = true;
				imglib.Illuminant = mIlluminant;
				imglib.NeutralPoint = mNeutralPoint;
				imglib.GreenMag = mGreenMag;
				imglib.SbaEdgeOffsetConstant = mSbaEdgeOffsetConstant;
				imglib.SbaWeightedStripOffsetConstant = mSbaWeightedStripOffsetConstant;
				imglib.SfsFactor = mSfsFactor;
				imglib.Brightness = mBrightness;
				imglib.Contrast = mContrast;
				imglib.SbaAlgorithm = (IMXCOLORADJUSTOPERATIONCTRLLib.ImxSbaAlgorithm)mSBAAlgorithm;
			}
			catch (Exception e)
			{
				Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper( "TransformFactory" );
				logger.LogErr("SbaTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				// A failure in any setter discards the whole object rather than returning one that
				// is only partly configured.
				return null;
			}

			return o;
		}
	}	
}
