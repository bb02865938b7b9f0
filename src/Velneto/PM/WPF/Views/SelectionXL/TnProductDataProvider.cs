using System.Collections.Generic;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Supplies the thumbnails of a batch of the prints and enlargements screen: one per product instance of the batch
    /// (a picture in one size), a video thumbnail for a video source, each knowing its place in the batch
    /// </summary>
    public class TnProductDataProvider
    {
        private readonly BatchInformation _batch;

        public TnProductDataProvider(BatchInformation batch)
        {
            _batch = batch;
        }

        /// <summary>The number of thumbnails of the batch</summary>
        public int FetchCount()
        {
            return _batch.Count;
        }

        /// <summary>
        /// The thumbnails of the batch's products from startIndex (0 based), at most count of them
        /// </summary>
        public IList<object> FetchRange(int startIndex, int count)
        {
            List<object> items = new List<object>();
            for (int index = startIndex; index < startIndex + count && index < _batch.Count; index++)
            {
                IProductInstance product = _batch[index];
                TnItem item;
                if (_batch.GetVideoSource(index) != null)
                {
                    item = new TnVideo(product);
                }
                else
                {
                    item = new TnProduct(product);
                }
                item.Index = index;
                item.Selectable = _batch.IsProductSelectable(index);
                items.Add(item);
            }
            return items;
        }
    }
}
