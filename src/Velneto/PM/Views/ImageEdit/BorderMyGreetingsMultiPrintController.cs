using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using MikeObj = Velneto.PM.MIKEObjects;
using Micro = Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ShoppingCart;
namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Class BorderMyGreetingsMultiPrintController
    /// </summary>
    public class BorderMyGreetingsMultiPrintController : FormMyGreetingsCompositionController, FormMyGreetingsComposition.IController
    {
        /// <summary>
        /// The myProd
        /// </summary>
        private MikeObj.IMultiPageProductInstance3 myProd = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="BorderMyGreetingsMultiPrintController"/> class.
        /// </summary>
        /// <param name="navigator">The navigator.</param>
        public BorderMyGreetingsMultiPrintController(Micro.Navigator navigator)
            : base(navigator)
        {
        }
        /// <summary>
        /// Gets the product items.
        /// </summary>
        /// <returns>Velneto.PM.MIKEObjects.IProductItem[].</returns>
        public override MikeObj.IProductItem[] GetMyProductItems()
        {
            return myProd.GetProductItemsForCurrentPage();
        }
        /// <summary>
        /// Gets the product items.
        /// </summary>
        /// <param name="preserveNullEntries">if set to <c>true</c> [preserve null entries].</param>
        /// <returns>Velneto.PM.MIKEObjects.IProductItem[].</returns>
        public override MikeObj.IProductItem[] GetMyProductItems(bool preserveNullEntries)
        {
            return myProd.GetProductItemsForCurrentPage();
        }
        /// <summary>
        /// Gets the product instance.
        /// </summary>
        /// <returns>Velneto.PM.MIKEObjects.IProductInstance.</returns>
        public override MikeObj.IProductInstance GetProductInstance()
        {
            return myProd;
        }
        /// <summary>
        /// Sets the product instance.
        /// </summary>
        /// <param name="prod">The prod.</param>
        public override void SetProductInstance(MikeObj.IProductInstance prod)
        {
            myProd = prod as MikeObj.IMultiPageProductInstance3;
        }
        /// <summary>
        /// Gets the number pages.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public override int GetNumPages()
        {
            int numberOfPages = 4;
            if (_cardUsage == MGCHelper.Usage.FlatDuplexCard)
            {
                numberOfPages = 2;
            }
            return numberOfPages;
        }
        /// <summary>
        /// Sets the current page index.
        /// </summary>
        /// <param name="currentPage">The current page.</param>
        public override void SetCurrentPageIndex(int currentPage)
        {
            myProd.CurrentPageIndex = currentPage;
        }
        /// <summary>
        /// Gets my product information.
        /// </summary>
        /// <returns>Velneto.RetailPlatform.ShoppingCart.IProductInfo9.</returns>
        public override RetailPlatform.ShoppingCart.IProductInfo9 GetMyProductInfo()
        {
            return myProd.GetPage() as RetailPlatform.ShoppingCart.IProductInfo9;
        }
        /// <summary>
        /// Gets the number of pictures on page.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns>System.Int32.</returns>
        public override int GetMyNumberOfPicturesOnPage(int pageIndex)
        {
            return myProd.GetProductItemsForPage(pageIndex).Length;
        }
        /// <summary>
        /// Gets my number of pictures on current page.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public override int GetMyNumberOfPicturesOnCurrentPage()
        {
            MikeObj.IProductItem[] itemList = null;
            itemList = myProd.GetProductItemsForPage(myProd.CurrentPageIndex);
            return itemList.Length;
        }
        /// <summary>
        /// Removes my item.
        /// </summary>
        /// <param name="activeImage">The active image.</param>
        /// <param name="tmpItem">The temporary item.</param>
        /// <param name="leaveHole">if set to <c>true</c> [leave hole].</param>
        public override void RemoveMyItem(int activeImage, MikeObj.IProductItem tmpItem, bool leaveHole)
        {
            myProd.RemoveProductItemFromPage(myProd.CurrentPageIndex, activeImage, leaveHole);
        }
        /// <summary>
        /// Adds my item.
        /// </summary>
        /// <param name="activeImage">The active image.</param>
        /// <param name="tmpItem">The temporary item.</param>
        public override void AddMyItem(int activeImage, MikeObj.IProductItem tmpItem)
        {
            myProd.InsertProductItemIntoPage(myProd.CurrentPageIndex, activeImage, tmpItem);
        }
        /// <summary>
        /// My product setup.
        /// </summary>
        /// <param name="_creatives">The _creatives.</param>
        /// <param name="_productDestination">The _product destination.</param>
        /// <param name="pig">The pig.</param>
        public override void MyProductSetup(ICreative[] _creatives, string _productDestination, IProductInfo5 pig)
        {
            string _fullpage_spec_filename = "";
            string _flatcard_spec_filename = "";
            string _fullpage_spec_filename_back = "";
            string _flatcard_spec_filename_back = "";
            foreach (ICreative _creative in _creatives)
            {
                if (_creative.Type == CreativeType.FullPage)
                {
                    _fullpage_spec_filename = _creative.SpecFileName;
                }
                else
                    if (_creative.Type == CreativeType.BackFlatCard)
                    {
                        _fullpage_spec_filename_back = _creative.SpecFileName;
                    }
                    else
                        if (_creative.Type == CreativeType.BackFullPage)
                        {
                            _flatcard_spec_filename_back = _creative.SpecFileName;
                        }
                        else if (_creative.Type == CreativeType.FrontFullPage || _creative.Type == CreativeType.FrontFlatCard)
                        {
                            _flatcard_spec_filename = _creative.SpecFileName;
                        }
            }
            myProd.InsertPageAt(0);
            myProd.InsertPageAt(1);
            myProd.CurrentPageIndex = 0;//Full Page
            pig = (IProductInfo5)myProd.GetPage();
            pig.ProductDestinationTag = _productDestination;
            pig.SetSpecFileName(_fullpage_spec_filename, false);
            myProd.CurrentPageIndex = 1;
            pig = (IProductInfo5)myProd.GetPage();  //Second page
            pig.ProductDestinationTag = _productDestination;
            pig.SetSpecFileName(_flatcard_spec_filename, false);
            if (GetNumPages() == 4)
            {
                myProd.InsertPageAt(2);
                myProd.InsertPageAt(3);
                myProd.CurrentPageIndex = 2;//Third page
                pig = (IProductInfo5)myProd.GetPage();
                pig.ProductDestinationTag = _productDestination;
                pig.SetSpecFileName(_flatcard_spec_filename_back, false);
                myProd.CurrentPageIndex = 3;
                pig = (IProductInfo5)myProd.GetPage();//fourth page
                pig.ProductDestinationTag = _productDestination;
                pig.SetSpecFileName(_fullpage_spec_filename_back, false);
            }
            myProd.CurrentPageIndex = 0;

        }
        /// <summary>
        /// My product information18.
        /// </summary>
        /// <returns>Velneto.RetailPlatform.ShoppingCart.IProductInfo18.</returns>
        public override IProductInfo18 MyProductInfo18()
        {
            return myProd.GetPage() as IProductInfo18;
        }
        /// <summary>
        /// Deletes the product.
        /// </summary>
        protected override void DeleteTheProduct()
        {
            try
            {
                if (myProd == null)
                {
                    return;
                }
                for (int index = 0; index < myProd.NumberofPagesInProduct; index++)
                {
                    myProd.CurrentPageIndex = index;
                    MikeObj.IProductItem[] itemList = myProd.GetProductItemsForCurrentPage();

                    foreach (MikeObj.IProductItem item in itemList)
                    {
                        myProd.RemoveProductItem(item);
                        _mike.DeleteItem(item);
                    }
                }
                myProd.Quantity = 0;
                _mike.RemoveProduct(myProd);
                _mike.DeleteProduct(myProd);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                myProd = null;
            }
        }
        /// <summary>
        /// Adds the files to list.
        /// </summary>
        /// <param name="fileList">The file list.</param>
        public override void AddFilesToList(List<string> fileList)
        {
            foreach (string path in fileList)
            {
                ((MikeObj.IAdditionalFilesForProduct)myProd).AddAdditionalFileForProduct(path);
            }
        }
        /// <summary>
        /// Determines whether [is borders front back views].
        /// </summary>
        /// <returns><c>true</c> if [is borders front back views]; otherwise, <c>false</c>.</returns>
        public override bool ShowViews()
        {
            return true;
        }
    }
}
