/*
 * Renders an image into a WPF bitmap through the shared render queue, and applies or removes named
 * edits on a ProductEdits object. Each public method catches its own exceptions and logs them.
 * RenderImage returns null on failure, and the edit methods simply return. Every edit change is
 * wrapped in a BeginEdit call and a closing EndEdit(true).
 */
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;


namespace Velneto.MITETEC.Helpers
{
    public class ImageProcessingHelper
    {
        static Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ImageProcessingHelper");

        #region RenderImage

        public static BitmapSource RenderImage(string renderId, IRenderable renderable, uint size, ImageSize sourceRes = ImageSize.IMAGE_SIZE_SMALL, uint priority = 0, string editExclusions = null)
        {
            try
            {
                Image renderedImage = null;

                // AddAndWait blocks until the request is handled. Either a false result or a null
                // image counts as failure, so callers only need to check the return value for
                // null.
                if (!RenderThread.Queue.AddAndWait(new RenderRequest(renderId, renderable, null, size, sourceRes) { Priority = priority, EditExclusions = editExclusions }, out renderedImage) || renderedImage == null)
                {
                    _logger.LogErr("RenderImage failed to render.");
                    return null;
                }

                BitmapSource previewBitmap = Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.ConvertImageToBitmapSource(renderedImage);
                // A frozen bitmap is read-only and can be used from threads other than the one
                // that created it. Freeze is skipped when CanFreeze is false.
                if (previewBitmap != null && previewBitmap.CanFreeze)
                    previewBitmap.Freeze();
                
                // The System.Drawing image is no longer needed once it has been converted, so it
                // is released here.
                renderedImage.Dispose();
                return previewBitmap;
            }
            catch (Exception ex)
            {
                _logger.LogInfo("Bad image from render request! {0}",ex.ToString());
                return null;
            }
        }

        #endregion RenderImage

        #region BW/Sepia edits

        public static void ApplyBWSepiaEdit(ProductEdits productEdits, bool isSepia)
        {
            try
            {
                // The single IsSepia parameter chooses the tone: true gives sepia and false gives
                // black and white.
                productEdits.BeginEdit(EditNames.BWSepiaName, true).WriteNamedBoolParameter(ParameterNames.IsSepia, isSepia);
                productEdits.EndEdit(true);
            }
            catch (Exception commonException)
            {
                if (isSepia)
                    _logger.LogErr("Error applying sepia edit: " + commonException.Message);
                else
                    _logger.LogErr("Error applying black and white edit: " + commonException.Message);
                return;
            }
        }

        public static void RemoveEdit(ProductEdits productEdits, string editName)
        {
            try
            {
                // The named edit is opened, removed, and then closed with EndEdit(true).
                productEdits.BeginEdit(editName, false);
                productEdits.RemoveEdit();
                productEdits.EndEdit(true);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error removing edit: " + ex.Message);
                return;
            }
        }

        #endregion BW/Sepia edits
    }
}
