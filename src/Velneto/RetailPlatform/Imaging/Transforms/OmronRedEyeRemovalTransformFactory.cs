using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using IMXOMRONREDEYEREMOVALOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// This is the factory for the Omron red-eye removal transform.  For documentation about use of these
	/// classes, see the documentation for Velneto.RetailPlatform.Imaging.Transforms.TransformFactory and Velneto.RetailPlatform.Imaging.Transforms.Transform.
	/// </summary>
	public class OmronRedEyeRemovalTransformFactory : SimpleTransformFactory
	{
		ImxOmronCorrectionColorLuminanceMode mCorrectionColorLuminanceMode;
		bool mDbgMarkCorrection;
		ImxOmronDetectionAngle mDetectionAngle = ImxOmronDetectionAngle.omronDA_5Level;
		int mDetectionThreshold = 500;
		ImxOmronHalationCorrectionMode mHalationCorrectionMode;
		int mMaxFaceSize = 768;
		int mMinFaceSize = 25;
		int mMinMajDimension = 768;
		int mReductionAreaCoefficient = 100;
		ImxOmronSingleEyeCorrectionMode mSingleEyeCorrectionMode;

		/// <summary>
		/// Constructor.
		/// </summary>
		public OmronRedEyeRemovalTransformFactory()
		{
		}
		/// <summary>
		/// Init parameters
		/// </summary>
		public override void Init(String label)
		{
			// Call base class
			base.Init(label);

			// Setup keypath
			string keyPath = "Transforms\\" + label + "\\Setup";

			// Read our specialized config values
			mCorrectionColorLuminanceMode = (ImxOmronCorrectionColorLuminanceMode)Enum.Parse(typeof(ImxOmronCorrectionColorLuminanceMode), Cfg.GetString(keyPath, "CorrectionColorLuminanceMode"));
			mDbgMarkCorrection = Cfg.GetBool(keyPath, "DbgMarkCorrection");
			mDetectionAngle = (ImxOmronDetectionAngle)Enum.Parse(typeof(ImxOmronDetectionAngle), Cfg.GetString(keyPath, "DetectionAngle"));
			mDetectionThreshold = Cfg.GetInt(keyPath, "DetectionThreshold");
			mHalationCorrectionMode = (ImxOmronHalationCorrectionMode)Enum.Parse(typeof(ImxOmronHalationCorrectionMode), Cfg.GetString(keyPath, "HalationCorrectionMode"));
			mMaxFaceSize = Cfg.GetInt(keyPath, "MaxFaceSize");
			mMinFaceSize = Cfg.GetInt(keyPath, "MinFaceSize");
			mMinMajDimension = Cfg.GetInt(keyPath, "MinMajDimension");
			mReductionAreaCoefficient = Cfg.GetInt(keyPath, "ReductionAreaCoefficient");
			mSingleEyeCorrectionMode = (ImxOmronSingleEyeCorrectionMode)Enum.Parse(typeof(ImxOmronSingleEyeCorrectionMode), Cfg.GetString(keyPath, "SingleEyeCorrectionMode"));
		}
		/// <summary>
		/// Create a new transform and initialize it to the configured values.
		/// </summary>
		/// <returns>
		/// A new transform of the kind specific to this transform factory class.
		/// </returns>
		protected override object CreateNewTransform()
		{
			// Call base factory class
			object transform = base.CreateNewTransform();
			if (transform == null)
			{
				return null;
			}

			// Need to cast to the interface we need
			IImxOmronRedEyeRemovalOperation omronTransform = transform as IImxOmronRedEyeRemovalOperation;
			if (omronTransform == null)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("OmronRedEyeRemovalTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxOmronRedEyeRemovalOperation");
			    return null;
			}

			// Set parameters
			SetProperties(omronTransform);

			return transform;
		}
        /// <summary>
        /// Overrides base class function, sets properties
        /// </summary>
        /// <param name="xform"></param>
        public override void PreCheckOut(ITransform xform)
		{
			// Pass on to base class
			base.PreCheckOut(xform);

			// Set parameters
			IImxOmronRedEyeRemovalOperation omronTransform = xform.Xform as IImxOmronRedEyeRemovalOperation;
			if (omronTransform == null)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("OmronRedEyeRemovalTransformFactory.PreCheckOut: xform.Xform does not implement IImxOmronRedEyeRemovalOperation");
			}

			// Set parameters
			try
			{
				SetProperties(omronTransform);
			}
			catch (Exception ex)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("OmronRedEyeRemovalTransformFactory.PreCheckOut: Exception caught while initializing transform: {0}", ex.ToString());
			}
		}
        /// <summary>
        /// Overrides base class function
        /// </summary>
        /// <param name="xform"></param>
        public override void PostCheckIn(ITransform xform)
		{
			// Pass on to base class
			base.PostCheckIn(xform);

			// Reset the results so we don't keep the memory allocated
			IImxOmronRedEyeRemovalOperation omronTransform = xform.Xform as IImxOmronRedEyeRemovalOperation;
			if (omronTransform == null)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("OmronRedEyeRemovalTransformFactory.PreCheckOut: transform passed to PreCheckOut does not implement IImxOmronRedEyeRemovalOperation");
				return;
			}

			try
			{
				omronTransform.RetainFaceDetectionResults = false;
			}
			catch (Exception ex)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("OmronRedEyeRemovalTransformFactory.PostCheckIn: exception caught while calling RetainFaceDetectionResults against red-eye op:\n{0}", ex.ToString());
			}
		}
        /// <summary>
        /// Sets properties
        /// </summary>
        /// <param name="xform"></param>
        private void SetProperties(IImxOmronRedEyeRemovalOperation xform)
		{
			xform.CorrectionColorLuminanceMode = mCorrectionColorLuminanceMode;
			xform.DbgMarkCorrection = mDbgMarkCorrection;
			xform.DetectionAngle = mDetectionAngle;
			xform.DetectionThreshold = mDetectionThreshold;
			xform.HalationCorrectionMode = mHalationCorrectionMode;
			xform.MaxFaceSize = mMaxFaceSize;
			xform.MinFaceSize = mMinFaceSize ;
			xform.MinMajDimension = mMinMajDimension;
			xform.ReductionAreaCoefficient = mReductionAreaCoefficient;
			xform.SingleEyeCorrectionMode = mSingleEyeCorrectionMode;
		}
	}
}
