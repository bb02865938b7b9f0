using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for the image vibrance transform
	/// </summary>
	public class VibrancyTransformFactory : SimpleTransformFactory
	{
		protected string mLutFilename;

		public VibrancyTransformFactory() : base()
		{
		}

		override public void Init(string label)
		{
			base.Init(label);
			string key = "Transforms\\" + label + "\\Setup";
			mLutFilename = PathAccessor.Qualify(Cfg.GetString(key, "VibrancyLUT"));
		}

		override protected object CreateNewTransform()
		{
			object xformObject = base.CreateNewTransform();
			if (null == xformObject)
			{
				return null;
			}

			// Cast to the proper image control
			IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation xform = 
				xformObject as IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation;
			if (null == xform)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("VibrancyTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxVibrancyOperation");
				return null;
			}

			// Initialize the class using the control and app variables
			try
			{
				xform.LutFilename = mLutFilename;
			}
			catch (System.Exception e)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("VibrancyTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}",
					e.ToString());
				return null;
			}

			// return the new created and initialized transform
			return xformObject;
		}
	}
}
