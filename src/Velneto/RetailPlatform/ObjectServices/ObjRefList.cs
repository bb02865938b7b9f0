using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.ObjectServices
{
    /// <summary>
    /// A list of references from one stored object to others (see ObjRef): saving the referrer saves the objects
    /// and keeps their record ids (StorageKeys); loading it takes the objects from the store again.
    /// </summary>
    [Serializable]
    public class ObjRefList<T> : List<T> where T : class
    {
        private List<string> mStorageKeys = new List<string>();

        /// <summary>The record ids of the objects, as of the last save.</summary>
        public List<string> StorageKeys
        {
            get { return mStorageKeys; }
        }

        /// <summary>The objects referred to (a copy of the list).</summary>
        public List<T> ReferencedObjects
        {
            get { return new List<T>(this); }
        }

        /// <summary>The referrer is being saved: each object is saved (unless the store holds it already) and its record id kept.</summary>
        public void OnSaving(IObjectStore store)
        {
            mStorageKeys = new List<string>();
            foreach (T obj in this)
                mStorageKeys.Add(obj == null ? null : ObjRef<T>.StoreObject(store, obj));
        }

        /// <summary>The referrer was saved.</summary>
        public void OnSaved()
        {
        }

        /// <summary>The referrer was loaded: objects that did not come with it are taken from the store by their record ids.</summary>
        public void OnLoaded(IObjectStore store)
        {
            if (Count > 0)
                return;
            foreach (string id in mStorageKeys)
                Add(id == null ? null : store.Get(id) as T);
        }
    }
}
