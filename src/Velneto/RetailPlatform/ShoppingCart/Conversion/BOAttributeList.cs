using System;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Reads the attributes an inserter set on a business object (its fields, see BaseInserter.SetAttributes) back
    /// into a dictionary.
    /// </summary>
    public static class BOAttributeList
    {
        /// <summary>Puts each field of <paramref name="row"/> that holds a value into <paramref name="attributes"/>.</summary>
        public static void GetAttributes(IRow row, IDictionary attributes)
        {
            GetAttributes(row, attributes, null);
        }

        /// <summary>
        /// Puts each field of <paramref name="row"/> that holds a value into <paramref name="attributes"/>, its name
        /// preceded by <paramref name="prefix"/> (so the fields of a child object do not hide those of its parent).
        /// </summary>
        public static void GetAttributes(IRow row, IDictionary attributes, string prefix)
        {
            for (int i = 0; i < row.FieldCount; i++)
            {
                object value = row[i];
                if (value == null || value is DBNull)
                    continue;
                attributes[(prefix ?? string.Empty) + row.GetFieldName(i)] = value;
            }
        }
    }
}
