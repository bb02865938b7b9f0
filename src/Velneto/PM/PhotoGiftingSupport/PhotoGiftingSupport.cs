/*
 * Reads the photo gifting catalog XML once through XmlSerializer into the classes below and
 * answers name lookups and sorted member lists from it. Instance builds the single object on first
 * use, under a lock, from the file at {PhotoGiftingCatalog}. A missing or unreadable file yields
 * an empty catalog, so every lookup then returns null or an empty list instead of throwing. The
 * catalog object is set only in the constructor, so the lookups after Instance read it without
 * locking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.PhotoGiftingSupport
{
    /// <summary>
    /// The installed photo gifting catalog ({PhotoGiftingCatalog}): its categories, product groups and products.
    /// Categories and product groups list their members (product groups or products); a product may list
    /// further products (its attributes, e.g. a colour), and names the image holes it needs.
    /// </summary>
    public class PhotoGiftingSupport
    {
        #region data
        /// <summary>
        /// Set once by Instance and never cleared here, so a catalog installed after the first call
        /// is not seen until the process restarts.
        /// </summary>
        private static PhotoGiftingSupport _instance;
        private static readonly object _lock = new object();

        private readonly LoggingHelper _logger = new LoggingHelper("PhotoGiftingSupport");
        private PhotoGiftingCatalogType _catalog;
        #endregion data

        #region construction
        private PhotoGiftingSupport(PhotoGiftingCatalogType catalog)
        {
            // A null catalog becomes an empty one whose arrays are all null; the lookups below
            // check for those nulls.
            _catalog = catalog ?? new PhotoGiftingCatalogType();
        }

        /// <summary>
        /// The catalog installed at {PhotoGiftingCatalog}; an empty catalog if none is installed.
        /// </summary>
        public static PhotoGiftingSupport Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        // The path token is resolved through PathAccessor on each first load
                        // rather than being fixed in code.
                        string path = PathAccessor.Qualify("{PhotoGiftingCatalog}");
                        PhotoGiftingCatalogType catalog = null;
                        try
                        {
                            // A missing file is not an error: catalog stays null and the empty
                            // catalog is used without logging.
                            if (File.Exists(path))
                                catalog = ReadCatalog(path);
                        }
                        catch (Exception ex)
                        {
                            // Instance is static and cannot reach the instance _logger, so a
                            // separate helper with the same name logs here. Parse errors are
                            // swallowed, so a corrupt file also leaves an empty catalog.
                            new LoggingHelper("PhotoGiftingSupport").LogErr("Cannot read the photo gifting catalog " + path + ": " + ex);
                        }
                        // This is reached on success and on failure alike, so a failed read is
                        // also cached as the empty instance.
                        _instance = new PhotoGiftingSupport(catalog);
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Any IO or XML error propagates to the caller. Instance catches it, but
        /// CatalogNameVersion does not.
        /// </summary>
        private static PhotoGiftingCatalogType ReadCatalog(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (PhotoGiftingCatalogType)new XmlSerializer(typeof(PhotoGiftingCatalogType)).Deserialize(stream);
            }
        }
        #endregion construction

        #region catalog
        /// <summary>
        /// The catalog file.
        /// </summary>
        public PhotoGiftingCatalogType Catalog
        {
            get { return _catalog; }
        }

        /// <summary>
        /// Name and version of the catalog on install media at <paramref name="installPath"/>
        /// (the catalog file there has the installed catalog's file name).
        /// </summary>
        public static void CatalogNameVersion(string installPath, out string catName, out string catVersion)
        {
            catName = string.Empty;
            catVersion = string.Empty;
            // Only the file name of the installed catalog path is kept, joined to installPath.
            // Backslashes become the platform separator first, so GetFileName splits the name
            // correctly where the separator is not a backslash.
            string file = Path.Combine(installPath, Path.GetFileName(PathAccessor.Qualify("{PhotoGiftingCatalog}").Replace('\\', Path.DirectorySeparatorChar)));
            if (!File.Exists(file))
                return;
            // The whole file is deserialized just to read the Catalog element; its Name and
            // Version attributes stay empty when that element is absent.
            CatalogType catalog = ReadCatalog(file).Catalog;
            if (catalog != null)
            {
                catName = catalog.Name ?? string.Empty;
                catVersion = catalog.Version ?? string.Empty;
            }
        }
        #endregion catalog

        #region lookups
        public CategoryFilterType FindCategoryFilter(string name)
        {
            // Matching is case-insensitive and returns the first match, so a duplicate name later
            // in the file is never found.
            return Find(_catalog.Category, c => c.Name, name);
        }

        public ProductGroupType FindProductGroup(string name)
        {
            return Find(_catalog.ProductGroup, g => g.Name, name);
        }

        public ProductType FindProduct(string productID)
        {
            // The id is compared with the product's Name attribute; products have no separate id
            // field.
            return Find(_catalog.Product, p => p.Name, productID);
        }

        /// <summary>
        /// The member <paramref name="name"/> of the category <paramref name="categoryName"/>, or null.
        /// </summary>
        public MemberType GetMemberInCategory(string categoryName, string name)
        {
            CategoryFilterType category = FindCategoryFilter(categoryName);
            return category == null ? null : Find(category.Member, m => m.Name, name);
        }

        /// <summary>
        /// The categories' names in their sort order.
        /// </summary>
        public SortedList<int, string> GetSortedCategoryList()
        {
            SortedList<int, string> list = new SortedList<int, string>();
            // A catalog without Category elements leaves this array null, which gives an empty
            // list rather than an error.
            if (_catalog.Category != null)
                foreach (CategoryFilterType category in _catalog.Category)
                    list.Add(SortKey(list, category.SortOrder), category.Name);
            return list;
        }

        public SortedList<int, string> GetSortedMembersInCatagory(string categoryName)
        {
            CategoryFilterType category = FindCategoryFilter(categoryName);
            return Sorted(category == null ? null : category.Member);
        }

        public SortedList<int, string> GetSortedMembersInProductGroup(string productGroupName)
        {
            ProductGroupType group = FindProductGroup(productGroupName);
            return Sorted(group == null ? null : group.Member);
        }

        /// <summary>
        /// The products listed under the product <paramref name="productName"/> (empty for a product to buy).
        /// </summary>
        public SortedList<int, string> GetSortedMembersInProductList(string productName)
        {
            ProductType product = FindProduct(productName);
            return Sorted(product == null ? null : product.ProductList);
        }

        /// <summary>
        /// Returns an empty list for a null array, so an unknown category, group or product cannot
        /// be told apart from one with no members.
        /// </summary>
        private static SortedList<int, string> Sorted(MemberType[] members)
        {
            SortedList<int, string> list = new SortedList<int, string>();
            if (members != null)
                foreach (MemberType member in members)
                    list.Add(SortKey(list, member.SortOrder), member.Name);
            return list;
        }

        // members without a sort order (or sharing one) follow in the catalog's order
        private static int SortKey(SortedList<int, string> list, int sortOrder)
        {
            // A key already taken is bumped upward until a free one is found. For example, sort
            // orders 2, 2, 3 become keys 2, 3, 4, so the third member is pushed past its own
            // order. A missing SortOrder attribute reads as 0, so unordered members take 0, 1, 2
            // in file order.
            int key = sortOrder;
            while (list.ContainsKey(key))
                key++;
            return key;
        }

        private static T Find<T>(T[] items, Func<T, string> nameOf, string name) where T : class
        {
            if (items != null)
                foreach (T item in items)
                    if (string.Equals(nameOf(item), name, StringComparison.OrdinalIgnoreCase))
                        return item;
            return null;
        }
        #endregion lookups
    }

    #region catalog file
    /// <summary>
    /// The document element must be PhotoGiftingCatalog, or Deserialize throws.
    /// </summary>
    [XmlRoot("PhotoGiftingCatalog")]
    public class PhotoGiftingCatalogType
    {
        public CatalogType Catalog;

        /// <summary>
        /// XmlElement on an array maps repeated Category elements directly under the root, with no
        /// wrapper element. When there are none the field stays null.
        /// </summary>
        [XmlElement("Category")]
        public CategoryFilterType[] Category;

        [XmlElement("ProductGroup")]
        public ProductGroupType[] ProductGroup;

        [XmlElement("Product")]
        public ProductType[] Product;
    }

    public class CatalogType
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Version;

        [XmlAttribute]
        public string DescriptionKey;
    }

    public class CategoryFilterType
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DescriptionKey;

        /// <summary>
        /// A missing or non-integer attribute gives 0 when absent and an exception when malformed.
        /// </summary>
        [XmlAttribute]
        public int SortOrder;

        [XmlElement("Member")]
        public MemberType[] Member;
    }

    public enum MemberTypeType
    {
        PRODUCTGROUP,
        PRODUCT
    }

    public class MemberType
    {
        [XmlAttribute]
        public string Name;

        /// <summary>
        /// The attribute text must match an enum name exactly (PRODUCTGROUP or PRODUCT).
        /// XmlSerializer rejects other spellings and fails the whole catalog read.
        /// </summary>
        [XmlAttribute]
        public MemberTypeType Type;

        [XmlAttribute]
        public int SortOrder;
    }

    public class ProductGroupType
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DescriptionKey;

        [XmlAttribute]
        public string ShortDescriptionKey;

        [XmlAttribute]
        public string IconKey;

        [XmlElement("Member")]
        public MemberType[] Member;
    }

    /// <summary>
    /// Unlike the arrays above, Images and ProductList use XmlArrayItem, so their items sit inside
    /// a wrapper element named after the field, such as ProductList containing Member elements.
    /// </summary>
    public class ProductType
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DescriptionKey;

        [XmlAttribute]
        public string IconKey;

        /// <summary>
        /// The product's image holes.
        /// </summary>
        [XmlArrayItem("Image")]
        public ImageType[] Images;

        /// <summary>
        /// The products to choose from under this one (its attributes).
        /// </summary>
        [XmlArrayItem("Member")]
        public MemberType[] ProductList;
    }

    public class ImageType
    {
    }
    #endregion catalog file
}
