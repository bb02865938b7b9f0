/*
 * Produces a flattened preview image for one specialty-product page, choosing whether its images
 * are downloaded from two settings that are each read once and cached in static fields. The
 * download setting comes from the application's appSettings and falls back to true when it is
 * missing, empty or unparsable. The GDI setting comes from Cfg and falls back to false. Images are
 * downloaded only when downloading is on and GDI rendering is off. Failures are logged when a log
 * is given and then thrown to the caller.
 */
using System.Configuration;
using System.Drawing;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace OblaLio
{
    public class PreviewHelper
    {
        /// <summary>
        /// Null means not yet read; once set, the value is kept for the life of the process, so
        /// later config edits are not picked up.
        /// </summary>
        private static bool? mDownloadImagesForPreview = null;
        private static bool? mGDIrendering = null;

        public static Image PreviewPage(ISpecialtyProductPart page, string pageId, uint maxWidth, uint maxHeight, ITraceLoggingHelper log)
        {
            // Get member if needed
            // Must download images in this case, file based images are a security risk in a cloud environment
            bool downloadImages = DownloadImagesForPreview(log) && !GDIRenderingEnabled(log);
            Image image = null;
            try
            {
                image = page.GetFlattenedPreviewImage(maxWidth, maxHeight, downloadImages, null /*Photo Book ignores watermarks*/);
            }
            catch (System.Exception ex)
            {
                if(log != null)
                    log.LogException(ex, "PreviewPage(\"{0}\",{1},{2}) unexpected exception while getting preview image", pageId, maxWidth, maxHeight);
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }

            if (image == null)
            {
                if (log != null)
                    log.LogErr("PreviewPage(\"{0}\",{1},{2}) preview image was null", pageId, maxWidth, maxHeight);
                // A null image is turned into an exception, so callers never receive null from
                // this method.
                throw new System.Exception(string.Format("GetFlattenedPreviewImage({0},{1},{2}) returned null", maxWidth, maxHeight, downloadImages));
            }
            return image;
        }   // PreviewPage

        private static bool DownloadImagesForPreview(ITraceLoggingHelper log)
        {
            if (!mDownloadImagesForPreview.HasValue)
            {   // First use of member variable
                try
                {
                    string appSetting = ConfigurationManager.AppSettings["DownloadImagesForPreview"];
                    if (string.IsNullOrEmpty(appSetting))       // Accept empty string and null same way
                    {
                        mDownloadImagesForPreview = true;
                    }
                    else
                    {
                        // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                        // whitespace; a value such as "yes" throws and lands in the catch below.
                        mDownloadImagesForPreview = bool.Parse(appSetting);
                    }
                }
                catch (System.Exception ex)
                {   // User typo in config
                    mDownloadImagesForPreview = true;
                    if (log != null)
                    {
                        log.LogErr("Exception when getting/parsing app setting \"{0}\": {1}",
                            "DownloadImagesForPreview", ex.Message);
                    }
                }
                if (log != null)
                {
                    // This sits inside the HasValue check, so it is logged only on the first call.
                    log.LogDebug("DownloadImagesForPreview = {0}", mDownloadImagesForPreview.Value);
                }
            }
            return mDownloadImagesForPreview.Value;
        }   // DownloadImagesForPreview

        private static bool GDIRenderingEnabled(ITraceLoggingHelper log)
        {
            if (!mGDIrendering.HasValue)
            {   // First use of member variable
                try
                {
                    // Checking first lets a missing key default to false quietly; only a present
                    // but unreadable value reaches the catch and is logged.
                    if (Cfg.ValueExists("PhotoBook","UseGDIForPreviewImages"))
                    {
                        mGDIrendering = Cfg.GetBool("PhotoBook", "UseGDIForPreviewImages");
                    }
                    else
                    {
                        mGDIrendering = false;
                    }
                }
                catch (System.Exception ex)
                {   // Missing node or user typo in config
                    mGDIrendering = false;
                    if (log != null)
                    {
                        log.LogErr("Exception when getting Cfg value \"PhotoBook\\UseGDIForPreviewImages\": {0}", ex.Message);
                    }
                }
                if (log != null)
                {
                    log.LogDebug("GDIRenderingEnabled = {0}", mGDIrendering.Value);
                }
            }
            return mGDIrendering.Value;
        }   // GDIRenderingEnabled
    }   // PreviewHelper
}   // OblaLio
