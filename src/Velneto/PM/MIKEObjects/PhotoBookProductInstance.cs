using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;

using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Config;

using System.IO;
using Velneto.RetailPlatform.ProductDefinitions;
using System.Linq;


namespace Velneto.PM.MIKEObjects
{
	[Serializable()]
	public class PhotoBookProductInstance : MultiPageProductInstance, IPhotoBookProductInstance
	{
		protected bool _beenBalanced = false;
		protected bool _initialBalanceComplete = false;   // this flag is false until the warning message about balancing at checkout is displayed then is is set to true.

		protected Velneto.RetailPlatform.PhotoBook.PhotoBook pb;

		public Velneto.RetailPlatform.PhotoBook.PhotoBook PhotoBook
		{
			get { return pb; }
		}

		protected int pageIndex;

		private IImageEditHelper _myImageHelper;

        [Serializable]
        internal class ProductIdentifierMap
        {
            private ProductItemIdentifier _ProductIdentifier = null;
            private string _UniqueID = null;
            public ProductItemIdentifier MapProductIdentifier
            {
                get { return _ProductIdentifier; }
                set { _ProductIdentifier = value; }
            }

            public string MapUniqueID
            {
                get { return _UniqueID; }
                set { _UniqueID = value; }
            }

        }


        private List<ProductIdentifierMap> pimList;

		private string _destination;
		private string _creatorID;
    
