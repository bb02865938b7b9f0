/*
 * Runs a preview form where the user picks one image to place into the cart product tagged
 * "DVDCoverSheet", rotates or crops it, and types a caption. The images come from the file image
 * sources in a list kept in the shared State. EnteringForm fills the image list once, finds the
 * cart and that product, prepares its text edit and selects image 0. Later clicks all act on the
 * product's first input. Typed text is kept in _caption and written into the product only on save.
 * Cancel, whether clicked or triggered by a Cancel coworker message for the same business order
 * id, cancels the order on the flow and clears the form's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;




using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BiometricIDImage;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PermanentServices;

using RPMonitorWorker = Velneto.RetailPlatform.RPMonitorWorker;
using AppObjects = Velneto.DPS.AppObjects;
using ManageOrders = Velneto.DPS.ManageOrders;
using Microsoft.ApplicationBlocks.UIProcess;

using System.Drawing;



namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// Summary description for FormPreviewCompositionController.
    /// </summary>
    internal class FormPreviewCompositionController : FormPreviewBase2Controller, FormPreviewComposition.IPreviewComposition, Velneto.DPS.AppObjects.CoWorkerQueueHelper.ICoWorker
    {

        /// <summary>
        /// Created with this controller as its coworker; it delivers NewMessage calls and is also
        /// used to remove handled messages and cancel the order.
        /// </summary>
        private AppObjects.CoWorkerQueueHelper _queueHelper;
        private Velneto.RetailPlatform.ShoppingCart.IShoppingCart _cart;
        private IProductInfo _previewProd;
        /// <summary>
        /// Copy of the text helper taken in BeginTextEdit before the text hole, font and keep flag
        /// are set; CancelClicked attaches it back to the product. It stays null until EnteringForm
        /// has run BeginTextEdit.
        /// </summary>
        private TextHelper _TextHelperClone = null;

        /// <summary>
        /// Reset to empty on both save and cancel.
        /// </summary>
        private string _caption = "";	//contains text for caption to be printed                

        /// <summary>
        /// Taken only by BeginTextEdit.
        /// </summary>
        private object _textentrylock = new object();
        /// <summary>
        /// True after ImageSelected adds an input; false after a failed selection, a save or a
        /// cancel.
        /// </summary>
        private bool _imageselected = false;

        /// <summary>
        /// Business order id, used to match coworker messages and to cancel the order. It stays 0
        /// until EnteringForm reads it.
        /// </summary>
        private int _BOOrderID;
        /// <summary>
        /// The cart's order number, or the business id as text when that is empty; shown in the
        /// form title.
        /// </summary>
        private string _UIOrderID;

        private LoggingHelper _log;

        public FormPreviewCompositionController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _log = new LoggingHelper("FormPreviewCompositionController");
            _queueHelper = new Velneto.DPS.AppObjects.CoWorkerQueueHelper(this);
            // Queues are connected at construction, so NewMessage can run before EnteringForm has
            // set _BOOrderID.
            _queueHelper.ConnectToWorkerQueues();
        }

        /// <summary>
        /// Replaces the view only when State holds "ShowPreviewCompositionForm" as true. A missing
        /// key, a false value or a value whose cast throws (the exception is swallowed) all lead to
        /// Redirect("continue") and an Unchanged result.
        /// </summary>
        public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowView()
        {
            // Set initial state to no new view
            Microsoft.ApplicationBlocks.UIProcess.ViewChange returnValue = ViewChange.Unchanged;

            // Check the state to see if we have never been here
            try
            {
                if ((State.Contains("ShowPreviewCompositionForm")) && ((bool)State["ShowPreviewCompositionForm"] == true))
                {
                    returnValue = ViewChange.Replace;
                }
            }
            catch (Exception) {}

            //  If no replaceable view, continue to the next page            
            if (returnValue == Microsoft.ApplicationBlocks.UIProcess.ViewChange.Unchanged)
            {
                Redirect("continue");
            }

            return returnValue;
        }

        #region IPreviewComposition Members

        /// <summary>
        /// Right turns pass false to RotatePreviewImage, left turns pass true.
        /// </summary>
        public void RotateRightClicked()
        {
            RotatePreviewImage(false);
        }

        public void RotateLeftClicked()
        {
            RotatePreviewImage(true);
        }

        /// <summary>
        /// Hands the first product input and its source image edits to the crop form through State,
        /// with fixed product details and the cart's current order number. The product must already
        /// have an input at index 0.
        /// </summary>
        public void CropClicked()
        {
            State["productEditsToCrop"] = (ProductEdits)_previewProd[0];
            State["ImageEditsToCrop"] = ((ProductEdits)_previewProd[0]).Source;

            State["strFilename"] = " ";
            State["strOrderNumber"] = _cart.GetAttribute("ordernumber").ToString();
            State["strProductInfo"] = "1-DVDCoverSheet";
            State["PreviewProductEditAccepted"] = true;
            State["PreviewProductID"] = "DVDCoverSheet";

            State["AllowRotateCropBox"] = true;

            Navigator.Navigate("crop");
        }

        /// <summary>
        /// For null or empty text the bitmap comes back untouched and _caption keeps its last
        /// value. Otherwise the text is stored and drawn onto the same bitmap by the product's text
        /// edit; failures are logged and the bitmap is still returned.
        /// </summary>
        public Bitmap EditBoxTextChanged(string newtext, Bitmap bitmap)
        {
            // Skip this graph re-draw if the user typed no text
            if ((newtext == null) || (newtext.Length == 0))
            {
                return bitmap;
            }

            try
            {
                _caption = newtext;

                // This is the text edit that BeginTextEdit configured when the form was entered.
                TextHelper texthelper = (TextHelper)(((ProductInfo)_previewProd).GetEdit(EditNames.TextName));

                texthelper.PreviewString(newtext, bitmap);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while handling a text changed event from the text edit control. {0}", e.ToString());
            }
            return bitmap;
        }

        public string GetEditText()
        {
            return _caption;
        }

        public bool WasImageSelected
        {
            get
            {
                return _imageselected;
            }
        }

        public IRenderable PreviewImage
        {
            get
            {
                return _previewProd as IRenderable;
            }
        }

        public override bool ShowOrderSummary
        {
            get { return false; }
        }

        #endregion IPreviewComposition Members

        #region FormPreviewBase2Controller overrides

        /// <summary>
        /// Every cell in the image widget can be chosen.
        /// </summary>
        public override bool GetSelectable(int index)
        {
            return true;
        }

        /// <summary>
        /// For the DVD coversheet form ImageSelected puts the chosen image from
        /// the collection of images from the DVD into the preview product.
        /// </summary> 
        /// Note: Don't remove or change the first two incoming parameters or the call to the base class
        /// FormPreviewBase2Controller.ImageSelected, because that'll break the Widget scrollbar
        public override void ImageSelected(int index, bool shifted, bool controled)
        {

            try
            {
                if (_previewProd.CurrentNumberOfInputs > 0)
                {
                    _previewProd.RemoveInput(_previewProd[0]);
                    _products[_currentlyselectedcell]._selected = false;
                }

                ProductEdits pe = new ProductEdits(_products[index].Edits);

                if (pe != null)
                {
                    _previewProd.AddInput(pe);

                    _previewProd.ApplyDefaultCrop(0);
                    _imageselected = true;

                    // The base call always gets false for both modifier flags, whatever was passed
                    // in.
                    base.ImageSelected(index, false, false);
                }
            }

            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to select image. " + e.Message + e.StackTrace);
                _imageselected = false;
            }

        }

        /// <summary>
        /// We use OnEnteringForm to determine what is getting populated into the Widget
        /// The Widget sits on the left side of the form.  See FormPreviewBase2.cs.
        /// 
        /// In this case we are pull images that were selected on the previous form into the widget.
        /// </summary>
        public override void EnteringForm()
        {
            if (_products == null || _products.Count == 0)
            {
                ArrayList arrayListOfAllSourcesForArchiveCD = State["ArrayListOfAllSourcesForArchiveCD"] as ArrayList;

                _products = new List<PreviewProductImage>();

                // Only add FileImageSources
                for (int i = 0; i < arrayListOfAllSourcesForArchiveCD.Count; i++)
                {
                    if ((arrayListOfAllSourcesForArchiveCD[i] as Source) is FileImageSource)
                    {
                        FileImageSource fileImagesource = arrayListOfAllSourcesForArchiveCD[i] as FileImageSource;

                        PreviewProductImage productImage = new PreviewProductImage();
                        productImage._accepted = true;
                        productImage._selected = false;
                        productImage._editable = false;
                        productImage._productName = "";
                        productImage._productUID = "";
                        productImage._filename = fileImagesource.OriginalFileName;
                        // The entry is added even if building its edits fails; the error is
                        // logged.
                        try
                        {
                            productImage._irenderable = fileImagesource as IRenderable;

                            productImage.Edits =
                                new ImageEdits(arrayListOfAllSourcesForArchiveCD[i] as FileImageSource);

                        }
                        catch (Exception e)
                        {
                            _log.LogErr("Exception caught trying to load product info for product #" +
                                i + " .  " + e.Message +
                                e.StackTrace);
                        }
                        _products.Add(productImage);
                    }
                }

                // POT Card            
                try
                {
                    // The cart is kept in State under "scOrderEntryShoppingCart_" plus the
                    // business id, so id 42 reads "scOrderEntryShoppingCart_42".
                    IBusinessObj boOrder = State["objBoOrder"] as IBusinessObj;
                    string section = "scOrderEntryShoppingCart_" + ((int)boOrder.Id).ToString();
                    _cart = State[section] as IShoppingCart;
                    _BOOrderID = ((int)boOrder.Id);
                    _UIOrderID = _cart.GetAttribute("ordernumber").ToString();
                    if ((_UIOrderID == null) || (_UIOrderID.Length == 0))
                        _UIOrderID = _BOOrderID.ToString();
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught initing the shopping cart.  " + e.StackTrace + e.Message);
                }
                // The first product tagged "DVDCoverSheet" becomes the preview product and gets a
                // creative content entry "DVDCover". If no "DVDCover" border info exists, the loop
                // stops before a spec file is set. If no product matches, _previewProd keeps its
                // earlier value.
                for (int i = 0; i < _cart.NumberOfProducts; i++)
                {
                    if (_cart[i].FulfilledProductTag == "DVDCoverSheet")
                    {
                        _previewProd = _cart[i];

                        CreativeContentCollection creativecontentitems = ((IProductInfo16)_previewProd).CreativeContentItems;
                        CreativeContent creativecontent = new CreativeContent();
                        creativecontent.CreativeIdentifier = "DVDCover";
                        creativecontentitems.AddCreativeContent(creativecontent);

                        if (ProductSupportMgr.Mgr.GetBorderInfo("DVDCover") == null)
                            break;

                        // Cover set
                        string specFileCover = ProductSupportMgr.Mgr.GetBorderInfo("DVDCover").SpecFileName;
                        // The border's spec file name is made a full path before it is set on the
                        // product.
                        string specFileLongCover = PathAccessor.Qualify(specFileCover);
                        ((ProductInfo)_previewProd).SetSpecFileName(specFileLongCover, false);

                        break;
                    }
                }

                // BeginTextEdit must come after _previewProd is set, since it casts and edits that
                // product.
                BeginTextEdit();

                //Select the first image and show it as first preview 
                ImageSelected(0, false, false);

            }
        }

        /// <summary>
        /// Substitutes _UIOrderID into the localized "FormPreview.OrderNumber" string.
        /// </summary>
        public override string FormTitle
        {
            get
            {
                return MediaSupport.Instance.GetTextStringSubst("FormPreview.OrderNumber", new string[] { _UIOrderID });
            }
        }

        public override void CancelClicked()
        {

            // Removing / disposing of clone created at BeginTextEdit.
            ((ProductInfo)_previewProd).AttachHelper(_TextHelperClone);

            // NewMessage also reaches this method when a Cancel event arrives for this order.
            _queueHelper.CancelOrderOnFlow(_BOOrderID);

            //Set flag to false
            _caption = "";
            _imageselected = false;

            // Emptying the list makes the next EnteringForm rebuild everything.
            _products.Clear();

            this.Navigate("cancel");
        }

        /// <summary>
        /// The caption is written into the product's text edit unless it is exactly " \n \n \n". An
        /// empty caption, the value before any typing, is still written. Navigation to "continue"
        /// happens even after a logged exception.
        /// </summary>
        public override void SaveClicked()
        {
            try
            {
                if ((_caption != null) && (!_caption.Equals(" \n \n \n")))
                {
                    IEditFormHelper txth =
                        ((ProductInfo)_previewProd).BeginEdit(EditNames.TextName, true);

                    txth.WriteNamedStringParameter(
                        TextHelper.parmCaption, _caption);

                    ((ProductInfo)_previewProd).EndEdit(true);
                }

                //Set flag to false
                _caption = "";
                _imageselected = false;

                _products.Clear();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while processing the save button clicked event. {0}", e.ToString());
            }

            this.Navigate("continue");
        }

        /// <summary>
        /// Button graphics and texts are resource keys; the cancel button uses the delete-order
        /// resources.
        /// </summary>
        public override string SaveButtonGraphic
        {
            get { return "CommonForm.btnSave"; }
        }
        public override string CancelButtonGraphic
        {
            get { return "FormPreviewOrder.btnDeleteOrder"; }
        }

        public override string SaveButtonText
        {
            get { return "CommonForm.Button.Done"; }
        }


        public override string CancelButtonText
        {
            get { return "FormPreviewOrder.lblDeleteOrder"; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Opens the product's text edit and copies its helper first, so that CancelClicked can
        /// restore it. It then points the edit at text hole 0 of the "DVDCover" border spec when
        /// that border exists, sets a font for the current language and sets the keep flag.
        /// EndEdit(true) commits the changes. Languages other than the three listed keep the
        /// helper's existing font.
        /// </summary>
        private void BeginTextEdit()
        {
            lock (_textentrylock)
            {
                IEditFormHelper myeditfh = ((ProductInfo)_previewProd).BeginEdit(EditNames.TextName, true);
                _TextHelperClone = ((TextHelper)myeditfh).Clone() as TextHelper;

                if (ProductSupportMgr.Mgr.GetBorderInfo("DVDCover") != null)
                {
                    string specFileO = ProductSupportMgr.Mgr.GetBorderInfo("DVDCover").SpecFileName;
                    string specFileO1 = PathAccessor.Qualify(specFileO);
                    ((IInitFromCTSTextHole)myeditfh).SetCtsTextHoleReference(specFileO1, 0);
                }

                // Set the preview font to match the product's language.
                switch (Languages.Current)
                {
                    case "Korean":
                        ((TextHelper)myeditfh).SetParameter(ParameterNames.CurrentFont, "gulim");
                        break;
                    case "Chinese - Simplified":
                        ((TextHelper)myeditfh).SetParameter(ParameterNames.CurrentFont, "simsun");
                        break;
                    case "Chinese - Traditional":
                        ((TextHelper)myeditfh).SetParameter(ParameterNames.CurrentFont, "mingliu");
                        break;
                }

                myeditfh.WriteNamedBoolParameter(TextHelper.parmKeepLastPOT, true);

                ((ProductInfo)_previewProd).EndEdit(true);
            }
        }

        /// <summary>
        /// Does nothing when the product has no input. It first updates the orientation on the
        /// source image edits, then rotates the crop region on the product's edits, and any failure
        /// is logged.
        /// </summary>
        private void RotatePreviewImage(bool rotateleft)
        {
            if (_previewProd.CurrentNumberOfInputs == 0)
            {
                return;
            }

            try
            {
                ImageEdits ImageEditsToRotate = ((ProductEdits)_previewProd[0]).Source;
                IEditFormHelper myefh = ((BaseImageEditor)ImageEditsToRotate).BeginEdit(EditNames.ReorientName, false);

                Orientation oldorientation = myefh.ReadNamedOrientationParameter("Orientation");
                Orientation neworientation = Orientation.O_Cw0;

                // A right turn steps 90 degrees clockwise and a left turn 90 back. For example,
                // O_Cw270 turned right gives O_Cw0, and O_Cw90 turned left also gives O_Cw0. An
                // orientation outside these four cases leaves the new value at O_Cw0.
                switch (oldorientation)
                {
                    case Orientation.O_Cw0:
                        {
                            if (rotateleft == false)
                                neworientation = Orientation.O_Cw90;
                            else
                                neworientation = Orientation.O_Cw270;
                            break;
                        }
                    case Orientation.O_Cw90:
                        {
                            if (rotateleft == false)
                                neworientation = Orientation.O_Cw180;
                            else
                                neworientation = Orientation.O_Cw0;
                            break;
                        }
                    case Orientation.O_Cw180:
                        {
                            if (rotateleft == false)
                                neworientation = Orientation.O_Cw270;
                            else
                                neworientation = Orientation.O_Cw90;
                            break;
                        }
                    case Orientation.O_Cw270:
                        {
                            if (rotateleft == false)
                                neworientation = Orientation.O_Cw0;
                            else
                                neworientation = Orientation.O_Cw180;
                            break;
                        }
                };

                myefh.WriteNamedOrientationParameter("Orientation", neworientation);
                ((BaseImageEditor)ImageEditsToRotate).EndEdit(true);

                IEditFormHelper myefh2 = ((BaseImageEditor)(ProductEdits)_previewProd[0]).BeginEdit(EditNames.CropName, false);
                Roi cropregion = myefh2.ReadNamedRoiParameter(ParameterNames.CropRegion);

                // The crop region is rotated by 270 for a right turn and by 90 for a left turn,
                // the values passed to Roi.Rotate.
                int rottype = 90;
                if (rotateleft == false)
                    rottype = 270;


                cropregion.Rotate(rottype);

                myefh2.WriteNamedRoiParameter(ParameterNames.CropRegion, cropregion);


                ((BaseImageEditor)(ProductEdits)_previewProd[0]).EndEdit(true);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while rotating the preview image. {0}", e.ToString());
            }
        }
       


        #endregion

        #region ICoWorker Members

        /// <summary>
        /// Messages for other orders are left in the queue. A matching message is removed before it
        /// is handled. Cancel runs the same path as the cancel button, and any other event type is
        /// logged as a warning.
        /// </summary>
        public void NewMessage(RPMonitorWorker.MessagingHelper msgHelper, RPMonitorWorker.MessageReceivedEventArgs args)
        {
            //check to see if the order number matches the one in the event.  If it does,
            //do the appropriate action, whatever that may be based on the event

            RPMonitorWorker.QueueHelperMessage queueHelperMessage = (RPMonitorWorker.QueueHelperMessage)args._message;
            string msgId = queueHelperMessage._msgId;
            RPMonitorWorker.EventForCoWorkers eventForCoWorkers = (RPMonitorWorker.EventForCoWorkers)queueHelperMessage._msg;
            RPMonitorWorker.RPMonitorWorker.CoWorkerEvent eventType = eventForCoWorkers.Event;
            int orderId = eventForCoWorkers.OrderID;

            // This comparison is based on Business Object orderIDs. UI orderIDs could be anything.
            if (orderId != _BOOrderID)
            {
                // The thread waits 100 ms before returning from a message for another order.
                System.Threading.Thread.Sleep(100);
                return;
            }

            _queueHelper.RemoveMessage(msgId);

            if (eventType == RPMonitorWorker.RPMonitorWorker.CoWorkerEvent.Cancel)
            {
                CancelClicked();
                return;
            }

            _log.LogWarn("Received invalid message: " + eventType);
        }

        #endregion
    }
}
