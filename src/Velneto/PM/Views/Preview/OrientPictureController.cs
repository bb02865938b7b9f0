using System;
using System.Reflection;
using System.Collections; 
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using Velneto.PM.EnablerManagement;
using static Velneto.RetailPlatform.Config.UserModeSettings;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class OrientPictureController : KioskFormController
    {
        #region Members

        private IProductItem _item = null;
        private bool _localPI = false;
        private IInputSource _inSource = null;
        private LoggingHelper _EventLogger = null;
        //used to launch this form if the form was entered using the Batch Scan flow.
        private bool _batchCapturePreviewMode = false;

        /// <summary>
        /// Store the previously existing rotation value of the Source object of the full size IProductItem shared
        /// with the web application. See PDC1091.
        /// </summary>
        private ImageRotation _originalSourceRotation = ImageRotation.Rotate_0;

        private InputSourceFilter _sourceFilter;


        #endregion

        #region Constructor

        public OrientPictureController(Navigator navigator)
            : base(navigator)
        {
            _EventLogger = new LoggingHelper("OrientPictureController");

            // get the full path from the actual assembly code base, can be very helpful when deploying a new version into BTN testing
            try
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string realPath = Uri.UnescapeDataString(uri.Path);
                _EventLogger.LogWarn("OrientPictureController.ctor() - this code is located in assembly '" + realPath.Replace('/', '\\') + "'.");
            }
            catch
            {
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// normal back navigation
        /// </summary>
        public override void HandlePrevious()
        {           
            if(!this.BatchCapturePreviewMode)
            {
                bail();
            }
            else
            {
                this.DeleteCurrentItem();   //These lines were added to delete item when we have used batch capture flow and press of Back key is
                _inSource = null;           //set to TRUE for this property.
            }

            // if user saved from canvasselect we arrived on this page of the wizard but have now navigated back
            // to edit canvasselect info, cause direct navigation to canvasselect
            if (State.Contains("canvas-Edit-Done"))
            {
                State.Remove("canvas-Edit-Done");
            }

            base.HandlePrevious();
        }

        /// <summary>
        /// Whether this form was entered as part of the Batch Scan task.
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

            if (IsKioskMarketplaceScan == true)
            {
                IInputSource currInputSource = this.GetCurrentInputSource();
                ISource inPutSource = null;
                if (currInputSource != null)
                {
                    inPutSource = currInputSource.Source;
                }

                List<ISource> selectedFiles = State.Contains("StateKey_WebAppSelectedFiles") ? State["StateKey_WebAppSelectedFiles"] as List<ISource> : new List<ISource>();
                if (inPutSource != null)
                {
                    selectedFiles.Add(inPutSource);
                }                

                State["StateKey_WebAppSelectedFiles"] = selectedFiles;
                mode = "single";
            }


            ResetScanSize();
            if (_inSource != null)
                State["context-image-selected"] = _inSource;
            _inSource = null;

            if ("single".Equals(mode, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!IsKioskMarketplaceScan && _item == null)
                {
                    _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "IProductItem is null, are we still in the FormOrientPicture::RenderCurrentImage method?");
                }

                if (_item != null)
                {
                    State["context-item-id-selected"] = _item.Identifier;
                }
                _item = null;
                Navigator.Navigate("imageSelected");
            }
            else   // mode is batch and batch has been confirmed 
            {
                // if app is WritePictureCDFromBatchScanner then must delete current item otherwise
                // we end up creating an extra archiveCD product when the scan completes
                if (State.Contains("application-name") &&
                        State["application-name"] != null &&
                        State["application-name"] is string &&
                        (string)State["application-name"] == "WritePictureCDFromBatchScanner")
                {
                    DeleteCurrentItem();
                }
                else
                {
                    _item = null;
                }

                Navigator.Navigate("continue");
            }
        }



        public override bool HandleStartOver()
        {
            bail();
            return base.HandleStartOver();
        }
        #endregion

        #region Apis

        
        [CLSCompliant(false)]
        public IRenderable AccessCurrentImage()
        {
           IInputSource currentInputSource;
           if(IsKioskMarketplaceScan == true)
           {
               currentInputSource = GetCurrentInputSource();

               if (currentInputSource == null)
               {
                   return null;
               }

               return currentInputSource.Source as IRenderable;

           }
            IRenderable retImage = null;

            IProductItem item = this.GetCurrentItem();
            if (item.RenderProductItem() != null)
            {
                retImage = item.RenderProductImage();
            }
            else
            {
                retImage = item.InputSource.Source as IRenderable;
            }
           
            return retImage;
        }

        public void RotateCurrentImage()
        {
            if(IsKioskMarketplaceScan == true)
            {
                IInputSource currentInputSource = GetCurrentInputSource();
                if (currentInputSource == null)
                {
                    return;
                }

                IScanImageSource isource = currentInputSource.Source as IScanImageSource;
                if (isource == null)
                {
                    return;
                }

                int iRot = (int)isource.Rotation;
                iRot = (iRot + 90) % 360;
                isource.Rotation = (ImageRotation)iRot;
                isource.SetTrampAttribute("WebApp.Scanner.ImageRotation", (iRot <= 270) ? iRot : 0);                
                return;
            }


            try
            {
                MIKE.RotateItem(this.GetCurrentItem(), 90, true);
            }
            catch (Exception exc)
            {
                _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "RotateCurrentImage - exception rotating the current image, exception = " + exc.ToString());
            }
        }

        /// <summary>
        /// Whoever calls this needs to register that the image has been deleted.
        /// </summary>
        public void DoRescan()
        {
            // cancel the current image capture
            bail();
            Navigator.Navigate("rescan");
        }

        #endregion

        #region Helpers

        /// <summary>
        /// cancels the current image capture and cleans up its item and source
        /// </summary>
        private void bail()
        {
            // clear the image size
            ResetScanSize();

            // give back our current image and forget about it
            IInputSource inputSource = GetCurrentInputSource();
            IImageSource image = null;
            if (inputSource != null)
            {
                image = inputSource.Source as IImageSource;
            }

            // if the current scan was the cancel of a background capture, stop that background capture.
            if(image != null && image is IMonitorBackgroundCapture)
            {
                IMonitorBackgroundCapture monitor = image as IMonitorBackgroundCapture;
                if(monitor.HiResMemoryStatus == HiResImageDataStatus.CaptureInProgress || monitor.HiResFileStatus == HiResImageDataStatus.CaptureInProgress)
                {
                    monitor.CancelBackgroundCapture();
                 }
            }

            DeleteCurrentItem();
            _inSource = null;
            State["context-image-selected"] = null;


            // added for #24370 Cancel from OrientPicture doesn't cleanup some hidden image sources
            try
            {
                IScanImageSource scanImageSource = null;
                if (image != null)
                {
                    scanImageSource = image as IScanImageSource;
                }

                if (scanImageSource != null)
                {
                    // It is only supposed to be possible to delete images one at a time.  However the newer Zeta
                    // scanners can record two images each time they are triggered, thus the need for these checks.
                    string mode = (string)State["application-mode"];
                    if (mode != null && mode.CompareTo("single") == 0)
                    {
                        if (inputSource.ProductItems == 0)
                        {
                            DeleteCurrentInputSource(inputSource, "PrintScannerInputs");
                        }
                    }
                    else if (mode != null && mode.CompareTo("batch") == 0)
                    {
                        DeleteCurrentInputSource(inputSource, "PrintScannerInputs");
                    }
                }
            }
            catch (Exception exc)
            {
                _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "bail - exception cleaning up a scanned image source, exception = " + exc.ToString());
            }
        }



        private IProductItem GetCurrentItem()
        {
            IInputSource inputSource = null;
            if (this._item == null)
            {
                if (this.State["context-item-id-selected"] != null)
                {
                    ProductItemIdentifier prodItemId = (ProductItemIdentifier)this.State["context-item-id-selected"];
                    if (prodItemId != null)
                    {
                        try
                        {
                            ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                            IConvertIDToObject mike = taskSession.GetBusinessObject("mike") as IConvertIDToObject;
                            _item = mike.ConvertProductItemID(prodItemId);
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("OrientPictureController - Exception converting a product ID to an IProductItem object", exc);
                        }
                    }
                }
                else
                {
                    inputSource = this.GetCurrentInputSource();
                    if (inputSource != null)
                    {
                        _item = inputSource.MostRecentlyEditedProductItem();
                        if (!State.Contains("UseExistingProductItem"))
                        {
                            State.Add("UseExistingProductItem", true);
                            _item = null;
                        }
                    }
                }
            }
            if (_item == null)
            {
                try
                {
                    if (inputSource == null)
                    {
                        inputSource = this.GetCurrentInputSource();
                    }
                    ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                    if (inputSource != null)
                    {
                        string destination = "";

                        // #29791 - After returning to the preview menu from scanning a CD, the next
                        // time a photo is scanned CANVAS will re-edit the new photo instead of creating
                        // a new product.  Fix was made to inadvertantly fix another bug #30031 (product not
                        // set when starting thumbnail scans).
                        string workflowProduct = (string)State["CURRENTPRODUCTID"];
                        string editProduct = (string)State["TNDisplayProductID"];
                        if (editProduct != null && editProduct.Length > 0)
                        {
                            workflowProduct = editProduct;
                        }
                        if (String.IsNullOrEmpty(workflowProduct) == true)
                        {
                            workflowProduct = (string) this.State["default-product"];
                        }
                        
                        // following code was needed to prevent the product thumbnail menu from
                        // displaying the CD image as the product instead of the default CD image
                        string archiveCDProd = (string)this.State["archivecd-product"];
                        if (workflowProduct != null && archiveCDProd != null && workflowProduct.Equals(archiveCDProd))
                        {
                            workflowProduct = (string)this.State["CDDisplayProductID"];
                            this.State["override-default-CDproduct"] = workflowProduct;
                        }

                        //Added for 12396
                        string mediaString = (string)this.State["media-type"];
                        string scannerMode = (string)this.State["Destination"];
                        if (scannerMode == null)
                        {
                            scannerMode = "";
                        }

                        bool surgicalType = false;

                        if (scannerMode.Equals("BehindTheCounterThermal"))
                        {
                            surgicalType = true;
                        }

                        string[] destinations;
                        ProductSupportMgr.Mgr.GetProductDestinationsAvailable(workflowProduct, mediaString, surgicalType, out destinations);
                        if (destinations != null && destinations.Length > 0)
                        {
                            destination = destinations[0];
                        }
                        _item = mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inputSource, workflowProduct, destination, (string)this.State["application-name"], null);
                        _localPI = true;
                        // PDC1091 Zeta/WebApp with little Canvas: orientation is sometimes incorrect. MIKE/CANVAS
                        // keep their own copy of the incoming IImageSource, so remember the original rotation of
                        // the source here.
                        IImageSource isrc = inputSource.Source as IImageSource;
                        _originalSourceRotation = isrc.Rotation;
                    }
                    else
                    {
                        _EventLogger.LogErr("OrientPictureController - no input source could be obtained to create a product item");
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception("OrientPictureController - Exception creating a product item to use", exc);
                }
            }
            return _item;
        }

        
        private IInputSource GetCurrentInputSource()
        {
            if (_inSource == null)
            {
                try
                {
                    int inputSourceIndex = (int)State["CURRENTIMAGEINDEX"];
                    ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                    Hashtable ht = (Hashtable)taskSession.GetBusinessObject("session-state");
                    string inputSourceCollection = (string)ht["current-input-source-collection"];

                    //there is a filter selection on the CanvasSelect hence the screen does not know
                    //whether to show still images or videos hence the only way to know the filter is to
                    //cater for it in state
                    if (this.State.Contains("select-one-filter") && this.State["select-one-filter"] != null)
                    {
                        //H27445 Before the video extraction option was introduced there were just still capture sources.
                        //In order to work with old state files that are in the print scanner input sources collection, this additional
                        //filter for images is specified. That way, any VideoSource objects that are in the print scanner input sources
                        //collection, as a result of a background video capture by the Zeta scanner, do not count when determining the
                        //management of still scan source objects, for example, calls to DeleteCurrentInputSource.
                        //This code added to not include video sources in the check when setting the mike.InputTypesFilter property.
                        UserModeSetting vidOption = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                        bool hidden = vidOption.Hidden;
                        bool enabled = vidOption.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");
                        bool vidOptEnabled = false;
                        if (enabled && !hidden)
                        {
                            vidOptEnabled = true;
                        }

                        _sourceFilter = InputSourceFilter.InputSourceFilterNone;
                        string[] filters = new string[0];
                        string tFilter = this.State["select-one-filter"].ToString();
                        filters = tFilter.Split(new char[] { ',' });
                        for (int ii = 0; ii < filters.Length; ii++)
                        {
                            if (filters[ii].Length > 0)
                            {
                                if (filters[ii].Equals("Image"))
                                {
                                    _sourceFilter = _sourceFilter | InputSourceFilter.InputSourceFilterStillSources;
                                }
                                if (filters[ii].Equals("Video"))
                                {
                                    if (vidOptEnabled)
                                    {
                                        _sourceFilter = _sourceFilter | InputSourceFilter.InputSourceFilterVideoSources;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        _sourceFilter = InputSourceFilter.InputSourceFilterStillSources;
                    }
                    mike.InputTypesFilter = _sourceFilter;
                   
                    //CANVASOverhaul: acquire the correct image using the GUID
                    IInputSource[] sources = mike.GetSources(inputSourceCollection);
                    //this condition is because due to PDC code changes if an inputsource is invalid we move
                    //onto another image.
                    if (sources.Length > 0 && inputSourceIndex >= 0 && inputSourceIndex < sources.Length)
                    {
                        _inSource = sources[inputSourceIndex];
                    }
                    else
                    {
                        this._EventLogger.LogErr("GetCurrentInputSource - could not access current input source, index of current input is = "
                            + inputSourceIndex.ToString() + " and the number of input sources for collection " + inputSourceCollection + " = " + sources.Length);
                        _inSource = null;
                    }
                }
                catch (Exception exc)
                {
                    _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "GetCurrentInputSource - exception accessing the current input source, exception = " + exc.ToString());
                    _inSource = null;
                }
            }
            return _inSource;
        }


        /// <summary>
        /// Deletes the input source from the named collection and makes the last remaining source the current one.
        /// </summary>
        /// <param name="inputSource"></param>
        /// <param name="inputSourceCollectionName"></param>
        private void DeleteCurrentInputSource(IInputSource inputSource, string inputSourceCollectionName)
        {
            try
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                IInputSourceMgmt mike = taskSession.GetBusinessObject("mike") as IInputSourceMgmt;
                mike.DeleteSource(inputSource, inputSourceCollectionName);
                State["CURRENTIMAGEINDEX"] = mike.GetSources(inputSourceCollectionName).Length - 1;
            }
            catch (Exception exc)
            {
                _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "DeleteCurrentInputSource - exception deleting a scanned image source from input source collection = " + inputSourceCollectionName + ", exception = " + exc.ToString());
            }
        }
        
        private void DeleteCurrentItem()
        {
            if (_item != null && _item.ProductRefs.Length <= 0
                                  && _localPI
                 )
            {
                try
                {
                    ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;

                    IImageSource isource = _item.InputSource.Source as IImageSource;
                    IEditImage editImage = _item.ItemDataSupplier as IEditImage;
                    if (editImage != null)
                    {
                        if (editImage.EditIsInChain(EditNames.ReorientName))
                        {
                            // PDC1091: There is a problem with MIKE's copying of the IImageSource for internal
                            // purposes - the Orientation which it stuffs into the Orientation edit later
                            // will be combined with the IImageSource's Rotation. So, we need to see if
                            // we can decode the Rotation value. See PDC1091.
                            try
                            {
                                IEditFormHelper ef = editImage.BeginEdit(EditNames.ReorientName, false);
                                Orientation orientation = ef.ReadNamedOrientationParameter(ParameterNames.Orientation);
                                editImage.EndEdit(true);
                                int erot = 0;
                                switch (orientation)
                                {
                                    case Orientation.Unrotated:
                                        erot = 0;
                                        break;
                                    case Orientation.R180:
                                        erot = 180;
                                        break;
                                    case Orientation.Rot270:
                                        erot = 90;
                                        break;
                                    case Orientation.Portrait:
                                        erot = 270;
                                        break;
                                    default:
                                        _EventLogger.LogErr("DeleteCurrentItem - invalid Orientation value from image chain = " + orientation.ToString());
                                        erot = 0;
                                        break;
                                }
                                int cur_orient = 0;
                                switch (_originalSourceRotation)
                                {
                                    case ImageRotation.Rotate_0:
                                        cur_orient = 0;
                                        break;
                                    case ImageRotation.Rotate_180:
                                        cur_orient = 180;
                                        break;
                                    case ImageRotation.Rotate_270:
                                        cur_orient = 270;
                                        break;
                                    case ImageRotation.Rotate_90:
                                        cur_orient = 90;
                                        break;
                                    default:
                                        _EventLogger.LogErr("DeleteCurrentItem - invalid ImageRotation value for IImageSource = " + _originalSourceRotation.ToString());
                                        cur_orient = 0;
                                        break;
                                }
                                int iNewOrient = (erot + cur_orient) % 360;
                                if (iNewOrient != cur_orient)
                                {
                                    ImageRotation sourceRotation = ImageRotation.Rotate_0;
                                    switch (iNewOrient)
                                    {
                                        case 0:
                                            sourceRotation = ImageRotation.Rotate_0;
                                            break;
                                        case 90:
                                            sourceRotation = ImageRotation.Rotate_90;
                                            break;
                                        case 180:
                                            sourceRotation = ImageRotation.Rotate_180;
                                            break;
                                        case 270:
                                            sourceRotation = ImageRotation.Rotate_270;
                                            break;
                                    }
                                    isource.Rotation = sourceRotation;
                                }
                            }
                            catch (Exception exc)
                            {
                                throw new Exception("DeleteCurrentItem - exception setting rotation on IImageSource object", exc);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("DeleteCurrentItem - cannot get an IEditImage object from an IProductItem object");
                    }


                    mike.DeleteItem(_item);
                    _localPI = false;
                }
                catch (Exception exc)
                {
                    _EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "DeleteCurrentItem - exception deleting a product item, exception = " + exc.ToString());
                }
            }
            _item = null;
            State["context-item-id-selected"] = null;
        }

        /// <summary>Forgets the size of the current scan (a document scan keeps it).</summary>
        protected virtual void ResetScanSize()
        {
            State["ScanSize"] = "";
        }

        protected bool IsKioskMarketplaceScan
        {
            get
            {
                return State.Contains("WebApp.ClientID") && !String.IsNullOrWhiteSpace(State["WebApp.ClientID"] as string);
            }

        }

        #endregion

    }

}
