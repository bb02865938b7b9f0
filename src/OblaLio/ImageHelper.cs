using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;

namespace OblaLio
{
    public class ImageHelper
    {
        private static double mOutputResolution = 0.0;              // default to 0, force look in cfg
        private static double mMaxResampleFactor = double.MaxValue; // default to max value, force look in cfg

        public static string URL(ProductEdits peg)
        {
            IImageEdits ie = peg.Supplier as IImageEdits;      // this will always work for a ProductEdits peg.Supplier
            IImageSource iis = ie.Source;                   // always ImageEdits ie

            return iis.OriginalFileName;

        }       // URL

        public static string ReplaceFileImageSource(IObjectStore store, ImageEdits ed, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path", "ImageHelper.ReplaceFileImageSource: Replacing a file image source requires a file path");
            }

            if (ed == null)
            {
                throw new ArgumentNullException("ed", "ImageHelper.ReplaceFileImageSource: Replacing a file image source requires an image edits");
            }

            FileImageSource iSrc = new FileImageSource(path);
            iSrc.MediaObj = new InputMedia();
            bool isOK = iSrc.IsOK;

            return ReplaceImageSource(store, ed, iSrc);

        }   // ReplaceFileImageSource

        public static string ReplaceImageSource(IObjectStore store, ImageEdits ed, ImageSource newImgSrc)
        {
            if (ed == null)
            {
                throw new ArgumentNullException("ed", "ImageHelper.ReplaceImageSource: Replacing an ImageEdit's ImageSource an ImageEdits");
            }

            if (newImgSrc == null)
            {
                throw new ArgumentNullException("newImgSrc", "ImageHelper.ReplaceImageSource: Replacing an ImageEdit's ImageSource an ImageSource");
            }

            string newImgSrcId = null;

            if (store != null)
            {           // when not null make sure the store is aware of the change
                store.ReplaceInMemoryObject(ed.Source, newImgSrc);
                newImgSrcId = store.GetRecord(newImgSrc).Id;
            }

            ed.SetSource(newImgSrc, true);    // true: persistence setting doesn't apply to newImgSrc

            return newImgSrcId;
        }       // ReplaceImageSource

        public static bool WasEdited(ProductEdits peg)
        {
            ImageEdits ie = null;
            System.Collections.IEnumerable editHelpers = peg.CurrentHelperCollection;    // all edits for this image (Props)
            foreach (object obj in editHelpers)
            {
                IImageEditHelper eh = obj as IImageEditHelper;
                if (eh != null && eh.InChain) 
                { 
                    // skip non-interesting edits
                    if (eh.Name == EditNames.CropName)
                    {
                        IEditFormHelper efh = eh as IEditFormHelper;
                        if (efh == null)
                        {
                            return true;
                        }

                        Roi roi = efh.ReadNamedRoiParameter(CropHelper.parmCropRegion);
                        if ( roi.XLoc == 0.0 && roi.YLoc == 0.0 && roi.Width == 1.0 && roi.Height == 1.0)
                        {
                            continue;
                        }

                        return true;
                    }

                    if ( eh.UserApplied )
                    {
                        return true;
                    }
                }
            }

            ie = peg.Supplier as ImageEdits;    // peg.Supplier will always be an ImageEdits for a ProductEdits peg
            editHelpers = ie.CurrentHelperCollection;    // all edits for the ImageEdit's ImageSource
            foreach (object obj in editHelpers)
            {
                IImageEditHelper eh = obj as IImageEditHelper;
                if (eh != null && eh.InChain && eh.UserApplied) 
                { 
                    // skip non-interesting edits
                    if (eh.Name != EditNames.ReorientName)
                    {
                        return true;
                    }

                    IEditFormHelper efh = eh as IEditFormHelper;
                    if (efh == null)
                    {
                        return true;
                    }

                    if (efh.ReadNamedOrientationParameter(ParameterNames.Orientation) != Orientation.TO_0_DEG )
                    {
                        return true;
                    }
                }
            }

            return false;
        }       // WasEdited

