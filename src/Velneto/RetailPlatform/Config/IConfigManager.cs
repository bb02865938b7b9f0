using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// An IConfigManager manages multiple config sets of different types and access privileges.
	/// With an IConfigManager instance you can do the following:
	/// - Get the location of a particular config set. This will point to the file, in the file
	///     system, where a config set is stored.
	/// - Get the type of config set (serialization type) of a config set as if it was stored in an IXmlConfigSet
	/// - Manage a list of attribute,value pairs on a per-key basis
	/// </summary>
	public interface IConfigManager : IConfigSet, IConfigSetReader, IConfigSetWriter, IConfigSetKeyAttributeReader
	{
		void ReloadConfigSet(string cfgSetName);
		void ChangeConfigSetLocation(string cfgSetName, string newLocation);
		string GetCfgSetLocation(string cfgSetName);
		string GetCfgSetType(string cfgSetName);
		string GetCfgSetAccess(string cfgSetName);
		void SendConfigSetCommand(string cfgSetName, ConfigSetCommand command);
		string GetCfgSetSafeCopyLocation(string cfgSetName);
	}
}