        public PhotoBookProductInstance(String ProductID, String ProductDestination, String ProductMediaType, String WorkflowName, Velneto.PM.Common.Session.ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
		{
			_productID = ProductID;
			_destination = ProductDestination;
			_creatorID = WorkflowName;
		} // PhotoBookProductInstance

		public void CreatePhotobook()
		{
			string ctsTheme = PhotoBookHelper.Instance.GetProductProperty(_productID, "CTSThemeFolder");

			if (ctsTheme != null)
			{
				CreatePhotobookWithCTSTheme(ctsTheme, _productDestination);
				return;
			}

            pb = new PhotoBook(_productID, null, AppObjects.PhotoBookHelper.Instance.UseUserImageAsBackground,AppObjects.PhotoBookHelper.Instance.BackgroundColorEffect, _productDestination, null);

			_maxItems = pb.MaxNumInputsPerPage * (PhotoBookHelper.Instance.Current_PagesPerBook_ForProduct(_productID, _isDuplexProduct, _isPremiumProduct, _isOffsiteProduct) - 1) + 1;

			IShoppingCart2 shc = (IShoppingCart2)_session.GetBusinessObject("shopping-cart");

            pb.MultiPageGroupNumber = _multiPageGroupNumber;

			pimList = new List<ProductIdentifierMap>();

			// Set the creator id used to identify the book where it was ordered from
			pb.SetAttribute("creatorid", _creatorID);
		}

		public bool CreatePhotobookFromElviro(Velneto.RetailPlatform.RalteVan.IRalteVan doc, string file)
		{
			try
			{
				pb = new PhotoBook();
				doc.DestinationOverride = _destination;

				Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus retVal = pb.LoadFromZaldanoOrder(doc, file, false);

				pb.MultiPageGroupNumber = _multiPageGroupNumber;

				pimList = new List<ProductIdentifierMap>();

				// Set the creator id used to identify the book where it was ordered from
				pb.SetAttribute("creatorid", _creatorID);

				if (retVal == Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.Success)
				{
					return true;
				}
				else // ThumbnailOrder or NoItems
				{
					return false;
				}
			}
			catch (Exception err)
			{
				EventLogger.LogErr("failed to create elviro order");
			}
			return false;

		}


		public void CreatePhotobookWithCTSTheme(string ctsTheme, string destination)
		{
			CTSTheme ctsTemp = new CTSTheme();
			string fullPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(ctsTheme);
			try
			{
				DirectoryInfo info = new DirectoryInfo(fullPath);
				FileSystemInfo[] files = info.EnumerateFileSystemInfos("*.xml", System.IO.SearchOption.AllDirectories).ToArray();
				for (int i = 0; i < files.Count(); i++)
				{
					ctsTemp.Layouts.Add(new CTSLayout() { CTSFileName = files[i].FullName, Id = "DummyId_" + i });
				}
			}
			catch (Exception err)
			{
			}

            pb = new PhotoBook(_productID, null, false,ColorEffectType.Normal, destination, ctsTemp);
			_maxItems = pb.MaxNumInputsPerPage * (PhotoBookHelper.Instance.Current_PagesPerBook_ForProduct(_productID, _isDuplexProduct, _isPremiumProduct, _isOffsiteProduct) - 1) + 1;

			IShoppingCart2 shc = (IShoppingCart2)_session.GetBusinessObject("shopping-cart");

            pb.MultiPageGroupNumber = _multiPageGroupNumber;

			pimList = new List<ProductIdentifierMap>();

			// Set the creator id used to identify the book where it was ordered from
			pb.SetAttribute("creatorid", _creatorID);
		}

		public IPhotoBookPage GetTitlePage()
		{
			{
				return pb.GetPage(0);
			}
		}

		/// <summary>
		/// this tells if you have a title page. The index is the number in the layout page to skip.
		/// </summary>
		public bool  HasTitlePage
		{
			get
			{
				if (pb.GetFirstIndexForPartType(PartType.TitlePage) != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// return the page of the demanded type if it exists
		/// </summary>
		/// <param name="typeToLookFor"></param>
		/// <returns></returns>
		public IPhotoBookPage GetPageOfThisType(PhotoBookPageType typeToLookFor, out int pageIndex)
		{
			pageIndex = -1;
			if (pb == null)
			{
				return null;
			}

			for (int i = 0; i < pb.NumberOfPages; i++)
			{
				IPhotoBookPage curPage = GetPhotoBookPage(i);
				if (curPage.PageType == typeToLookFor)
				{
					pageIndex = i;
					return curPage;
				}
			} // for

			return null;
		} // GetPageOfThisType

		public bool IsCoverPage(IPhotoBookPage page)
		{
			bool ret = false;
			if (page.PageType == PhotoBookPageType.FrontCover || page.PageType == PhotoBookPageType.InsideFront || page.PageType == PhotoBookPageType.BackCover || page.PageType == PhotoBookPageType.InsideBack)
			{
				ret = true;
			}

			return ret;
		}

		public bool HasPages(List<PhotoBookPageType> pageTypeList)
		{
			bool hasPages = true;
			if (pageTypeList != null)
			{
				foreach (PhotoBookPageType pgtype in pageTypeList)
				{
					if (pb.GetSpecialPage(pgtype) == null)
						hasPages = false;
				}
			}
			return hasPages;
		}
		// this find useful if you want to ignore the inside covers and the cover pages of a photobook
		public int NumberOfStandardPages
		{
			get
			{
				return pb.NumberOfStandardPages;
			}
		}

		public int IndexOfFirstSpecialBackPage
		{
			get
			{
				return pb.IndexOfFirstSpecialBackPart;
			}
		}

		// this find useful if you want to ignore the cover pages of a photobook
		public int  IndexOfFirstNonCoverPage
		{
			get
			{
				int index = 0;

				try
				{
					  for (int i = 0; i < pb.NumberOfPages; i++)
					  {
						    IPhotoBookPage page = pb.GetPage(i);
						    if (page.PageType != PhotoBookPageType.FrontCover && page.PageType != PhotoBookPageType.InsideFront)
						    {
							      index = i;
							      break;
						    }
					 }
				}
				catch (Exception err)
				{
					EventLogger.LogErr("IndexOfFirstNonCoverPage: exception = " + err.ToString());
				}

				return index;
			}
		}

		public void BalanceProductsOnPages()
		{
			BalanceProductsOnPages(false);
		}

		/// <summary>
		/// Sorts the book's pictures, by name for an alphanumeric sort (InputSortAlphanumeric) else by date, then balances
		/// them over its pages; numberOfImages is the number of pictures put in the book.
		/// </summary>
		public void BalanceProductsOnPages(bool keepBlankPages, int numberOfImages, string sortType)
		{
			SortImages(sortType == "InputSortAlphanumeric" ? "name" : "date");
			EventLogger.LogInfo("BalanceProductsOnPages: " + numberOfImages + " pictures, sorted " + sortType);
			BalanceProductsOnPages(keepBlankPages);
		}

		public void BalanceProductsOnPages(bool keepBlankPages)
		{
			if (keepBlankPages)
			{
				pb.LayoutKeepPages();
			}
			else
			{
				pb.Layout();
			}

			MoveProductIntoCart();

			_beenBalanced = true;

			_initialBalanceComplete = true;
		}

        // This is the photo book with each new page ceates a case where a page can be inserted
		public override int InsertPageAt(int index, string specificProductTag, bool forceIntoBundle)
		{
			int numInsertedPages = 0;

			pb.InsertPage(index, new IProductCompoundInput[0]);

			return numInsertedPages;
		}

		public ISource[] GetSources()
		{
			List<ISource> sources = new List<ISource>();

			for (int i = 0; i < pb.UserInputs.Count; i++)
			{
				ProductEdits edit = pb.UserInputs[i].ProductInputImage as ProductEdits;

				sources.Add(edit.Source.Source);
			}

			for (int i = 0; i < pb.NumberOfPages; i++)
			{
				if (pb.GetPage(i).BackgroundUserImage != null)
				{
					ProductEdits edit = pb.GetPage(i).BackgroundUserImage as ProductEdits;

					sources.Add(edit.Source.Source);
				}
			}

			return sources.ToArray();
		}

		public ISource[] GetUncopiedSources()
		{
			List<ISource> sources = new List<ISource>();
			ISource src = null;

			// this gets the images in the holes
			for (int i = 0; i < pb.UserInputs.Count; i++)
			{
				ProductEdits edit = pb.UserInputs[i].ProductInputImage as ProductEdits;

				if (edit.Source.Source.CopiedFileName == null || edit.Source.Source.CopiedFileName.Length == 0)
				{
					src = edit.Source.Source;
					sources.Add(src);
				}
			}

			// this gets the images used in the book backgrounds
			for (int i = 0; i < pb.NumberOfPages; i++)
			{
				src = null;

				if (
					pb.GetPage(i).BackgroundUserImage != null)
				{
					ProductEdits edit = pb.GetPage(i).BackgroundUserImage as ProductEdits;

					if (edit.Source.Source.CopiedFileName == null || edit.Source.Source.CopiedFileName.Length == 0)
					{
						src = edit.Source.Source;
						sources.Add(src);
					}
				}
			}

			return sources.ToArray();
		}

		/// <summary>
		/// returns productitems that are in inputs. may include nulls.
		/// </summary>
		/// <returns></returns>
		public override IProductItem[] GetProductItems()
		{
			List<IProductItem> tempProductItemList = new List<IProductItem>();
			int numUserInputs = 0;
			if (pb != null && pb.UserInputs != null)
			{
				numUserInputs = pb.UserInputs.Count;
			}
			for (int i = 0; i < numUserInputs; i++)
			{
				string sUniqueID = GetUniqueIDForUserInput(pb.UserInputs[i]);
				ProductItemIdentifier p1 = GetProductItemIdentifierFromUniqueID(sUniqueID);
				IProductItem pblitem = null;
				if (p1 != null)
				{
					pblitem = GetProductItemFromID(p1);
				}

				if (pblitem != null)//still active?
				{
                    tempProductItemList.Add(pblitem);
                }

			}

			IProductItem[] itemArray = tempProductItemList.ToArray();

			return itemArray;
		}

		public IProductItem GetProductItemForUserInput(IProductCompoundInput ipc)
		{
			string sUniqueID = GetUniqueIDForUserInput(ipc);
			ProductItemIdentifier p1 = GetProductItemIdentifierFromUniqueID(sUniqueID);
			IProductItem pblitem = null;
			if (p1 != null)
			{
				pblitem = GetProductItemFromID(p1);
			}
			return pblitem;

		}


		public override IProductItem[] GetProductItemsForPage(int pageIndex)
		{
			IProductItem[] tempPI = new IProductItem[pb.GetPage(pageIndex).Holes.Count];

			for (int i = 0; i < pb.GetPage(pageIndex).Holes.Count; i++)
			{
				string sUniqueID = GetUniqueIDForUserInput(pb.GetPage(pageIndex).Holes[i].Input);
				ProductItemIdentifier p1 = GetProductItemIdentifierFromUniqueID(sUniqueID);
				IProductItem pblitem = null;
				if (p1 != null)
				{
					pblitem = GetProductItemFromID(p1);
				}
				tempPI[i] = pblitem;
			}

			return tempPI;
		}
		public override void AddProductItem(IProductItem item)
		{
			List<IProductCompoundInput> l_cinf = new List<IProductCompoundInput>();
			l_cinf.Add((ProductEdits)item.ItemDataSupplier);

			try
			{

				pb.AddInputs(l_cinf.ToArray());
				AddItemToPIMList(item);
			}
			catch (Exception e)
			{
				EventLogger.LogInfo("Input already exists");
			}

			InitiateCopyOfInputSourceFile(l_cinf[0]);  // cause copy to destination folder

			//This needed to be called after the more generic call. The base class adds the item ID to the array list as a non-null value
			//if it is supposed to.
			base.AddProductItem(item);
		}

		public void AddBackgroundProductItem(IProductItem currentImage, int pageIndex)
		{
			IPhotoBookPage currPage = GetPhotoBookPage(pageIndex);

			try
			{
				// remove existing background ref
				IProductInputImage preInput = currPage.BackgroundUserImage;
				ProductItemIdentifier p1 = GetProductItemIdentifierFromUniqueID(preInput.UniqueID);
				IProductItem pblitem = null;
				if (p1 != null)
				{
					pblitem = GetProductItemFromID(p1);
				}
				if (pblitem != null)
				{
					pblitem.RemoveProductRef(Identifier);
				}
			}
			catch (Exception err)
			{
				// don't need to do anything if this fails...  Probably not a big deal...
			}
			ProductEdits backgroundImage = currentImage.ItemDataSupplier as ProductEdits;
			currPage.BackgroundUserImage = backgroundImage;
			InitiateCopyOfInputSourceFile((IProductCompoundInput)backgroundImage);  // cause copy to destination folder
			AddItemToPIMList(currentImage);
			currentImage.AddProductRef(Identifier);
		}

		public void SortImages(string compareType)
		{
			if (compareType.Equals("name"))
			{
                pb.SortUnusedInputs(ProductCompoundInputCompare.Filename);
            }
            else
                pb.SortUnusedInputs(ProductCompoundInputCompare.CreationDate);
        }

		public void AddProductInput(IProductCompoundInput input)
		{
			List<IProductCompoundInput> l_cinf = new List<IProductCompoundInput>();
			l_cinf.Add(input);

			pb.AddInputs(l_cinf.ToArray());
		}

		public IProductCompoundInput[] GetProductInputs()
		{
			List<IProductCompoundInput> inputs = new List<IProductCompoundInput>();

            foreach (IProductCompoundInput pc in pb.UserInputs)
			{
				if (pc.ProductInputImage != null)
					inputs.Add(pc);
			}

			return inputs.ToArray();
		}

		public override bool IsPageFull
		{
			get
			{
				IPhotoBookPage page = pb.GetPage(CurrentPageIndex);
				
				int n = page.NumInputsToAddToFillPage;
                int min = page.MinNumInputs;
				int max = page.MaxNumInputs;
				
				if (pb.GetPage(CurrentPageIndex).NumInputsToAddToFillPage > 0)
				{
					return false;
				}

				return true;
			}
		}

		protected override void AddProductInfoToCart(IProductInfo prodInfo)
		{
			if (pb != null)
			{
				for (int i = 0; i < _ProductModifierCollection.Count; i++)
				{
					if (!pb.Modifiers.HasModifier(_ProductModifierCollection[i]))
						pb.Modifiers.AddModifier(_ProductModifierCollection[i]);
				}
			}
			AddProductInfoToCart(pb);
		}

		protected override void MoveProductIntoCart()
		{
			pb.NumberOfCopies = Quantity;
			AddProductInfoToCart(pb);

			// copy files used in holes to the destination
			for (int pn = 0; pn < pb.NumberOfPages; pn++)
			{
				for (int hn = 0; hn < pb.GetPage(pn).Holes.Count; hn++)
				{
					IProductInputHole hole = pb.GetPage(pn).Holes[hn];

					IProductCompoundInput pci = hole.Input;

					InitiateCopyOfInputSourceFile(pci);  // cause copy to destination folder
				}
			}
		}

		protected override void UpdateCartSortData()
		{
			IKpkProductData kpkPdata = null;
			if (pb.ShoppingCartItemBundleParts.Count() > 0)
				kpkPdata = pb.ShoppingCartItemBundleParts[0] as IKpkProductData;
			if (kpkPdata != null)
			{
				IProductItem item = null;
				int i = 0;
				for (i = 0; i < _productItemIDs.Count; i++)
				{
					if (_productItemIDs[i] != null)
					{
						item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
						if (item != null)
							break;
						else
							throw new Exception("UpdateCartSortData - no product item could be obtained" +
								" for product item ID = " + ((ProductItemIdentifier)_productItemIDs[i]).ItemID.ToString());
					}
				} // for 

				if (item != null)
				{
                    IInputSource source = item.InputSource;

					kpkPdata.InputSourceID = source.Identifier.SourceID;
					kpkPdata.InputSourceCollectionName = source.CollectionName;
				}
				else
				{
					kpkPdata.InputSourceID = 0;
					kpkPdata.InputSourceCollectionName = null;
				}
			} // if kpkPdata != null
		}

		/// <summary>
		/// return productinfo at this page. Does not load the products. can return null.
		/// </summary>
		/// <returns></returns>
		override protected IProductInfo ProductInfo
		{
			get
			{
				return pb.ShoppingCartItemBundleParts[_currentPageIndex] as IProductInfo;
			}
		}

		public override string[] BackPrintLines
		{
			get
			{
				return ProductInfo.BackPrintLines;
			}
			set
			{
				for (int i = 0; i < pb.NumberOfPages; i++)
				{
					IProductInfo pinfo = pb as IProductInfo;
					pinfo.BackPrintLines = value;
				}
			}
		}

		public override string[] InputFilesUsedInProduct() // returns array of filenames
		{
			ISource[] allSources = GetSources();

			ArrayList filesUsedArray = new ArrayList();

			foreach (ISource s in allSources)
			{
				string temp = s.CopiedFileName;
				if (temp != null && !filesUsedArray.Contains(temp))
				{
					filesUsedArray.Add(temp);
				}
			}
			string[] DontDeleteThese = GetDoNotDeleteList() as string[];
			for (int j = 0; j < DontDeleteThese.Length; j++)
				filesUsedArray.Add(DontDeleteThese[j]);

			AddAdditionalFilesForProduct(filesUsedArray);
			return (string[])filesUsedArray.ToArray(typeof(string));
		}

		#region IProductInstance Members

		/*
		 * Two methods that undertake the adding of a product into an already existend workflow
		 * Must implement 
			- AddProductInfoToCart(int index)
			- AddPage()
		 *
		 * In both cases, these modify the "pb" object (see CreatePhotobook())
		 */
		override public void AddProductInfoToCart(int index)
		{
		} // AddProductInfoToCart

		/// <summary>
		/// Add a page to AFTER the last used page
		/// </summary>
		/// <returns></returns>
		override public int AddPage()
		{
            return InsertPageAt(IndexOfFirstSpecialBackPage, null, false);
		} // AddPage
		override public int NumberofPagesInProduct
		{
			get
			{
				return pb.NumberOfPages;
			} // get
		} // NumberofPagesInProduct

		override public IProductInfo GetPage()
		{
			return ProductInfo;
		}

		public IPhotoBookPage GetPhotoBookPage()
		{
			return pb.GetPage(CurrentPageIndex);
		}

		public IPhotoBookPage GetPhotoBookPage(int index)
		{
            List<ProductEdits> pe = new List<ProductEdits>();
            
            return pb.GetPage(index); 
		}

		public void AddTheme(ITheme theme)
		{
			pb.Theme = theme;
		}


		public String[] GetDoNotDeleteList()
		{
			return pb.DoNotDeleteList;
		}

		public System.Drawing.Image GetPageImage(int pageIndex, uint width, uint height)
		{
			IPhotoBookPage currPage = pb.GetPage(pageIndex);
			System.Drawing.Image img = currPage.GetPreviewImage(width, height, null);
			return img;
		}

		public System.Drawing.Image GetPageImage(uint width, uint height)
		{
			IPhotoBookPage currPage = pb.GetPage(CurrentPageIndex);
			System.Drawing.Image img = currPage.GetPreviewImage(width, height, null);
			return img;
		}

		public void ClearLayoutPages()
		{
		}
		#endregion

		override public IImageEditHelper GetTextEditHelperForPage(int pageIndex)
		{
			IImageEditHelper imageHelper = null;
			IEditImage eimg = pb.GetPage(pageIndex);
			imageHelper = (IImageEditHelper)eimg.BeginEdit(EditNames.TextName, true);
			eimg.EndEdit(true);
			return imageHelper;
		}

		override public void SetTextEditHelperForPage(int pageIndex, IImageEditHelper textEditHelper)
		{
			// A place to store this if ChangeSelectedTextVariation (which display() calls setSelectedTextVariation) does not change the text.
			// It  will remember the last changed one if that is the case.
			_myImageHelper = textEditHelper;
		}


		override public void RemovePageAt(int index)
		{
			pb.RemovePage(index);
		}

		override public void MovePage(int fromIndex, int toIndex)
		{
			pb.MovePage(fromIndex, toIndex);
		}
		public bool Balanced
		{
			get
			{
				return _beenBalanced;
			}
			set
			{
				_beenBalanced = value;
			}
		}

		#region ProductInstanceAbstract Methods

		/// <summary>
		/// This is the map value that returns the max products on an order. This is needed because the 
		/// photobook (this class) can have more than 1 item in a workflow (cart).
		/// </summary>
		public override int MaxProductsInOrder
		{
			get
			{
				return PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
			}
		} // MaxProductsInOrder

		#endregion

		public override IModifierCollection Modifiers
		{
			get
			{
				return _ProductModifierCollection;
			}
		}

		public override void AddProductItemToPage(int pageIndex, IProductItem item)
		{
			AddProductItemToPage(pageIndex, item, -1);
		}

		public void AddProductItemToPage(int pageIndex, IProductItem item, int regionIndex)
		{
			List<IProductCompoundInput> l_cinf = new List<IProductCompoundInput>();
			l_cinf.Add((ProductEdits)item.ItemDataSupplier);
			pb.AddInputs(l_cinf.ToArray());

			// see if they specified a spot in which to put it and if so put it there.
			if ((regionIndex >= 0) && (regionIndex < pb.GetPage(pageIndex).Holes.Count))
			{
				pb.InsertInput(pageIndex, regionIndex, l_cinf[0]);
			}
			else
			{
				pb.InsertInput(pageIndex, l_cinf[0]);
			}

			AddItemToPIMList(item);

			InitiateCopyOfInputSourceFile(l_cinf[0]);  // cause copy to destination folder

			//This needed to be called after the more generic call. The base class adds the item ID to the array list as a non-null value
			//if it is supposed to.
			base.AddProductItem(item);
		}

		public override IProductItem[] GetProductItemsForCurrentPage()
		{
			IProductItem[] tempPI = new IProductItem[pb.GetPage(CurrentPageIndex).Holes.Count];

			for (int i = 0; i < tempPI.Length; i++)
			{
				string sUniqueID = GetUniqueIDForUserInput(pb.GetPage(CurrentPageIndex).Holes[i].Input);
				ProductItemIdentifier p1 = GetProductItemIdentifierFromUniqueID(sUniqueID);
				IProductItem pblitem = null;
				if (p1 != null)
				{
					pblitem = GetProductItemFromID(p1);
				}
				tempPI[i] = pblitem;
			}
			return tempPI;
		}

		public override void RemoveProductItemFromPage(int pageIndex, IProductItem pi)
		{
			IPhotoBookPage page = pb.GetPage(pageIndex);
			string sUniqueID = GetUniqueIDForUserInput((ProductEdits)pi.ItemDataSupplier);
			for (int i = 0; i < page.Holes.Count; i++)
			{
				if (page.Holes[i].Input != null && GetUniqueIDForUserInput(page.Holes[i].Input).Equals(sUniqueID))
				{
					RemoveProductItemFromPage(pageIndex, i, true);
					return;
				}
			}
		}

		public override void RemoveProductItemFromPage(int pageIndex, int inputIndex, bool bLeaveHole)
		{
			IPhotoBookPage page = pb.GetPage(pageIndex);

			if (inputIndex >= page.Holes.Count)
				return;

			IProductCompoundInput pbinput = page.Holes[inputIndex].Input;
			if (pbinput != null)
			{
				for (int j = pimList.Count; j > 0; j--)
				{
					int k = j - 1;
					if (pimList[k].MapUniqueID.Equals(pbinput.ProductInputImage.UniqueID))
					{
						pimList.RemoveAt(k);
					}
				}
				pb.RemoveInputFromPage(pbinput, true, null);
			}

		}

		override public void RemoveProductItem(IProductItem item)
		{
			IPhotoBookPage page = pb.GetPage(_currentPageIndex);
			int itemId = item.Identifier.ItemID;

			int nHoles = page.Holes.Count;
			if (nHoles == 0)
				return;

			for (int index = nHoles - 1; index >= 0; index--)
			{
				if (page.Holes[index].Input != null)
				{
					for (int j = pimList.Count - 1; j >= 0; j--)
					{
						if (pimList[j].MapProductIdentifier.ItemID == itemId && pimList[j].MapUniqueID.Equals(GetUniqueIDForUserInput(page.Holes[index].Input)))
						{
							pimList.RemoveAt(j);
							pb.RemoveInputFromPage(page.Holes[index].Input, _currentPageIndex);
							break;  // no point in going through the rest of the list - unless there are to be duplicates
						}
					}	//for j
				} // if page
			} // for index

			{
				int iFIndex = -1;
				// remove item ID from list - leave place holder only
				for (int j = _productItemIDs.Count - 1; j >= 0; j--)
				{
					if (_productItemIDs[j] != null && _productItemIDs[j].Equals(item.Identifier))
					{
						iFIndex = j;
						break;
					}
				}
				if (iFIndex >= 0)
					InsertProductItem(null, iFIndex);
			}
		}  // RemoveProductItem

		public void RemoveProductItemFromBook(IProductItem item, bool keepPage)
		{
			int itemId = item.Identifier.ItemID;

			for (int j = pimList.Count - 1; j >= 0; j--)
			{
				if (pimList[j].MapProductIdentifier.ItemID == itemId)
				{
					pimList.RemoveAt(j);
					break;  // no point in going through the rest of the list - unless there are to be duplicates
				}
			}	//for j
			try
			{
				pb.RemoveInputFromBook((ProductEdits)item.ItemDataSupplier, keepPage, null);
			}
			catch (Exception e)
			{
			}
			{
				int iFIndex = -1;
				// remove item ID from list - leave place holder only
				for (int j = _productItemIDs.Count - 1; j >= 0; j--)
				{
					if (_productItemIDs[j] != null && _productItemIDs[j].Equals(item.Identifier))
					{
						iFIndex = j;
						break;
					}
				}
				if (iFIndex >= 0)
					InsertProductItem(null, iFIndex);
			}
		}  // RemoveProductItemFromBook

		#region IMikeProductInstance Members

		public override void SetGlobalAttribute(string attributeName, object attributeValue)
		{
			if (attributeName == null)
			{
				throw new ArgumentNullException("attributeName");
			}

			_bundlePI.SetAttribute(attributeName, attributeValue);
			_globalAttributes[attributeName] = attributeValue;

			pb.SetAttribute(attributeName, attributeValue);
		} // SetGlobalAttribute

		/// <summary>
		/// Sets the attribute data for the current page
		/// </summary>
		/// <param name="attrName">The attribute name or co    ntrol ID of the value to set</param>
		/// <param name="attrValue">The attribute value to set</param>
		public override void SetAttributeForCurrentPage(string attrName, object attrValue)
		{
			this.ProductInfo.SetAttribute(attrName, attrValue);
		} // SetAttributeForCurrentPage
		/// <summary>
		/// Sets the attribute data for the given page number
		/// Lets Books be set at page level
		/// </summary>
		/// <param name="pageIndex">0 based page number</param>
		/// <param name="attrName">The attribute name or co    ntrol ID of the value to set</param>
		/// <param name="attrValue">The attribute value to set</param>
		public override void SetAttributeAtPage(int pageIndex, string attrName, object attrValue)
		{
			pb.SetAttribute(attrName, attrValue);
		} // SetAttributeAtPage

		public override object GetAttributeAtPage(int pageIndex, string attrName)
		{
			return pb.GetAttribute(attrName);
		} // GetAttributeAtPage

		#endregion

		override protected void SetNumberOfCopiesOnProduct()
		{
			pb.NumberOfCopies = Quantity;
		}
		#region IProductInstance Members

		public override int MaxItemsPerPage
		{
			get
			{
				return pb.MaxNumInputsPerPage;
			}
			set
			{
				//This is here for compatibility reasons as a PhotoBookProductInstance is already calculated as
				//having X photos per panel and we shouldnt try to adjust the size of the shoot to suit photo
				//dimensions
			}
		}

		override public void Dispose()
		{
			if (_disposed == true)
				return;

			try
			{
				// This is to release the references to the InputSourceManager that is used here
				IProductItem[] items = base.GetProductItems();
				foreach (IProductItem item in items)
				{
					item.RemoveProductRef(Identifier);
				}
			}
			catch (Exception err)
			{
				EventLogger.LogErr("ProductInstance:Dispose - Execption releasing access to product items, exception = " + err.ToString());
			}

			try
			{
				if (pb != null)
				{
					if (pb.UserInputs != null)
					{
						pb.UserInputs.Clear();
					}

					RemoveProductFromCart(pb);
				}

				_productItemIDs = null;

				if (pimList != null)
				{
					pimList.Clear();
				}

				_orderSequenceMgr = null;
				_productDestination = null;
				_productMediaType = null;
				_productID = null;
				_baseProductID = null;
				_session = null;
				_sequenceNumber = null;
				_workflowName = null;

				if (_additionalFilesForProduct != null)
				{
					_additionalFilesForProduct.Clear();
				}
				_additionalFilesForProduct = null;
                
				pb = null;
			}
			catch (Exception err)
			{
				EventLogger.LogErr("ProductInstance:Dispose - Execption releasing other items");
			}

			_disposed = true;
		} // Dispose

        public override int MaxItems
        {
            get { return _maxItems; }
        }

        protected void RemoveProductFromCart(PhotoBook pb)
        {
            try
            {
                IShoppingCart5 cart = (IShoppingCart5)_session.GetBusinessObject("shopping-cart");
                if (cart == null)
                    return;

                if (cart.FindItem(pb) >= 0)
                    cart.RemoveItem(pb);
                else if (AllowProductInShoppingCart)
                    EventLogger.LogErr("ProductInstance:RemoveProductFromCart - product not found in the shopping cart session object");
            }
            catch (Exception err)
            {
                EventLogger.LogErr("ProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + err.ToString());
            }

        }
		public override void RemoveProductFromOrder()
		{
			Quantity = 0;
			pb.RemoveObjectFromOrder();
		}

		#endregion
		// Update the cover to the new cover
		public void SetBookCover(string coverID)
		{
			if (pb.BookCoverIdentifier == null || pb.BookCoverIdentifier != coverID)
			{
				pb.BookCoverIdentifier = coverID;
			}
		}

		// This control the global page numbering of the book
		public bool PrintPageNumber
		{
			get
			{
				return (bool)pb.PageNumbersEnabledOverride;
			}
			set
			{
				pb.PageNumbersEnabledOverride = value;
			}
		}
		public int IdealNumInputsPerPage
		{
			get
			{
				return pb.IdealNumInputsPerPage;
			}
		}

		#region Localize

        private string GetUniqueIDForUserInput(IProductCompoundInput ipc)
		{
			string lookup = ipc.ProductInputImage.UniqueID;
			return lookup;
		}

        private void AddItemToPIMList( IProductItem item)
		{
			try
			{
                string sUniqueID = GetUniqueIDForUserInput((ProductEdits)item.ItemDataSupplier);
	
				ProductIdentifierMap pim = new ProductIdentifierMap();
				pim.MapProductIdentifier = item.Identifier;
				pim.MapUniqueID = sUniqueID;

				pimList.Add(pim);
			}
			catch (Exception argErr)
			{
				EventLogger.LogInfo("Input already exists");
			}
		}

		private ProductItemIdentifier GetProductItemIdentifierFromUniqueID(string uniqueID)
		{
            foreach (ProductIdentifierMap pim in pimList)
			{
				if (pim.MapUniqueID.Equals(uniqueID))
				{
					return pim.MapProductIdentifier;
				}
			}
			return null;
		}
		#endregion

		private void AddProductInfoToCart(PhotoBook prodInfo)
		{
			if (pb != null)
			{
				for (int i = 0; i < _ProductModifierCollection.Count; i++)
				{
					if (!pb.Modifiers.HasModifier(_ProductModifierCollection[i]))
						pb.Modifiers.AddModifier(_ProductModifierCollection[i]);
				}
			}

			if (AllowProductInShoppingCart == false)
				return;
            
			try
			{
				IShoppingCart5 cart = (IShoppingCart5)_session.GetBusinessObject("shopping-cart");

				int pos = -1;                

                if (_orderSequenceMgr != null)
                {
                    pos = _orderSequenceMgr.CartIndexForInstance(this);
                }

                if (pos < 0)
				{
					if (pb != null)
					{
						cart.AddItem(pb);
					}
				}
				else
				{
					if (pb != null)
					{
						cart.InsertItemBefore(pos, pb);
					}
				}
			}
			catch (Exception err)
			{
				EventLogger.LogErr("AddProductInfoToCart - exception accessing the shopping cart session object to add a product, exception = " + err.ToString());
			}
		} // AddProductInfoToCart

		private void InitiateCopyOfInputSourceFile(IProductCompoundInput input)
		{
			try
			{
				IInputSourceMgmt2 inputSrcMgr = (IInputSourceMgmt2)_session.GetBusinessObject("mike");
				// send this input off to be copied.
				inputSrcMgr.SetupToCopyFileForSource(input);
			}
			catch (Exception err)
			{
				EventLogger.LogErr("ProductInstance:InitiateCopyOfInputSourceFile - exception making a request to copy an input source file, exception = " + err.ToString());
			}
		}

        private void InitiateCopyOfInputSourceFile(IInputSource input)
        {
            try
            {
                IInputSourceMgmt2 inputSrcMgr = (IInputSourceMgmt2)_session.GetBusinessObject("mike");
                // send this input off to be copied.
                inputSrcMgr.SetupToCopyFileForSource(input);
            }
            catch (Exception err)
            {
                EventLogger.LogErr("ProductInstance:InitiateCopyOfInputSourceFile - exception making a request to copy an input source file, exception = " + err.ToString());
            }
        }

        /// <summary>
		/// Gets the user supplied text labels, their regions and text boxes for a page
		/// </summary>
		/// <param name="page">The page to read</param>
		/// <param name="TextNodes">Text labels</param>
		/// <param name="TextNodesRoi">Normalized regions of the text labels</param>
		/// <param name="userSuppliedTextBox">Text boxes of the text labels</param>
		/// <returns>The result flag</returns>
		public bool GetUserSuppliedTextForPage(IPhotoBookPage page, out List<string> TextNodes, out List<Roi> TextNodesRoi, out List<ITextBox> userSuppliedTextBox)
		{
			bool bRetVal = false;
			TextNodes = null;
			TextNodesRoi = null;
			userSuppliedTextBox = null;

			if (page == null)
			{
				return bRetVal;
			}

			try
			{
				TextNodes = page.UserSuppliedTextLabels;
				page.GetUserSuppliedTextLabelsAndNormalizedRois(out TextNodes, out TextNodesRoi);

				//user supplied text box collection (this include style, font and etc)
				userSuppliedTextBox = new List<ITextBox>();
				foreach (string textNode in TextNodes)
				{
					userSuppliedTextBox.Add(page.GetUserSuppliedTextBox(textNode));
				}
				bRetVal = true;
			}
			catch (Exception err) {
				bRetVal = false;
			}
			return bRetVal;
		}

		public bool SetUserSuppliedText(string textLabel, string textValue)
		{
			try
			{
				pb.SetUserSuppliedTextValue(textLabel, textValue);
			}
			catch (Exception err)
			{
				return false;
			}
			return true;
		}

		public bool BookHasUserSuppliedText()
		{
			List<string> TextNodes = pb.UserSuppliedTextLabels;
			if (TextNodes.Count > 0)
			{
				return true;
			}
			return false;
		}

	}

}
