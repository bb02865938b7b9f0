/*
 * Configures pooled advanced red-eye removal objects. Init reads two parameter paths from the
 * label's Setup section, CreateNewTransform copies them onto each newly created object, and
 * PreCheckOut resets the object's control state before it is handed out. An object with the wrong
 * interface, or one that fails setup, is logged and yields null instead of an exception.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform factory for the advanced red-eye removal operation.
	/// </summary>
	public class AREAV2TransformFactory : SimpleTransformFactory
	{
		string mParameterFileName;
		string mParameterRootDirName;

		public AREAV2TransformFactory() : base()
		{

		}

		override public void Init(string label)
		{
			base.Init(label);

			// For a label such as RedEye the key is Transforms\RedEye\Setup. Both values pass
			// through PathAccessor.Qualify before they are stored.
			string key = "Transforms\\" + label + "\\Setup";
			mParameterFileName = PathAccessor.Qualify(Cfg.GetString(key, "ParameterFilename"));
            mParameterRootDirName = PathAccessor.Qualify(Cfg.GetString(key, "ParameterRootDirName"));
		}

		override protected object CreateNewTransform()
		{
			object xformObject = base.CreateNewTransform();
			if (null == xformObject)
			{
				return null;
			}

			// Cast to the proper image control
			JalviRia.IImxAdvRedEyeRemovalOperation3 xform = 
				xformObject as JalviRia.IImxAdvRedEyeRemovalOperation3;
			// A base object of another type is dropped rather than returned, so callers get null
			// instead of an object these settings could not be applied to.
			if (null == xform)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("AREAV2TransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxAdvRedEyeRemovalOperation3");
				return null;
			}

			// Initialize the class using the control and app variables
			try
			{	
				xform.ParameterFilename = mParameterFileName;
                xform.ParameterRootDirName = mParameterRootDirName;
			}
			catch (System.Exception e)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("AREAV2TransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}",
					e.ToString());
				return null;
			}

			// return the new created and initialized transform
			return xformObject;
		}

		override public void PreCheckOut(ITransform xform)
		{
			base.PreCheckOut(xform);

			JalviRia.IImxAdvRedEyeRemovalOperation3 advRedEye = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
			if (null == advRedEye)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("AREAV2TransformFactory.PreCheckOut: transform passed to PreCheckOut does not implement IImxAdvRedEyeRemovalOperation3");
				return;
			}

			// A failed reset is logged but not rethrown, so the checkout goes ahead with the
			// object in whatever state it was left.
			try
			{
				advRedEye.ResetControl();
			}
			catch (System.Exception e)
			{
				LoggingHelper logger = new LoggingHelper("TransformFactory");
				logger.LogErr("AREAV2TransformFactory.PreCheckOut: exception caught while calling ResetControl against red-eye op:\n{0}", e.ToString());
			}
		}
	}
}
