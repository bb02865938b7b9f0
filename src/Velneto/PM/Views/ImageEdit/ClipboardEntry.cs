/*
 * Pairs a string identifier with a product item, both set once at construction and then exposed
 * only through read-only properties.
 */
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public class ClipboardEntry
    {
        private string _id;
        private IProductItem _prodItem;

        /// <summary>
        /// Stores both arguments as given, with no null checks.
        /// </summary>
        public ClipboardEntry(string id, IProductItem prodItem)
        {
            _id = id;
            _prodItem = prodItem;
        }

        public string ID
        {
            get { return _id; }
        }

        public IProductItem ProductItem
        {
            get { return _prodItem; }
        }
    }
}
