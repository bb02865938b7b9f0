/*
 * Configures pooled EBP operations. Init reads four on/off switches from
 * Transforms\\<label>\\Setup: black print, noise filtering, gamma correction, and gain-and-offset
 * adjustment. Each read falls back to the field's current value, so noise filtering defaults to
 * off and the other three default to on. CreateNewTransform takes the object built by the base
 * factory, requires it to implement IImxEBPOperation, and copies the switches onto it. Init must
 * run first, because the copy uses whatever the fields hold at that moment. A wrong type or a
 * throwing setter is logged and yields null rather than an exception.
 */
using System;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Summary description for EBPTransformFactory.
	/// </summary>
	public class EBPTransformFactory : SimpleTransformFactory
	{
		protected bool mApplyNoiseFilter;
		protected bool mApplyBlackPrint		= true;
		protected bool mApplyGammaCorrection = true;
		protected bool mApplyGainAndOffsetAdjustment = true;
		public EBPTransformFactory()
		{
		}
		public override void Init (string label)
		{
			base.Init (label);
			string configKey = "Transforms\\" + label + "\\Setup";
	
			mApplyBlackPrint = Cfg.GetBool(configKey, "ApplyBlackPrint", mApplyBlackPrint);
			mApplyNoiseFilter = Cfg.GetBool(configKey, "ApplyNoiseFilter", mApplyNoiseFilter);
			mApplyGammaCorrection = Cfg.GetBool(configKey, "ApplyGammaCorrection", mApplyGammaCorrection);
			mApplyGainAndOffsetAdjustment = Cfg.GetBool(configKey, "ApplyGainAndOffsetAdjustment", mApplyGainAndOffsetAdjustment);

		}
		protected override object CreateNewTransform()
		{

			object obj = base.CreateNewTransform ();
			if (obj == null)
			{
				return null;
			}

			IMXEBPOPERATIONCTRLLib.IImxEBPOperation xform = obj as IMXEBPOPERATIONCTRLLib.IImxEBPOperation;

			if (xform == null)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr ("EBPTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxEBPOperation");
				return null;
			}
			
			try
			{
				// The setters run in order, so one that throws leaves earlier switches applied,
				// but the whole object is still dropped by returning null.
				xform.applyBlackPrint =  mApplyBlackPrint;
				xform.applyNoiseFilter =  mApplyNoiseFilter;
				xform.applyGammaCorrection =  mApplyGammaCorrection;
				xform.applyGainAndOffsetAdjustment = mApplyGainAndOffsetAdjustment;
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr("EBPTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
				return null;
			}
			return obj;
		}
	}
}
