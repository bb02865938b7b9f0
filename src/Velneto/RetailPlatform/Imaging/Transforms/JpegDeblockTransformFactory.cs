using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using IMXJPEGDEBLOCKOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Factory for JPEG deblocking transforms, configured from the config file.
	/// </summary>
	public class JpegDeblockTransformFactory : SimpleTransformFactory
	{
		// Member data
		private int mGradientDirectionThreshold;
		private double mBlockMeanThreshold;
		private double mLowDetailThreshold;
		private int mChromaSwitch;

		private bool mSetGradientDirectionThreshold;
		private bool mSetBlockMeanThreshold;
		private bool mSetLowDetailThreshold;
		private bool mSetChromaSwitch;

		/// <summary>
		/// Constructor
		/// </summary>
		public JpegDeblockTransformFactory()
		{
		}
		public override void Init(string label)
		{
			// Call base class
			base.Init(label);

			// Setup keypath
			string keyPath = "Transforms\\" + label + "\\Setup";

			// Now read our specialized config values (only those the config file has are later applied)
			mSetGradientDirectionThreshold = GetConfigInt(keyPath, "GradientDirectionThreshold", out mGradientDirectionThreshold);
			mSetBlockMeanThreshold = GetConfigDouble(keyPath, "BlockMeanThreshold", out mBlockMeanThreshold);
			mSetLowDetailThreshold = GetConfigDouble(keyPath, "LowDetailThreshold", out mLowDetailThreshold);
			mSetChromaSwitch = GetConfigInt(keyPath, "ChromaSwitch", out mChromaSwitch);
		}
		/// <summary>
		/// Create a new transform.
		/// </summary>
		/// <returns></returns>
		protected override object CreateNewTransform()
		{
			// Call base factory class
			object transform = base.CreateNewTransform();
			if (transform == null)
			{
				return null;
			}

			// Need to cast to the interface we need
			IImxJpegDeblockOperation jpegDeblockTransform = transform as IImxJpegDeblockOperation;
			if (jpegDeblockTransform == null)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("JpegDeblockTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxJpegDeblockOperation");
			    return null;
			}

			// Set our transform's values
			try
			{
				if (mSetGradientDirectionThreshold)
				{
					jpegDeblockTransform.GradientDirectionThreshold = mGradientDirectionThreshold;
				}
				if (mSetBlockMeanThreshold)
				{
					jpegDeblockTransform.BlockMeanThreshold = mBlockMeanThreshold;
				}
				if (mSetLowDetailThreshold)
				{
					jpegDeblockTransform.LowDetailThreshold = mLowDetailThreshold;
				}
				if (mSetChromaSwitch)
				{
					jpegDeblockTransform.ChromaSwitch = mChromaSwitch;
				}
			}
			catch (Exception ex)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("JpegDeblockTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", ex.ToString());
			    return null;
			}

			return transform;
		}
		/// <summary>
		/// Get a configuration integer.  Checks if value exists before getting it.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="name"></param>
		/// <param name="val"></param>
		/// <returns>Return true if 'val' is output with a valid config value, which happens if the value exists and its retrieved properly.</returns>
		private bool GetConfigInt(string key, string name, out int val)
		{
			val = 0;
			try
			{
				if (Cfg.ValueExists(key, name))
				{
					val = Cfg.GetInt(key, name);
					return true;
				}
			}
			catch (Exception ex)
			{
				try
				{
					LoggingHelper logger = new LoggingHelper("TransformFactory");
					logger.LogErr("Exception caught when getting integer config value {0}\\{1}: {2}", key, name, ex.ToString());
				}
				catch
				{
					// Ignore errors with the logger during shutdown
				}
			}

			return false;
		}
		/// <summary>
		/// Get a configuration double.  Checks if value exists before getting it.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="name"></param>
		/// <param name="val"></param>
		/// <returns>Return true if 'val' is output with a valid config value, which happens if the value exists and its retrieved properly.</returns>
		private bool GetConfigDouble(string key, string name, out double val)
		{
			val = 0;
			try
			{
				if (Cfg.ValueExists(key, name))
				{
					val = Cfg.GetDouble(key, name);
					return true;
				}
			}
			catch (Exception ex)
			{
				try
				{
					LoggingHelper logger = new LoggingHelper("TransformFactory");
					logger.LogErr("Exception caught when getting double-precision config value {0}\\{1}: {2}", key, name, ex.ToString());
				}
				catch
				{
					// Ignore errors with the logger during shutdown
				}
			}

			return false;
		}
	}
}
