namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// A store of persistent objects (IPersistentObject), each kept under a record id.
	/// </summary>
	public interface IObjectStore
	{
		object Get(string id);
		IObjectRecord Save(string storageName, object obj, bool saveNow);
		IObjectRecord GetRecord(object obj);
		void ReplaceInMemoryObject(object oldObject, object newObject);
		void Flush(bool wait);
		void Close();
	}
}
