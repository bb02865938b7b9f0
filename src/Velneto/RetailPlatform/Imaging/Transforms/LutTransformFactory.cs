/*
 * Builds look-up-table transforms. Init reads a filename and four integer settings from
 * "Transforms\<label>\Setup". CreateNewTransform applies those settings to an object from the base
 * factory once it confirms that the object exposes IImxLutOperation. Unlike the dye-fade factory,
 * it does not re-read the configuration when it creates a transform.
 */
using System;
using Logging = Velneto.RetailPlatform.Logging;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using PathAccessor = Velneto.RetailPlatform.Config.PathAccessor;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for LUT operation.
	/// </summary>
	public class LutTransformFactory : SimpleTransformFactory
	{
		/// <summary>
		/// An empty filename and -1 values stand until Init replaces them.
		/// </summary>
		public LutTransformFactory()
		{
			// Init member vars
			mLutFilename = "";
			mImxColorSpace = -1;
			mImxDataType = -1;
			mMinPixelValue = -1;
			mMaxPixelValue = -1;
		}


		public override void Init(string label)
		{
			// Call base
			base.Init(label);

			// Read config info
			string section = "Transforms\\" + label + "\\Setup";
			// The configured filename is passed through PathAccessor.Qualify, and an absent key
			// gives an empty string.
			mLutFilename = PathAccessor.Qualify(Cfg.GetString(section, "LutFilename", ""));
			mImxColorSpace = Cfg.GetInt(section, "ImxColorSpace", -1);
			mImxDataType = Cfg.GetInt(section, "ImxDataType", -1);
			mMinPixelValue = Cfg.GetInt(section, "MinPixelValue", -1);
			mMaxPixelValue = Cfg.GetInt(section, "MaxPixelValue", -1);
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
			IMXLUTOPERATIONCTRLLib.IImxLutOperation op = newObj as IMXLUTOPERATIONCTRLLib.IImxLutOperation;
			if (op == null)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("LutTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement " +
					       "IImxLutOperation");
				return null;
			}

			// Set properties
			try
			{
				op.LutFilename = mLutFilename;
				// The integers are cast to the enum types without checks, so a -1 default is
				// passed on as the enum value -1.
				op.ColorSpace = (IMXLUTOPERATIONCTRLLib.ImxColorSpace) mImxColorSpace;
				op.DataType = (IMXLUTOPERATIONCTRLLib.ImxDataType) mImxDataType;
				op.ColorSpaceMinPixelValue = mMinPixelValue;
				op.ColorSpaceMaxPixelValue = mMaxPixelValue;
			}
			catch (Exception e)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("LutTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				return null;
			}

			// Return transform
			return newObj;
		}


		// Member variables
		protected string mLutFilename;
		/// <summary>
		/// Protected, so subclasses can read or change these values before transforms are created.
		/// </summary>
		protected int mImxColorSpace;
		protected int mImxDataType;
		protected int mMinPixelValue;
		protected int mMaxPixelValue;
	}
}
