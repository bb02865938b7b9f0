/*
 * Holds one row as a column-name-to-value dictionary, with equality defined over its entries.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Contains information about a single record in a MDB row. This is column-to-data mapping.
    /// </summary>
    public class MDBRecordData : Dictionary<string, object>
    {
       public override bool Equals(object obj)
        {
            MDBRecordData rhs = obj as MDBRecordData;
            // Anything that is not an MDBRecordData, including null, is unequal.
            if (rhs == null)
            {
                return false;
            }

            foreach (string key in this.Keys)
            {
                if (!rhs.ContainsKey(key))
                {
                    return false;
                }

                // Two nulls count as a match. Other values are compared with object.Equals, so
                // boxed values of the same type and value match.
                if (this[key] == null && rhs[key] == null) continue;

                if (!object.Equals(this[key], rhs[key]))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
