namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// Marks a persistent object of the third storage version.
	/// </summary>
	public interface IPersistentObject3
	{
	}
}
