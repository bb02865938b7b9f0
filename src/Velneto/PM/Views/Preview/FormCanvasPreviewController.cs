using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Config; //IRetailConfigurations
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using CTSFile = Velneto.RetailPlatform.Imaging.Common.CTS.CTSFile;
using Canvas = Velneto.RetailPlatform.Imaging.Common.CTS.Canvas;
using CanvasUnitOfMeasure = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasUnitOfMeasure;
using CanvasOutputColorSpace = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasOutputColorSpace;
using CanvasRender = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasRender;
using Layer = Velneto.RetailPlatform.Imaging.Common.CTS.Layer;
using LayerAutoCropValue = Velneto.RetailPlatform.Imaging.Common.CTS.LayerAutoCropValue;
using LayerResizeAlgorithm = Velneto.RetailPlatform.Imaging.Common.CTS.LayerResizeAlgorithm;
using CtsImage = Velneto.RetailPlatform.Imaging.Common.CTS.Image;
using ImageSource = Velneto.RetailPlatform.Imaging.Common.CTS.ImageSource;
using ImageFile = Velneto.RetailPlatform.Imaging.Common.CTS.ImageFile;
using Mask = Velneto.RetailPlatform.Imaging.Common.CTS.Mask;
using MaskInputColorSpace = Velneto.RetailPlatform.Imaging.Common.CTS.MaskInputColorSpace;
using Xformlist = Velneto.RetailPlatform.Imaging.Common.CTS.Xformlist;
using AutoReorientAgg = Velneto.RetailPlatform.Imaging.Common.CTS.AutoReorientAgg;
using AutoReorientAggOrientation = Velneto.RetailPlatform.Imaging.Common.CTS.AutoReorientAggOrientation;
using MetaDatum = Velneto.RetailPlatform.Imaging.Common.CTS.MetaDatum;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Kiosk controller class for  FormCanvasPreview, this is a place holder to put business logic
    /// for a canvas product use case.
    /// </summary>
    class FormCanvasPreviewController
        : FormComboImageController, FormCanvasPreview.IController
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = new LoggingHelper();

        /// <summary>
        /// A session in which to do Product Session Manipulations
        /// </summary>
        private ISession _session;

        /// <summary>
        /// The filename of the CTS file produced for the canvas product
        /// </summary>
        private string _ctsFileName;

        /// <summary>
        /// Current order number
        /// </summary>
        private string _orderNum;

        /// <summary>
        /// If the call is a generateCanvasCTS for Order Fulfilment than the value is true 
        /// else it is false for the calls from the FormCanvasPreview.
        /// </summary>
        private bool _handleAction;

        /// <summary>
        /// Folder where the CTS is generated
        /// </summary>
        private string _ctsFilePath;

        // Create an instance of the canvasHelper object to support operations on the canvas
        Velneto.PM.AppObjects.CanvasHelper _canvasHelper = new Velneto.PM.AppObjects.CanvasHelper();

        // maxBorderSize is used to determine the main hole size for canvas product. 
        // This being used due to the fact that there is a clipping region in LivePreview
        // which does not allow us to go beyond 4 in per side.
        private double maxBorderSize = 4;

        /// <summary>
        /// Constructor for FormCanvasPreviewController.
        /// </summary>
        public FormCanvasPreviewController() : base() { }

        /// <summary>
        /// Constructor of FormCanvasPreview controller
        /// </summary>
        /// <param name="navigator">Reference to Navigator</param>
        public FormCanvasPreviewController(Navigator navigator) : base(navigator) { }

        public double wrapSize()
        {
            double retVal = CanvasPrintsSettings.galleryWrap;

            // Get the information for the EIA Canvas Product from the Database
            if (wrapAppEIA())
            {
                try
                {
                    retVal = _canvasHelper.EIAGalleryWrap(GetProductInfo());

                    if (retVal == 0)
                        _logger.LogWarn("FormCanvasPreviewController - Gallery wrap size returned by EIAGalleryWrap is 0 for product id = " + GetProductInfo());
                }
                catch (Exception e)
                {
                    _logger.LogErr("FormCanvasPreviewController - Failed to get the galleryWrap property of the ProductProperty table for the canvas wrap product = " + GetProductInfo() + " , " + e);
                }
            }

            return retVal;
        }

        public double borderSize()
        {
            return CanvasPrintsSettings.borderSize;
        }

        public bool borderApp()
        {
            return (State["Border"].Equals("True"));
        }

        public bool wrapApp()
        {
            return (State["Wrap"].Equals("True"));
        }

        public bool wrapAppEIA()
        {
            return ((State.Contains("WrapEIA")) && (State["WrapEIA"].Equals("True")));
        }

        public bool handleAction
        {
            get { return _handleAction; }
            set { _handleAction = value; }
        }

        /// <summary>
        /// Method will be used to generate a unique CTS File.
        /// The unique file is created by adding the the month-day-year-seconds
        /// </summary>
        /// <returns>Unique CTS file name using month day year seconds</returns>
        public virtual string generateCTSName(double width, double height, string application)
        {
            string day;
            DateTime d = DateTime.Now;
            day = d.ToString("MM_dd_yyyy_HH_mm_ss");

            string appSize;
            appSize = "";
            if (application.Equals("border"))
            {
                appSize = borderSize().ToString();

            }
            else
            {
                appSize = wrapSize().ToString();
            }

            return @"\Canvas" + application + "_" + appSize + "_" + width + "x" + height + "_" + day + "_" + ".xml";
        }

        // createCTSFilePreview is used to generate the CTS file using the size of the corresponding interim used in LivePreview
        public void createCTSFilePreview(double canvasWidth, double canvasHeight, double imageWidth, double imageHeight, bool handleAction)
        {
            //generate a global cts in order to work in the live preview
            try
            {
                CTSFile wrapCTSFile = new CTSFile();
                wrapCTSFile.Title = "CanvasCTS";
                wrapCTSFile.Label = "CanvasCTS";
                wrapCTSFile.Author = "Example Imaging Company";
                wrapCTSFile.Description = "A CTS File for the current Canvas Product";
                wrapCTSFile.Copyright = "Copyright 2009, Example Imaging Company, All Rights Reserved";
                wrapCTSFile.Date = DateTime.Now.ToString("yyyyMMdd");
                wrapCTSFile.Canvas = new Canvas[1];
                wrapCTSFile.Canvas[0] = new Canvas();
                Canvas canvas = wrapCTSFile.Canvas[0];
                canvas.Label = "Canvas1";
                canvas.Width = canvasWidth.ToString();
                canvas.Height = canvasHeight.ToString();
                canvas.PixelsPerUnit = "300";
                canvas.PixelValueUnit = "255";
                if (!handleAction)
                {
                    canvas.FillColor = "0,0,0";
                }
                else
                {
                    canvas.FillColor = "1,1,1";
                }
                canvas.UnitOfMeasure = CanvasUnitOfMeasure.Inches;
                canvas.OutputColorSpace = CanvasOutputColorSpace.sRGB;
                canvas.Render = CanvasRender.OperatorSet;
                canvas.Layer = new Layer[2];
                canvas.Layer[0] = new Layer();
                canvas.Layer[1] = new Layer();

                Layer bgLayer = canvas.Layer[0];
                bgLayer.Label = "Layer1";
                bgLayer.XOffset = "0.0";
                bgLayer.YOffset = "0.0";
                bgLayer.Width = canvas.Width;
                bgLayer.Height = canvas.Height;
                bgLayer.AutoCropValue = LayerAutoCropValue.Back;
                bgLayer.Opacity = "1.0";
                bgLayer.ResizeAlgorithm = LayerResizeAlgorithm.CCPS;

                bgLayer.Item = new CtsImage();
                CtsImage bgImage = (CtsImage)bgLayer.Item;
                bgImage.Label = "Image1";
                bgImage.ImageSource = new ImageSource();

                ImageSource bgImageSource = bgImage.ImageSource;
                bgImageSource.Label = "ImageSource1";
                bgImageSource.Item = new ImageFile();
                ImageFile bgImageFile = (ImageFile)bgImageSource.Item;
                bgImageFile.Label = "ImageFile1";
                bgImageFile.Pathname = "ctsBackground";

                Layer maskLayer = canvas.Layer[1];
                maskLayer.Label = "Layer2";
                maskLayer.XOffset = "0.0";
                maskLayer.YOffset = "0.0";
                maskLayer.Width = canvas.Width;
                maskLayer.Height = canvas.Height;
                maskLayer.AutoCropValue = LayerAutoCropValue.Back;
                maskLayer.Opacity = "1.0";
                maskLayer.ResizeAlgorithm = LayerResizeAlgorithm.CCPS;


                maskLayer.Item = new CtsImage();
                if (!handleAction)
                {
                    maskLayer.Mask = new Mask();
                }
                CtsImage maskImage = (CtsImage)maskLayer.Item;
                maskImage.Label = "Image2";
                maskImage.ImageSource = new ImageSource();
                maskImage.Xformlist = new Xformlist[1];
                maskImage.Xformlist[0] = new Xformlist();
                bgImageSource = maskImage.ImageSource;
                bgImageSource.Label = "ImageSource2";
                Xformlist TheXformlist = maskImage.Xformlist[0];
                TheXformlist.AutoReorientAgg = new AutoReorientAgg[1];
                TheXformlist.Label = "Xforms1";
                TheXformlist.AutoReorientAgg[0] = new AutoReorientAgg();
                AutoReorientAgg theRotationItem = TheXformlist.AutoReorientAgg[0];
                theRotationItem.Label = "AutoRotate1";
                theRotationItem.orientation = AutoReorientAggOrientation.PortraitProduct;

                if (!handleAction)
                {
                    Mask m = maskLayer.Mask;
                    m.Label = "Mask2";
                    m.ImageSource = new ImageSource();
                    m.InputColorSpace = MaskInputColorSpace.sRGB;
                    bgImageSource = m.ImageSource;
                    bgImageSource.Label = "MaskSource2";
                    bgImageSource.Item = new ImageFile();
                    bgImageFile = (ImageFile)bgImageSource.Item;
                    bgImageFile.Label = "MaskImage2";
                    bgImageFile.Pathname = "ctsMask";
                }

                SimpleCTSWriter.WriteCTSFile(wrapCTSFile, this.CTSFileNm, @"\CTS\DTD\CTS.DTD");

                //generate bg and mask
                if (!handleAction)
                {
                    GenerateBg(double.Parse(canvas.Width), double.Parse(canvas.Height), ctsfilepath + "\\ctsBackground");
                    GenerateMask(double.Parse(canvas.Width), double.Parse(canvas.Height), wrapSize(), ctsfilepath + "\\ctsMask");
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormCanvasPreviewController - Trying to create the CTS file for the canvas wrap product" + e);
                CTSFileNm = null;
            }
        }

        // createCTSFulfillment is used to generate the CTS file using the size of the corresponding interim
        public void createCTSFileFulfillment(double canvasWidth, double canvasHeight, double imageWidth, double imageHeight, bool handleAction)
        {
            //generate a global cts in order to work in the live preview
            try
            {
                CTSFile wrapCTSFile = new CTSFile();
                wrapCTSFile.Title = "CanvasCTS";
                wrapCTSFile.Label = "CanvasCTS";
                wrapCTSFile.Author = "Example Imaging Company";
                wrapCTSFile.Description = "A CTS File for the current Canvas Product";
                wrapCTSFile.Copyright = "Copyright 2009, Example Imaging Company, All Rights Reserved";
                wrapCTSFile.Date = DateTime.Now.ToString("yyyyMMdd");
                wrapCTSFile.Canvas = new Canvas[1];
                wrapCTSFile.Canvas[0] = new Canvas();
                Canvas canvas = wrapCTSFile.Canvas[0];
                canvas.Label = "Canvas1";
                canvas.Width = canvasWidth.ToString();
                canvas.Height = canvasHeight.ToString();
                canvas.PixelsPerUnit = "300";
                canvas.PixelValueUnit = "255";
                canvas.FillColor = "1,1,1";
                canvas.UnitOfMeasure = CanvasUnitOfMeasure.Inches;
                canvas.OutputColorSpace = CanvasOutputColorSpace.sRGB;
                canvas.Render = CanvasRender.OperatorSet;
                canvas.Layer = new Layer[2];
                canvas.Layer[0] = new Layer();
                canvas.Layer[1] = new Layer();

                Layer bgLayer = canvas.Layer[0];
                bgLayer.Label = "Layer1";
                bgLayer.XOffset = "0.0";
                bgLayer.YOffset = "0.0";
                bgLayer.Width = canvas.Width;
                bgLayer.Height = canvas.Height;
                bgLayer.AutoCropValue = LayerAutoCropValue.Back;
                bgLayer.Opacity = "1.0";
                bgLayer.ResizeAlgorithm = LayerResizeAlgorithm.CCPS;

                bgLayer.Item = new CtsImage();
                CtsImage bgImage = (CtsImage)bgLayer.Item;
                bgImage.Label = "Image1";
                bgImage.ImageSource = new ImageSource();

                ImageSource bgImageSource = bgImage.ImageSource;
                bgImageSource.Label = "ImageSource1";
                bgImageSource.MetaDatum = new MetaDatum[1];
                bgImageSource.MetaDatum[0] = new MetaDatum();
                MetaDatum theMetaDatum = bgImageSource.MetaDatum[0];
                theMetaDatum.Label = "MetaData1";
                theMetaDatum.Tag = "SolidColor";
                theMetaDatum.Datum = "1,1,1";

                Layer maskLayer = canvas.Layer[1];
                maskLayer.Label = "Layer2";
                maskLayer.XOffset = "0.0";
                maskLayer.YOffset = "0.0";
                maskLayer.Width = (imageWidth + wrapSize() * 2.0).ToString();
                maskLayer.Height = (imageHeight + wrapSize() * 2.0).ToString();
                maskLayer.AutoCropValue = LayerAutoCropValue.Back;
                maskLayer.Opacity = "1.0";
                maskLayer.ResizeAlgorithm = LayerResizeAlgorithm.CCPS;

                maskLayer.Item = new CtsImage();
                CtsImage maskImage = (CtsImage)maskLayer.Item;
                maskImage.Label = "Image2";
                maskImage.ImageSource = new ImageSource();
                maskImage.Xformlist = new Xformlist[1];
                maskImage.Xformlist[0] = new Xformlist();
                bgImageSource = maskImage.ImageSource;
                bgImageSource.Label = "ImageSource2";
                Xformlist TheXformlist = maskImage.Xformlist[0];
                TheXformlist.AutoReorientAgg = new AutoReorientAgg[1];
                TheXformlist.Label = "Xforms1";
                TheXformlist.AutoReorientAgg[0] = new AutoReorientAgg();
                AutoReorientAgg theRotationItem = TheXformlist.AutoReorientAgg[0];
                theRotationItem.Label = "AutoRotate1";
                theRotationItem.orientation = AutoReorientAggOrientation.PortraitProduct;

                SimpleCTSWriter.WriteCTSFile(wrapCTSFile, this.CTSFileNm, @"\CTS\DTD\CTS.DTD");
            }
            catch (Exception e)
            {
                _logger.LogErr("FormCanvasPreviewController - Trying to create the CTS file for the canvas wrap product" + e);
                CTSFileNm = null;
            }
        }


        // GenerateBG - generate the background bitmap file used for creating the cts file. 
        private void GenerateBg(double w, double h, string filename)
        {
            int width = 500;
            int height = (int)((width * h) / (double)w);

            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                using (Brush brush = new SolidBrush(Color.Black))
                    graphics.FillRectangle(brush, new Rectangle(0, 0, width, height));

                graphics.Flush();
                bmp.Save(filename, ImageFormat.Jpeg);
            }
        }

        // GenerateMask - generate the mask used for creating the cts file. 
        private void GenerateMask(double w, double h, double borderThickness, string filename)
        {
            int width = 500;
            int height = (int)((width * h) / (double)w);
            int thick = (int)((width * borderThickness) / (double)w);

            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                using (Brush brush = new SolidBrush(Color.Gray))
                    graphics.FillRectangle(brush, new Rectangle(0, 0, width, height));

                using (Brush brush = new SolidBrush(Color.White))
                    graphics.FillRectangle(brush, new Rectangle(thick, thick, (width - (thick * 2)), (height - (thick * 2))));

                graphics.Flush();
                bmp.Save(filename, ImageFormat.Jpeg);
            }
        }


        #region Canvas CTS Methods
        /// <summary>
        /// Get and set the current order system identifier
        /// </summary>
        private string OrderNumber
        {
            get
            {
                return _orderNum;
            }
            set
            {
                _orderNum = value;
            }
        }

        /// <summary>
        /// 	This function is used to store the Path of the CTS File
        /// </summary>
        private string ctsfilepath
        {
            get { return _ctsFilePath; }
            set { _ctsFilePath = value; }
        }
        /// <summary>
        /// Method is used to create a CTS file to accomodate the Canvas Border.
        /// </summary>
        /// <returns>CTS file for the Canvas</returns>
        public string generateCanvasCTS()
        {
            double mainHoleWidth, mainHoleHeight, canvasWidth, canvasHeight;
            SimpleCTSWriter ctsfile;
            SimpleCTSWriter.Image image = null as SimpleCTSWriter.Image;
            string fileName = null;
            try
            {

                if ((ctsfilepath == null) || (ctsfilepath == ""))
                {
                    _session = SessionManager.Instance.GetNewTaskSession();
                    IOrderAccessor orderAccessor = _session.GetBusinessObject("order-accessor") as IOrderAccessor;

                    StringBuilder buffer = new StringBuilder();
                    buffer.Append(PathAccessor.Qualify("{customer-assets-root}"));
                    buffer.Append("\\Order_");
                    buffer.Append((((int)orderAccessor.Order.Id) - 1).ToString());


                    if (!Directory.Exists(buffer.ToString()))
                    {
                        Directory.CreateDirectory(buffer.ToString());
                    }

                    ctsfilepath = buffer.ToString();
                }

                GetProductMainHoleSize(out mainHoleWidth, out mainHoleHeight);
                GetProductPageSize(out canvasWidth, out canvasHeight);
                if (wrapApp())
                {
                    if (wrapAppEIA())
                    {
                        maxBorderSize = 2 * wrapSize();
                    }

                    if (handleAction)
                    {
                        //Generate the CTS without Live Preview for fulfillment
                        CTSFileNm = ctsfilepath + generateCTSName(canvasWidth, canvasHeight, "wrap");
                        fileName = CTSFileNm;
                        createCTSFileFulfillment(canvasWidth, canvasHeight, (mainHoleWidth - maxBorderSize), (mainHoleHeight - maxBorderSize), handleAction);
                        fileName = CTSFileNm;
                    }
                    else
                    {
                        //Generate the CTS using Live Preview
                        CTSFileNm = ctsfilepath + generateCTSName(canvasWidth, canvasHeight, "wrap");
                        fileName = CTSFileNm;
                        createCTSFilePreview((mainHoleWidth - maxBorderSize + 2.0 * wrapSize()), (mainHoleHeight - maxBorderSize + 2.0 * wrapSize()), (mainHoleWidth - maxBorderSize), (mainHoleHeight - maxBorderSize), handleAction);
                        fileName = CTSFileNm;
                    }

                }
                else
                {
                    if (handleAction)
                    {
                        //Generate the CTS without Live Preview for fulfillment
                        CTSFileNm = ctsfilepath + generateCTSName(canvasWidth, canvasHeight, "border");
                        fileName = CTSFileNm;
                        ctsfile = new SimpleCTSWriter(canvasWidth, canvasHeight);
                        image = new SimpleCTSWriter.Image(borderSize(), borderSize(), (mainHoleWidth - maxBorderSize), (mainHoleHeight - maxBorderSize), false, false);
                        ctsfile.BackgroundElement = SimpleCTSWriter.kSolidColor;
                        ctsfile.FillColor0 = 1;
                        ctsfile.FillColor1 = 1;
                        ctsfile.FillColor2 = 1;
                        image.AutoRotate = true;
                        ctsfile.Add(image);
                        ctsfile.Write(fileName);
                    }
                    else
                    {
                        //Generate the CTS using Live Preview
                        CTSFileNm = ctsfilepath + generateCTSName(canvasWidth, canvasHeight, "border");
                        fileName = CTSFileNm;
                        ctsfile = new SimpleCTSWriter((mainHoleWidth - maxBorderSize) + 2.0 * borderSize(), (mainHoleHeight - maxBorderSize) + 2.0 * borderSize());
                        image = new SimpleCTSWriter.Image(borderSize(), borderSize(), (mainHoleWidth - maxBorderSize), (mainHoleHeight - maxBorderSize), false, false);
                        ctsfile.BackgroundElement = SimpleCTSWriter.kSolidColor;
                        ctsfile.FillColor0 = 1;
                        ctsfile.FillColor1 = 1;
                        ctsfile.FillColor2 = 1;
                        image.AutoRotate = true;
                        ctsfile.Add(image);
                        ctsfile.Write(fileName);
                    }
                }
            }
            catch (Exception e)
            {
                fileName = null;
                _logger.LogErr("FormCanvasPreviewController - Trying to generate the cts for the canvas product" + e);
            }

            return fileName;
        }

        /// <summary>
        /// Method is used to set the CTS file (SpecFile) into the Product 
        /// </summary>
        /// <param name="filename">Filename of the CTS contained in the canvas product</param>
        public void SetCTSInProduct(string filename)
        {
            _currentProduct.SetSpecFileName(filename, true);
        }

        /// <summary>
        /// GetProductPageSize: Gets the Page Size of the current product and 
        /// initializes the out parameters with the values retrieved.
        /// </summary>
        /// <param name="canvasWidth">out paramater: width of canvas</param>
        /// <param name="canvasHeight">out paramater: height of canvas</param>
        public void GetProductPageSize(out double canvasWidth, out double canvasHeight)
        {
            canvasWidth = 0;
            canvasHeight = 0;

            Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition defintion = null;

            try
            {
                // Get the definition for the current product in cart, using the QHID of the current product in cart
                defintion = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(GetProductInfo());
            }
            catch (Exception)
            {
                canvasWidth = 0;
                canvasHeight = 0;
                return;
            }

            if (defintion != null)
            {
                // Return the page size
                canvasWidth = defintion.PageWidth;
                canvasHeight = defintion.PageHeight;
            }
        }

        /// <summary>
        /// Method to retrieve product Main hole
        /// </summary>
        /// <param name="mainHoleWidth">Width of current product</param>
        /// <param name="mainHoleHeight">Length of current product</param>

        public void GetProductMainHoleSize(out double mainHoleWidth, out double mainHoleHeight)
        {
            Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition defintion = null;
            mainHoleHeight = 0;
            mainHoleWidth = 0;

            try
            {
                // Get the definition for the current product in cart, using the QHID of the current product in cart
                defintion = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(GetProductInfo());

                if (defintion != null)
                {
                    // Return the size of the Main hole
                    mainHoleWidth = defintion.MainHoleWidth;
                    mainHoleHeight = defintion.MainHoleHeight;
                }
            }
            catch (Exception)
            {
                mainHoleHeight = 0;
                mainHoleWidth = 0;
            }
        }

        public string CTSFileNm
        {
            get
            {
                return _ctsFileName;
            }
            set
            {
                _ctsFileName = value;
            }
        }

        /// <summary>
        /// Method removes the product specification if the canvas Product was added, create with the parameters product and CTS file name.
        /// </summary>
        public void RemoveCanvasProduct()
        {
            if (!(((wrapApp() || wrapAppEIA()) || borderApp())))
            {
                // If there was no canvas I don not add anything to cart
                return;
            }

            try
            {
                ((IAdditionalFilesForProduct)_currentProduct).RemoveAdditionalFileForProduct(CTSFileNm);
                File.Delete(CTSFileNm);
            }
            catch (FileNotFoundException noFile)
            {
                _logger.LogErr("FormCanvasPreviewController - Trying to remove CTS file from product FILE NOT FOUND" + noFile);
            }
            catch (Exception e)
            {
                _logger.LogErr("FormCanvasPreviewController - Trying to remove CTS file from product" + e);
            }

           CTSFileNm = "";
        }

        /// <summary>
        /// Method creates the product specification if the canvas Product was created
        /// </summary>
        public void CreateCanvasProduct()
        {
            if (!(((wrapApp() || wrapAppEIA()) || borderApp())))
            {
                // If there was no canvas I don not add anything to cart
                return;
            }

            if (((_currentProduct.NumberOfItemsInProduct > 0) && (CTSFileNm != null)) && (CTSFileNm != ""))
                RemoveCanvasProduct();

            if ((CTSFileNm == null) || (CTSFileNm == ""))
            {
                if (generateCanvasCTS() == null)
                {
                    CTSFileNm = "";
                    return;
                }
                SetCTSInProduct(this.CTSFileNm);
                ((IAdditionalFilesForProduct)_currentProduct).AddAdditionalFileForProduct(this.CTSFileNm);
                State["current-product-instance"] = _currentProduct;
            }
        }
        /// <summary>
        /// Method determines the orientation of the image
        /// </summary>
        /// <param name="img">corrected image</param>
        /// <returns>orientation of the selected Image</returns>

        public OrientationEnum ProductOrientation(Image img)
        {
            if (img.Width <= img.Height)
                return OrientationEnum.Portrait;
            else
                return OrientationEnum.Landscape;
        }
        #endregion CanvasProduct
        public override string QuantityLabelDatabaseKey
        {
            get
            {
                if (GetProductQuantity() > 1)
                    return "FormCDCopies.Copies";
                else
                    return "FormCDCopies.Copy";
            }
        }
    }
}
