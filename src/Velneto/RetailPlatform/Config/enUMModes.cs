namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// Names of user mode settings (UM_...) that the code asks UserModeSettings about by enum; the name is the setting.
	/// </summary>
	public enum enUMModes
	{
		UM_MINIMUM_PRINTS_ENABLED	// the minimum print count of an order (044 MinPrintsLimits_VerificationConfig)
	}
}
