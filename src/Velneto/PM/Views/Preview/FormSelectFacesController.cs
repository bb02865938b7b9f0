using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;

using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for FormSelectFacesController.
    /// </summary>
    [CLSCompliant(false)]
    public class FormSelectFacesController : KioskFormController
    {
        private IProductItem _item;
        private bool _itemCreatedHere;
        private IInputSource _inSource;
        private LoggingHelper _EventLogger;
        private bool _batchCapturePreviewMode;
        private ArrayList _faceROIs = new ArrayList();
        private ArrayList _faceRetouched = new ArrayList();
        private int _retouchingApplied;

        public FormSelectFacesController(Navigator navigator)
            : base(navigator)
        {
            _EventLogger = new LoggingHelper("FormSelectFacesController");
            State["ManualFaceSelect"] = 0;
            State["FromRetouching"] = 0;
        }

        public override void HandlePrevious()
        {
            //Delete old item when going back
            DeleteCurrentItem();

            string mode = (string)State["application-name"];
            if (mode != null && mode.Contains("RetouchPrints"))
            {
                State["item-to-edit"] = null;
                State["image-to-edit"] = null;
            }
            _inSource = null;

            base.HandlePrevious();
        }

        /// <summary>
        /// Enables use of the Select Faces form in a "batch" capture mode.
        /// When set, handle action cleans up the current item and continues.
        /// </summary>
        public bool BatchCapturePreviewMode
        {
            get
            {
                return _batchCapturePreviewMode;
            }
            set 
            {
                _batchCapturePreviewMode = value;
            }
        }

        public override void HandleAction()
        {
            string mode = (string)State["application-mode"];
            State["ScanSize"] = "";

            // Save off the input source image selected to allow retouch button to select it.
            if (_inSource != null)
                State["context-image-selected"] = _inSource;

            if (mode != null && !_batchCapturePreviewMode)
            {
                State["context-item-id-selected"] = _item.Identifier;
                // Need to set at least the first print image so the preview
                // form will know which image is the currently selected print image
                State["image-to-edit"] = _item.ItemDataSupplier;
                State["item-to-edit"] = _item;
                if ((int)State["SelectedFaceIndex"] < 0)
                {
                    if (mode.CompareTo("single") != 0)
                        CleanupCurrentItem();
                    Navigator.Navigate("continue");
                }
                else
                {
                    Navigator.Navigate("imageSelected");
                }
            }
            else
            {
                CleanupCurrentItem();
                Navigator.Navigate("continue");
            }
        }

        [CLSCompliant(false)]
        public IRenderable AccessCurrentImage()
        {
            IRenderable destImage = null;
            IProductItem item = GetCurrentItem();
            if (item.RenderProductItem() != null)
                destImage = item.RenderProductImage();
            else if (item.InputSource.Source as IRenderable != null)
                destImage = item.InputSource.Source as IRenderable;
            return destImage;
        }

        public void RemoveFaceEnhancement()
        {
            IProductItem item = GetCurrentItem();
            IEditImage img = (IEditImage)item.ItemDataSupplier.Supplier;
            IEditFormHelper aeh = img.BeginEdit(EditNames.FaceEnhancementName, true);
            img.RemoveEdit(EditNames.FaceEnhancementName);
            img.EndEdit(true);
        }


        public void GetFaceROIs()
        {
            _retouchingApplied = 0;

            _faceROIs.Clear();
            _faceRetouched.Clear();

            IProductItem item = GetCurrentItem();

            IEditImage img = (IEditImage)item.ItemDataSupplier.Supplier;

            IEditFormHelper edit = img.BeginEdit(EditNames.FaceEnhancementName, true);
            int numFaces = edit.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            _EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Faces found " + numFaces.ToString());
            for (int i = 0; i < numFaces; i++)
            {
                // Get the face ROI
                edit.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                Roi faceROI = edit.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);

                // For now allow 15% of face width and 17.5% of the face height for edge enhancement
                double delWidth = faceROI.Width * 0.30 / 2.0;
                double delHeight = faceROI.Height * 0.35 / 2.0;

                // confirm that x and y are zero or positive
                if (faceROI.YLoc < 0)
                    faceROI.YLoc = 0;
                if (faceROI.XLoc < 0)
                    faceROI.XLoc = 0;

                // add necessary to edges
                if (faceROI.XLoc > delWidth)
                {
                    faceROI.Width += delWidth;
                    faceROI.XLoc -= delWidth;
                }
                if (faceROI.YLoc > delHeight)
                {
                    faceROI.Height += delHeight;
                    faceROI.YLoc -= delHeight;
                }
                if (faceROI.XLoc + faceROI.Width + delWidth > 1)
                    faceROI.Width += 1 - faceROI.XLoc - faceROI.Width;
                else
                    faceROI.Width += delWidth;
                if (faceROI.YLoc + faceROI.Height + delHeight > 1)
                    faceROI.Height += 1 - faceROI.YLoc - faceROI.Height;
                else
                    faceROI.Height += delHeight;

                _faceROIs.Add(faceROI);

                if (edit.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement))
                {
                    _EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Face  " + i.ToString() + " retouching: Yes");

                    int coarseness = edit.ReadNamedIntParameter(FaceEnhancementHelper.parmTextureCoarse);
                    int fineness = edit.ReadNamedIntParameter(FaceEnhancementHelper.parmTextureFine);
                    _EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Face  " + i.ToString() + " Coarse: " + coarseness.ToString() + " Fine: " + fineness.ToString());

                    _faceRetouched.Add(1);
                    // Count how many faces are being retouched
                    _retouchingApplied++;
                }
                else
                {
                    _EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Face  " + i.ToString() + " retouching: No");

                    _faceRetouched.Add(0);
                }
            }
            img.EndEdit(false);
        }

        public int FacesRetouched()
        {
            return _retouchingApplied;
        }

        public int FromManualFaceSelect()
        {
            int flag = (int)State["ManualFaceSelect"];
            State["ManualFaceSelect"] = 0;
            return flag;
        }

        public int FromRetouching()
        {
            int flag = (int)State["FromRetouching"];
            State["FromRetouching"] = 0;
            return flag;
        }

        public void DeselectFace()
        {
            State["SelectedFaceIndex"] = -1;
        }

        public int ConvertClickToFaceIndex(int mouseX, int mouseY, int imgW, int imgH)
        {
            double normX = (double)mouseX / imgW;
            double normY = (double)mouseY / imgH;

            for (int i = 0; i < _faceROIs.Count; i++)
            {
                Roi faceROI = (Roi)_faceROIs[i];
                if ((normX >= faceROI.XLoc) && (normY >= faceROI.YLoc) &&
                    (normX <= faceROI.XLoc + faceROI.Width) &&
                    (normY <= faceROI.YLoc + faceROI.Height))
                {
                    State["SelectedFaceIndex"] = i;
                    State["SelectedFaceRoi"] = faceROI;
                    return i;
                }
            }
            State["SelectedFaceIndex"] = -1;
            return -1;
        }

        public void ManualFaceSelectButtonClicked()
        {
            string mode = (string)State["application-mode"];
            State["ScanSize"] = "";

            // Save off the input source image selected to allow retouch button to select it.
            State["context-image-selected"] = _inSource;

            if (mode != null && mode.CompareTo("single") == 0)
            {
                State["context-item-id-selected"] = _item.Identifier;
                // Need to set at least the first print image so the preview
                // form will know which image is the currently selected print image
                State["image-to-edit"] = _item.ItemDataSupplier;
                State["item-to-edit"] = _item;
            }
            Navigate("manualFaceSelect");
        }

        /// <summary>
        /// Handle anything that needs to be set or taken care of when entering the form
        /// </summary>
        public void EnteringForm()
        {
            _item = null;
        }

        /// <summary>
        /// Get the product item that is currently being edited or created anew if necessary.
        /// </summary>
        /// <returns>the product item being edited</returns>
        private IProductItem GetCurrentItem()
        {
            if (_item == null && State["item-to-edit"] != null)
            {
                _item = (IProductItem)State["item-to-edit"];
                _itemCreatedHere = false;
            }
            if (_item == null && State["context-item-id-selected"] != null)
            {
                // The item id for the image was saved off at the pre-edit screen during initial transition, but
                // did not exist at that point so the input source was saved off insted
                // Convert the product item ID to the object
                ProductItemIdentifier itemID = (ProductItemIdentifier)State["context-item-id-selected"];
                if (itemID != null)
                {
                    try
                    {
                        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                        IConvertIDToObject idconvert = session.GetBusinessObject("mike") as IConvertIDToObject;
                        this._item = idconvert.ConvertProductItemID(itemID);
                        _itemCreatedHere = false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("FormSelectFacesController - Exception converting a product ID to an IProductItem object", ex);
                    }
                }
            }

            if (_item == null)
            {
                // An item to edit has not been created yet (item-to-edit), so we must create one here
                // This requires that we have the input source saved off in context-image-selected
                try
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    MIKE mike = session.GetBusinessObject("mike") as MIKE;

                    IInputSource input = GetCurrentInputSource();

                    if (input != null)
                    {
                        string destinationID = "";
                        string[] destinations = null;
                        string productID = (string)State["CURRENTPRODUCTID"];
                        if ((productID == null) || (productID.Length == 0))
                        {
                            productID = (string)State["default-product"];
                        }
                        string mediaType = ((string)State["media-type"]);
                        ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaType, out destinations);
                        if (destinations != null && destinations.Length > 0)
                        {
                            destinationID = destinations[0];
                        }
                        _item = mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, input, productID, destinationID, (string)State["application-name"], null);
                        IRenderable preview = input.Source as IRenderable;
                        _itemCreatedHere = true;
                    }
                    else
                        _EventLogger.LogErr("FormSelectFacesController - no input source could be obtained to create a product item");
                }
                catch (Exception ex)
                {
                    throw new Exception("FormSelectFacesController - Exception creating a product item to use", ex);
                }
            }

            return _item;
        }

        /// <summary>
        /// Get the input source that is currently being edited.
        /// </summary>
        /// <returns>the input source being edited</returns>
        private IInputSource GetCurrentInputSource()
        {
            if (_inSource == null)
            {
                try
                {
                    int currentImageIndex = (int)State["CURRENTIMAGEINDEX"];
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    MIKE mike = session.GetBusinessObject("mike") as MIKE;
                    // Get the input source that we are using
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                    string currentInputSourceCollectionName = (string)sessionState["current-input-source-collection"];
                    IInputSource[] mikeInSources = mike.GetSources(currentInputSourceCollectionName);
                    // Verify the index is valid
                    if ((mikeInSources.Length > 0) && (currentImageIndex >= 0) && (currentImageIndex < mikeInSources.Length))
                        _inSource = mikeInSources[currentImageIndex];
                    else
                    {
                        _EventLogger.LogErr("GetCurrentInputSource - could not access current input source, index of current input is = " + currentImageIndex.ToString() + " and the number of input sources for collection " + currentInputSourceCollectionName + " = " + mikeInSources.Length.ToString());
                        _inSource = null;
                    }
                }
                catch (Exception ex)
                {
                    _EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "GetCurrentInputSource - exception accessing the current input source, exception = " + ex.ToString());
                    _inSource = null;
                }
            }

            return _inSource;
        }

        /// <summary>
        /// Delete the input source in the state variable from its input collection.
        /// </summary>
        /// <param name="inputSource">the input source to delete</param>
        /// <param name="inputSourceCollectionName">the name of the collection which contains
        /// the input source to delete</param>
        private void DeleteCurrentInputSource(IInputSource inputSource, string inputSourceCollectionName)
        {
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                IInputSourceMgmt inputSourceMgmt = session.GetBusinessObject("mike") as IInputSourceMgmt;
                inputSourceMgmt.DeleteSource(inputSource, inputSourceCollectionName);
                State["CURRENTIMAGEINDEX"] = inputSourceMgmt.GetSources(inputSourceCollectionName).Length - 1;
            }
            catch (Exception ex)
            {
                _EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "DeleteCurrentInputSource - exception deleting a scanned image source from input source collection = " + inputSourceCollectionName + ", exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// Clean up an item created in this controller, used when going forward
        /// before we allow the item to contiue into an order, but after the edit in queue.
        /// </summary>
        private void CleanupCurrentItem()
        {
            DeleteCurrentItem();

            State["context-item-id-selected"] = null;

            string mode = (string)State["application-name"];
            if (mode != null && mode.Contains("RetouchPrints"))
            {
                State["item-to-edit"] = null;
                State["image-to-edit"] = null;
            }
        }

        /// <summary>
        /// Delete the item created in this controller
        /// </summary>
        private void DeleteCurrentItem()
        {
            if (_item != null && _item.ProductRefs.Length <= 0 && _itemCreatedHere)
            {
                try
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    MIKE mike = session.GetBusinessObject("mike") as MIKE;

                    IInputSource input = _item.InputSource.Source as IInputSource;
                    IImageDataSupplier edits = _item.ItemDataSupplier;
                    mike.DeleteItem(_item);
                    _itemCreatedHere = false;
                }
                catch (Exception ex)
                {
                    _EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "CleanupCurrentItem - exception deleting a product item, exception = " + ex.ToString());
                }
            }
            _item = null;
        }
    }
}
