using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using System.Drawing;
using Velneto.RetailPlatform.RpCommonCode;
using Image = Velneto.RetailPlatform.Imaging.Common.CTS.Image;
using CTSImageSource = Velneto.RetailPlatform.Imaging.Common.CTS.ImageSource;
using ICompositionElement = Velneto.RetailPlatform.Imaging.Common.SimpleCTSWriter.ICompositionElement;



namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// CTSProdPartHelper Class
    /// </summary>
    public static class CTSProdPartHelper
    {
        #region Methods

        #region Public methods

        /// <summary>
        /// This method is to make getting the width & height SO simple 
        /// </summary>
        /// <returns></returns>
        public static void GetPartSize(Canvas canvas, ref double partWidth, ref double partHeight)
        {
            //If the user supplied dimensions, they rule. Otherwise fall back to the canvas dimensions.
            partWidth = partWidth > 0 ? partWidth : double.Parse(canvas.Width);
            partHeight = partHeight > 0 ? partHeight : double.Parse(canvas.Height);
        }

        /// <summary>
        /// This method helps to adjust the co-ordinates of the ROI to match the part size that the canvas size doesn't match
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="layer"></param>
        /// <param name="roi"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        /// <returns></returns>
        public static Roi AdjustCoordsToPartSize(Canvas canvas, Layer layer, Roi roi,
                                                 double partWidth, double partHeight,
                                                 AdjustRoiOption adjustRoiOption)
        {
            if ((AdjustRoiOption.ScaleToFit == adjustRoiOption) || (AdjustRoiOption.ScaleToFill == adjustRoiOption))
            {
                // Scale the coordinates 
                return ScaleToPartSize(canvas, layer, roi, partWidth, partHeight, adjustRoiOption);
            }
            else if (AdjustRoiOption.TranslateOrigin == adjustRoiOption)
            {
                // Just translate the hole position w.r.t new part width and height
                // But don't scale the hole proportionately                
                return TranslateOriginToPartSize(canvas, layer, roi, partWidth, partHeight);
            }
            else //Anything but the two above will be a pass through.  Thus we won't adjust the roi at all
            {
                double xLoc = layer != null ? double.Parse(layer.XOffset) : roi == null ? 0 : roi.XLoc;
                double yLoc = layer != null ? double.Parse(layer.YOffset) : roi == null ? 0 : roi.YLoc;
                double width = layer != null ? double.Parse(layer.Width) : roi == null ? 0 : roi.Width;
                double height = layer != null ? double.Parse(layer.Height) : roi == null ? 0 : roi.Height;

                return new Roi(xLoc, yLoc, width, height);
            }
        }

        /// <summary>
        /// This method scales the co-ordinates based upon the partsizes to fill or fit przrspectively
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <returns></returns>
        public static double ScaleToPartSize(Canvas canvas, double partWidth,
                                       double partHeight,
                                       AdjustRoiOption adjustRoiOption,
                                       out double offsetX, out double offsetY)
        {
            offsetX = 0.0;
            offsetY = 0.0;
            double canvasWidth = double.Parse(canvas.Width);
            double canvasHeight = double.Parse(canvas.Height);
            partWidth = partWidth > 0 ? partWidth : canvasWidth;
            partHeight = partHeight > 0 ? partHeight : canvasHeight;

            //First Find the Aspect Ratios
            double partAspectRatio;
            double canvasAspectRatio;
            partAspectRatio = partWidth / partHeight;
            canvasAspectRatio = canvasWidth / canvasHeight;

            double scale = 1.0;

            // Find the Larger Ratio
            // and determine scale & offset
            if ((partAspectRatio < canvasAspectRatio && adjustRoiOption == AdjustRoiOption.ScaleToFill) ||
                (partAspectRatio > canvasAspectRatio && adjustRoiOption == AdjustRoiOption.ScaleToFit))
            {
                scale = partHeight / canvasHeight;
                offsetX = ((scale * canvasWidth) - partWidth) / 2.0;
            }
            else if ((partAspectRatio < canvasAspectRatio && adjustRoiOption == AdjustRoiOption.ScaleToFit) ||
                     (partAspectRatio > canvasAspectRatio && adjustRoiOption == AdjustRoiOption.ScaleToFill))
            {
                scale = partWidth / canvasWidth;
                offsetY = ((scale * canvasHeight) - partHeight) / 2.0;
            }
            else
            {
                scale = partWidth / canvasWidth;
            }

            return scale;
        }

        /// <summary>
        /// This method scales the hole based on the scale calculated by  ScaleToPartSize method
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="layer"></param>
        /// <param name="roi"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        /// <returns></returns>
        public static Roi ScaleToPartSize(Canvas canvas, Layer layer, Roi roi,
                                          double partWidth, double partHeight,
                                          AdjustRoiOption adjustRoiOption = AdjustRoiOption.ScaleToFit)
        {
            Roi adjustedHole = new Roi();

            double xLoc = layer != null ? double.Parse(layer.XOffset) : roi == null ? 0 : roi.XLoc;
            double yLoc = layer != null ? double.Parse(layer.YOffset) : roi == null ? 0 : roi.YLoc;
            double width = layer != null ? double.Parse(layer.Width) : roi == null ? 0 : roi.Width;
            double height = layer != null ? double.Parse(layer.Height) : roi == null ? 0 : roi.Height;

            double offsetX = 0.0;
            double offsetY = 0.0;

            double scale = ScaleToPartSize(canvas, partWidth,
                                       partHeight,
                                       adjustRoiOption,
                                       out offsetX, out offsetY);

            adjustedHole.Width = width * scale;
            adjustedHole.Height = height * scale;

            adjustedHole.XLoc = xLoc * scale - offsetX;
            adjustedHole.YLoc = yLoc * scale - offsetY;

            return adjustedHole;
        }

        /// <summary>
        /// This method translates the holes to the new part size
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="layer"></param>
        /// <param name="roi"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <returns></returns>
        public static Roi TranslateOriginToPartSize(Canvas canvas, Layer layer, Roi roi,
                                          double partWidth, double partHeight)
        {
            Roi adjustedHole = new Roi();
            double xLoc = layer != null ? double.Parse(layer.XOffset) : roi == null ? 0 : roi.XLoc;
            double yLoc = layer != null ? double.Parse(layer.YOffset) : roi == null ? 0 : roi.YLoc;
            double width = layer != null ? double.Parse(layer.Width) : roi == null ? 0 : roi.Width;
            double height = layer != null ? double.Parse(layer.Height) : roi == null ? 0 : roi.Height;

            double offsetX = 0.0;
            double offsetY = 0.0;
            TranslateOriginToPartSize(canvas, partWidth, partHeight, out offsetX, out offsetY);

            adjustedHole.Width = width;
            adjustedHole.Height = height;
            adjustedHole.XLoc = xLoc - offsetX;
            adjustedHole.YLoc = yLoc - offsetY;

            return adjustedHole;
        }

        public static void TranslateOriginToPartSize(Canvas canvas, double partWidth,
                                               double partHeight, out double offsetX, out double offsetY)
        {
            double canvasWidth = double.Parse(canvas.Width);
            double canvasHeight = double.Parse(canvas.Height);
            partWidth = partWidth > 0 ? partWidth : canvasWidth;
            partHeight = partHeight > 0 ? partHeight : canvasHeight;

            offsetX = ((canvasWidth - partWidth) / 2.0);
            offsetY = ((canvasHeight - partHeight) / 2.0);
        }




        /// <summary>
        /// This method does the opposite of ScaleToPartSize
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="layer"></param>
        /// <param name="roi"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        /// <returns></returns>
        public static Roi ScaleToCanvasSize(Canvas canvas, Layer layer, Roi roi, double partWidth,
                                          double partHeight,
                                          AdjustRoiOption adjustRoiOption)
        {
            Roi adjustedHole = new Roi();

            double xLoc = layer != null ? double.Parse(layer.XOffset) : roi == null ? 0 : roi.XLoc;
            double yLoc = layer != null ? double.Parse(layer.YOffset) : roi == null ? 0 : roi.YLoc;
            double width = layer != null ? double.Parse(layer.Width) : roi == null ? 0 : roi.Width;
            double height = layer != null ? double.Parse(layer.Height) : roi == null ? 0 : roi.Height;

            double offsetX = 0.0;
            double offsetY = 0.0;

            double scale = ScaleToPartSize(canvas, partWidth,
                                       partHeight,
                                       adjustRoiOption,
                                       out offsetX, out offsetY);

            adjustedHole.Width = width / scale;
            adjustedHole.Height = height / scale;

            // Make control points exact opposite of define units
            adjustedHole.XLoc = (xLoc + offsetX) / scale;
            adjustedHole.YLoc = (yLoc + offsetY) / scale;

            return adjustedHole;
        }

        /// <summary>
        /// This method creates the CTS layers for all the CTS Text associated with the PInput and the PTemplate
        /// </summary>
        /// <param name="outCTS"></param>
        /// <param name="originalCTSFileInMemory"></param>
        /// <param name="defaultTBoxAttributes"></param>
        /// <param name="holes"></param>
        /// <param name="userSuppliedTextHelper"></param>
        /// <param name="defaultTextBoxOverrides"></param>
        public static void CreateCTSLayersForAllText
            (
            CTSFile outCTS,
            CTSFile originalCTSFileInMemory,
            ITextBox defaultTBoxAttributes,
            List<IProductInputHole> holes,
            IUserSuppliedTextHelper userSuppliedTextHelper,
            TextBoxOverrides defaultTextBoxOverrides = null
            )
        {
            bool bEditText = true;  // true means edit a copy rather than original CTS file in memory.

            if (outCTS == null)
            {
                bEditText = false;
            }
            else
                if (outCTS.Canvas == null || outCTS.Canvas[0] == null)
                {
                    throw new Exception(String.Format("CreateCTSLayersForAllText - Invalid cts file passed in - missing canvas 0"));
                }

            Canvas canvas = bEditText ? outCTS.Canvas[0] : originalCTSFileInMemory.Canvas[0];
            CTSFile ctsFile = bEditText ? outCTS : originalCTSFileInMemory;

            //create a counter of the number of holes per type found so far.
            int imageHoleCounter = 0;
            int textHoleCounter = 0;

            List<int> imageHoleIndices;
            List<int> textHoleIndices;
            GetHoleIndices(holes, out imageHoleIndices, out textHoleIndices);

            foreach (Layer layer in canvas.Layer)
            {
                //first, do the image holes
                if (CTSExtensions.IsNonReferencingImageHole(originalCTSFileInMemory, layer))
                {
                    //first, try to find the text element associated with this image hole, this is the only way to set defaults.
                    Layer textLayer = CTSExtensions.FindCorrespondingLayerForImage(ctsFile, "CaptionText", layer);
                    if ((textLayer != null) && ((Text)textLayer.Item) != null)
                    {
                        //ok, we have a layer that is text and paired with this image, get the textlayer and clean it out of potentially previously used content
                        Text textItem = textLayer.Item as Text;
                        string originalTextBGFillColorOpacity = textItem.TextBGFillColorOpacity;

                        if (bEditText)
                        {
                            textItem.TheText = "";
                            textItem.TextBGFillColorOpacity = "0";
                        }

                        ITextBoxCollection textBoxes = holes[imageHoleIndices[imageHoleCounter]].Input != null ? holes[imageHoleIndices[imageHoleCounter]].Input.TextBoxes : null;

                        //Lets see if there is a corresponding text for this image hole..
                        if ((textBoxes != null) && (textBoxes.Count > 0))
                        {
                            for (int i = 0; i < textBoxes.Count; i++)
                            {
                                ITextBox textBox = textBoxes[i];
                                if ((textBox.TypeOfTextBox == TextBoxType.Caption) && textBox.HasAtLeastOneCharToDisplay)
                                {

                                    if (bEditText)
                                    {
                                        textItem.TextBGFillColorOpacity = originalTextBGFillColorOpacity;
                                    }

                                    #region #1 Set out defaults
                                    //if user did not supply defatult text box attributes we will use those in CTS file instead.
                                    if (textBox.DefaultTextBoxProperties == null)
                                    {
                                        SetDefaultTextBoxPropertiesOnTextBox(textBox, defaultTBoxAttributes, defaultTextBoxOverrides, textItem);
                                    }

                                    textBox.Clip(float.Parse(textLayer.Width), float.Parse(textLayer.Height));
                                    #endregion

                                    #region #2 Apply defaults to CTS text item
                                    //Now we need to take textbox attributes and apply them to CTS text item...
                                    if (bEditText)
                                    {
                                        TextBoxRP textBoxRP = textBox as TextBoxRP;
                                        if (textBoxRP != null)
                                        {
                                            textBoxRP.CopyToCTSTextItem(ref textItem);
                                        }
                                    }
                                    #endregion

                                    break;
                                }
                            }
                        }
                    }
                    imageHoleCounter++;
                    continue;
                }

                //now check the standalone text holes
                if (CTSExtensions.IsStandaloneTextHole(layer, false))
                {
                    if (textHoleIndices.Count > 0)
                    {
                        ITextBoxCollection textBoxes = holes[textHoleIndices[textHoleCounter]].Input != null ? holes[textHoleIndices[textHoleCounter]].Input.TextBoxes : null;
                        if ((textBoxes != null) && (textBoxes.Count > 0))
                        {
                            TextBoxRP textBoxRP = textBoxes[0] as TextBoxRP;

                            if (textBoxRP != null)
                            {
                                Text textItem = (Text)(layer.Item);

                                //if user did not supply defatult text box attributes we will use those in CTS file instead.
                                if (textBoxRP.DefaultTextBoxProperties == null)
                                {
                                    SetDefaultTextBoxPropertiesOnTextBox(textBoxRP, defaultTBoxAttributes, defaultTextBoxOverrides, textItem);
                                }

                                textBoxRP.Clip(float.Parse(layer.Width), float.Parse(layer.Height));

                                if (bEditText)
                                {
                                    //Now we need to take textbox attributes and apply them to CTS text item...
                                    textBoxRP.CopyToCTSTextItem(ref textItem);
                                }
                            }
                        }

                        textHoleCounter++;
                    }
                }

                //and finally check for the text that is not associated with a text box
                else if (userSuppliedTextHelper.HasUserSuppliedText)
                {
                    if (bEditText)
                    {
                        Text textItem = layer.Item as Text;
                        if (textItem != null && userSuppliedTextHelper.HasTextLabel(textItem.Label))
                        {
                            string userText = userSuppliedTextHelper.GetUserSuppliedTextValue(textItem.Label);
                            if (!string.IsNullOrEmpty(userText))
                            {
                                textItem.TheText = userText;

                                ITextBox textBox = userSuppliedTextHelper.GetUserSuppliedTextBox(textItem.Label);
                                if (textBox != null)
                                {
                                    ITextBox updatedBox = textBox;
                                    if ((defaultTBoxAttributes != null) && (textBox as TextBoxRP) != null)
                                    {
                                        updatedBox = new TextBoxRP(textBox as TextBoxRP);

                                        ((TextBoxRP)updatedBox).FontName = defaultTBoxAttributes.FontName;
                                        ((TextBoxRP)updatedBox).TextColor = defaultTBoxAttributes.TextColor;
                                        ((TextBoxRP)updatedBox).TextOpacity = defaultTBoxAttributes.TextOpacity;
                                        ((TextBoxRP)updatedBox).Background = defaultTBoxAttributes.Background;
                                    }

                                    updatedBox.Clip(float.Parse(layer.Width), float.Parse(layer.Height));
                                    TextBoxRP textBoxRP = updatedBox as TextBoxRP;

                                    if (textBoxRP != null)
                                    {
                                        textBoxRP.CopyToCTSTextItem(ref textItem);
                                    }
                                }
                            }
                            else
                            {
                                textItem.TheText = "";
                                textItem.TextBGFillColorOpacity = "0";
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Overrides the hole rect
        /// </summary>
        /// <param name="ctsFileInMem"></param>
        /// <param name="holesNeedingAdjusting"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        public static void OverrideHoleRois
            (
            CTSFile ctsFileInMem,
            List<IProductInputCTSHole> holesNeedingAdjusting,
            double partWidth,
            double partHeight,
            AdjustRoiOption adjustRoiOption
            )
        {
            if (holesNeedingAdjusting == null)
            {
                return;
            }

            Canvas canvas = ctsFileInMem.Canvas[0];

            foreach (IProductInputCTSHole hole in holesNeedingAdjusting)
            {
                Roi adjustedRoi = ScaleToCanvasSize(ctsFileInMem.Canvas[0], null, hole.HoleDescriptor.InputNonNormalizedRoi, partWidth, partHeight, adjustRoiOption);


                //2. Assign those coordinates to the layer
                foreach (Layer l in canvas.Layer)
                {
                    if (l != null && !l.Label.IsNullOrEmpty())
                    {
                        if (l.Label == hole.InputLayerLabel)
                        {
                            l.XOffset = adjustedRoi.XLoc.ToString();
                            l.YOffset = adjustedRoi.YLoc.ToString();
                            l.Width = adjustedRoi.Width.ToString();
                            l.Height = adjustedRoi.Height.ToString();
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This method creates the CTS Holes based upon the size of the canvas, border and shadows
        /// </summary>
        /// <param name="ctsFileInMemory"></param>
        /// <param name="bEnableDropShadows"></param>
        /// <param name="bEnableBorders"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="language"></param>
        /// <param name="bCreateWritableTextHole"></param>
        /// <returns></returns>
        public static List<IProductInputHole> CreateCTSHoles(
            CTSFile ctsFileInMemory,
            bool bEnableDropShadows,
            bool bEnableBorders,
            double partWidth = 0,
            double partHeight = 0,
            AdjustRoiOption adjustRoiOption = AdjustRoiOption.ScaleToFill,
            string language = null,
            bool bCreateWritableTextHole = false
            )
        {
            List<IProductInputHole> holes = new List<IProductInputHole>();

            if (ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas[0] == null)
            {
                throw new Exception(String.Format("Invalid cts file passed in - missing canvas 0"));
            }

            //for supporting selective target sizes for imported templates
            Canvas canvas = ctsFileInMemory.Canvas[0];
            GetPartSize(canvas, ref partWidth, ref partHeight);

            //Aggregate the rois per type for easier lookup as we build the list.
            Dictionary<string, Roi> shadowRois = GetRoisForLayersWithLabelPrefix(canvas, "Shadow", partWidth, partHeight, adjustRoiOption);
            Dictionary<string, Roi> borderRois = GetRoisForLayersWithLabelPrefix(canvas, "Border", partWidth, partHeight, adjustRoiOption);

            bool isCalendarGrid = default(bool);
            foreach (Layer layer in canvas.Layer)
            {
                //search for calendar holes
                string daysOfWeekFormat = CTSExtensions.GetDaysOfWeekFormat(canvas, layer.Mask, out isCalendarGrid);
                if (isCalendarGrid)
                {
                    //we have a calendar grid
                    Roi roi = AdjustCoordsToPartSize(canvas, layer, null, partWidth, partHeight, adjustRoiOption);
                    ProductInputCalendarGridHole h = new ProductInputCalendarGridHole(roi, partWidth, partHeight, daysOfWeekFormat);

                    //if we find a non-empty calendar grid hole, then also create a calendar grid on this instance of the hole,
                    CalendarGridMetadata metadata = CTSExtensions.GetCalendarMetadata(canvas, layer.Mask, out isCalendarGrid);
                    if (metadata.AcceptsUserImages || metadata.AcceptsUserText)
                        h.CalendarGrid = new CalendarGrid(roi, metadata);

                    holes.Add(h);
                }

                //image holes with no matching text areas are mostly derived from image editing images, e.g. mosaics.
                else if (CTSExtensions.IsNonReferencingImageHole(ctsFileInMemory, layer))
                {
                    Layer txtLayer = CTSExtensions.FindCorrespondingLayerForImage(ctsFileInMemory, "CaptionText", layer);
                    Roi[] textRois = null;
                    if ((txtLayer != null) && (txtLayer.Item as Text) != null)
                    {
                        textRois = new Roi[] { AdjustCoordsToPartSize(canvas, txtLayer, null, partWidth, partHeight, adjustRoiOption) };
                    }

                    ProductInputCTSHole h = null;
                    Roi borderRoi = null;
                    Roi shadowRoi = null;
                    double rotationAngle = 0;
                    bool IsSquarePrintImage = CTSExtensions.IsAutoReorient(ctsFileInMemory, layer);
                    bool fUsesCKey = CTSExtensions.IsEnableChangeHoleRoiCropPerThresholdImageHole(ctsFileInMemory, layer);
                    if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                    {
                        Roi imageRoi = null;
                        GetAdjustedImageLayerRoisAndRotationAngle(canvas, layer, partWidth, partHeight, adjustRoiOption, out imageRoi, out borderRoi, out shadowRoi, out rotationAngle);
                        h = new ProductInputCTSHole(imageRoi, partWidth, partHeight, textRois, borderRoi, shadowRoi, IsSquarePrintImage, fUsesCKey, fUsesCKey ? layer.Label : null);
                    }
                    else
                    {
                        //We'll need the rois (or null if not found) from the lookup list that we created above
                        string borderKey = "Border" + layer.Label.Substring(5);
                        if (borderRois.ContainsKey(borderKey))
                        {
                            borderRoi = borderRois[borderKey];
                        }

                        string shadowKey = "Shadow" + layer.Label.Substring(5);
                        if (shadowRois.ContainsKey(shadowKey))
                        {
                            shadowRoi = shadowRois[shadowKey];
                        }

                        h = new ProductInputCTSHole(AdjustCoordsToPartSize(canvas, layer, null, partWidth, partHeight, adjustRoiOption), partWidth, partHeight, textRois, borderRoi, shadowRoi, IsSquarePrintImage, fUsesCKey, fUsesCKey ? layer.Label : null);
                    }

                    h.RotationAngle = rotationAngle;

                    h.ClientSetTheRotationAngle = false;
                    h.EnableDropShadows = bEnableDropShadows;
                    h.EnableBorders = bEnableBorders;
                    holes.Add(h);
                }

                //finally, we'll cover the odd text area here, e.g. a free text overlay
                else if (CTSExtensions.IsStandaloneTextHole(layer, false))
                {
                    ProductInputCTSHole hole = new ProductInputCTSHole(AdjustCoordsToPartSize(canvas, layer, null, partWidth, partHeight, adjustRoiOption), partWidth, partHeight, true, bCreateWritableTextHole, false);
                    ITextBox dynamicTextBox = new TextBoxRP(layer, language, true);
                    dynamicTextBox.Modified = true;
                    hole.Input = new TextBoxCollection();
                    hole.Input.TextBoxes.Add(dynamicTextBox);
                    holes.Add(hole);
                }

            }

            return holes;
        }

        /// <summary>
        /// This method creates the CTS Layer that serves as the Background Image
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="backGroundOpacity"></param>
        /// <returns></returns>
        public static Layer CreateImageBackgroundLayer(string fileName, double width, double height, double backGroundOpacity)
        {
            SimpleCTSWriter.Image img;

            if (!StringExtensions.IsNullOrEmpty(fileName))
            {
                img = new SimpleCTSWriter.Image(fileName, 0, 0, width, height, false, false);
            }
            else
            {
                img = new SimpleCTSWriter.Image(0, 0, width, height, false, false, false);
            }

            img.Opacity = backGroundOpacity;
            Layer[] baseLayers = img.MakeContentLayers(0, new Hashtable(), null);

            if (baseLayers == null || baseLayers.Length != 1)
            {
                throw new Exception(String.Format("Failed to make image background nonReferencingImageHoleLayer (made none or too many), input filename was \"{0}\"", StringExtensions.IsNullOrEmpty(fileName) ? "null or empty" : fileName));
            }

            baseLayers[0].Label = "BackgroundCreatedByCTSProdPartHelper";

            Image outCtsItem = (Image)baseLayers[0].Item;
            outCtsItem.Label = "BackgroundImageCreatedByPhotoBookCTSProdPartHelper";
            CTSImageSource outCtsImageSource = outCtsItem.ImageSource;
            outCtsImageSource.Label = "BackgroundImageSourceCreatedByCTSProdPartHelper";
            if (outCtsItem.Xformlist != null && outCtsItem.Xformlist.Length > 0)
            {
                for (int i = 0; i < outCtsItem.Xformlist.Length; i++)
                {
                    outCtsItem.Xformlist[i].Label = "BackgroundImageXFormListCreatedByCTSProdPartHelper_" + i.ToString();
                }
            }

            return baseLayers[0];
        }

        /// <summary>
        /// This method converts the absolute path for reading the CTS file into a fully qualified path.
        /// </summary>
        /// <param name="ctsFileInMemory">CTSFile instance</param>
        /// <param name="originalCTSFileName">Source CTSFileName</param>
        public static void CTSFileReferenceOriginalImg(CTSFile ctsFileInMemory, string originalCTSFileName)
        {
            string filePath = Path.GetDirectoryName(originalCTSFileName);
            for (int i = 0; i < ctsFileInMemory.Canvas[0].Layer.Length; i++)
            {
                Image img = ctsFileInMemory.Canvas[0].Layer[i].Item as Image;

                if (null != img)
                {
                    CTSImageSource source = img.ImageSource;
                    if (null != source)
                    {
                        ImageFile file = source.Item as ImageFile;
                        if (null != file)
                        {
                            if (String.IsNullOrEmpty(Path.GetPathRoot(file.Pathname)))
                            {
                                file.Pathname = filePath + "\\" + file.Pathname;
                            }
                        }
                    }
                }

                Mask mask = ctsFileInMemory.Canvas[0].Layer[i].Mask;
                if (null != mask)
                {
                    CTSImageSource source = mask.ImageSource;
                    if (null != source)
                    {
                        ImageFile file = source.Item as ImageFile;
                        if (null != file)
                        {
                            if (String.IsNullOrEmpty(Path.GetPathRoot(file.Pathname)))
                            {
                                file.Pathname = filePath + "\\" + file.Pathname;
                            }
                        }
                    }
                }
            }

            // Handle the "ShadowEdgeImageFolder" metadata.
            if (null != ctsFileInMemory.Canvas[0].Items)
            {
                foreach (MetaDatum metaData in ctsFileInMemory.Canvas[0].Items)
                {
                    // Check to see if the "ShadowEdgeImageFolder" metaDatum entry existed within the .cts file or not.
                    if (((null != metaData) && (null != metaData.Tag) && (null != metaData.Datum)) &&
                        ((String.Compare("ShadowEdgeImageFolder", metaData.Tag, true) == 0) &&
                        (String.IsNullOrEmpty(Path.GetPathRoot(metaData.Datum)))))
                    {
                        // Update "ShadowEdgeImageFolder" with the fully qualified source path for this .cts file.
                        metaData.Datum = filePath + "\\" + metaData.Datum;
                    }
                }
            }
        }

        /// <summary>
        /// This method Creates the solid Color Background Layer
        /// </summary>
        /// <param name="fillColor"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Layer CreateSolidBackgroundLayer(String fillColor, double width, double height)
        {
            Layer toReturn = new Layer();
            toReturn.Label = "SolidBackgroundCreatedByPhotoBookCTSProdPartHelper";
            toReturn.XOffset = "0.0";
            toReturn.YOffset = "0.0";
            toReturn.Width = width.ToString();
            toReturn.Height = height.ToString();
            toReturn.AutoCropValue = LayerAutoCropValue.C;
            toReturn.Opacity = "1.0";
            toReturn.ResizeAlgorithm = LayerResizeAlgorithm.Bilinear;

            toReturn.Item = new Image();
            Image img = (Image)toReturn.Item;
            img.Label = "SolidBackgroundImageCreatedByPhotoBookCTSProdPartHelper";
            img.ImageSource = new CTSImageSource();
            CTSImageSource s = img.ImageSource;
            s.Label = "SolidBackgroundImageSourceCreatedByCTSProdPartHelper";

            s.MetaDatum = new MetaDatum[1];
            MetaDatum d = s.MetaDatum[0] = new MetaDatum();
            d.Label = "SolidBackgroundMetaDataCreatedByCTSProdPartHelper";
            d.Tag = "SolidColor";
            d.Datum = fillColor;

            return toReturn;
        }

        /// <summary>
        /// This method Inserts the New Background Layer
        /// </summary>
        /// <param name="indexOfExistingBackgroundLayer"></param>
        /// <param name="bkgrndLayer"></param>
        /// <param name="ctsFileInMemory"></param>
        public static void InsertNewBackgroundLayer(
            int? indexOfExistingBackgroundLayer,
            Layer bkgrndLayer,
            CTSFile ctsFileInMemory)
        {
            //now insert the new layer.. 
            int newcount = ctsFileInMemory.Canvas[0].Layer.Length + 1 - ((indexOfExistingBackgroundLayer == null) ? 0 : (1 + indexOfExistingBackgroundLayer.Value));
            Layer[] layers = new Layer[newcount];
            layers[0] = bkgrndLayer;

            // Copy the rest of the layers from the ctsFileInMemory, skip the layers up to and including the previous dummy background layer.
            for (int i = 1, j = ((indexOfExistingBackgroundLayer == null) ? 0 : (1 + indexOfExistingBackgroundLayer.Value)); j < ctsFileInMemory.Canvas[0].Layer.Length; j++, i++)
            {
                layers[i] = ctsFileInMemory.Canvas[0].Layer[j];
            }

            //Assign the new set of layers to the ctsFileInMemory layer data 
            ctsFileInMemory.Canvas[0].Layer = layers;
        }

        /// <summary>
        /// This method turns off all borders on the image content layers
        /// </summary>
        /// <param name="ctsFileInMemory"></param>
        public static void DisableBorders(CTSFile ctsFileInMemory)
        {
            if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
            {
                if (ctsFileInMemory == null || ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas[0] == null)
                {
                    throw new Exception(String.Format("DisableBorders - Invalid cts file passed in - missing canvas 0"));
                }

                Canvas canvas = ctsFileInMemory.Canvas[0];
                foreach (Layer layer in canvas.Layer)
                {
                    if (layer != null && layer.Item != null && CTSExtensions.IsNonReferencingImageHole(ctsFileInMemory, layer))
                    {
                        Image img = (Image)layer.Item;
                        if (img != null)
                        {
                            CTSImageSource img_source = img.ImageSource;
                            if (img_source != null && img_source.MetaDatum != null)
                            {
                                foreach (MetaDatum data in img_source.MetaDatum)
                                {
                                    if (data != null && data.Tag != null && data.Datum != null && String.Compare("BorderWidth", data.Tag, true) == 0)
                                    {
                                        data.Datum = "0";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return;
            }

            if (ctsFileInMemory == null || ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas[0] == null)
            {
                throw new Exception(String.Format("DisableBorders - Invalid cts file passed in - missing canvas 0"));
            }

            Canvas temp = ctsFileInMemory.Canvas[0];
            foreach (Layer layer in temp.Layer)
            {
                if (layer != null && !layer.Label.IsNullOrEmpty())
                {
                    if (layer.Label.StartsWith("Border"))
                    {
                        layer.Opacity = "0";
                    }
                }
            }
        }

        /// <summary>
        /// this method Disables the drop shadows
        /// </summary>
        /// <param name="ctsFileInMemory"></param>
        public static void DisableDropShadows(CTSFile ctsFileInMemory)
        {
            if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
            {
                if (ctsFileInMemory == null || ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas[0] == null)
                {
                    throw new Exception(String.Format("DisableBorders - Invalid cts file passed in - missing canvas 0"));
                }

                Canvas canvas = ctsFileInMemory.Canvas[0];
                foreach (Layer layer in canvas.Layer)
                {
                    if (layer != null && layer.Item != null && CTSExtensions.IsNonReferencingImageHole(ctsFileInMemory, layer))
                    {
                        Image img = (Image)layer.Item;
                        if (img != null)
                        {
                            CTSImageSource img_source = img.ImageSource;
                            if (img_source != null && img_source.MetaDatum != null)
                            {
                                foreach (MetaDatum data in img_source.MetaDatum)
                                {
                                    if (data != null && data.Tag != null && data.Datum != null && String.Compare("ShadowOffset", data.Tag, true) == 0)
                                    {
                                        data.Datum = "0";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return;
            }

            if (ctsFileInMemory == null || ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas[0] == null)
            {
                throw new Exception(String.Format("DisableDropShadows - Invalid cts file passed in - missing canvas 0"));
            }

            Canvas temp = ctsFileInMemory.Canvas[0];
            foreach (Layer layer in temp.Layer)
            {
                if (layer != null && !layer.Label.IsNullOrEmpty())
                {
                    if (layer.Label.StartsWith("Shadow"))
                    {
                        layer.Opacity = "0";

                        //go deeper, set the shadow metadatum off
                        foreach (MetaDatum d in layer.Mask.ImageSource.MetaDatum)
                        {
                            if (d != null && d.Tag != null && d.Datum != null && String.Compare("Shadow", d.Tag, true) == 0)
                            {
                                d.Datum = "false";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method returns true or false depending on weather the CTS file has the particular text element
        /// </summary>
        /// <param name="ctsFileInMemory"></param>
        /// <param name="textElementLabel"></param>
        /// <returns></returns>
        public static bool HasText(CTSFile ctsFileInMemory, string textElementLabel)
        {
            if (ctsFileInMemory == null || textElementLabel == null)
            {
                return false;
            }

            if (ctsFileInMemory.Canvas == null || ctsFileInMemory.Canvas.Length == 0)
            {
                return false;
            }

            Canvas c = ctsFileInMemory.Canvas[0];
            if (c == null)
            {
                return false;
            }

            if (c.Layer == null || c.Layer.Length == 0)
            {
                return false;
            }

            foreach (Layer l in c.Layer)
            {
                if (l != null && l.Item != null)
                {
                    Text t = l.Item as Text;
                    if (t != null && t.Label == textElementLabel)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This method removes all layers from the canvas which are represented as an input image hole without a accompanying input image.
        /// It is important to remove these so that the Image Layer which are left are set to their respective input images.
        /// </summary>
        /// <param name="outCTS"></param>
        /// <param name="holes"></param>
        public static void RemoveImageLayerForNullInput(CTSFile outCTS, List<IProductInputHole> holes)
        {
            if (outCTS.Canvas == null || outCTS.Canvas[0] == null)
            {
                throw new Exception(String.Format("RemoveOptionalImageLayerForNullInput - Invalid cts file passed in - missing canvas 0"));
            }

            Canvas canvas = outCTS.Canvas[0];

            //create a counter of the number of holes per type found so far.
            int imageHoleCounter = 0;

            List<int> imageHoleIndices;
            List<int> textHoleIndices;
            GetHoleIndices(holes, out imageHoleIndices, out textHoleIndices);

            bool fRemovedImageLayer = false;
            List<string> labelsHoldingInsignificantImage = new List<string>();
            ArrayList layerArr = new ArrayList();
            bool boolIsCalendar = default(bool);

            //from here, how to remove.. well we have to loop through them, and reconstruct an array.
            foreach (Layer layer in canvas.Layer)
            {
                CTSExtensions.GetDaysOfWeekFormat(canvas, layer.Mask, out boolIsCalendar);

                if (!boolIsCalendar && CTSExtensions.IsNonReferencingImageHole(outCTS, layer))
                {
                    //now look at the input image - if there is no input image, get rid of this layer
                    IProductCompoundInput imageToCheck = holes[imageHoleIndices[imageHoleCounter++]].Input;

                    if (imageToCheck == null)
                    {
                        //ok, its null, is it supposed to be left that way, or simply we're throwing stuff out, here's a new search
                        Image img = (Image)layer.Item;
                        if (img != null && img.ImageSource != null && img.ImageSource.MetaDatum != null)
                        {
                            bool removeThis = false;
                            foreach (MetaDatum md in img.ImageSource.MetaDatum)
                            {
                                if (md != null && md.Tag != null && md.Datum != null &&
                                    String.Compare("RemoveForNullInputAtFulfillment", md.Tag, true) == 0 &&
                                    String.Compare("true", md.Datum, true) == 0)
                                {
                                    removeThis = true;
                                    break;
                                }
                            }

                            if (removeThis)
                            {
                                if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                                {
                                    continue;
                                }

                                string imgLabel = "";
                                try
                                {
                                    imgLabel = layer.Label.Substring(5);
                                }
                                catch (Exception)
                                {

                                }
                                if (imgLabel.IsNullOrEmpty())
                                {
                                    continue;
                                }
                                fRemovedImageLayer = true;
                                labelsHoldingInsignificantImage.Add(imgLabel);
                                continue;
                            }
                        }
                    }
                }
                layerArr.Add(layer);
            }

            canvas.Layer = (Layer[])layerArr.ToArray(typeof(Layer));

            //when we remove a layer for an unresolved input, there might still be a border or 
            //shadow pointing to it.
            if (fRemovedImageLayer)
            {
                layerArr.Clear();
                foreach (Layer layer in canvas.Layer)
                {
                    bool thisIsABorder = false;
                    bool thisIsAShadow = false;
                    foreach (string labelInsg in labelsHoldingInsignificantImage)
                    {
                        if (String.Compare(layer.Label, "Border" + labelInsg, true) == 0)
                        {
                            thisIsABorder = true;
                            break;
                        }

                        if (String.Compare(layer.Label, "Shadow" + labelInsg, true) == 0)
                        {
                            thisIsAShadow = true;
                            break;
                        }
                    }
                    if ((!thisIsABorder) && (!thisIsAShadow))
                    {
                        layerArr.Add(layer);
                    }
                }
                canvas.Layer = (Layer[])layerArr.ToArray(typeof(Layer));
            }
            //let the caller do the composition/save work.
        }



        /// <summary>
        /// This method adds CTS layers for holes that were added via API, we assume that these are holes in addition to the original CTS layers
        /// </summary>
        /// <param name="outCTS"></param>
        /// <param name="holes"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>

        public static void AddCtsLayersForHoles(CTSFile outCTS, List<IProductInputHole> holes, double partWidth = 0, double partHeight = 0, AdjustRoiOption adjustRoiOption = AdjustRoiOption.ScaleToFill)
        {
            for (int i = 0; i < holes.Count; i++)
            {
                IProductInputHole pihole = holes[i];

                Roi adjustedRoi = ScaleToCanvasSize(outCTS.Canvas[0], null, pihole.InputNonNormalizedRoi, partWidth, partHeight, adjustRoiOption);
                //2. Assign those coordinates to the layer
                if (((ProductInputManualHole)pihole).IsForAnImage)
                {

                    SimpleCTSWriter.Image img = new SimpleCTSWriter.Image(adjustedRoi.XLoc, adjustedRoi.YLoc, adjustedRoi.Width, adjustedRoi.Height) { Border = false, Shadow = false };
                    img.AddToCTSFile(outCTS);
                }
                else if (((ProductInputManualHole)pihole).IsForATextBlock)
                {
                    TextBoxRois tbrois = new TextBoxRois(adjustedRoi, adjustedRoi);
                    SimpleCTSWriter.Text t = CreateTextLayerForATextBox(pihole.Input.TextBoxes[0], tbrois);
                    t.AddToCTSFile(outCTS);
                }
            }
        }

        /// <summary>
        /// This method goes through each layer of the CTS file and adjusts the overall canvas and its constituent layers and the respective metadata
        /// </summary>
        /// <param name="outCTS"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        public static void AdjustCoordsToPartSize(CTSFile outCTS, double partWidth = 0, double partHeight = 0, AdjustRoiOption adjustRoiOption = AdjustRoiOption.ScaleToFill)
        {
            if (outCTS.Canvas == null || outCTS.Canvas[0] == null)
            {
                throw new Exception(String.Format("AdjustCoordsForPartSize - Invalid cts file passed in - missing canvas 0"));
            }

            Canvas canvas = outCTS.Canvas[0];

            double canvasWidth = double.Parse(canvas.Width);
            double canvasHeight = double.Parse(canvas.Height);
            partWidth = partWidth > 0 ? partWidth : canvasWidth;
            partHeight = partHeight > 0 ? partHeight : canvasHeight;

            //Update the hole location
            foreach (Layer layer in canvas.Layer)
            {
                double xLoc = double.Parse(layer.XOffset);
                double yLoc = double.Parse(layer.YOffset);
                double width = double.Parse(layer.Width);
                double height = double.Parse(layer.Height);

                Roi Roi = new Roi(xLoc, yLoc, width, height);

                Roi adjustRoi = AdjustCoordsToPartSize(canvas, layer, Roi, partWidth, partHeight, adjustRoiOption);

                layer.Width = adjustRoi.Width.ToString();
                layer.Height = adjustRoi.Height.ToString();
                layer.XOffset = adjustRoi.XLoc.ToString();
                layer.YOffset = adjustRoi.YLoc.ToString();
            }

            //Update the canvas width and height
            canvas.Width = partWidth.ToString();
            canvas.Height = partHeight.ToString();

        }

        #endregion

        #region Private methods


        #endregion

        #region Helper methods

        /// <summary>
        /// This method returns the list of holes filtered per type
        /// </summary>
        /// <param name="holes"></param>
        /// <param name="imageHoleIndices"></param>
        /// <param name="textHoleIndices"></param>
        static private void GetHoleIndices(List<IProductInputHole> holes, out List<int> imageHoleIndices, out List<int> textHoleIndices)
        {
            //create a counter of the number of holes per type found so far.
            imageHoleIndices = new List<int>();
            textHoleIndices = new List<int>();

            //loop through the holes to find the remaining types.  
            for (int i = 0; i < holes.Count; i++)
            {
                IProductInputHole hole = holes[i];
                if (hole != null)
                {
                    //correct way, using the flag set in the factory from the input hole itself
                    if (hole.IsForAnImage)
                    {
                        imageHoleIndices.Add(i);
                    }
                    else if (hole.IsForATextBlock)
                    {
                        textHoleIndices.Add(i);
                    }

                }
            }
        }

        /// <summary>
        /// This method sets default textbox props to the text box
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="defaultTBoxAttributes"></param>
        /// <param name="defaultTextBoxOverrides"></param>
        /// <param name="textItem"></param>
        static private void SetDefaultTextBoxPropertiesOnTextBox(ITextBox textBox, ITextBox defaultTBoxAttributes, TextBoxOverrides defaultTextBoxOverrides, Text textItem)
        {
            bool wasDefaultSetManually = true;

            // 1.
            //IF the client overrode the defaults - we want to use whatever they said they think is
            //the default so we can overwrite the canvas with it for legacy reasons 
            if (defaultTBoxAttributes != null)
            {
                textBox.DefaultTextBoxProperties = defaultTBoxAttributes;
            }

            // 2.
            //We are looking at a new style CTS file, that PTemplate doesn't supply us the defaults for because its read from the cts file, we need to
            //extrapolate the appropriate "default" text properties out of the lyers in the CTS file of _this_ instance of the hole
            if (textBox.DefaultTextBoxProperties == null)
            {
                textBox.DefaultTextBoxProperties = new TextBoxRP(textItem, null, false);
                wasDefaultSetManually = false;
            }

            //wanted to centralized the logic that reads the IW defaults into out 
            if (defaultTextBoxOverrides != null)
            {
                if (wasDefaultSetManually)
                {
                    //make a copy so we dont screw up the users object
                    textBox.DefaultTextBoxProperties = new TextBoxRP((TextBoxRP)(textBox.DefaultTextBoxProperties));
                }

                defaultTextBoxOverrides.DoOverrides(textBox.DefaultTextBoxProperties);
            }

        } // End of SetDefaultTextBoxPropertiesOnTextBox

        /// <summary>
        /// This method returns a dictionary containing all the image layers and their respective rois
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="labelPrefix"></param>
        /// <param name="partWidth"></param>
        /// <param name="partHeight"></param>
        /// <param name="adjustRoiOption"></param>
        /// <returns></returns>
        static private Dictionary<string, Roi> GetRoisForLayersWithLabelPrefix(Canvas canvas, string labelPrefix,
                                              double partWidth, double partHeight,
                                              AdjustRoiOption adjustRoiOption)
        {
            Dictionary<string, Roi> imageRois = new Dictionary<string, Roi>();

            Layer[] layers = canvas.Layer;
            foreach (Layer l in layers)
            {
                if (l.Label.StartsWith(labelPrefix))
                {
                    imageRois.Add(l.Label, AdjustCoordsToPartSize(canvas, l, null, partWidth, partHeight, adjustRoiOption));
                }
            }

            return imageRois;
        }

        /// <summary>
        /// This method adjusts the renderable area (ImageRoi), shadow area (shadowRoi), and border area (borderRoi)
        /// from the Image Borders with the rotation angle from the Meta Datum container of the provided cts canvas image layer...
        /// </summary>
        /// <param name="canvas">Image Container</param>
        /// <param name="imageLayer">The layer in the canvas_...cts file that has a reference to an image file that is derived
        /// </param>
        /// <param name="partWidth">Print Surface Width</param>
        /// <param name="partHeight">Print Surface Height</param>
        /// <param name="adjustRoiOption">How the rois are adjusted to the part size</param>
        /// <param name="imageRoi">returns the Target Image region</param>
        /// <param name="borderRoi">returns the target image +border Region</param>
        /// <param name="shadowRoi">returns the target image + drop region</param>
        /// <param name="rotationAngle">returns the Target image Rotation Angle</param>
        static private void GetAdjustedImageLayerRoisAndRotationAngle(Canvas canvas, Layer imageLayer, double partWidth, double partHeight, AdjustRoiOption adjustRoiOption,
                                                                out Roi imageRoi, out Roi borderRoi, out Roi shadowRoi, out double rotationAngle)
        {
            rotationAngle = 0.0;
            imageRoi = borderRoi = shadowRoi = null;

            if ((imageLayer == null) || (imageLayer.Item == null))
            {
                return;
            }

            imageRoi = AdjustCoordsToPartSize(canvas, imageLayer, null, partWidth, partHeight, adjustRoiOption);

            //for supporting border and shadw we only use the meta data containers...
            Image layerItem = (Image)(imageLayer.Item);
            if (layerItem == null)
            {
                return;
            }

            CTSImageSource img_source = layerItem.ImageSource;
            if ((img_source == null) || (img_source.MetaDatum == null))
            {
                return;
            }

            // Initiate border, shadow, and rotation angle flags and values
            bool hasWidth = false;
            bool hasColor = false;
            bool hasBorder = false;
            double borderWidth = 0;
            bool borderOuter = false;

            bool hasDir = false;
            bool hasOffset = false;
            bool hasBlur = false;
            bool hasDensity = false;
            int shadowDir = 0;
            double shadowOffset = 0;
            double shadowBlur = 0;

            // Extract border,shadow, and rotationangle flags and values from the respective meta data container
            foreach (MetaDatum data in img_source.MetaDatum)
            {
                if (data != null && data.Tag != null && data.Datum != null)
                {
                    if (String.Compare("BorderWidth", data.Tag, true) == 0)
                    {
                        borderWidth = double.Parse(data.Datum);
                        hasWidth = true;
                    }
                    else if (String.Compare("BorderColor", data.Tag, true) == 0)
                    {
                        hasColor = true;
                    }
                    else if (String.Compare("BorderStyle", data.Tag, true) == 0)
                    {
                        hasBorder = true;
                        if (String.Compare("OUTER_BORDER", data.Datum, true) == 0)
                        {
                            borderOuter = true;
                        }
                    }
                    else if (String.Compare("ShadowDirection", data.Tag, true) == 0)
                    {
                        shadowDir = int.Parse(data.Datum);
                        hasDir = true;
                    }
                    else if (String.Compare("ShadowOffset", data.Tag, true) == 0)
                    {
                        shadowOffset = double.Parse(data.Datum);
                        hasOffset = true;
                    }
                    else if (String.Compare("ShadowBlurRadius", data.Tag, true) == 0)
                    {
                        shadowBlur = double.Parse(data.Datum);
                        hasBlur = true;
                    }
                    else if (String.Compare("ShadowDensity", data.Tag, true) == 0)
                    {
                        hasDensity = true;
                    }
                    else if (String.Compare("RotationAngle", data.Tag, true) == 0)
                    {
                        rotationAngle = double.Parse(data.Datum);
                    }
                }
            }

            bool adjustForBorder = hasWidth && hasColor && hasBorder;
            bool adjustForShadow = hasDir && hasOffset && hasBlur && hasDensity;

            //for targetImage size with border and shadow options 
            SimpleCTSWriter.Image ctsImage = new SimpleCTSWriter.Image(double.Parse(imageLayer.XOffset), double.Parse(imageLayer.YOffset),
                                                           double.Parse(imageLayer.Width), double.Parse(imageLayer.Height),
                                                           adjustForBorder, adjustForShadow);

            if (adjustForBorder)
            {
                ctsImage.BorderWidth = borderWidth;
                ctsImage.BorderStyleIsOuter = borderOuter;
            }

            if (adjustForShadow)
            {
                ctsImage.ShadowDirection = shadowDir;
                ctsImage.ShadowOffset = shadowOffset;
                ctsImage.ShadowBlurRadius = shadowBlur;
            }

            //Adjusted to get the adjusted target image rois  
            Roi adjustedImageRoi = ctsImage.ImageRoi;
            imageRoi = AdjustCoordsToPartSize(canvas, null, adjustedImageRoi, partWidth, partHeight, adjustRoiOption);

            Roi borderedImageRoi = ctsImage.ImageWithBorderRoi;
            borderRoi = AdjustCoordsToPartSize(canvas, null, borderedImageRoi, partWidth, partHeight, adjustRoiOption);

            Roi shadowedBorderedImageRoi = ctsImage.ImageWithShadowRoi;
            shadowRoi = AdjustCoordsToPartSize(canvas, null, shadowedBorderedImageRoi, partWidth, partHeight, adjustRoiOption);
        }
        #endregion Helper methods

        #endregion Methods

        #region CTS File Read Write Members

        private static ICTSFileReadWrite mCtsFileReadWrite;
        /// <summary>
        /// Allows setting a new interface for reading/writing the cts file
        /// </summary>
        public static ICTSFileReadWrite CtsFileReadWrite
        {
            get
            {
                if (mCtsFileReadWrite == null)
                {
                    mCtsFileReadWrite = new CTSFileProxy();
                }
                return mCtsFileReadWrite;
            }
            set { mCtsFileReadWrite = value; }
        }

        private static CTSFile ReadCTSFile(string pathname)
        {
            return CtsFileReadWrite.ReadFile(pathname);
        }

        private static void WriteCTSFile(CTSFile ctsfile, string pathname)
        {
            CtsFileReadWrite.WriteFile(ctsfile, pathname);
        }
        #endregion CTS File Read Write Members

        #region CTS to SimpleCTSWriter Members

        /// <summary>
        /// Allows for a SimpleCTSWriter, which always creates a new Layer[], to have its output turned into a ctsFile
        /// </summary>
        /// <param name="index"></param>
        /// <param name="hole"></param>
        /// <param name="tbRois"></param>
        /// <param name="outCTS"></param>
        public static void CreateCTSLayersForATextBoxIfWarranted(int index, IProductInputHole hole, ITextBoxRois tbRois, CTSFile outCTS)
        {
            ITextBox tBox = hole.Input.TextBoxes[index];

            if (!tBox.HasAtLeastOneCharToDisplay || tbRois.OuterRoi.Width <= 0.0 || tbRois.OuterRoi.Height <= 0.0)
            {
                return;
            }

            double angle = hole.RotationAngle;
            Roi innerRoi = tbRois.InnerRoi;
            Roi outerRoi = tbRois.OuterRoi;

            if (hole.IsForAnImage && hole.RotationAngle != 0.0)
            {
                innerRoi = CalculateRotatedTextRoi(hole.ImageNonNormalizedRoi, tbRois.InnerRoi, angle);
                outerRoi = CalculateRotatedTextRoi(hole.ImageNonNormalizedRoi, tbRois.OuterRoi, angle);
            }

            TextBoxRois rois = new TextBoxRois(outerRoi, innerRoi);

            List<ICompositionElement> layerList = CreateCTSLayersForATextBox(tBox, rois, angle);
            foreach (ICompositionElement ie in layerList)
            {
                ie.AddToCTSFile(outCTS);
            }
        }


        /// <summary>
        /// Allows for a SimpleCTSWriter, which always creates a new Layer[], to have its output turned into a simpleCTSWriter
        /// </summary>
        /// <param name="index"></param>
        /// <param name="hole"></param>
        /// <param name="tbRois"></param>
        /// <param name="simpleCTSWriter"></param>
        public static void CreateCTSLayersForATextBoxIfWarranted(int index, IProductInputHole hole, ITextBoxRois tbRois, SimpleCTSWriter simpleCTSWriter)
        {
            ITextBox tBox = hole.Input.TextBoxes[index];

            if (!tBox.HasAtLeastOneCharToDisplay || tbRois.OuterRoi.Width <= 0.0 || tbRois.OuterRoi.Height <= 0.0)
            {
                return;
            }

            double angle = hole.RotationAngle;
            Roi innerRoi = tbRois.InnerRoi;
            Roi outerRoi = tbRois.OuterRoi;

            if (hole.IsForAnImage && hole.RotationAngle != 0.0)
            {
                innerRoi = CalculateRotatedTextRoi(hole.ImageNonNormalizedRoi, tbRois.InnerRoi, angle);
                outerRoi = CalculateRotatedTextRoi(hole.ImageNonNormalizedRoi, tbRois.OuterRoi, angle);
            }

            TextBoxRois rois = new TextBoxRois(outerRoi, innerRoi);

            List<ICompositionElement> layerList = CreateCTSLayersForATextBox(tBox, rois, angle);
            foreach (ICompositionElement ie in layerList)
            {
                simpleCTSWriter.Add(ie);
            }
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating the background and/or text layers for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois.
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <returns></returns>
        public static List<ICompositionElement> CreateCTSLayersForATextBox(ITextBox tBox, ITextBoxRois tBoxRois)
        {
            return CreateCTSLayersForATextBox(tBox, tBoxRois, 0.0);
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating the background and/or text layers for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <param name="rotationAngle"></param>
        /// <returns></returns>
        public static List<ICompositionElement> CreateCTSLayersForATextBox(ITextBox tBox, ITextBoxRois tBoxRois, double rotationAngle)
        {
            List<ICompositionElement> listOut = new List<ICompositionElement>();

            ICompositionElement createdImageBackground = CreateBackgroundLayerForATextBox(tBox, tBoxRois, rotationAngle);
            if (createdImageBackground != null)
            {
                listOut.Add(createdImageBackground);
            }

            createdImageBackground = null;
            createdImageBackground = CreateTextLayerForATextBox(tBox, tBoxRois, rotationAngle);
            if (createdImageBackground != null)
            {
                listOut.Add(createdImageBackground);
            }

            return listOut;
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating a background for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <returns></returns>
        public static SimpleCTSWriter.Image CreateBackgroundLayerForATextBox(ITextBox tBox, ITextBoxRois tBoxRois)
        {
            return CreateBackgroundLayerForATextBox(tBox, tBoxRois, 0.0);
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating a background for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <param name="rotationAngle"></param>
        /// <returns></returns>
        public static SimpleCTSWriter.Image CreateBackgroundLayerForATextBox(ITextBox tBox, ITextBoxRois tBoxRois, double rotationAngle)
        {
            double opacity = tBox.Background == null || !tBox.Background.TextBoxFillOpacity.HasValue ? 0.0 : tBox.Background.TextBoxFillOpacity.Value;
            if (opacity <= 0.0)
            {
                return null;
            }

            SimpleCTSWriter.Image imgToReturn = new SimpleCTSWriter.Image(tBoxRois.OuterRoi.XLoc, tBoxRois.OuterRoi.YLoc,
             tBoxRois.OuterRoi.Width, tBoxRois.OuterRoi.Height, false, false, true);
            imgToReturn.Opacity = opacity;

            Color color = tBox.Background == null || tBox.Background.TextBoxFillColor == null ? TextBoxBackground.DefaultBoxBackground.TextBoxFillColor.Value : tBox.Background.TextBoxFillColor.Value;
            double[] ctsNormalizedColor = CTSExtensions.ColorToCTSNormalizedDoubleArray(color);

            imgToReturn.SolidColor0 = ctsNormalizedColor[0];
            imgToReturn.SolidColor1 = ctsNormalizedColor[1];
            imgToReturn.SolidColor2 = ctsNormalizedColor[2];

            imgToReturn.RotationAngle = rotationAngle;
            return imgToReturn;
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating a text layer for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <returns></returns>
        public static SimpleCTSWriter.Text CreateTextLayerForATextBox(ITextBox tBox, ITextBoxRois tBoxRois)
        {
            return CreateTextLayerForATextBox(tBox, tBoxRois, 0.0);
        }

        /// <summary>
        /// This method supports Legacy/(older PhotoBook/PhotoStation work) creating a text layer for a textbox (ITextBox).
        /// A SimpleCTSWriter obviously always creates new objects, that combine the rois passed in within ITextBoxRois
        /// Thus, to use the logic here, an instance of ITextBox and one of ItextBoxRois require a call to updateImageAndTextStuff
        /// within the DynamicTextShield.  If you don't have one of those, you probably will want to use the non-conflated forms.
        /// </summary>
        /// <param name="tBox"></param>
        /// <param name="tBoxRois"></param>
        /// <param name="rotationAngle"></param>
        /// <returns></returns>
        public static SimpleCTSWriter.Text CreateTextLayerForATextBox(ITextBox tBox, ITextBoxRois tBoxRois, double rotationAngle)
        {
            System.String faceName = tBox.FontName;
            float? size = null;
            float? minSize = null;
            float? maxSize = null;
            tBox.FontPointSizeToUse(out size, out minSize, out maxSize);

            SimpleCTSWriter.Text textToReturn = new SimpleCTSWriter.Text(tBox.RenderableText, tBoxRois.InnerRoi.XLoc, tBoxRois.InnerRoi.YLoc,
                tBoxRois.InnerRoi.Width, tBoxRois.InnerRoi.Height, faceName, (double)((size == null) ? 0 : size.Value))
            {
                MinFontSize = (minSize == null) ? 0.0 : minSize.Value,
                MaxFontSize = (maxSize == null) ? 0.0 : maxSize.Value,
                Bold = (tBox.FontStyleBold == null || tBox.FontStyleBold.Value == false) ? false : true,
                Italic = (tBox.FontStyleItalic == null || tBox.FontStyleItalic.Value == false) ? false : true,
                StrikeThrough = (tBox.FontStyleStrikeThrough == null || tBox.FontStyleStrikeThrough.Value == false) ? false : true,
                Underscore = (tBox.FontStyleUnderscore == null || tBox.FontStyleUnderscore.Value == false) ? false : true,
                FillColor = CTSExtensions.ColorToCTSNormalizedDoubleArray(tBox.TextColor.Value),
                FillOpacity = tBox.TextOpacity.Value,
                HAlignment = TextBoxRP.ConvertToCTSTextHorizontalAlignment(tBox.HorizontalAlignment.Value),
                VAlignment = TextBoxRP.ConvertToCTSTextVerticalAlignment(tBox.VerticalAlignment.Value),
                Justification = TextBoxRP.ConvertToCTSTextJustification(tBox.Justification.Value),
                RotationAngle = rotationAngle,
                TextCharSet = (SimpleCTSWriter.Text.CharSet)Enum.Parse(typeof(SimpleCTSWriter.Text.CharSet), tBox.CharSet),
                TextLanguage = (SimpleCTSWriter.Text.Language)Enum.Parse(typeof(SimpleCTSWriter.Text.Language), tBox.LanguageGroup),
                TextScript = (SimpleCTSWriter.Text.Script)Enum.Parse(typeof(SimpleCTSWriter.Text.Script), tBox.Script),
                TheText = tBox.RenderableText,
                WordWrap = tBox.WordWrap == null ? false : tBox.WordWrap.Value,
                X = tBoxRois.InnerRoi.XLoc,
                Y = tBoxRois.InnerRoi.YLoc
            };

            textToReturn.StrokeColor = textToReturn.FillColor;
            textToReturn.Height = tBoxRois.InnerRoi.Height;
            textToReturn.Width = tBoxRois.InnerRoi.Width;
            return textToReturn;
        }

        private static Roi CalculateRotatedTextRoi(Roi imageRoi, Roi textBoxRoi, double rotationAngle)
        {
            Roi resultantRoi = new Roi(textBoxRoi);
            double radian = (double)(rotationAngle * Math.PI / 180.0);
            double imageCenterX = imageRoi.XLoc + imageRoi.Width / 2.0;
            double imageCenterY = imageRoi.YLoc + imageRoi.Height / 2.0;
            double textCenterX = textBoxRoi.XLoc + textBoxRoi.Width / 2.0;
            double textCenterY = textBoxRoi.YLoc + textBoxRoi.Height / 2.0;
            double distance = Math.Sqrt((imageCenterX - textCenterX) * (imageCenterX - textCenterX) + (imageCenterY - textCenterY) * (imageCenterY - textCenterY));
            double angle = 0;
            if (textCenterY != imageCenterY)
            {
                angle = Math.Atan2(textCenterX - imageCenterX, textCenterY - imageCenterY);
            }
            else if (textBoxRoi.XLoc > imageRoi.XLoc)
            {
                angle = Math.PI / 2.0;
            }
            else
            {
                angle = Math.PI / 2.0 * 3.0;
            }

            angle += radian;
            double newCenterX = Math.Sin(angle) * distance + imageCenterX;
            double newCenterY = Math.Cos(angle) * distance + imageCenterY;
            resultantRoi.XLoc = newCenterX - resultantRoi.Width / 2.0;
            resultantRoi.YLoc = newCenterY - resultantRoi.Height / 2.0;
            return resultantRoi;
        }
        #endregion CTS to SimpleCTSWriter Members
    }

}
