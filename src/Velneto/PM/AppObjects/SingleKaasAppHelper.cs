using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Whether the kiosk runs as a single KaaS kiosk (Cfg WebApp IsSingleKaasKiosk: one web application is the whole
	/// kiosk, started at once and started over instead of the main menu) and whether that application is LittlePix
	/// (Cfg WebApp IsLittlePixApp); and whether its first start and first start-over have been done since the
	/// kiosk started.
	/// </summary>
	public sealed class SingleKaasAppHelper
	{
		private const string WebAppKey = "WebApp";
		private static readonly SingleKaasAppHelper _instance = new SingleKaasAppHelper();

		private SingleKaasAppHelper()
		{
		}

		public static SingleKaasAppHelper Instance
		{
			get { return _instance; }
		}

		public bool IsSingleKaasKiosk
		{
			get { return Cfg.GetBool(WebAppKey, "IsSingleKaasKiosk", false); }
		}

		public bool IsLittlePixApp
		{
			get { return Cfg.GetBool(WebAppKey, "IsLittlePixApp", false); }
		}

		/// <summary>Whether the KaaS application has been started since the kiosk started.</summary>
		public bool KaasAppInitialStarted { get; set; }

		/// <summary>Whether the KaaS application's first start over has been done.</summary>
		public bool KaasAppInitialStartedOver { get; set; }
	}
}
