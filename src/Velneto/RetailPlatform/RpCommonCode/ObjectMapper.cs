/*
 * Associates a key object with an unordered set of objects and finds the key again from a set's
 * contents. AddObject stores each set as a HashSet, and FindObject scans the stored entries for
 * one whose set matches the query regardless of element order.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.RpCommonCode
{

    public class ObjectMapper
    {
        private Dictionary<Object, HashSet<Object>> m_objectToSetMap = new Dictionary<Object, HashSet<Object>>();

        public void AddObject( Object objectTheSetMapsTo, Object[] objectSet)
        {
            if (objectSet == null || objectTheSetMapsTo == null)
            { return; }

            HashSet<Object> objs = new HashSet<Object>(objectSet);

            // Dictionary.Add throws ArgumentException when this key object is already present.
            m_objectToSetMap.Add(objectTheSetMapsTo, objs);
        }

        public Object FindObject(Object[] objectSet)
        {
            Object retVal = null;
            
            if (objectSet == null)
            {
                return null;
            }

            foreach (KeyValuePair<Object, HashSet<Object>> entry in m_objectToSetMap)
            {
                Object obj = entry.Key;
                HashSet<Object> set = entry.Value;

                int matchCount = 0;

                // An empty query matches an entry whose stored set is empty, since both counts are
                // zero.
                if (objectSet.Length == set.Count)
                {
                    foreach (Object setObj in objectSet)
                    {
                        if (set.Contains(setObj))
                        {
                            matchCount++;
                        }
                        else
                        {
                            matchCount = 0;
                            break;
                        }
                    }

                    if (matchCount == set.Count)
                    {
                        retVal = obj;
                        break;
                    }
                }
            }

            // Null when nothing matches; otherwise the first matching entry in dictionary
            // enumeration order.
            return retVal;
        }
    }


}
