using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.ManageOrders;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;

namespace Velneto.DPS.Preview2
{

	public class FormEditCropController : FormDPSBaseController, FormEditCrop.IController
	{
        private Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits m_image;
        private Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits m_edits;
        private LoggingHelper m_log; // Holds a LoggingHelper instance.
        private Roi _roi = new Roi(0.0, 0.0, 1.0, 1.0);

        private double _zoomInPercent = 0.05;
        private double _zoomOutPercent = 0.05;
        private double _minCropSize = 0.3;
        private double _cropMovePercent = 0.1;

        private bool _printfullimageapplied = false;
        private Roi _startingRoi;
        private bool _startingprintfullimage;


        
        /// <summary>
        /// Controller constructor.
        /// </summary>
        public FormEditCropController(Navigator navigator) : base(navigator)
        {
            m_log = new LoggingHelper("DPSFormEditCrop");
        }

        /// <summary>
        /// Event handler that gets fired when the user clicks the save button.
        /// </summary>
        public void SaveBtnClicked()
        {
            ApplyCrop(true);
            HandlePrevious();
        }

        /// <summary>
        /// Event handler that gets fired when the user clicks the cancel button.
        /// </summary>
        public void CancelBtnClicked()
        {
            ApplyCrop(false);
            HandlePrevious();
        }

