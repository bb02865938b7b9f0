using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ProductDefinitions
{
    /// <summary>
    /// The definitions of the products the kiosk makes, read from the ProductInfo business objects (one row per
    /// product identifier: its name, factory, family, CTS specification file and page and hole sizes in inches).
    /// </summary>
    public class ProductDefinitions
    {
        private static readonly Dictionary<string, ProductDefinition> mDefinitions = new Dictionary<string, ProductDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The definition of <paramref name="productIdentifier"/>; null when there is no such product.</summary>
        public static ProductDefinition GetDefinition(string productIdentifier)
        {
            return GetDefinition(productIdentifier, 0u);
        }

        /// <summary>The definition of <paramref name="productIdentifier"/> as the kiosk in slot <paramref name="slotNum"/> makes it (0: this kiosk).</summary>
        public static ProductDefinition GetDefinition(string productIdentifier, uint slotNum)
        {
            if (string.IsNullOrEmpty(productIdentifier))
                return null;
            lock (mDefinitions)
            {
                ProductDefinition definition;
                if (!mDefinitions.TryGetValue(productIdentifier, out definition))
                {
                    IRow row = FindProductInfo(productIdentifier);
                    definition = row == null ? null : new ProductDefinition(row);
                    mDefinitions[productIdentifier] = definition;
                }
                return definition;
            }
        }

        /// <summary>The definition of <paramref name="productIdentifier"/> with the CTS file <paramref name="specFileName"/> in place of its own.</summary>
        public static ProductDefinition GetDefinition(string productIdentifier, uint slotNum, string specFileName)
        {
            ProductDefinition definition = GetDefinition(productIdentifier, slotNum);
            return definition == null || string.IsNullOrEmpty(specFileName) ? definition : new ProductDefinition(definition, specFileName);
        }

        private static IRow FindProductInfo(string productIdentifier)
        {
            IRowCollection rows = (IRowCollection)new BOFactory().GetBO("ProductInfoCollection", true);
            IRow[] found = rows.GetRows(true, "ProductIdentifier='" + productIdentifier.Replace("'", "''") + "'");
            return found == null || found.Length == 0 ? null : found[0];
        }

        /// <summary>What a product's CTS file says about one of its QR codes (texts as written there; null: the default).</summary>
        public interface IQRCodeInfo
        {
            string EncodeMode { get; }
            string ErrorCorrection { get; }
            string Scale { get; }
            string Version { get; }
        }

        /// <summary>The definition of one product.</summary>
        [Serializable]
        public class ProductDefinition
        {
            /// <summary>A definition of <paramref name="productIdentifier"/> made from its CTS file alone.</summary>
            public ProductDefinition(string productIdentifier, string ctsFileName)
            {
                ProductIdentifier = productIdentifier;
                CtsFileName = ctsFileName;
            }

            /// <summary>A copy of <paramref name="orig"/>.</summary>
            public ProductDefinition(ProductDefinition orig) : this(orig, orig.CtsFileName)
            {
            }

            /// <summary>A copy of <paramref name="orig"/> with the CTS file <paramref name="ctsFileName"/>.</summary>
            public ProductDefinition(ProductDefinition orig, string ctsFileName)
            {
                ProductIdentifier = orig.ProductIdentifier;
                UIName = orig.UIName;
                FactoryID = orig.FactoryID;
                ProductFamily = orig.ProductFamily;
                PageWidth = orig.PageWidth;
                PageHeight = orig.PageHeight;
                MainHoleWidth = orig.MainHoleWidth;
                MainHoleHeight = orig.MainHoleHeight;
                ImageHoleCount = orig.ImageHoleCount;
                TextHoleCount = orig.TextHoleCount;
                CtsFileName = ctsFileName;
            }

            internal ProductDefinition(IRow row)
            {
                ProductIdentifier = Text(row, "ProductIdentifier");
                UIName = Text(row, "UIName");
                FactoryID = Text(row, "BOFactoryID");
                ProductFamily = Text(row, "ProductFamily");
                CtsFileName = Text(row, "SpecFileName");
                PageWidth = Number(row, "PageWidth");
                PageHeight = Number(row, "PageHeight");
                // a product without a hole of its own (a print) is all hole
                MainHoleWidth = Number(row, "MainHoleWidth") > 0 ? Number(row, "MainHoleWidth") : PageWidth;
                MainHoleHeight = Number(row, "MainHoleHeight") > 0 ? Number(row, "MainHoleHeight") : PageHeight;
                ImageHoleCount = (int)Number(row, "ImageHoleCount");
                TextHoleCount = (int)Number(row, "TextHoleCount");
            }

            public string ProductIdentifier { get; private set; }
            public string UIName { get; private set; }
            /// <summary>The business object factory that makes the product in an order.</summary>
            public string FactoryID { get; private set; }
            public string ProductFamily { get; private set; }
            /// <summary>The product's CTS specification file.</summary>
            public string CtsFileName { get; private set; }
            public double PageWidth { get; private set; }
            public double PageHeight { get; private set; }
            public double MainHoleWidth { get; private set; }
            public double MainHoleHeight { get; private set; }
            /// <summary>How many image holes the product has.</summary>
            public int ImageHoleCount { get; private set; }
            /// <summary>How many text holes the customer fills.</summary>
            public int TextHoleCount { get; private set; }

            private static string Text(IRow row, string field)
            {
                object value = row.ContainsField(field) ? row[field] : null;
                return value == null || value is DBNull ? null : value.ToString();
            }

            private static double Number(IRow row, string field)
            {
                object value = row.ContainsField(field) ? row[field] : null;
                return value == null || value is DBNull ? 0.0 : Convert.ToDouble(value);
            }
        }
    }
}
