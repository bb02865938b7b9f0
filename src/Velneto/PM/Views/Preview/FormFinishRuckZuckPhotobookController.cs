/*
 * Backs the final review form for a multi-page photobook product. The constructor takes the MIKE
 * business object from the task session. EnteringForm must run before any member that reads
 * _mpProdInstance: it picks the product instance for the current product ID, records its quantity
 * and page count, and reads the cached thumbnails and back cover from State. HandleAction writes
 * one CTS XML spec per page, starting at page 1, to the order's asset folder and registers each
 * file with the product before it navigates. HandlePrevious undoes a filler page flagged in State
 * and drops the product reference, so the next EnteringForm resolves it again.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using static Velneto.RetailPlatform.ShoppingCart.ProductInfo;
using Velneto.PM.Views.Preview;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.Preview
{
   public class FormFinishRuckZuckPhotobookController : KioskFormController, FormFinishRuckZuckPhotoBook.IController
   {
      Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFinishRuckZuckPhotobookController");

      /// <summary>
      /// Set by EnteringForm and cleared by HandlePrevious; the properties and GenerateCTSFiles
      /// dereference it.
      /// </summary>
      protected Velneto.PM.MIKEObjects.IMultiPageProductInstance _mpProdInstance = null;
      protected bool _showResolutionWarning = false;
      private int _currentPage = 0;
      /// <summary>
      /// Quantity captured in EnteringForm; ChangesMade compares the current quantity against it.
      /// </summary>
      private int _copyCount = 0;

      protected string _defaultProductID = null;
      protected ArrayList _cachedImages = null;
      private Image _backCover = null;
      
      protected Velneto.PM.MIKEObjects.MIKE _mike = null;

      private Velneto.PM.AppObjects.PricingHelper _pricingHelper;
      /// <summary>
      /// Page count minus one, as set in EnteringForm.
      /// </summary>
      int _numPages = 0;

      public FormFinishRuckZuckPhotobookController(Navigator navigator) : base(navigator)
      {
         Velneto.PM.Common.Session.ISession session = 
            Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
         _mike = session.GetBusinessObject("mike") as MIKE;

      }

      #region Implementation of KioskFormController
      /// <summary>
      /// Called just before a form is displayed.
      /// </summary>
      public void EnteringForm()
      {
         _defaultProductID = State["CURRENTPRODUCTID"].ToString();

         // determine number of image thumbnail to show.
         Velneto.PM.MIKEObjects.IProductInstance[] pi = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
         // With no matching products, none of the fields below are updated.
         if (pi.Length > 0)
         {
            if (pi.Length == 1)
            {
               _mpProdInstance = pi[0] as IMultiPageProductInstance;
            }
            else
            {
               //compare product ids
               IProductInstance prodInstance;
               // When MIKE returns several instances, the one to use is chosen by the identifier
               // stored under "ruckzuck-product-ID".
               ProductInstanceIdentifier compareId = State["ruckzuck-product-ID"] as ProductInstanceIdentifier;
               for (int i = 0; i < pi.Length; i++)
               {
                  prodInstance = pi[i];
                  if (prodInstance.Identifier.Equals(compareId))
                  {
                     _mpProdInstance = prodInstance as IMultiPageProductInstance;
                     break;
                  }
               }
            }
            _copyCount = _mpProdInstance.Quantity;
            // Page 0 is not counted, which matches GenerateCTSFiles starting at page 1; for
            // example, 21 pages gives 20.
            _numPages = _mpProdInstance.NumberofPagesInProduct - 1;
         }

         // grab cached thumbnails
         _cachedImages = State["cached-thumbnails"] as ArrayList;
         _backCover = State["rukzuk-backcover"] as Image;
      }

      public int NumberOfThumbnails
      {
         get
         {
            return _mpProdInstance.NumberofPagesInProduct;
         }
      }

      public void PageChanged(int newPageNumber)
      {
         _currentPage = newPageNumber;
      }

      public ArrayList CachedImageList
      {
         get
         {
            return _cachedImages;
         }
      }

      public Image GetBackCover()
      {
         return _backCover;
      }

      public bool ShowWarningForThumbnail(int index)
      {
         return false;
      }

      public int PrintsOrdered
      {
         get
         {
            // PrintsOrdered and TotalSelectedImages both report the page count without page 0.
            return _numPages;
         }
      }

      public int TotalSelectedImages
      {
         get
         {
            return _numPages;
         }
      }

      public int MaximumPrintCount
      {
         get
         {
            // Returns -1 when the State key is absent.
            if (State.Contains("maximum-print-count"))
               return (int)State["maximum-print-count"];

            return -1;
         }
      }

      public int ProductQuantity
      {
         get
         {
            return _mpProdInstance.Quantity;
         }
         set
         {
            _mpProdInstance.Quantity = value;
         }
      }

      public int MaxBooksPerOrder
      {
         get
         {
            return PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
         }
      }

      public bool ChangesMade
      {
         get
         {
            // True once the quantity differs from the one captured when the form was entered; for
            // example, a book entered with 1 copy and set to 2 gives true.
            return (_copyCount == _mpProdInstance.Quantity) ? false : true;
         }
      }

      public bool IsPricingEnabled
      {
         get
         {
            return PricingHelper.PricingEnabled;
         }
      }

      public virtual string OrderTotal
      {
         get
         {
            // Refreshes before reading so that the total reflects any quantity change made on this
            // form.
            PricingHelper.Refresh();
            decimal TotalPrice = PricingHelper.Total;
            return PricingHelper.FormatAmount(TotalPrice);
         }
      }

      public override void HandleAction()
      {
         // The spec files are written and attached to the product's pages before navigation, so
         // the next form sees them.
         GenerateCTSFiles();
         Navigate(ActionNavigateValue);
      }

      public override void HandlePrevious()
      {
         // The filler-page flag is removed before the undo, so a second Previous does not remove
         // another item.
         if (State.Contains("rukzuk-fillerpage"))
         {
            State.Remove("rukzuk-fillerpage");
            int lastpage = _mpProdInstance.NumberofPagesInProduct - 1;

            // Removes the first item on the last page, trims the product, refreshes its cart
            // entry, and drops the thumbnail at the same index so that pages and cached images
            // stay aligned.
            IProductItem[] items = _mpProdInstance.GetProductItemsForPage(lastpage);
            _mpProdInstance.RemoveProductItemFromPage(lastpage, items[0]);
            _mpProdInstance.Trim();
            _mpProdInstance.UpdateForCart();
            _cachedImages.RemoveAt(lastpage);

         }
         // Cleared so that EnteringForm picks the product instance again when the form is shown
         // next.
         _mpProdInstance = null;
         base.HandlePrevious();
      }
      #endregion


      /// <summary>
      /// Writes one CTS file per page into {customer-assets-root}\Order_&lt;order id&gt;, creating
      /// that folder if it is missing. Each file holds a single image that covers the whole product
      /// hole from (0,0) and is not cropped to fill. The file is set as the page's spec file and
      /// added to the product's additional files. A failure on one page is logged and the loop
      /// moves on to the next page.
      /// </summary>
      private void GenerateCTSFiles()
      {
         SimpleCTSWriter writer;
         SimpleCTSWriter.Image image = null;
         string ctsFilename = null;


         Velneto.PM.Common.Session.ISession session =
            Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
         IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject(@"order-accessor");

         StringBuilder sb = new StringBuilder();
         sb.Append(PathAccessor.Qualify(@"{customer-assets-root}"));
         sb.Append(@"\Order_");
         sb.Append(orderAccessor.Order.Id.ToString());
         if (false == System.IO.Directory.Exists(sb.ToString()))
         {
            System.IO.Directory.CreateDirectory(sb.ToString());
         }

         double productWidth = 0;
         double productHeight = 0;
         // If the definition lookup fails, both sizes stay 0 and the files are still written with
         // a 0 by 0 size.
         GetProductSize(_defaultProductID, out productWidth, out productHeight);

         for (int i = 1; i < _mpProdInstance.NumberofPagesInProduct; ++i)
         {
            try
            {
               ctsFilename = (sb.ToString() + GenerateCTSName(productWidth, productHeight, i));
               writer = new SimpleCTSWriter(productWidth, productHeight);
               image = new SimpleCTSWriter.Image(0.0, 0.0, productWidth, productHeight, false, false);
               image.CropToFill = false;

               writer.Add(image);

               writer.Write(ctsFilename);

               _mpProdInstance.SetSpecFileNameForPage(i, ctsFilename, true);
               ((IAdditionalFilesForProduct)_mpProdInstance).AddAdditionalFileForProduct(ctsFilename);

            }
            catch(Exception ex)
            {
               _logger.LogErr("GenerateCTSFiles - exception writing CTS file = " + ex.ToString());
               ctsFilename = null;
            }
         }
      }

      /// <summary>
      /// Builds a name of the form \&lt;product
      /// ID&gt;_&lt;width&gt;x&lt;height&gt;_&lt;timestamp&gt;_&lt;page&gt;.xml. For example, an 8
      /// by 10 hole on page 3 gives "..._8x10_..._3.xml". The timestamp has one-second resolution,
      /// so the page index keeps names from the same call distinct.
      /// </summary>
      protected virtual string GenerateCTSName(double width, double height, int pageIndex)
      {
         string sTimeStamp;
         DateTime date = DateTime.Now;
         sTimeStamp = date.ToString("MM_dd_yyyy_HH_mm_ss");
         return @"\" + _defaultProductID + "_" + width.ToString() + "x" + height.ToString() + "_" + sTimeStamp + "_" + pageIndex + ".xml";
      }

      /// <summary>
      /// Reports the main hole width and height from the product definition. Both sizes stay 0 when
      /// the lookup throws or returns null.
      /// </summary>
      private void GetProductSize(string productID, out double productWidth, out double productHeight)
      {
         productWidth = 0;
         productHeight = 0;
         ProductDefinition productDefinition = null;
         try
         {
            productDefinition = ProductInfo.GetDefinition(productID);
         }
         catch (Exception ex)
         {
            _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + ex.ToString());
            return;
         }

         if (productDefinition != null)
         {
            productWidth = productDefinition.MainHoleWidth;
            productHeight = productDefinition.MainHoleHeight;
         }
      }

      /// <summary>
      /// Fetched lazily from the task session; if there is no session, it stays null and the fetch
      /// is tried again on the next access.
      /// </summary>
      protected Velneto.PM.AppObjects.PricingHelper PricingHelper
      {
         get
         {
            if (null == _pricingHelper)
            {
               Velneto.PM.Common.Session.ISession session =
                  Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
               if (null != session)
               {
                  _pricingHelper =
                     (PricingHelper)session.GetBusinessObject(@"pricing-helper");
               }
            }
            return _pricingHelper;
         }
      }


   }

   /// <summary>
   /// Pairs a rendered image with the index it had in the original list.
   /// </summary>
   public class CachedImageInfo
   {
      public int originalIndex;
      public Image renderedImage;

      public CachedImageInfo(int index, Image image)
      {
         originalIndex = index;
         renderedImage = image;
      }
   }
}
