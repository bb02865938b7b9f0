namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// An object that is a resource of a given type.
	/// </summary>
	public interface IResource
	{
		string ResourceType { get; set; }
	}
}
