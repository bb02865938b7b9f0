using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
	/// <summary>
	/// This class defines a class of specialty page that does not conform to any
	/// specific structure.  All derived types are logically a collection of holes
	/// for inputs.  Also these may or may not have text captions on the inputs.
	///
	/// It is possible to have one of these specialty pages simply be a place to
	/// put a caption, maybe an input, and then a background.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
	Serializable]
	public abstract class SpecialtyPreRenderedPage : SpecialtyPage
	{
		/// <summary>
		/// Page width in inches
		/// </summary>
		protected double mPageWidth;

		/// <summary>
		/// Page height in inches
		/// </summary>
		protected double mPageHeight;

		/// <summary>
		/// Image file name or url of the page
		/// </summary>
		protected string mImageFileName;

		#region Construction
		/// <summary>
		/// Contructor given imageFileName, pageIndex, and folder specification.
		///
		/// Makes the base calls to SpecialtyPage.SpecialtyPage, and Init.
		///
		/// </summary>
		/// <param name="imageFileName">imageFileName</param>
		/// <param name="pageIndex">pageIndex</param>
		/// <param name="folder">folder</param>
		public SpecialtyPreRenderedPage(string imageFileName, int pageIndex, string folder)
			: base()
		{
			this.PartLayoutType = PartLayoutType.None;
			this.InitializePage(null, imageFileName, pageIndex, folder, false);
		}

		/// <summary>
		/// InitializePage
		/// </summary>
		protected void InitializePage(IProductInfo20 productInfo, string imageFileName, int pageIndex, string folder, bool createPageHoles)
		{
			if (string.IsNullOrEmpty(imageFileName))
			{
				throw new ArgumentNullException("imageFileName");
			}
			this.ImageFileName = imageFileName;
			this.InitializeSpecialtyPage(productInfo, pageIndex, folder, createPageHoles);
			this.CanAcceptABackground = false;
		}
		#endregion Construction

		#region Properties
		/// <summary>
		/// ImageFileName
		/// </summary>
		protected string ImageFileName
		{
			get { return this.mImageFileName; }
			set
			{
				Dirty = true;
				this.mImageFileName = value;
				InitPageSize();
			}
		}
		#endregion Properties

		#region Private Methods
		private Bitmap GetBitmap()
		{
			Bitmap bitmap;
			if (!File.Exists(this.ImageFileName))
			{
				// try to open it as a url
				try
				{
					WebRequest request = WebRequest.Create(this.ImageFileName);
					using (WebResponse response = request.GetResponse())
					using (Stream stream = response.GetResponseStream())
					{
						// the bitmap keeps its own copy of the data so the response can be closed
						MemoryStream memoryStream = new MemoryStream();
						stream.CopyTo(memoryStream);
						memoryStream.Position = 0;
						bitmap = new Bitmap(memoryStream);
					}
				}
				catch (Exception e)
				{
					throw new ArgumentException(string.Format("imageFile \"{0}\" failed to load. Exception = {1}",
						this.ImageFileName, e.ToString()), "imageFileName");
				}
			}
			else
			{
				// it's a file
				bitmap = new Bitmap(this.ImageFileName);
			}
			return bitmap;
		}

		private void CleanupImage(Bitmap bitmap)
		{
			// Dispose the bitmap.
			if (null != bitmap)
			{
				try
				{
					bitmap.Dispose();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// GetCTSColorString
		/// </summary>
		private string GetCTSColorString(Color? color)
		{
			string result = "";
			if (color.HasValue)
			{
				result = string.Format("{0:F3}, {1:F3}, {2:F3}", color.Value.R / 255.0, color.Value.G / 255.0,
					color.Value.B / 255.0);
			}
			return result;
		}

		private void InitPageSize()
		{
			this.mPageWidth = 0;
			this.mPageHeight = 0;
			Bitmap bitmap = GetBitmap();
			try
			{
				if ((null != bitmap) && (0 != bitmap.HorizontalResolution))
				{
					this.mPageWidth = bitmap.Width / bitmap.HorizontalResolution;
				}
				if ((null != bitmap) && (0 != bitmap.VerticalResolution))
				{
					this.mPageHeight = bitmap.Height / bitmap.VerticalResolution;
				}
			}
			finally
			{
				CleanupImage(bitmap);
			}
		}
		#endregion Private Methods

		#region Base class Operations
		/// <summary>
		/// SpecializedCreateHoles
		/// </summary>
		protected override void SpecializedCreateHoles()
		{
			// NA for prerendered pages
		}

		/// <summary>
		/// Create a CTS File, unless this class contains one that was sent in.
		/// </summary>
		protected override void SpecializedCreateCTSFile()
		{
			// NA for prerendered pages
		}

		/// <summary>
		/// Remove the ProductInput ROX object from the RoxProductInputs collection.
		///
		/// </summary>
		/// <param name="input">Input to be removed</param>
		protected override void SpecializedRemoveInput(IProductCompoundInput input)
		{
			// NA for prerendered pages
		}


		/// <summary>
		/// Adds inputs to a page.  It will attempt to re calculate the position of the new input if it needs to
		/// and redraw the existing inputs.
		///
		/// </summary>
		/// <param name="inputs">Inputs to be added</param>
		/// <param name="regionIndices">indexes of the region which the inputs belong</param>
		/// <returns>true if successful at adding the input with required visual change.</returns>
		protected override bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
		{
			return true;
		}

		/// <summary>
		/// SpecializedReplaceInputs
		/// </summary>
		protected override void SpecializedReplaceInputs(params HoleDescriptor[] holeDescriptors)
		{
			// NA for prerendered pages
		}

		/// <summary>
		/// SpecializedSwapInputs
		/// </summary>
		protected override void SpecializedSwapInputs(IProductCompoundInput[] inputs)
		{
			// NA for prerendered pages
		}

		/// <summary>
		/// SpecializedSwapInputs
		/// </summary>
		protected override void SpecializedSwapInputs(int indexA, int indexB)
		{
			// NA for prerendered pages
		}

		/// <summary>
		/// SpecializedCycleInputs
		/// </summary>
		/// <param name="forward">forward</param>
		/// <returns>true</returns>
		protected override bool SpecializedCycleInputs(bool forward)
		{
			return true;
		}

		/// <summary>
		/// SpecializedCanMakeInputBigger
		/// </summary>
		/// <param name="input"></param>
		/// <None></None>
		/// <returns>See CanMakeInputBigger.</returns>
		protected override bool SpecializedCanMakeInputBigger(IProductCompoundInput input)
		{
			return false;
		}

		/// <summary>
		/// SpecializedCanMakeInputSmaller
		/// </summary>
		/// <param name="input"></param>
		/// <None></None>
		/// <returns>See CanMakeInputSmaller.</returns>
		protected override bool SpecializedCanMakeInputSmaller(IProductCompoundInput input)
		{
			return false;
		}

		/// <summary>
		/// SpecializedMakeInputBigger
		/// </summary>
		/// <param name="input"></param>
		/// <None></None>
		/// <returns>See MakeInputBigger.</returns>
		protected override bool SpecializedMakeInputBigger(IProductCompoundInput input)
		{
			return false;
		}

		/// <summary>
		/// SpecializedMakeInputSmaller
		/// </summary>
		/// <param name="input"></param>
		/// <None></None>
		/// <returns>See MakeInputSmaller.</returns>
		protected override bool SpecializedMakeInputSmaller(IProductCompoundInput input)
		{
			return false;
		}

		/// <summary>
		/// This function converts the product information into ROX
		/// </summary>
		/// <param name="roxSpecialtyPage">ROX object to contain the product information.</param>
		/// <param name="productInputColl">This function will populate ROX ProductInput objects in this collection</param>
		/// <param name="err">It describes any error that occurred while converting the product information to</param>
		protected override void SpecializedConvertToRoxObject(ROX.SpecialtyPage roxSpecialtyPage,
			out ROX.ProductCompoundInput[] productInputColl, out ConversionErrorType err)
		{
			err = ConversionErrorType.None;
			productInputColl = new ROX.ProductCompoundInput[0];
		}

		/// <summary>
		/// Derived implementation of the function to re-create the page
		/// </summary>
		/// <param name="roxPage">ROX object</param>
		/// <returns>string value for the page type</returns>
		protected override string SpecializedGetPageIdentifierFmRox(ROX.SpecialtyPage roxPage)
		{
			// NA for prerendered pages
			return null;
		}
		#endregion Base class Operations

		#region Overrides
		/// <summary>
		/// HoleWithNoInputIsAllowed
		/// </summary>
		public override bool HoleWithNoInputIsAllowed
		{
			get { return true; }
		}

		/// <summary>
		/// Whether supports AddingAnInputToASpecificRegion
		/// </summary>
		public override bool SupportsAddingAnInputToASpecificRegion
		{
			get { return false; }
		}

		/// <summary>
		/// NumInputsToAddToFillPage
		/// </summary>
		public override int NumInputsToAddToFillPage
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// This is used for un-limited holes.
		/// Forced pages return zero.
		/// </summary>
		public override int MaxNumInputs
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// GetPreviewImage
		/// </summary>
		public override Image GetPreviewImage(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
		{
			Image image = null;
			Bitmap bitmap = null;

			try
			{
				bitmap = GetBitmap();
				if ((null != bitmap) && (0 < bitmap.Height) && (0 < bitmap.Width) && (0 < maxWidth) && (0 < maxHeight))
				{
					int newWidth = (int)maxWidth;
					int newHeight = (int)maxHeight;
					if ((double)bitmap.Width / (double)bitmap.Height > (double)maxWidth / (double)maxHeight)
					{
						newHeight = (int)((double)newWidth * bitmap.Height / bitmap.Width + 0.5);
					}
					else
					{
						newWidth = (int)((double)newHeight * bitmap.Width / bitmap.Height + 0.5);
					}

					// NOTE: If the image is a JPG image then do not use Image.GetThumbnailImage() as this function
					// is known to have issues handling JPG files.
					bool resized = false;
					int indexOfLastDot = this.ImageFileName.LastIndexOf('.');
					if ((0 <= indexOfLastDot) && (this.ImageFileName.Length - 1 > indexOfLastDot))
					{
						string fileType = this.ImageFileName.Substring(indexOfLastDot + 1);
						resized = ((0 == string.Compare(fileType, "jpg", true)) ||
							(0 == string.Compare(fileType, "jpeg", true)));
					}

					if (resized)
					{
						// Construct a 24 bit image to avoid a saving error when SaveAs occur.  Don't know why this happens.
						image = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);

						using (Graphics graphics = Graphics.FromImage(image))
						{
							graphics.DrawImage(bitmap, 0, 0, image.Width, image.Height);
						}
					}
					else
					{
						image = new Bitmap(bitmap, new Size(newWidth, newHeight));
					}
				}
			}
			finally
			{
				CleanupImage(bitmap);
			}
			return image;
		}

		/// <summary>
		/// GetPreviewImageWithoutInputs
		/// </summary>
		public override Image GetPreviewImageWithoutInputs(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
		{
			return GetPreviewImage(maxWidth, maxHeight, postProductEditExclusions);
		}

		/// <summary>
		/// To indicate whether the Prerendered Sp Page is fulfilled or not
		/// </summary>
		public override bool IsFulfilled
		{
			get { return false; }
		}

		/// <summary>
		/// This property returns the width of the image in inches.
		/// </summary>
		public override double Width
		{
			get
			{
				if (0 >= this.mPageWidth)
				{
					InitPageSize();
				}
				return this.mPageWidth;
			}
		}

		/// <summary>
		/// This property returns the height of the image in inches.
		/// </summary>
		public override double Height
		{
			get
			{
				if (0 >= this.mPageHeight)
				{
					InitPageSize();
				}
				return this.mPageHeight;
			}
		}

		/// <summary>
		/// LayoutIdentifier
		/// </summary>
		public override string LayoutIdentifier
		{
			get
			{
				return this.ImageFileName;
			}
		}

		/// <summary>
		/// Sets the supplied page file as the Page Layout
		/// </summary>
		public override void AlterPage(string pageFileName, string productIdentifierOverride)
		{
			base.AlterPage(pageFileName, productIdentifierOverride);
			if (!StringExtensions.IsNullOrEmpty(pageFileName))
			{
				this.ImageFileName = pageFileName;
			}
			else
			{
				Log.LogErr("SpecialtyPreRenderedPage.AlterPage - Null filename is passed in.");
			}
		}

		/// <summary>
		/// Returns True if in can accept an input.
		/// </summary>
		/// <param name="regionIndex">Index of the region in which input needs to be added</param>
		/// <returns>The supplied page cannot accept any input, hence false is returned</returns>
		public override bool CanAcceptInput(int? regionIndex = null)
		{
			return false;
		}

		#endregion Overrides
	}
}
