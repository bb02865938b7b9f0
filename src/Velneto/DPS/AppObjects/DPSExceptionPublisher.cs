namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The DPS's exception publisher: the XL makeover order (162 FormMakeoverOrderXL) names it as its error handling
	/// (alias ErrorHandling); nothing in the tree publishes through it.
	/// </summary>
	public static class DPSExceptionPublisher
	{
	}
}
