namespace Velneto.PM.ServicePrints
{
	/// <summary>The configured service prints (a product printed at a destination with a delivery), by number.</summary>
	public enum ServicePrintID
	{
		NONE = 0,
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten
	}

	/// <summary>
	/// How soon a service print is delivered; the value is the order's service type (service level):
	/// 1 immediately at the kiosk, 2 immediately in the store, 3 in one hour, 4 the same day, 5 the next day, 6 later.
	/// </summary>
	public enum Delivery
	{
		Default = 0,
		Immediate = 1,
		Normal = 2,
		OneHour = 3,
		SameDay = 4,
		NextDay = 5,
		MultiDay = 6,
		Apex = 7
	}

	/// <summary>Where a service print is printed (the behind-the-counter names have their older spellings too).</summary>
	public enum ServicePrintDestination
	{
		Kiosk,
		BehindTheCounterThermal,
		BehindTheCounterLab,
		KioskBTC,
		Lab,
		OnSite,
		OffSite,
		Gift,
		BtcThermal = BehindTheCounterThermal,
		ThermalBTC = BehindTheCounterThermal,
		BtcLab = BehindTheCounterLab,
		LabBTC = BehindTheCounterLab
	}

	/// <summary>The image processing a service print gets.</summary>
	public enum ServicePrintKPT
	{
		None,
		SBA,
		Enhanced
	}

	/// <summary>A setting object that setup enables and saves.</summary>
	public interface ISetup
	{
		bool IsEnabled { get; set; }
		void SaveSettings();
	}

	/// <summary>What setup configures of a service print: its product, destination, delivery and menu text.</summary>
	public interface IServicePrintSetup
	{
		ServicePrintID ServicePrintId { get; }
		string ProductId { get; set; }
		ServicePrintDestination MyServicePrintDestination { get; set; }
		Delivery MyDelivery { get; set; }
		bool UseCustomText { get; set; }
		string CustomText { get; set; }
		string DatabaseMenuTag { get; set; }
	}
}
