/*
 * Stores persistent data structures as binary-serialized files, one per handle, in a folder read
 * from configuration. Callers reach the store only through the single shared FileDataStore
 * instance that Instance returns. A write serializes into a .tmp file and then moves it over the
 * .dat name; a read deserializes the .dat file named by the handle.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.PersistentDataStructures
{
	/// <summary>
	/// The persistent data store of this machine: one file a structure, named by its handle, in the folder the setting
	/// PersistentDataStore\Folder names (default: PersistentDataStore in the temporary folder).
	/// </summary>
	public class PersistentDataStoreFactory
	{
		/// <summary>
		/// Created once when the class is first used and shared by every caller of Instance.
		/// </summary>
		private static readonly IPersistentDataStore sInstance = new FileDataStore();

		public static IPersistentDataStore Instance
		{
			get { return sInstance; }
		}

		private class FileDataStore : IPersistentDataStore
		{
			private static string Folder
			{
				get
				{
					string folder = Cfg.GetString("PersistentDataStore", "Folder", "");
					// The folder setting is read again on every access, so a changed setting
					// applies to the next write or read. An empty setting falls back to a
					// PersistentDataStore subfolder of the temporary folder; any other value goes
					// through PathAccessor.Qualify.
					return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "PersistentDataStore") : PathAccessor.Qualify(folder);
				}
			}

			public void WriteToStore(string handle, PersistentDataStructure data)
			{
				string folder = Folder;
				Directory.CreateDirectory(folder);
				// Serializing into a .tmp file first means a failed serialization leaves any
				// earlier .dat file of the same handle untouched. The old .dat file is deleted
				// before the move because File.Move will not overwrite an existing file.
				string temp = Path.Combine(folder, handle + ".tmp");
				using (FileStream stream = File.Create(temp))
					new BinaryFormatter().Serialize(stream, data);
				string path = Path.Combine(folder, handle + ".dat");
				if (File.Exists(path))
					File.Delete(path);
				File.Move(temp, path);
			}

			public object ReadFromStore(object handle)
			{
				// The handle is turned to text with Convert.ToString so it matches the string
				// handle WriteToStore used. A missing file raises FileNotFoundException instead of
				// returning null.
				string path = Path.Combine(Folder, Convert.ToString(handle) + ".dat");
				if (!File.Exists(path))
					throw new FileNotFoundException("No persistent data structure has the handle " + handle, path);
				using (FileStream stream = File.OpenRead(path))
					return new BinaryFormatter().Deserialize(stream);
			}
		}
	}
}
