using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.LabMgr
{
	/// <summary>
	/// The average time (minutes) a standard order takes, as the lab manager's standard order setup screen sets it
	/// (lab manager setup, LMSetup\Settings\Current).
	/// </summary>
	public static class StandardOrderHelper
	{
		private const string pathCurrentLMSetup = @"LMSetup\Settings\Current";
		private const string valueAvgOrderTime = "AvgOrderTime";

		public static int AvgOrderTime
		{
			get { return Cfg.GetInt(pathCurrentLMSetup, valueAvgOrderTime, 0); }
			set { Cfg.SetInt(pathCurrentLMSetup, valueAvgOrderTime, value); }
		}
	}
}
