using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>Receives each product of a film drop-off order and its copies.</summary>
    public delegate void FilmDropProductHandler(string product, int copies);

    /// <summary>
    /// The products of a film drop-off order (settings set FilmDropoff): the customer's film service (e.g.
    /// FilmDropoff.Products.OneHour), film type, value meal, double prints and film length choose them.
    /// FilmDropoff\Services\SERVICE\FILMTYPE names the order's Processing product (one), its Prints product (a print a
    /// frame of the film length, two with double prints) and its IndexPrint product (one, where the index print is
    /// included); FilmDropoff\ValueMeals\VALUEMEAL its Products (one each, comma separated).
    /// </summary>
    public class FilmDropoffHelper
    {
        private const string ServicesKey = @"FilmDropoff\Services";
        private const string ValueMealsKey = @"FilmDropoff\ValueMeals";

        private static LoggingHelper _logger = new LoggingHelper("FilmDropoffHelper");

        private FilmDropoffHelper()
        {
        }

        /// <summary>
        /// Records each product of the film drop-off order: adds it to orderProducts and hands it with its copies to
        /// recordProduct.
        /// </summary>
        public static void GetFilmDropOrderProducts(string serviceCode, string filmType, string valueMeal,
                                                    string doublePrint, string filmLength, bool indexPrintIncluded,
                                                    ArrayList orderProducts, FilmDropProductHandler recordProduct)
        {
            if (!string.IsNullOrEmpty(serviceCode) && !string.IsNullOrEmpty(filmType))
            {
                string key = ServicesKey + "\\" + serviceCode + "\\" + filmType;
                if (Cfg.KeyExists(key))
                {
                    Record(Cfg.GetString(key, "Processing", null), 1, orderProducts, recordProduct);

                    int frames;
                    if (!int.TryParse(filmLength, out frames))
                    {
                        frames = 0;
                    }
                    int copies = IsYes(doublePrint) ? frames * 2 : frames;
                    Record(Cfg.GetString(key, "Prints", null), copies, orderProducts, recordProduct);

                    if (indexPrintIncluded)
                    {
                        Record(Cfg.GetString(key, "IndexPrint", null), 1, orderProducts, recordProduct);
                    }
                }
                else
                {
                    _logger.LogErr("No film drop-off products for service " + serviceCode + ", film type " + filmType);
                }
            }

            if (!string.IsNullOrEmpty(valueMeal))
            {
                string products = Cfg.GetString(ValueMealsKey + "\\" + valueMeal, "Products", null);
                if (products != null)
                {
                    foreach (string product in products.Split(','))
                    {
                        Record(product.Trim(), 1, orderProducts, recordProduct);
                    }
                }
            }
        }

        private static void Record(string product, int copies, ArrayList orderProducts, FilmDropProductHandler recordProduct)
        {
            if (string.IsNullOrEmpty(product) || copies <= 0)
            {
                return;
            }
            orderProducts.Add(product);
            if (recordProduct != null)
            {
                recordProduct(product, copies);
            }
        }

        private static bool IsYes(string value)
        {
            return value != null
                && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The film drop-off products (FilmDropoff\Products\PRODUCT): MatteModifier, the modifier that makes the product
    /// matte (none: glossy only), and MatteGlossyPrompt, whether the customer is asked for matte or glossy.
    /// </summary>
    public class FilmDropoffProductHelper
    {
        private const string ProductsKey = @"FilmDropoff\Products";

        public Product GetProduct(string product)
        {
            Product p = new Product();
            if (!string.IsNullOrEmpty(product))
            {
                string key = ProductsKey + "\\" + product;
                p.matteModifier = Cfg.GetString(key, "MatteModifier", null);
                p.matteGlossyPrompt = Cfg.GetBool(key, "MatteGlossyPrompt", false);
            }
            return p;
        }
    }

    /// <summary>A film drop-off product (FilmDropoffProductHelper).</summary>
    public class Product
    {
        public string matteModifier;
        public bool matteGlossyPrompt;
    }
}
