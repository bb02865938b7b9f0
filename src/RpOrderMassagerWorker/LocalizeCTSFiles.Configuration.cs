using System;
using System.Linq;

using Velneto.RetailPlatform.Config;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// The task configuration of LocalizeCTSFiles (the order massager worker's task key): the language whose text a
    /// CTS file falls back to (DefaultLanguage, DefaultLanguageTag) and, under its key Products, the products to
    /// localize, each the ordered product identifier with the filter of the product attributes that mark its parts to
    /// localize.
    /// </summary>
    public partial class LocalizeCTSFiles
    {
        public void LoadTaskConfiguration(string keyPath)
        {
            mTaskConfigurationValid = false;

            mDefaultLanguage = Cfg.GetString(keyPath, "DefaultLanguage", mDefaultLanguage);
            mDefaultLCNTag = Cfg.GetString(keyPath, "DefaultLanguageTag", mDefaultLCNTag);

            string productsKeyPath = keyPath + @"\Products";
            string[] productIdentifiers = Cfg.KeyExists(productsKeyPath) ? Cfg.GetValueNames(productsKeyPath) : null;
            if (productIdentifiers == null || productIdentifiers.Length == 0)
            {
                mProductIdentifiers = new string[0];
                mProductAttributeFilters = new string[0];
                mProductFilter = null;
            }
            else
            {
                mProductIdentifiers = productIdentifiers;
                mProductAttributeFilters = productIdentifiers.Select(id => Cfg.GetString(productsKeyPath, id)).ToArray();
                mProductFilter = "orderedproductidentifier IN (" +
                    String.Join(", ", productIdentifiers.Select(id => "'" + id.Replace("'", "''") + "'").ToArray()) + ")";
            }

            mTaskConfigurationValid = true;
        }
    }
}
