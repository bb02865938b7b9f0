namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// An IConfigurable is any object that can load its configuration values from an IConfigSet
	/// </summary>
	public interface IConfigurable
	{
		IConfigSet ConfigSet { get; set; }

		void LoadConfigValues();
	}
}