        public static void GetCrop(ProductEdits peg, out double x, out double y, out double w, out double h,
                                    out double imgW, out double imgH)
        {
            imgW = peg.ProductInputWidth; imgH = peg.ProductInputHeight;
            IImageEditHelper editHelper = peg.GetEdit(EditNames.CropName) as IImageEditHelper;

            if (editHelper == null || !editHelper.InChain)
            {
                x = 0.0; y = 0.0; w = imgW; h = imgH;
                return;
            
            }

            Roi roi = ((IEditFormHelper)editHelper).ReadNamedRoiParameter(CropHelper.parmCropRegion);
            x = Math.Round(roi.XLoc * imgW, 4); y = Math.Round(roi.YLoc * imgH, 4); w = Math.Round(roi.Width * imgW, 4); h = Math.Round(roi.Height * imgH, 4);

            return;
        }       // GetCrop

        public enum ErrorCode : int
        {
            OK = 0,
            INVALID_ROI_X,   
            INVALID_ROI_Y,   
            INVALID_ROI_W,   
            INVALID_ROI_H,   
            INVALID_ROI_CONTAINERW,
            INVALID_ROI_CONTAINERH,
            INVALID_ROI_RIGHT_EDGE,  
            INVALID_ROI_BOTTOM_EDGE, 
            INVALID_ROI_CONTAINER_AR,
            // the spellings of the biometric ID service (136)
            Success = OK,
            InvalidXOrigin = INVALID_ROI_X,
            InvalidYOrigin = INVALID_ROI_Y,
            InvalidROIWidth = INVALID_ROI_W,
            InvalidROIHeight = INVALID_ROI_H,
            InvalidXYROITotal = INVALID_ROI_RIGHT_EDGE,
            InvalidXYROITotal2 = INVALID_ROI_BOTTOM_EDGE
        };

        public static ErrorCode CheckRegion(double x, double y, double w, double h, double containerW, double containerH)
        {
            // Validate coordinates
            if (x < 0)
            {
                return ErrorCode.INVALID_ROI_X;
            };
            if (y < 0)
            {
                return ErrorCode.INVALID_ROI_Y;
            };
            if (w <= 0)
            {
                return ErrorCode.INVALID_ROI_W;
            };
            if (h <= 0)
            {
                return ErrorCode.INVALID_ROI_H;
            };

            // ROI is within the container?
            if ((containerW == 0.0) && (containerH == 0.0))     // both 0 = absolute
            {
                if (x > 1.0)                // ROI x is outside the container
                {
                    return ErrorCode.INVALID_ROI_X;
                }
                if (y > 1.0)                // ROI y is outside the container
                {
                    return ErrorCode.INVALID_ROI_Y;
                }

                // ROI is within the x,y coordinates of the container, now make sure the right and bottom edges are in the container
                if (x + w > 1.0)          // ROI right edge is outside the container
                {
                    return ErrorCode.INVALID_ROI_RIGHT_EDGE;
                }
                if (y + h > 1.0)          // ROI bottom edge is outside the container
                {
                    return ErrorCode.INVALID_ROI_BOTTOM_EDGE;
                }
            }
            else
            {                           // relative
                // ROI is within the container?
                if (x + w > containerW) // ROI right edge is outside the container
                {
                    return ErrorCode.INVALID_ROI_RIGHT_EDGE;
                }
                if (y + h > containerH) // ROI bottom edge is outside the container
                {
                    return ErrorCode.INVALID_ROI_BOTTOM_EDGE;
                }

                if (containerW < 0)     // is container valid?
                {
                    return ErrorCode.INVALID_ROI_CONTAINERW;
                }
                if (containerH < 0)     // is container valid?
                {
                    return ErrorCode.INVALID_ROI_CONTAINERH;
                }
            }
            return ErrorCode.OK;        // all tests pass, return
        }                                    // CheckRegion