        /// <summary>
        /// Gets the edit parameters that are used to edit the image.
        /// </summary>
        public void LoadEditParameters()
        {
            try
            {
                m_image = (Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits)State["productEditsToCrop"];
                m_edits = (Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits)State["ImageEditsToCrop"];
                IEditFormHelper editFormHelper = m_image.BeginEdit(EditNames.CropName, false);
                this._printfullimageapplied = editFormHelper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
                this._startingprintfullimage = this._printfullimageapplied;
                if (!this._printfullimageapplied)
                {
                    this._startingRoi = editFormHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                }
                else
                {
                    Velneto.RetailPlatform.ShoppingCart.ProductInfo.ApplyDefaultCrop(m_image, this.ProductID, null, "68XXLP", 0, false, false);
                    this._startingRoi = editFormHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    editFormHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 1.0, 1.0));
                }
                this._roi = new Roi(this._startingRoi);
                this._zoomInPercent = editFormHelper.ReadNamedDoubleParameter(ParameterNames.ZoomInAmount);
                this._zoomOutPercent = editFormHelper.ReadNamedDoubleParameter(ParameterNames.ZoomOutAmount);
                this._minCropSize = editFormHelper.ReadNamedDoubleParameter(ParameterNames.MinZoomAmount);
                this._cropMovePercent = editFormHelper.ReadNamedDoubleParameter(ParameterNames.CropMoveAmount);
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while getting the image to edit and the editting parameters. {0}", ex.ToString());
            }
            finally
            {
                if (m_image != null)
                    m_image.EndEdit(false);
            }
        }

        /// <summary>
        /// Gets a preview of the whole image, with the crop region reset to the full image.
        /// </summary>
        /// <returns>A preview of the whole image, or null if it could not be rendered.</returns>
        public Image GetPreviewImage(int maxDimension)
        {
            Image imageToDisplay = null;
            try
            {
                try
                {
                    //allways preview full image on this screen
                    IEditFormHelper editFormHelper = m_image.BeginEdit(EditNames.CropName, false);
                    editFormHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 1.0, 1.0));
                }
                catch (Exception ex)
                {
                    this.m_log.LogErr("Error resetting crop. " + ex.Message + ex.StackTrace);
                }
                finally { m_image.EndEdit(true); }


                //now preview the edited image with full image overwriting crop.
                IRenderable renderChain = m_edits as IRenderable;
                if (renderChain == null)
                {
                    m_log.LogErr("Image data supplier does not implement IRenderable");
                    return null;
                }

                RenderRequest req = new RenderRequest("FormEditCropController", renderChain, null, (uint)maxDimension, ImageSize.ContinuousTone);
                bool ret = RenderThread.Queue.AddAndWait(req, out imageToDisplay);
                if (!ret)
                {
                    if (imageToDisplay != null)
                    {
                        imageToDisplay.Dispose();
                        imageToDisplay = null;
                    }
                    m_log.LogErr("Image data supplier does not implement IRenderable");
                    return null;
                }
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while getting a renderable image. {0}", ex.ToString());
            }
            return imageToDisplay;
        }

        /// <summary>
        /// The region of the image to crop.
        /// </summary>
        public RetailPlatform.Imaging.Common.Roi RegionOfInterest
        {
            get
            {
                var roi = new RetailPlatform.Imaging.Common.Roi(_roi);             
                    
                return roi; 
            }
            set 
            { 
                _roi = new RetailPlatform.Imaging.Common.Roi(value);

                //check that x and y are within bounds
                if (_roi.XLoc < 0.0)
                    _roi.XLoc = 0.0;
                else if (_roi.XLoc > 1.0)
                    _roi.XLoc = 1.0;

                if (_roi.YLoc < 0.0)
                    _roi.YLoc = 0.0;
                else if (_roi.YLoc > 1.0)
                    _roi.YLoc = 1.0;

                if (_roi.Width < 0.0)
                    _roi.Width = 0.0;
                else if (_roi.Width > 1.0)
                    _roi.Width = 1.0;

                if (_roi.Height < 0.0)
                    _roi.Height = 0.0;
                else if (_roi.Height > 1.0)
                    _roi.Height = 1.0;
            }
        }
        
        /// <summary>
        /// Resets the ROI to the region of interest that was originally applied to the image.
        /// </summary>
        public void ResetToOriginalRegionOfInterest()
        {
            ApplyCrop(false);         
        }

        /// <summary>
        /// Whether or not to print the full image for the image.
        /// </summary>
        public bool PrintFullImageApplied
        {
            get { return _printfullimageapplied; }
            set { _printfullimageapplied = value; }
        }

        /// <summary>
        /// Whether or not to allow the crop box to be shrunk and then rotated. Some products only allow full region rotations.
        /// </summary>
        public bool EnableRotateCropBox
        {
            get 
            {
                bool allowRotateCropBox = false;
                try
                {
                    if (State.Contains("AllowRotateCropBox"))
                        allowRotateCropBox = (bool)State["AllowRotateCropBox"];
                }
                catch (Exception)
                { }
                return allowRotateCropBox;
            }
        }

        /// <summary>
        /// The amount that the crop region will move in each arrow key movement as a percentage of the current size. 
        /// </summary>
        public double CropMovePercent
        {
            get { return _cropMovePercent; }
        }

        /// <summary>
        /// The amount that the image will zoom in each time zoom in is selected.
        /// </summary>
        public double ZoomInPercent
        {
            get { return _zoomInPercent; }
        }

        /// <summary>
        /// The amount that the image will zoom out each time the zoom out button is selected.
        /// </summary>
        public double ZoomOutPercent
        {
            get { return _zoomOutPercent; }
        }

        /// <summary>
        /// The minimum value that the image can be reduced to when zooming out.
        /// </summary>
        public double MinCropSize
        {
            get { return _minCropSize; }
        }

        /// <summary>
        /// The image filename.
        /// </summary>
        public string ImageFileName
        {
            get 
            {
                string imageName = "";
                try
                {
                    imageName = (string)State["strFilename"];
                    int locOfSep = imageName.LastIndexOf('\\');
                    if (locOfSep > 0)
                        imageName = imageName.Substring(locOfSep + 1);
                    locOfSep = imageName.LastIndexOf('.');
                    if (locOfSep > 0)
                        imageName = imageName.Substring(0, locOfSep);
                }
                catch (Exception ex)
                {
                    m_log.LogErr("An error occurred while getting the image filename. {0}", ex.ToString());
                }
                return imageName;
            }
        }

        /// <summary>
        /// Whether or not the product has been accepted.
        /// </summary>
        public bool ProductAccepted
        {
            get 
            {
                try
                {
                    if (State.Contains("PreviewProductEditAccepted") && (bool)State["PreviewProductEditAccepted"])
                        return true;
                    return false;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// A text description of the product.
        /// </summary>
        public string ProductInfo
        {
            get { return (string)State["strProductInfo"]; }
        }

        /// <summary>
        /// The product id.
        /// </summary>
        public string ProductID
        {
            get { return (string)State["PreviewProductID"]; }
        }

        /// <summary>
        /// The order number for the image.
        /// </summary>
        public string OrderNumber
        {
            get { return (string)State["strOrderNumber"]; }
        }

        /// <summary>
        /// Cancels or finalizes the current edit.
        /// </summary>
        /// <param name="applycrop">If true it will finalize the edit and write it back to the image else it will cancel the edit.</param>
        private void ApplyCrop(bool applycrop)
        {
            try
            {
                if (!applycrop)
                {
                    this._roi = this._startingRoi;
                    this._printfullimageapplied = this._startingprintfullimage;
                }
                IEditFormHelper editFormHelper = m_image.BeginEdit(EditNames.CropName, false);
                if (this._printfullimageapplied)
                {
                    editFormHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 1.0, 1.0));
                }
                else
                {
                    editFormHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
                }
                editFormHelper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, this._printfullimageapplied);
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while setting the crop region back to the original setting. {0}", ex.ToString());
            }
            finally
            {
                if (m_image != null)
                    m_image.EndEdit(true);
            }
        }
	}
}
