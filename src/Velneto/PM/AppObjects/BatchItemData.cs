using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Pricing;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Holds data associated with all batch items that exist
	/// in the session i.e. in the shopping cart. 
	/// </summary>
	public class BatchItemData
	{
		public BatchItemData()
		{
		}

		#region Public Properties 

		/// <summary>
		/// if an image has been selected or not.
		/// </summary>
		public bool ImageSelected
		{
			get { return mImageSelected; }
			set { mImageSelected = value; }
		}

        /// <summary>
        /// if the image selection has been committed or not.
        /// </summary>
        public bool ImageCommitted
        {
            get { return mImageCommitted; }
            set { mImageCommitted = value; }
        }

		/// <summary>
		/// whether the product is an enlargement with a Fixed size.
		/// </summary>
		public bool IsAnEnlargement
		{
			get { return mIsAnEnlargement; }
			set { mIsAnEnlargement = value; }
		}

		/// <summary>
		/// returns the product the image is connected to.
		/// </summary>
		public IProductInfo Product
		{
			get { return mProduct; }
			set { mProduct = value; }
		}

		/// <summary>
		/// returns the image collection's index for this batch item's encapsulated object.
		/// </summary>
		public int ImageCollectionIndex
		{
			get { return mImageCollectionIndex; }
			set { mImageCollectionIndex = value; }
		}

		#endregion


		#region data members

		/// <summary>
		/// whether an image has been selected or not
		/// </summary>
		private bool mImageSelected = false;

		/// <summary>
		/// whether the image selection has been committed
		/// </summary>
		private bool mImageCommitted = false;

		/// <summary>
		/// whether the product is an enlargement with a Fixed size
		/// </summary>
		private bool mIsAnEnlargement = false;

		/// <summary>
		/// collection index of the image
		/// </summary>
		private int  mImageCollectionIndex = -1;   // initialize as invalid

		/// <summary>
		/// product of this image
		/// </summary>
		private IProductInfo   mProduct;

		#endregion
	}
}
