namespace Velneto.RetailPlatform.RBMSupport
{
	/// <summary>
	/// The features whose status the kiosk application reports to RBM (Common Feature Tracking).
	/// </summary>
	public enum FeatureName
	{
		Gifting
	}

	/// <summary>
	/// A feature's status as the kiosk application reports it to RBM; returned by the configured
	/// feature status reporter (RBMFeatureStatusReporter.GetFeatureStatus).
	/// </summary>
	public interface IFeatureStatus
	{
		FeatureName Name { get; }
		bool IsEnabled();
		bool IsRegistered();
		bool RequiresSoftware();
		bool SoftwareInstalled();
		string RBMFeatureStatus();
	}
}
