using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// A product bundle (a "deal" or value meal): a quantity of a first product at its destination sold with a quantity
    /// of a second one, as one bundle product.
    /// </summary>
    public class BundleInfo
    {
        public string BundleName;
        public string BundleProductIdentifier;
        public string Product1;
        public string Dest1;
        public int Quantity1 = 1;
        public string Product2;
        public string Dest2;
        public int Quantity2 = 1;
        public bool Enabled;
        /// <summary>The bundle was installed by Velneto (an upsell may not be chosen for it).</summary>
        public bool VelnetoInstalled;
    }

    /// <summary>
    /// The product bundles of the kiosk, kept under ProductBundleSettings\Bundles, one key a bundle (in the order of
    /// their keys: the value meal applications name them by their place, from 1).
    /// </summary>
    public class ProductBundleSettings
    {
        public const string BundlesKey = @"ProductBundleSettings\Bundles";

        private static ProductBundleSettings _instance;
        private static LoggingHelper _log = new LoggingHelper("ProductBundleSettings");

        public static ProductBundleSettings Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ProductBundleSettings();
                return _instance;
            }
        }

        public BundleInfo[] LoadProductBundles()
        {
            List<BundleInfo> bundles = new List<BundleInfo>();
            string[] names = Cfg.KeyExists(BundlesKey) ? Cfg.GetSubKeyNames(BundlesKey) : null;
            if (names == null)
                return bundles.ToArray();
            foreach (string name in names)
            {
                string key = BundlesKey + "\\" + name;
                BundleInfo bundle = new BundleInfo();
                bundle.BundleName = Cfg.GetString(key, "BundleName", name);
                bundle.BundleProductIdentifier = Cfg.GetString(key, "BundleProductIdentifier", "");
                bundle.Product1 = Cfg.GetString(key, "Product1", "");
                bundle.Dest1 = Cfg.GetString(key, "Dest1", "");
                bundle.Quantity1 = Cfg.GetInt(key, "Quantity1", 1);
                bundle.Product2 = Cfg.GetString(key, "Product2", "");
                bundle.Dest2 = Cfg.GetString(key, "Dest2", "");
                bundle.Quantity2 = Cfg.GetInt(key, "Quantity2", 1);
                bundle.Enabled = Cfg.GetBool(key, "Enabled", false);
                bundle.VelnetoInstalled = Cfg.GetBool(key, "VelnetoInstalled", false);
                bundles.Add(bundle);
            }
            return bundles.ToArray();
        }

        /// <summary>Writes the bundles back, each under the key of its place (1, 2, ...), and removes the keys past the list.</summary>
        public void SaveProductBundles(BundleInfo[] list)
        {
            for (int i = 0; list != null && i < list.Length; i++)
            {
                BundleInfo bundle = list[i];
                string name = (i + 1).ToString();
                string key = BundlesKey + "\\" + name;
                if (!Cfg.KeyExists(key) && !Cfg.CreateSubKey(BundlesKey, name))
                {
                    _log.LogErr("Cannot save the product bundle {0}", bundle.BundleName);
                    continue;
                }
                Cfg.SetString(key, "BundleName", bundle.BundleName ?? "");
                Cfg.SetString(key, "BundleProductIdentifier", bundle.BundleProductIdentifier ?? "");
                Cfg.SetString(key, "Product1", bundle.Product1 ?? "");
                Cfg.SetString(key, "Dest1", bundle.Dest1 ?? "");
                Cfg.SetInt(key, "Quantity1", bundle.Quantity1);
                Cfg.SetString(key, "Product2", bundle.Product2 ?? "");
                Cfg.SetString(key, "Dest2", bundle.Dest2 ?? "");
                Cfg.SetInt(key, "Quantity2", bundle.Quantity2);
                Cfg.SetBool(key, "Enabled", bundle.Enabled);
                Cfg.SetBool(key, "VelnetoInstalled", bundle.VelnetoInstalled);
            }
            // the keys of the bundles no longer in the list go, else they would load again
            for (int i = list == null ? 0 : list.Length; Cfg.KeyExists(BundlesKey + "\\" + (i + 1)); i++)
                Cfg.DeleteKey(BundlesKey + "\\" + (i + 1));
        }
    }
}
