namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// The record an object store keeps for a saved object.
	/// </summary>
	public interface IObjectRecord
	{
		string Id { get; }
	}
}
