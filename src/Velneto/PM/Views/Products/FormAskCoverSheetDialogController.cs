/*
 * Decides, as the cover-sheet dialog opens, whether to show it or answer for the user, and renders
 * a small preview thumbnail of a calendar product. InitializeKioskFormView reads a config setting
 * and the "coversheet-exists" task state, and the yes and no handlers write "coversheet-use" into
 * shared state before navigating. EnteringForm must run before GetThumbnailImage, because the
 * thumbnail builds its product through the MIKE object fetched from the task session. The
 * thumbnail reads the current product instance, selection list, media type and calendar month
 * range from state and renders synchronously on the render queue.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.PM.ShoppingCart;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Config;

using System.Collections;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Products
{
	public class FormAskCoverSheetDialogController : KioskFormController, FormAskCoverSheetDialog.IController
	{

        #region Local fields and constant declarations
        /// <summary>
        /// Config section and value name for the ask/yes/no setting, read with "Ask" as the
        /// default.
        /// </summary>
        private const string MakeCoverSheetKey = "BasicSettingsValues\\";
        private const string MakeCoverSheetVal = "MakeCoverSheet";
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private MIKE _mike;

        #endregion

        #region Constructors
        public FormAskCoverSheetDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormBatchCustomSelect2Controller");
        }

        #endregion

        #region FormAskCoverSheetDialog.IController Members

        public ViewChange InitializeKioskFormView()
		{
            // Do the Cover Sheet stuff, then move on
            string askKey = (string)Velneto.RetailPlatform.Config.Cfg.GetString(MakeCoverSheetKey, MakeCoverSheetVal, "Ask");
            // A missing entry counts as "false", so no cover sheet is offered.
            string coverSheetAvailable = (string) this.State["coversheet-exists"];
            if (coverSheetAvailable == null)
            {
                coverSheetAvailable = "false";
            }

            // The comparison ignores case, so "False" also skips the dialog, recording "no" before
            // returning.
            if (coverSheetAvailable.ToLower() == "false")
            {
                // Nothing to do
                noPressed();
                return ViewChange.Keep;
            }

            // Only the "Ask" setting returns Unknown; every other branch navigates away first and
            // returns Keep.
            ViewChange vc = ViewChange.Keep;
            // Should we ask or always make one
            if (askKey.StartsWith("No"))
            {
                // StartsWith is a case-sensitive prefix test: "Nope" matches here, while "no"
                // falls through to the "continue" branch.
                noPressed();
            }
            else if (askKey.StartsWith("Yes"))
            {
                yesPressed();
            }
            else if (askKey.StartsWith("Ask"))
            {
                vc = ViewChange.Unknown;
            }
            else
            {
                // Unrecognised settings leave "coversheet-use" unset.
                this.Navigate("continue");
            }
            return vc;
        }


        public virtual void yesPressed ()
        {
            // The choice is stored before navigating so the next step can read it.
            this.State ["coversheet-use"] = "yes";
            this.Navigate ("yes");
        }

        public virtual void noPressed ()
        {
            this.State ["coversheet-use"] = "no";
            this.Navigate ("no");
        }

        public virtual void EnteringForm()
        {
            // The MIKE object is fetched once per controller and then reused.
            if (_mike == null)
            {
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                _mike = session.GetBusinessObject("mike") as MIKE;
            }
        }



        public virtual System.Drawing.Image GetThumbnailImage(int maxDimension)
        {
            bool result;
            System.Drawing.Image img = null;
            IProductItem newItem = null;
            IProductInstance thumbProduct = null;
            try
            {
                // Take the users order (using template image #0*)
                IProductInstance[] productArray = this.State["productInstance-array"] as IProductInstance[];
                // The unboxing cast throws if the index is missing; the catch below then yields a
                // null image.
                int currentIndex = (int)this.State["current-PI-index"];
                IProductItem[] productItems = productArray[currentIndex].GetProductItems();

                // The new item copies the first item's product ID, destination and workflow, with
                // an empty string array.
                newItem = productItems[0].CreateNewItem(productItems[0].ProductID, productItems[0].ProductDestination, productItems[0].WorkflowName, new string[0]);
                int itemCount = productArray[currentIndex].NumberOfItemsInProduct;

                ProductSelectionList productSelectionList = this.State["product-selection-list"] as ProductSelectionList;
                if (productSelectionList == null)
                {
                    // Returns null without logging when no selection list is in state.
                    return null;
                }

                IRenderable calRenderable = null;

                string mediaType = (string)this.State["media-type"];
                // The product ID comes from the first selection-list entry, not from the current
                // instance.
                thumbProduct = _mike.CreateProduct(productSelectionList.Item(0).ProductID, productItems[0].ProductDestination, mediaType, productItems[0].WorkflowName);
                thumbProduct.AddProductItem(newItem);
                IProductInfo14 pi = thumbProduct.RenderProduct() as IProductInfo14;

                // Both months are parsed from strings and turned into the year text for the first
                // month's calendar.
                int firstMonth = int.Parse((string)this.State["CALENDARFIRSTMONTH"]);
                int lastMonth = int.Parse((string)this.State["CALENDARLASTMONTH"]);
                pi.SetText("Month_1.CalendarYear.Text", PerpetualCalendars.getFormattedYearString(firstMonth, lastMonth));
                // Rendered again after setting the text so the renderable carries the year.
                calRenderable = thumbProduct.RenderProduct();


                if (calRenderable == null)
                    throw new System.Exception("Image data supplier does not implement IRenderable");
                RenderRequest request = new RenderRequest("FormAskCoverSheetDialogController", calRenderable, null, (uint)maxDimension, ImageSize.Small);
				// AddAndWait blocks until the render completes and returns true on success, so
				// result is true only on failure.
				result = !RenderThread.Queue.AddAndWait(request, out img);
				if (result)
				{
					img.Dispose();
					img = null;
					throw new System.Exception("Error during synchronous render preview image.");
				}
            }
            catch (Exception ex)
            {
                // Every failure is logged and leaves img null, so callers get null.
                this._logger.LogErr("Exception caught while rendering user image:" + ex.Message);
            }

            return img;
        }

		#endregion
	}
}