        public static ErrorCode CheckRegionContainerAspectRatio(double roiContainerW, double roiContainerH, ProductEdits peg, out double imgW, out double imgH)
        {
           // Validate ROI Aspect Ratio against container image aspect ratio, allow a tiny fudge factor of 1%

            imgW = peg.ProductInputWidth;
            imgH = peg.ProductInputHeight;         // source image we're checking crop roi against
            double imgAR = imgW / imgH;
            double roiAR = roiContainerW / roiContainerH;
            double delta = Math.Abs(imgAR - roiAR);
            double deltaPct = 100 * delta / imgAR;

            if (deltaPct > 1.0)
            {
                return ErrorCode.INVALID_ROI_CONTAINER_AR;
            }

            return ErrorCode.OK;        // all tests pass, return
        }                               // CheckRegionContainerAspectRatio

        public static void SetCrop(ProductEdits peg, double x, double y, double w, double h, double containerW, double containerH)
        {

            IEditFormHelper editHelper = peg.BeginEdit(EditNames.CropName, false);
            editHelper.WriteNamedRoiParameter(CropHelper.parmCropRegion, Roi.CreateNormalizedRoi(x, y, w, h, containerW, containerH));
             peg.EndEdit(true);

        }       // SetCrop

        public static Image Render(ProductEdits peg, uint maxWidth, uint maxHeight, bool crop)
        {
                ArchivableProcessEditsImageInfo imageInfo = null;
                return ImageHelper.Render(peg, maxWidth, maxHeight, crop, ArchivableProcessEditsMode.PreCartCheckout, out imageInfo); 
        }

        // maxWidth & maxHeight of 0 means don't constrain that dimension
        // crop means render to the crop region
        public static Image Render(IRenderable renderable, uint maxWidth, uint maxHeight, bool crop, ArchivableProcessEditsMode processEditsMode, out ArchivableProcessEditsImageInfo imageInfo)
        {
            imageInfo = null;
            return Render(renderable, maxWidth, maxHeight, crop, processEditsMode, null, ref imageInfo);
        }

