namespace Velneto.RetailPlatform.PersistentDataStructures
{
	/// <summary>
	/// Where persistent data structures are kept between the process that writes them and the one that reads them.
	/// </summary>
	public interface IPersistentDataStore
	{
		void WriteToStore(string handle, PersistentDataStructure data);

		/// <summary>The structure written under <paramref name="handle"/>.</summary>
		object ReadFromStore(object handle);
	}
}
