namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// An IConfigSet is a named set of configuration keys and values (one file of master.xml's ConfigSetDefs,
	/// or the whole of the configuration manager) that can be read by key path.
	/// </summary>
	public interface IConfigSet : IConfigSetReader
	{
	}
}