        // editExclusions: further edits to leave out of the render (comma-separated edit names), or null
        public static Image Render(IRenderable renderable, uint maxWidth, uint maxHeight, bool crop, ArchivableProcessEditsMode processEditsMode, string editExclusions, ref ArchivableProcessEditsImageInfo imageInfo)
        {
            bool renderToProduct = true;
            double inputW = 0;
            double inputH = 0;
            imageInfo = null;
            ArchivableProcessEditsRenderInfo renderInfo = new ArchivableProcessEditsRenderInfo();

            // If it is a IArchivableProcessEdits, process to get another IRenderable to fall thru and get rendered
            IRenderable originalIRenderable = renderable;

            if (renderable is IArchivableProcessEdits)
            {
                IArchivableProcessEdits pes = (IArchivableProcessEdits)renderable;

                IRenderable processedEditIRenderable = pes.ProcessEdits(processEditsMode, out renderInfo, out imageInfo);
                if (processedEditIRenderable != null)
                {   // if not all edits have been processed, use the one returned
                    renderable = processedEditIRenderable;
                }
            }

            if (renderable is ProductEdits)
            {
                ProductEdits pe = (ProductEdits)renderable;
               
                inputW = pe.ProductInputWidth;
                inputH = pe.ProductInputHeight;

                // OAO-368: Previews missing for rotated images - original product size is 0
                if (inputW == 0.0 || inputH == 0.0)
                {
                    inputW = maxWidth;
                    inputH = maxHeight;
                }

                // If the original renderable is really a archivable edit, then the above ProcessEdits() call already does everything below
                if (!(originalIRenderable is IArchivableProcessEdits))
                {
                    if (crop)
                    {
                        IImageEditHelper editHelper = pe.GetEdit(EditNames.CropName) as IImageEditHelper;
                        if (editHelper != null && editHelper.InChain)
                        {
                            Roi roi = ((IEditFormHelper)editHelper).ReadNamedRoiParameter(CropHelper.parmCropRegion);
                            inputW *= roi.Width;
                            inputH *= roi.Height;
                        }
                    }
                    else
                    {
                        renderInfo.EditExclusions = EditNames.CropName;
                    }
                }
            }
            else if (renderable is ProductInfo)
            {
                ProductInfo pi = (ProductInfo)renderable;

                // HACK: If both max width/height is 0, Kaizen UI still wants us to honor aspect ratio, but not scale
                // the image up.  This is a little bit different than DriveThru and the original SDRSS.
                if (maxWidth == 0 && maxHeight == 0)
                {
                    inputW = pi.Definition2.CanvasWidth * pi.Definition2.Resolution;
                    inputH = pi.Definition2.CanvasHeight * pi.Definition2.Resolution;
                }
                else
                {
                    inputW = pi.Definition2.CanvasWidth;
                    inputH = pi.Definition2.CanvasHeight;
                    renderToProduct = false;
                }
            }
            else
            {
                inputW = maxWidth;
                inputH = maxHeight;
            }

            uint width = 0;
            uint height = 0;

            if (maxWidth == 0 && maxHeight == 0)
            {           // no maximum dimensions, use the input size
                width = (uint)inputW;
                height = (uint)inputH;
            }
            else if (maxWidth == 0)
            {
                height = maxHeight;
                width = (uint)(height * inputW / inputH);
            }
            else if (maxHeight == 0)
            {
                width = maxWidth;
                height = (uint)(width * inputH / inputW);
            }
            else
            {
                width = maxWidth;
                height = (uint)(width * inputH / inputW);

                if (height > maxHeight)
                {
                    height = maxHeight;
                    width = (uint)(height * inputW / inputH);
                }
            }

            if (renderToProduct && width > (uint)inputW)
            {
                width = (uint)inputW;
                height = (uint)inputH;
            }

            // For render calls to RenderThread, always use the longest dimension!
            // RenderThread internally requests the other dimension if needed, which is shorter, so can request render with that target!
            RenderRequest rr = new RenderRequest("OblaLio.ImageHelper", renderable, null, Math.Max(width, height));
            if (renderInfo != null)
            {
                if (!String.IsNullOrEmpty(renderInfo.EditExclusions))
                {
                    rr.EditExclusions = renderInfo.EditExclusions;
                }

                if (renderInfo.CropRoi != null)
                {
                    rr.ROI = renderInfo.CropRoi;
                }
            }

            if (!String.IsNullOrEmpty(editExclusions))
            {
                rr.EditExclusions = String.IsNullOrEmpty(rr.EditExclusions) ? editExclusions : rr.EditExclusions + "," + editExclusions;
            }

            Image image = null;
            RenderThread.Queue.AddAndWait(rr, out image);
            if (image == null)
            {
                throw new Exception(String.Format("Render failed (max size = {0})", Math.Max(width, height)));
            }

            return image;
        }   // Render

        

        public static bool ResolutionOK(int imgW, int imgH, double holeW, double holeH, bool fill, bool rotateable)
        {
            if (mOutputResolution == 0.0)
            {
                mOutputResolution = Cfg.GetDouble("ResolutionWarning", "StandardOutputResolution", 300.0);   // cfg or default
            }
            if (mMaxResampleFactor == double.MaxValue)
            {
                mMaxResampleFactor = Cfg.GetDouble("ResolutionWarning", "MaxResampleFactor", 3.0); // cfg or default
            }
            return SharedCode.ResolutionChecker.ResolutionOK(imgW, imgH, holeW, holeH, fill, rotateable, mOutputResolution, mMaxResampleFactor);
        }
    
  }       // ImageHelper
}       // OblaLio
