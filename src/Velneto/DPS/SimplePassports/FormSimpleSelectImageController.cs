using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Drawing;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.Preview2;
using EPXORDERSTATUSLib;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.SimplePassports
{
    //Controller class for the FormSimpleSelectImageController form
    internal class FormSimpleSelectImageController : FormDPSBaseController, FormSimpleSelectImage.IController,
                                                     ThumbnailCache.ISupplyRenderables
    {
        #region Data Members

        //Logging object
        private LoggingHelper _log = new LoggingHelper("FormSimpleSelectImageController");

        //Member for holding the thumbnail view mode
        private FormPreviewBase2.TNView _tnview = FormPreviewBase2.TNView.IMAGE_VIEW;

        //Delegates and events
        public event Preview2.ThumbNailReadyHandler ThumbnailReady;
        public event LoadOrderEventHandler LoadOrderEvent;

        //Member for holding the list of images in the order
        private ArrayList _arrImages = null;

        //Thumbdnail cache
        private ThumbnailCache _thumbnailCache = null;

        //Max width/height of a thumbnail
        private const int _cMaxThumbnailSize = 274;

        //Max number of thumbnails per page
        private const int _cMaxImagesPerPage = 32;

        //Member that holds the order ID for the current order
        private int _nOrderID = 0;

        #endregion

        #region Constructors

        //Constructor to create a controller for this data class
        public FormSimpleSelectImageController(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion

        #region FormSimpleSelectImage.IController Members

        //Method that intializes the form as it's entering
        //Builds the list of selectable images from the image sources in state
        public void EnteringForm()
        {
            try
            {
                _arrImages = new ArrayList();

                //Get the image sources out of state
                ArrayList imgsources = null;
                if (State.Contains("arylstImageSources"))
                    imgsources = State["arylstImageSources"] as ArrayList;
                if (imgsources == null || imgsources.Count == 0)
                {
                    _log.LogErr("No image sources found in State");
                }

                //Get the current order ID
                if (State.Contains("objBoOrder"))
                {
                    IBusinessObj boOrder = State["objBoOrder"] as IBusinessObj;
                    _nOrderID = (int)boOrder.Id;
                }

                int nPercentComplete = 0;
                //Create a list of AcceptedImageSource objects (a wrapper) for the images
                for (int i = 0; i < imgsources.Count; i++)
                {
                    if ((imgsources[i] as RetailPlatform.Imaging.ImageObjects.ImageSource) != null &&
                        (imgsources[i] as RetailPlatform.Imaging.ImageObjects.ImageSource).HasImageData)
                        _arrImages.Add(new AcceptedInputSource((imgsources[i] as RetailPlatform.Imaging.ImageObjects.ImageSource),
                                                               false /*accepted*/));
                    else if ((imgsources[i] as RetailPlatform.Imaging.ImageObjects.ImageEdits) != null)
                        _arrImages.Add(
                            new AcceptedInputSource(
                                (imgsources[i] as RetailPlatform.Imaging.ImageObjects.ImageEdits).Source,
                                false /*accepted*/));

                    //See if we need to update the progress bar
                    if ((int)(((float)i * (float)100.0) / (float)imgsources.Count) > nPercentComplete)
                    {
                        //Update the value
                        nPercentComplete = (int)(((float)i) * ((float)100.0 / (float)imgsources.Count));
                        LoadOrderEvent.Invoke(nPercentComplete);
                    }

                    if (i == imgsources.Count - 1)
                    {
                        LoadOrderEvent.Invoke(100);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught initing the shopping cart.  " + e.StackTrace + e.Message);
            }
        }

        //Method that starts the thumbnail cache and registers a delegate for the event when one of the members signals a new image is ready
        public void GetRenderedImages()
        {
            try
            {
                _thumbnailCache = new ThumbnailCache(this, _cMaxThumbnailSize,
                                                     false /* useRotation */, _cMaxImagesPerPage
                                                     /* rowsPerPage */,
                                                     _cMaxImagesPerPage /* coloumnsPerPage */,
                                                     _cMaxImagesPerPage /* numbPagesAheadOrBehind */,
                                                     0, 1);

                _thumbnailCache.SourceRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview;
                _thumbnailCache.OnImageReady += _thumbnailCache_OnImageReady;
                _thumbnailCache.StartCaching();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while starting the thumbnail cache. {0}", e.ToString());
            }
        }

        //Method that cleans up the controller when the user has left the form
        //Basically stop the thumbnail cache
        public void LeavingForm()
        {
            //Stop caching
            if (_thumbnailCache != null)
            {
                _thumbnailCache.OnImageReady -= _thumbnailCache_OnImageReady;
                _thumbnailCache.StopCaching();
                _thumbnailCache.FlushCache();
                _thumbnailCache.Dispose();
                _thumbnailCache = null;
            }
        }


        //Property for the view for the list of thumbnails
        public FormPreviewBase2.TNView TNViewMode
        {
            get { return _tnview; }
            set { _tnview = value; }
        }

        //Method that returns the name of the image at a given index
        public String GetImageName(int index)
        {
            try
            {
                AcceptedInputSource imgsrc = _arrImages[index] as AcceptedInputSource;
                string sFileName = imgsrc.ImageSource.OriginalFileName;
                sFileName = sFileName.Substring(sFileName.LastIndexOf('\\') + 1);
                int nDotIndex = sFileName.LastIndexOf('.');
                if (nDotIndex >= 0)
                    sFileName = sFileName.Substring(0, nDotIndex);
                if (TNViewMode == FormPreviewBase2.TNView.IMAGE_VIEW && sFileName.Length > 15)
                    sFileName = sFileName.Substring(0, 6) + "..." + sFileName.Substring(sFileName.Length - 6, 6);
                return sFileName;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught getting image name. " + e.Message + e.StackTrace);
                return (" ");
            }
        }

        //Method that returns the accepted state of the image at a given index
        public bool GetImageAccepted(int index)
        {
            try
            {
                AcceptedInputSource imgsrc = _arrImages[index] as AcceptedInputSource;
                return imgsrc.Accepted;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught getting accepted state. " + e.Message + e.StackTrace);
                return false;
            }
        }

        //Method that sets the accepted state of the image at a given index
        public bool SetImageAccepted(int index, bool selected)
        {
            try
            {
                AcceptedInputSource imgsrc = _arrImages[index] as AcceptedInputSource;
                imgsrc.Accepted = selected;
                return true;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught setting accepted state. " + e.Message + e.StackTrace);
                return false;
            }
        }

        //Method that sets all of the images to accepted state
        public void SelectAll()
        {
            try
            {
                for (int i = 0; i < _arrImages.Count; i++)
                {
                    SetImageAccepted(i, true);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to select all. " + e.Message + e.StackTrace);
            }
        }

        //Method that de-selects all of the images do deselected state
        public void DeselectAll()
        {
            try
            {
                for (int i = 0; i < _arrImages.Count; i++)
                {
                    SetImageAccepted(i, false);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to deselect all. " + e.Message + e.StackTrace);
            }
        }

        //Method that returns the number of accepted images
        public int NumAcceptedImages
        {
            get
            {
                int nNumImgsAccepted = 0;
                try
                {
                    for (int i = 0; i < _arrImages.Count; i++)
                    {
                        AcceptedInputSource imgsrc = _arrImages[i] as AcceptedInputSource;
                        if (imgsrc.Accepted)
                        {
                            nNumImgsAccepted++;
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught calculating total number of accepted images. " + e.Message +
                                e.StackTrace);
                    nNumImgsAccepted = 0;
                }
                return nNumImgsAccepted;
            }
        }

        //Method that returns the number of total images in the current order
        public int NumTotalImages
        {
            get
            {
                int nNumTotImgs;
                try
                {
                    nNumTotImgs = _arrImages.Count;
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught calculating total number of images. " + e.Message + e.StackTrace);
                    nNumTotImgs = 0;
                }
                return nNumTotImgs;
            }
        }

        //Method that does some cleanup and navigates to the continue form when the continue
        //button is pressed on this form
        public void ContinueBtnClicked()
        {
            ArrayList arylImgSources = new ArrayList();
            try
            {
                //First, put the accepted input sources back into an array that can be put in state
                for (int i = 0; i < _arrImages.Count; i++)
                {
                    AcceptedInputSource imgsrc = _arrImages[i] as AcceptedInputSource;
                    if (imgsrc.Accepted)
                    {
                        arylImgSources.Add(imgsrc.ImageSource);
                    }
                }
                if (State.Contains("arylstImageSources"))
                    State["arylstImageSources"] = arylImgSources;
                else
                    State.Add("arylstImageSources", arylImgSources);
                Navigate("continue");
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught while putting accepted images back into state. {0}", e.ToString());
            }
        }

        //Method that does some cleanup and navigates to the reset form when the cancel button is pressed on this form
        public void CancelBtnClicked()
        {
            try
            {
                //Cancel that sucker
                IEpxOrderStatusCollection statuscoll =
                    (IEpxOrderStatusCollection)RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus");
                if (statuscoll == null)
                {
                    _log.LogErr("Couldn't get the order status collection from permanent services.");
                }
                else
                {
                    statuscoll.Delete(_nOrderID);
                }
                ProductSetupHelper.Instance.ResetForNewOrder();
                Navigate("cancel");
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while cancelling the order with ID = {0}. {1}", _nOrderID, e.ToString());
            }
        }

        //Property that specifies the first image to start rendering
        public int TopImage
        {
            get
            {
                if (_thumbnailCache != null)
                {
                    return _thumbnailCache.FirstImage;
                }
                return 0;
            }
            set
            {
                if (_thumbnailCache != null)
                {
                    _thumbnailCache.FirstImage = value;
                }
            }
        }

        #endregion

        #region IRenderableProvider Members
        //added for ThumbnailCache.ISupplyRenderables interface

        public int Count
        {
            get { return _arrImages.Count; }
        }

        public IRenderable GetRenderableImage(int index)
        {
            IRenderable img = null;
            try
            {
                img = (_arrImages[index] as AcceptedInputSource).ImageSource as IRenderable;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting a rendered image. {0}", e.ToString());
                img = null;
            }
            return img;
        }

        #endregion

        #region Private helper methods

        //Handler for the event that the thumbnail cache signals a new image is ready.  This is the handler that
        //raises the event letting the form know.
        private void _thumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall,
                                                  System.Drawing.Image img)
        {
            try
            {
                if (ThumbnailReady != null)
                {
                    ThumbnailReady(img, imageIndexOverall, pageIndex, imageIndexWithinPage, 0 /* humNailType */);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error handling ThumbnailCache OnImageReady: " + e.ToString());
            }
        }

        #endregion
    }

    //Class used for making a copy of an AcceptedImageSource object w/o changing the original object
    //Has two members, one is the accepted state, the other is the AcceptedImageSource object
    internal class AcceptedInputSource
    {
        private ISource _imgSource = null;
        private bool _bAccepted = false;

        public AcceptedInputSource(ISource newimg, bool newaccepted)
        {
            _imgSource = newimg;
            _bAccepted = newaccepted;
        }

        public bool Accepted
        {
            get { return _bAccepted; }
            set { _bAccepted = value; }
        }

        public ISource ImageSource
        {
            get { return _imgSource; }
        }
    }
}
