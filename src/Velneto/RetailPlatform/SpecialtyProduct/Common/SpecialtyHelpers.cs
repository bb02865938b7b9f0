using System;
using System.Linq;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Static Helper methods class
    /// </summary>
    public static class SpecialtyHelpers
    {
        /// <summary>
        /// Find the config value for the specialty product and destination
        /// </summary>
        /// <param name="propertyName">config property name</param>
        /// <param name="productIdentifier">product identifier</param>
        /// <returns></returns>
        public static object GetProductProperty(IBOFactory boFactory, string propertyName, string productIdentifier, string destination, bool bMayBeDestinationSpecific = false)
        {
            IRowCollectionBase productPropertyCollection = boFactory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
            IRow[] aRows = null;

            if (bMayBeDestinationSpecific)
            {
                // First try to get the row where this property is destination specific....
                aRows = productPropertyCollection.GetRows(false, String.Format("[ProductIdentifier] = '{0}' AND [Destination] = '{1}' AND [PropertyName] = '{2}'", EscapeFilterValue(productIdentifier), EscapeFilterValue(destination), EscapeFilterValue(propertyName)));
            }

            // if there's no destination specific row, go get the value for the non-destination specific, which means it's for all locations / regions
            if (aRows == null || aRows.Count() == 0)
            {
                aRows = productPropertyCollection.GetRows(false, String.Format("[ProductIdentifier] = '{0}' AND [Destination] IS NULL AND [PropertyName] = '{1}'", EscapeFilterValue(productIdentifier), EscapeFilterValue(propertyName)));
            }

            if (aRows.Count() == 0)
            {
                aRows = productPropertyCollection.GetRows(false, String.Format("[ProductIdentifier] = '{0}' AND [Destination] = '' AND [PropertyName] = '{1}'", EscapeFilterValue(productIdentifier), EscapeFilterValue(propertyName)));
            }

            if (aRows.Count() > 1)
            {
                throw new Exception(String.Format("BundleIdentifier ({0}) has more than one ProductProperty row with PropertyName = {1}", productIdentifier, propertyName));
            }

            if (aRows.Count() == 0 || aRows[0]["PropertyValue"] == null || ((string)(object)aRows[0]["PropertyValue"]).IsEmpty())
            {
                return null;
            }

            return aRows[0]["PropertyValue"];
        }

        /// <summary>
        /// Find the appropriate override for the regular config value for the specialty product and destination
        /// </summary>
        /// <param name="boFactory"></param>
        /// <param name="propertyName"></param>
        /// <param name="destination"></param>
        /// <param name="regularValue"></param>
        /// <returns></returns>
        public static object GetProductDestinationProerptyOverride(IBOFactory boFactory, string propertyName, string destination, string regularValue)
        {
            IRowCollectionBase productDestinationPropertyCollection = boFactory.GetBO("ProductDestinationPropertyCollection") as IRowCollectionBase;

            IRow[] aRows = productDestinationPropertyCollection.GetRows(false, String.Format("[Destination] = '{0}' AND [PropertyName] = '{1}'", EscapeFilterValue(destination), EscapeFilterValue(propertyName)));

            if (aRows.Count() == 0 || aRows[0]["PropertyValue"] == null || ((string)(object)aRows[0]["PropertyValue"]).IsEmpty())
            {
                return null;
            }

            if (regularValue.IsNullOrEmpty())
            {
                return aRows[0]["PropertyValue"];
            }

            for (int i = 0; i < aRows.Count(); i++)
            {
                if (String.Compare(regularValue, Convert.ToDouble((string)(object)aRows[i]["PropertyValue"]).ToString()) == 0)
                {
                    return aRows[i]["PropertyValueOverride"];
                }
            }

            return null;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted row filter literal
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
