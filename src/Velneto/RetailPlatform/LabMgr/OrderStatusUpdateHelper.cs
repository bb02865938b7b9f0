using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.LabMgr
{
	/// <summary>
	/// How often (seconds) the manage-orders screens refresh the estimated completion times of the active orders;
	/// set on the order-status timing setup screen (lab manager setup, LMSetup\Settings\Current).
	/// </summary>
	public static class OrderStatusUpdateHelper
	{
		private const string pathCurrentLMSetup = @"LMSetup\Settings\Current";
		private const string valueRefreshRate = "CompletionTimeRefreshRate";
		private const int defaultRefreshRate = 60;

		public static int CompletionTimeRefreshRate
		{
			get { return Cfg.GetInt(pathCurrentLMSetup, valueRefreshRate, defaultRefreshRate); }
			set { Cfg.SetInt(pathCurrentLMSetup, valueRefreshRate, value); }
		}
	}
}
