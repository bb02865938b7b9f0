using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.ObjectServices
{
    /// <summary>
    /// The object store: keeps serializable objects in the database's [ObjectStore] table, one row a record (id,
    /// storage name, the serialized object, time modified). The database is the one of the "ObjectStoreConnectionString"
    /// connection string (a service's App.config), else the kiosk's DLX database. An object the store has saved or
    /// loaded stays in memory under its record until Close; a persistent object (IPersistentObject) is told before and
    /// after it is saved and after it is loaded, so that it saves the objects it holds as records of their own.
    /// </summary>
    public class ObjectStore : IObjectStore
    {
        private class Record : IObjectRecord
        {
            public string Id { get; set; }
            public string StorageName;
            public object Obj;
            public byte[] Data;
        }

        private readonly bool mReadOnly;
        private readonly Dictionary<string, Record> mById = new Dictionary<string, Record>();
        private readonly Dictionary<object, Record> mByObject = new Dictionary<object, Record>(new ReferenceComparer());
        private readonly List<Record> mUnwritten = new List<Record>();
        private SqlConnection mConnection;

        public ObjectStore(bool readOnly)
        {
            mReadOnly = readOnly;
        }

        /// <summary>The object of record <paramref name="id"/>: the one in memory, else the one loaded from the database; null if there is none.</summary>
        public object Get(string id)
        {
            Record record;
            if (id == null)
                return null;
            if (mById.TryGetValue(id, out record))
                return record.Obj;
            byte[] data = null;
            string storageName = null;
            using (SqlCommand cmd = new SqlCommand("SELECT [storageName], [data] FROM [ObjectStore] WHERE [id] = @id", Connection))
            {
                cmd.Parameters.AddWithValue("@id", id);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    storageName = reader.GetString(0);
                    data = (byte[])reader[1];
                }
            }
            object obj;
            using (MemoryStream stream = new MemoryStream(data))
                obj = new BinaryFormatter().Deserialize(stream);
            record = new Record { Id = id, StorageName = storageName, Obj = obj, Data = data };
            Remember(record);
            IPersistentObject persistent = obj as IPersistentObject;
            if (persistent != null)
                persistent.OnLoaded(this, record);
            return obj;
        }

        /// <summary>Saves <paramref name="obj"/> (under its record if it has one, else a new one); it reaches the database now, or at Flush.</summary>
        public IObjectRecord Save(string storageName, object obj, bool saveNow)
        {
            Record record;
            if (!mByObject.TryGetValue(obj, out record))
            {
                record = new Record { Id = Guid.NewGuid().ToString("N"), Obj = obj };
                Remember(record);
            }
            record.StorageName = storageName;
            Serialize(record);
            if (saveNow)
                Write(record);
            else if (!mUnwritten.Contains(record))
                mUnwritten.Add(record);
            return record;
        }

        /// <summary>Saves <paramref name="obj"/> now as record <paramref name="id"/>; null if that record exists already.</summary>
        public IObjectRecord StoreWithId(string id, object obj)
        {
            if (id == null || mById.ContainsKey(id) || Get(id) != null)
                return null;
            IPersistentObject persistent = obj as IPersistentObject;
            Record record = new Record { Id = id, StorageName = persistent != null ? persistent.StorageName : obj.GetType().Name, Obj = obj };
            Remember(record);
            Serialize(record);
            Write(record);
            return record;
        }

        /// <summary>The record of an object that this store saved or loaded; null for any other.</summary>
        public IObjectRecord GetRecord(object obj)
        {
            Record record;
            return obj != null && mByObject.TryGetValue(obj, out record) ? record : null;
        }

        /// <summary>The record of <paramref name="oldObject"/> now holds <paramref name="newObject"/>, which is saved in its place at Flush.</summary>
        public void ReplaceInMemoryObject(object oldObject, object newObject)
        {
            Record record;
            if (oldObject == null || !mByObject.TryGetValue(oldObject, out record))
                throw new ArgumentException("The object store holds no record of the object to replace.");
            mByObject.Remove(oldObject);
            record.Obj = newObject;
            mByObject[newObject] = record;
            Serialize(record);
            if (!mUnwritten.Contains(record))
                mUnwritten.Add(record);
        }

        /// <summary>Writes the records saved since the last flush.</summary>
        public void Flush(bool wait)
        {
            foreach (Record record in mUnwritten.ToArray())
                Write(record);
            mUnwritten.Clear();
        }

        /// <summary>Flushes, closes the database connection and forgets the objects in memory; the store can be used again.</summary>
        public void Close()
        {
            try
            {
                if (mUnwritten.Count > 0)
                    Flush(true);
            }
            finally
            {
                mById.Clear();
                mByObject.Clear();
                mUnwritten.Clear();
                if (mConnection != null)
                {
                    mConnection.Close();
                    mConnection = null;
                }
            }
        }

        private void Remember(Record record)
        {
            mById[record.Id] = record;
            mByObject[record.Obj] = record;
        }

        private void Serialize(Record record)
        {
            IPersistentObject persistent = record.Obj as IPersistentObject;
            if (persistent != null)
                persistent.OnSaving(this, record);
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, record.Obj);
                    record.Data = stream.ToArray();
                }
            }
            finally
            {
                if (persistent != null)
                    persistent.OnSaved(this, record);
            }
        }

        private void Write(Record record)
        {
            if (mReadOnly)
                throw new InvalidOperationException("The object store was opened read-only.");
            using (SqlCommand cmd = new SqlCommand("UPDATE [ObjectStore] SET [storageName] = @storageName, [data] = @data, [modified] = @modified WHERE [id] = @id", Connection))
            {
                cmd.Parameters.AddWithValue("@id", record.Id);
                cmd.Parameters.AddWithValue("@storageName", record.StorageName);
                cmd.Parameters.AddWithValue("@data", record.Data);
                cmd.Parameters.AddWithValue("@modified", DateTime.Now);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = "INSERT INTO [ObjectStore] ([id], [storageName], [data], [modified]) VALUES (@id, @storageName, @data, @modified)";
                    cmd.ExecuteNonQuery();
                }
            }
            mUnwritten.Remove(record);
        }

        private SqlConnection Connection
        {
            get
            {
                if (mConnection == null)
                {
                    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ObjectStoreConnectionString"];
                    SqlConnection connection = new SqlConnection(setting != null ? setting.ConnectionString : "Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
                    connection.Open();
                    mConnection = connection;
                }
                return mConnection;
            }
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
