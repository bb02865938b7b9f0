using System;
using IMXIMAGETINTOPERATIONCTRLLib;
using Logging = Velneto.RetailPlatform.Logging;
using Cfg = Velneto.RetailPlatform.Config.Cfg;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for image tint operations (e.g. the sepia colour effect, SepiaConversion): the tint colour
	/// (TintRed, TintGreen, TintBlue, 0 to 1), Opacity, DesaturateHighlights and SaturationExponent are read from
	/// "Transforms\&lt;label&gt;\Setup", with the defaults of a tint supplier (TintSupplier).
	/// </summary>
	public class ImageTintTransformFactory : SimpleTransformFactory
	{
		public override void Init(string label)
		{
			// Call base
			base.Init(label);

			// Read config info
			string section = "Transforms\\" + label + "\\Setup";
			mTintRed = Cfg.GetDouble(section, "TintRed", 0.0);
			mTintGreen = Cfg.GetDouble(section, "TintGreen", 0.0);
			mTintBlue = Cfg.GetDouble(section, "TintBlue", 0.0);
			mOpacity = Cfg.GetDouble(section, "Opacity", 1.0);
			mDesaturateHighlights = Cfg.GetDouble(section, "DesaturateHighlights", 1.0);
			mSaturationExponent = Cfg.GetDouble(section, "SaturationExponent", 42.0);
		}


		protected override object CreateNewTransform()
		{
			// Use base method to create COM object
			object newObj = base.CreateNewTransform();
			IImxImageTintOperation op = newObj as IImxImageTintOperation;
			if (op == null)
			{
				Logging.LoggingHelper log = new Logging.LoggingHelper("TransformFactory");
				log.LogErr("ImageTintTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement " +
					       "IImxImageTintOperation");
				return null;
			}

			// Set properties
			op.TintRed = mTintRed;
			op.TintGreen = mTintGreen;
			op.TintBlue = mTintBlue;
			op.Opacity = mOpacity;
			op.DesaturateHighlights = mDesaturateHighlights;
			op.SaturationExponent = mSaturationExponent;

			// Return transform
			return newObj;
		}


		// Member variables
		protected double mTintRed;
		protected double mTintGreen;
		protected double mTintBlue;
		protected double mOpacity;
		protected double mDesaturateHighlights;
		protected double mSaturationExponent;
	}
}
