/*
 * Configures pooled pet-eye operations from fifteen tuning values. Init reads them from
 * Transforms\\<label>\\Setup, keeping each field's current value as the fallback.
 * CreateNewTransform copies them onto every new object through IImxPetEyeOperation3. PreCheckOut
 * clears earlier corrections before a pooled instance is handed out again. Init must run before
 * CreateNewTransform, since the copy uses whatever the fields hold at that moment. A wrong
 * interface or an exception while setting properties is logged and yields null instead of
 * throwing.
 */
using System;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory with default pet-eye parameter values set from Transforms.xml.
	/// </summary>
	public class PeteyeTransformFactory : SimpleTransformFactory
	{
        /// <summary>
        /// The two fields without an initializer fall back to zero when the configuration has no
        /// value; all the others keep the defaults written below.
        /// </summary>
        int mCorrectionThreshholdDefault;
        int mCorrectionThreshholdAdjustmentDefault;
        double mCorrectionDensityDefault = 0.5;
        int mCorrectionShiftDefault = 40;
        double mGlintSizeDefault = .01;
        bool mSmoothCorrectionDefault = true;
        int mGlintThreshhold = 240;
        int mTargetColorWindowSize = 9;
        int mCorrectedPixelCountThreshhold = 28;
        double mMaxGlintArea = .20;
        int mTargetColorPixelCountThreshhold = 25;
        int mCueBallGlintDelta = 15;
        int mSatThreshhold = 20;
        int mValThreshhold = 240;
        string mPetEyeParameterFile = "";
		public PeteyeTransformFactory()
		{
		}

		public override void Init (string label)
		{
			base.Init (label);
			// This Setup sub-key is separate from the Transforms\\<label> key that TransformPool
			// reads for TargetPoolSize and FactoryType.
			string configKey = "Transforms\\" + label + "\\Setup";
			
			mCorrectionThreshholdDefault = Cfg.GetInt(configKey, "CorrectionThreshholdDefault", mCorrectionThreshholdDefault);
			mCorrectionThreshholdAdjustmentDefault = Cfg.GetInt(configKey, "CorrectionThreshholdAdjustmentDefault", mCorrectionThreshholdAdjustmentDefault);
			mCorrectionDensityDefault = Cfg.GetDouble(configKey, "CorrectionDensityDefault", mCorrectionDensityDefault);
			mCorrectionShiftDefault = Cfg.GetInt(configKey, "CorrectionShiftDefault", mCorrectionShiftDefault);
			mGlintSizeDefault = Cfg.GetDouble(configKey, "GlintSizeDefault", mGlintSizeDefault);
			mSmoothCorrectionDefault = Cfg.GetBool(configKey, "SmoothCorrectionDefault", mSmoothCorrectionDefault);
			mGlintThreshhold = Cfg.GetInt(configKey, "GlintThreshhold", mGlintThreshhold);
			mTargetColorWindowSize = Cfg.GetInt(configKey, "TargetColorWindowSize", mTargetColorWindowSize);
			mCorrectedPixelCountThreshhold = Cfg.GetInt(configKey, "CorrectedPixelCountThreshhold", mCorrectedPixelCountThreshhold);
			mMaxGlintArea = Cfg.GetDouble(configKey, "MaxGlintArea", mMaxGlintArea);
			mTargetColorPixelCountThreshhold = Cfg.GetInt(configKey, "TargetColorPixelCountThreshhold", mTargetColorPixelCountThreshhold);
			mCueBallGlintDelta = Cfg.GetInt(configKey, "CueBallGlintDelta", mCueBallGlintDelta);
			mSatThreshhold = Cfg.GetInt(configKey, "SatThreshhold", mSatThreshhold);
			mValThreshhold = Cfg.GetInt(configKey, "ValThreshhold", mValThreshhold);
			mPetEyeParameterFile = Cfg.GetString(configKey, "PetEyeParameterFile", mPetEyeParameterFile);
		}
		protected override object CreateNewTransform()
		{
			// A null from the base factory is passed straight through without a log entry here.
			object obj = base.CreateNewTransform ();
			if (obj == null)
			{
				return null;
			}

			// An object that does not implement IImxPetEyeOperation3 is rejected with a log entry,
			// so callers get null from this factory instead of a half-configured object.
			IMXPETEYEOPERATIONCTRLLib.IImxPetEyeOperation3 xform = obj as IMXPETEYEOPERATIONCTRLLib.IImxPetEyeOperation3;
			if (xform == null)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr ("PeteyeTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxPetEyeOperation");
				return null;
			}


			// If one setter throws, the ones before it have already been applied, but the object
			// is discarded anyway by returning null.
			try
			{
				xform.CorrectionThreshholdDefault = mCorrectionThreshholdDefault;
				xform.CorrectionThreshholdAdjustmentDefault = mCorrectionThreshholdAdjustmentDefault;
                xform.CorrectionDensityDefault = mCorrectionDensityDefault;
				xform.CorrectionShiftDefault = mCorrectionShiftDefault;
				xform.GlintSizeDefault = mGlintSizeDefault;
				xform.SmoothCorrectionDefault = mSmoothCorrectionDefault;
				xform.GlintThreshhold = mGlintThreshhold;
				xform.TargetColorWindowSize = mTargetColorWindowSize;
				xform.CorrectedPixelCountThreshhold = mCorrectedPixelCountThreshhold;
				xform.MaxGlintArea = mMaxGlintArea;
				xform.TargetColorPixelCountThreshhold = mTargetColorPixelCountThreshhold;
				xform.CueBallGlintDelta = mCueBallGlintDelta;
				xform.SatThreshhold = mSatThreshhold;
				xform.ValThreshhold = mValThreshhold;
				xform.PetEyeParameterFilename = mPetEyeParameterFile;
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr("PeteyeTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				return null;
			}
			return obj;
		}

		/// <summary>
		/// Runs on every reuse from the pool, through FinishCheckOut and through ResetTransform,
		/// after the base preparation, so corrections left by the previous user do not carry over.
		/// </summary>
		public override void PreCheckOut(ITransform xform)
		{
			base.PreCheckOut (xform);
			// This check casts the wrapped Xform, not the wrapper, to IImxPetEyeOperation2. A
			// mismatch is only logged and the method returns normally.
			IMXPETEYEOPERATIONCTRLLib.IImxPetEyeOperation2 imx = xform.Xform as IMXPETEYEOPERATIONCTRLLib.IImxPetEyeOperation2;
			if (imx == null)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr ("PeteyeTransformFactory.PreCheckOut: transform passed to PreCheckOut does not implement IImxPetEyeOperation2");
				return;
			}

			try
			{
				// Failures here are logged and swallowed rather than rethrown, so FinishCheckOut
				// still counts the checkout as successful.
				imx.ClearAllCorrections();
			}
			catch(Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr ("PeteyeTransformFactory.PreCheckOut: exception caught while prep'ing the pet-eye op for reuse:\n{0}", e.ToString());
			}
		}
	}
}
