/*
 * Builds dye-fade transforms whose settings come from configuration. Init runs the base setup and
 * then reads fourteen values from the section "Transforms\<label>\Setup" into fields.
 * CreateNewTransform gets an object from the base factory and checks that it exposes
 * IImxDyeFadeOperation. It then reloads the configuration and copies every field onto that object
 * through SetProperties. Any failure along this path is logged and returns null instead of
 * throwing.
 */
using System;
using Logging = Velneto.RetailPlatform.Logging;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using PathAccessor = Velneto.RetailPlatform.Config.PathAccessor;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for DyeFade operation.
	/// </summary>
	public class DyeFadeTransformFactory : SimpleTransformFactory
	{public DyeFadeTransformFactory() {}


	/// <summary>
	/// The base initialisation runs before the settings are read, so the configuration lookup
	/// happens only after the base factory is set up for this label.
	/// </summary>
	public override void Init(string label)
	{
		// Call base
		base.Init(label);
		GetCfgSettings(label);
	}


	/// <summary>
	/// A key missing from the section gets the literal default given here, not the current field
	/// value, so a later re-read returns a removed key to its default. For example, label "Fade1"
	/// reads from "Transforms\Fade1\Setup", and a missing SaturationGainFactor gives 100.
	/// </summary>
	private void GetCfgSettings(string label)
	{
		// Read config info
		string section = "Transforms\\" + label + "\\Setup";
	    mCropPercentage = Cfg.GetInt(section, "CropPercentage", 5);
	    mAutoCrop = Cfg.GetBool(section, "AutoCrop", false);
	    mMinSizeInPixels = Cfg.GetInt(section, "MinSizeInPixels", 150);
	    mTargetSizeInPixels = Cfg.GetInt(section, "TargetSizeInPixels", 256);
	    mTargetCriteria = Cfg.GetInt(section, "TargetCriteria", 0);
	    mBlackPointChromaChange = Cfg.GetInt(section, "BlackPointChromaChange", 0);
	    mWhitePointChromaChange = Cfg.GetInt(section, "WhitePointChromaChange", 0);
	    mSaturationGainFactor = Cfg.GetInt(section, "SaturationGainFactor", 100);
	    mChannelCurveShapeChange = Cfg.GetInt(section, "ChannelCurveShapeChange", 0);
	    mChannelCurveShapePixels = Cfg.GetInt(section, "ChannelCurveShapePixels", 5);
	    mBlackPointNeutralChange = Cfg.GetInt(section, "BlackPointNeutralChange", 0);
	    mWhitePointNeutralChange = Cfg.GetInt(section, "WhitePointNeutralChange", 0);
	    mZeroSlopeCurveShapeOverride = Cfg.GetInt(section, "ZeroSlopeCurveShapeOverride", 0);
	    mLeastSquaresWeightingOverride = Cfg.GetInt(section, "LeastSquaresWeightingOverride", 0);
    }


		/// <summary>
		/// Each failure case (no base object, wrong interface, or a setter that throws) ends in
		/// null, so callers must check for null rather than catch exceptions.
		/// </summary>
		protected override object CreateNewTransform()
		{
			// Use base method to create COM object
			object newObj = base.CreateNewTransform();
			if (newObj == null)
			{
				return null;
			}

			// Return null if the transform does not impelemnt this interface
			IMXDYEFADEOPERATIONCTRLLib.IImxDyeFadeOperation op = newObj as IMXDYEFADEOPERATIONCTRLLib.IImxDyeFadeOperation;
			if (op == null)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("DyeFadeTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement " +
					       "IImxDyeFadeOperation");
				return null;
			}

			// Re-read cfg settings so changes take effect mid-stream
			if (mRefresh)
			{
				// Because mRefresh starts true, every new transform picks up the current
				// configuration without calling Init again.
				GetCfgSettings(mLabel);
			}

			// Set properties
			try
			{
				// Property setters on the interface object can throw, which is why this call sits
				// inside the try block.
				SetProperties(op);
			}
			catch (Exception e)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("DyeFadeTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				return null;
			}

			// Return transform
			return newObj;
		}


		/// <summary>
		/// Copies each cached setting onto the transform one to one, without checking ranges.
		/// </summary>
		private void SetProperties(IMXDYEFADEOPERATIONCTRLLib.IImxDyeFadeOperation xform)
		{
			xform.CropPercentage = mCropPercentage;
			xform.AutoCrop = mAutoCrop;
			xform.MinSizeInPixels = mMinSizeInPixels;
			xform.TargetSizeInPixels = mTargetSizeInPixels;
			xform.TargetCriteria = mTargetCriteria;
			xform.BlackPointChromaChange = mBlackPointChromaChange;
			xform.WhitePointChromaChange = mWhitePointChromaChange;
			xform.SaturationGainFactor = mSaturationGainFactor;
			xform.ChannelCurveShapeChange = mChannelCurveShapeChange;
			xform.ChannelCurveShapePixels = mChannelCurveShapePixels;
			xform.BlackPointNeutralChange = mBlackPointNeutralChange;
			xform.WhitePointNeutralChange = mWhitePointNeutralChange;
			xform.ZeroSlopeCurveShapeOverride = mZeroSlopeCurveShapeOverride;
			xform.LeastSquaresWeightingOverride = mLeastSquaresWeightingOverride;
		}

		// Member variables
	 bool mAutoCrop;
	 /// <summary>
	 /// Starts true, and nothing in this class sets it to false.
	 /// </summary>
	 bool mRefresh = true;
	 /// <summary>
	 /// These initial values match the configuration defaults and apply only until Init runs.
	 /// </summary>
	 int mCropPercentage = 5;
	 int mMinSizeInPixels = 150;
	 int mTargetSizeInPixels = 256;
	 int mTargetCriteria;
	 int mBlackPointChromaChange;
	 int mWhitePointChromaChange;
	 int mSaturationGainFactor = 100;
	 int mChannelCurveShapeChange;
	 int mChannelCurveShapePixels = 5;
	 int mBlackPointNeutralChange;
	 int mWhitePointNeutralChange;
	 int mZeroSlopeCurveShapeOverride;
	 int mLeastSquaresWeightingOverride;
	}
}
