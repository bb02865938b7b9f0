using System;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.ObjectServices
{
    /// <summary>
    /// A reference from one stored object to another: it holds the object (p) and, once saved through an object
    /// store, the id of the object's record, so that a reloaded referrer finds the object in the store again.
    /// </summary>
    [Serializable]
    public class ObjRef<T> where T : class
    {
        private T mObj;
        private string mObjId;

        public ObjRef()
        {
        }

        public ObjRef(T obj)
        {
            mObj = obj;
        }

        /// <summary>The object referred to.</summary>
        public T p
        {
            get { return mObj; }
            set
            {
                mObj = value;
                mObjId = null;
            }
        }

        /// <summary>Whether the reference holds its object (set, or taken from the store after a load).</summary>
        public bool GotIt
        {
            get { return mObj != null; }
        }

        /// <summary>The id of the object's record in the store; null until the reference was saved.</summary>
        public string ObjId
        {
            get { return mObjId; }
        }

        /// <summary>The referrer is being saved: the object is saved too (unless the store holds it already) and its record id kept.</summary>
        public void OnSaving(IObjectStore store)
        {
            mObjId = mObj == null ? null : StoreObject(store, mObj);
        }

        /// <summary>The referrer was saved.</summary>
        public void OnSaved()
        {
        }

        /// <summary>The referrer was loaded: the object is taken from the store by its record id.</summary>
        public void OnLoaded(IObjectStore store)
        {
            if (mObj == null && mObjId != null)
                mObj = store.Get(mObjId) as T;
        }

        /// <summary>The id of <paramref name="obj"/>'s record in <paramref name="store"/>, saving it there first when needed.</summary>
        internal static string StoreObject(IObjectStore store, object obj)
        {
            IObjectRecord record = store.GetRecord(obj);
            if (record == null)
            {
                IPersistentObject persistent = obj as IPersistentObject;
                record = store.Save(persistent != null ? persistent.StorageName : obj.GetType().Name, obj, false);
            }
            return record.Id;
        }
    }
}
