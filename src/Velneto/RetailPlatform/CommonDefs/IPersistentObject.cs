namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// An object that an IObjectStore saves and loads; the store tells it before and after.
	/// </summary>
	public interface IPersistentObject
	{
		bool Dirty { get; set; }
		string StorageName { get; }
		void OnSaving(IObjectStore store, IObjectRecord record);
		void OnSaved(IObjectStore store, IObjectRecord record);
		void OnLoaded(IObjectStore store, IObjectRecord record);
	}
}
