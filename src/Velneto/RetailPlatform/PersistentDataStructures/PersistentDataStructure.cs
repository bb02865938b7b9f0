using System;

namespace Velneto.RetailPlatform.PersistentDataStructures
{
	/// <summary>
	/// A data structure (an External Interface Agent order...) that one process writes to the persistent data store and
	/// another reads back by its handle (IOrderExporter.ExportOrder(persistentOrderHandle)).
	/// </summary>
	[Serializable]
	public abstract class PersistentDataStructure
	{
		/// <summary>The handle of the structure in the store; null until it is written.</summary>
		public string Handle { get; private set; }

		/// <summary>Writes the structure to the store (again under its handle once it has one).</summary>
		public void WriteToStore()
		{
			if (Handle == null)
				Handle = Guid.NewGuid().ToString("N");
			PersistentDataStoreFactory.Instance.WriteToStore(Handle, this);
		}
	}
}
