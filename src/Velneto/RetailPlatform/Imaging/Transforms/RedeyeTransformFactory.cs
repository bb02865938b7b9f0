/*
 * Builds red-eye removal transforms. Init overrides the field defaults with values from
 * "Transforms\<label>\Setup". CreateNewTransform applies those values to an object from the base
 * factory that exposes IImxRedeyeRemovalOperation2. PreCheckOut clears all regions on a transform
 * each time it is handed out. Failures are logged, and only CreateNewTransform returns null on
 * error.
 */
using System;
using Logging = Velneto.RetailPlatform.Logging;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using PathAccessor = Velneto.RetailPlatform.Config.PathAccessor;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for Redeye operation.
	/// </summary>
	public class RedeyeTransformFactory : SimpleTransformFactory
	{

		public RedeyeTransformFactory() {}


		/// <summary>
		/// Each lookup uses the current field value as its default, so a missing key keeps the
		/// initializer value; for example, NumberOfEyes stays 1 and BodyLightnessFactor stays 0.7.
		/// </summary>
		public override void Init(string label)
		{
			base.Init(label);
			
			// Read config info
			string section = "Transforms\\" + label + "\\Setup";
			mNumberOfEyes = Cfg.GetInt(section, "NumberOfEyes", mNumberOfEyes);
			mIgnoreShape = Cfg.GetBool(section, "IgnoreShape", mIgnoreShape);
			mRestrictedColor = Cfg.GetBool(section, "RestrictedColor", mRestrictedColor);
			mBodyLightnessFactor = Cfg.GetDouble(section, "BodyLightnessFactor", mBodyLightnessFactor);
			mBorderLightnessFactor = Cfg.GetDouble(section, "BorderLightnessFactor", mBorderLightnessFactor);
			mBlurOn = Cfg.GetBool(section, "BlurOn", mBlurOn);
			// The kernel path is read only when blur is on, and the default
			// "{profiles}\blurKernal.txt" is qualified by PathAccessor.
			if (mBlurOn)
			{
				mBlurKernal = PathAccessor.Qualify(Cfg.GetString(section, "BlurKernal", "{profiles}\\blurKernal.txt"));
			}
		}


		protected override object CreateNewTransform()
		{
			// Use base method to create COM object
			object newObj = base.CreateNewTransform();
			if (newObj == null)
			{
				return null;
			}

			// Return null if the transform does not impelemnt this interface
			IMXREDEYEREMOVALOPERATIONCTRLLib.IImxRedeyeRemovalOperation2 op = newObj as IMXREDEYEREMOVALOPERATIONCTRLLib.IImxRedeyeRemovalOperation2;
			if (op == null)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("RedeyeTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement " +
					       "IImxRedeyeRemovalOperation2");
				return null;
			}

			// Set properties
			try
			{
				op.NumberOfEyes = mNumberOfEyes;
				op.IgnoreShape = mIgnoreShape;
				op.RestrictedColor = mRestrictedColor;
				// The double settings are narrowed to float for the interface properties.
				op.BodyLightnessFactor = (float) mBodyLightnessFactor;
				op.BorderLightnessFactor = (float) mBorderLightnessFactor;
				// When blur is off, neither Blur nor KernelFilename is set, so the object keeps
				// whatever values it already has.
				if (mBlurOn)
				{
					op.Blur = true;
					op.KernelFilename = mBlurKernal;
				}
			}
			catch (Exception e)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("RedeyeTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				return null;
			}

			// Return transform
			return newObj;
		}



		/// <summary>
		/// The base method runs first; after that, the regions are removed so each checkout starts
		/// with none set.
		/// </summary>
		public override void PreCheckOut(ITransform xform)
		{
			// Call base method
			base.PreCheckOut(xform);

			// Return if transform not supported
			IMXREDEYEREMOVALOPERATIONCTRLLib.IImxRedeyeRemovalOperation2 op = xform.Xform as
				IMXREDEYEREMOVALOPERATIONCTRLLib.IImxRedeyeRemovalOperation2;
			if (op == null)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("RedeyeTransformFactory.PreCheckOut: transform passed to PreCheckOut does not implement " +
					       "IImxRedeyeRemovalOperation2");
				return;
			}

			// Remove regions		
			try
			{
				// An exception here is logged and swallowed, so the checkout continues even if the
				// regions could not be cleared.
				op.RemoveAllRegions();
			}
			catch (Exception e)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("RedeyeTransformFactory.PreCheckOut: exception caught while calling RemoveAllRegions against red-eye op:\n{0}",
					       e.ToString());
			}
		}


		  // Member variables

		bool mIgnoreShape;
		bool mRestrictedColor;
		/// <summary>
		/// This stays null unless Init runs with blur on.
		/// </summary>
		string mBlurKernal;
		int mNumberOfEyes = 1;
		double mBodyLightnessFactor = 0.7;
		double mBorderLightnessFactor = 0.85;
		bool mBlurOn = true;
	}
}
