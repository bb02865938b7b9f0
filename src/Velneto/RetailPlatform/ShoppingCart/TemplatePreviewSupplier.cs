using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <remarks>
    /// Threading: This class is thread-safe.
    /// </remarks>
    public class TemplatePreviewSupplier : ISupplyTemplatePreview, IRenderable
    {
        // Data members specified in XML
        private static string ConfigKey = "TemplatePreviews";
        private static string mPreviewGlyphPathRoot = null;

        // This member is used by all instances to share the directory creation state across threads.
        private static object mLock = new object();
        private string mGlyphPath;
        private LoggingHelper mLog;
        private IProductInfo mProduct;

        // This is used to create a render thread that is only used to render print preview images
        // from ProMedia. This design is not good for exception if this object is shared with
        // other object.
        private static RenderThread mPreviewRenderThread = null;

        #region Public Static Methods
        /// <summary>
        /// Flush the currently rendered preview glyphs from the enclosing folder (TemplatePreviewGlyphPathRoot).
        /// </summary>
        public static void FlushRenderedGlyphs()
        {
            string previewGlyphPathRoot = GetPreviewGlyphRoot_Internal();

            if (string.IsNullOrEmpty(previewGlyphPathRoot))
                return;

            lock (mLock)
            {
                try
                {
                    Directory.Delete(previewGlyphPathRoot, true);
                }
                catch (Exception ex)
                {
                    LoggingHelper log = new LoggingHelper("TemplatePreviewSupplier");
                    log.LogErr("Unable to flush rendered glyphs in " + previewGlyphPathRoot + ".\n" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Flush the rendered preview glyphs associated with a particular template(creative) by the productTag property.
        /// </summary>
        /// <param name="productTag"></param>
        public static void FlushRenderedGlyphsForCreative(string productTag)
        {
            if (string.IsNullOrEmpty(productTag))
                return;

            string previewGlyphPathRoot = GetPreviewGlyphRoot_Internal();

            if (string.IsNullOrEmpty(previewGlyphPathRoot))
                return;

            string pathToDelete = previewGlyphPathRoot + "\\" + productTag;
            lock (mLock)
            {
                try
                {
                    Directory.Delete(pathToDelete, true);
                }
                catch (Exception ex)
                {
                    LoggingHelper log = new LoggingHelper("TemplatePreviewSupplier");
                    log.LogDebug("Unable to flush rendered glyphs in " + pathToDelete + ".\n" + ex.ToString());
                }
            }
        }

        static RenderThread PreviewRenderThread
        {
            get
            {
                // Dirt common thread safety trick
                // Check the member to avoid locking when member is not null.
                if (mPreviewRenderThread == null)
                {
                    lock (mLock)
                    {
                        if (mPreviewRenderThread == null)
                        {
                            // This thread only exists to render preview glyphs. If Media chains aren't
                            // confined to this thread, then seeing previews events many thread services
                            // will access the chain and move it when the thread is probably already
                            // dealing with a different order. Instead, we'd rather delay the attempt to
                            // if the render thread is busy doing other work having our own.
                            if (Config.Cfg.GetBool("Transforms", "HostTransformsOnRenderThread"))
                            {
                                string msg = "TemplatePreviewSupplier uses its own RenderThread which requires Transforms\\HostTransformsOnRenderThread to be false.";
                                LoggingHelper log = new LoggingHelper("TemplatePreviewSupplier");
                                log.LogErr(msg);
                                throw new InvalidOperationException(msg);
                            }

                            mPreviewRenderThread = new RenderThread();
                        }
                    }
                }
                return mPreviewRenderThread;
            }
        }

        /// <summary>
        /// Use this method to shutdown the What Your Get preview rendering thread. If the thread
        /// is still active the method will join() the thread here waiting for it to exit.
        /// </summary>
        public static void ShutdownPreviewRenderThread()
        {
            if (mPreviewRenderThread != null)
            {
                lock (mLock)
                {
                    if ((mPreviewRenderThread != null) && !mPreviewRenderThread.IsShutdown)
                    {
                        mPreviewRenderThread.Shutdown(true);
                        mPreviewRenderThread.Join();
                        mPreviewRenderThread = null;
                    }
                }
            }
        }

        #endregion
        public TemplatePreviewSupplier()
            : this(null, null)
        {
        }
        /// <param name="prodInfo">The product that will be rendered.</param>
        public TemplatePreviewSupplier(IProductInfo prodInfo)
            : this(prodInfo, null)
        {
        }

        public TemplatePreviewSupplier(IProductInfo prodInfo, string language)
        {
            this.Product = prodInfo;
            this.Language = language;
        }

        #region ISupplyTemplatePreview

        /// <summary>
        /// Specifies the fully qualified path that contains the enclosing (parent) folder for rendered
        /// preview glyphs. The value to returned is specified in TemplatePreviews.xml; According to the
        /// value of TemplatePreviewGlyphPathRoot:
        /// 
        /// - If TemplatePreviewGlyphPathRoot is not rooted (does not contain a drive letter) then it
        ///   is interpreted as being relative to the current application path and the computed folder
        ///   is returned.
        /// - If TemplatePreviewGlyphPathRoot contains a drive letter it represents a fully qualified
        ///   path and that value is returned.
        /// </summary>
        public string PreviewGlyphPathRoot { get { return GetPreviewGlyphRoot_Internal(); } }

        /// <summary>
        /// Returns the fully qualifed path of the folder to use for rendered preview glyphs; This
        /// path is computed once using the product's ProductTag property and stored as a data
        /// member. In practice, the Product is set once before GetPreviewImage() is called.
        /// </summary>
        public string PreviewGlyphPath
        {
            get
            {
                if (IsPreviewAlwaysRenderedOnDemand)
                    return null;

                if (mGlyphPath == null)
                {
                    if ((Product != null) && (!String.IsNullOrEmpty(Product.ProductTag)))
                    {
                        mGlyphPath = PreviewGlyphPathRoot + "\\" + Product.ProductTag;
                    }
                }
                return mGlyphPath;
            }
        }

        /// <summary>
        /// If set to non-null, this property is used to retrieve preview glpyhs.
        /// </summary>
        public IProductInfo Product
        {
            get { return mProduct; }
            set
            {
                mProduct = value;
                mGlyphPath = null;
            }
        }

        /// <summary>
        /// Returns the preview glyph from an the preview glyph folder, or null.
        /// The IsPreviewAlwaysRenderedOnDemand flag is used to early-out of this
        /// call.
        /// </summary>
        public Image GetPreviewGlyph(uint previewSize)
        {
            if (IsPreviewAlwaysRenderedOnDemand)
                return null;

            return GetGlyph(previewSize);
        }

        public bool IsPreviewAlwaysRenderedOnDemand 
        { 
            get
            {
                bool IsAlwaysRenderedOnDemand = true; // pessimist by default
                if (IsProductValid )
                {
                    if (Product is IProductInfo14)
                    {
                        IProductInfo14 pi14 = Product as IProductInfo14;

                        // The idea is that we would need to run at least one plo to get the number of months
                        // and this we try not to do until the customer actually changes the month...
                        if (pi14.NumberOfCalendarMonths > 0)
                            IsAlwaysRenderedOnDemand = false; // otherwise on a calendar write we may do innefficient I/O to move the images to/from disk
                    }             
                }
                return IsAlwaysRenderedOnDemand; 
            } 
        }

        public string Language { get; set; }

        /// <summary>
        /// Unimplemented by this interface specialization.
        /// </summary>
        /// <param name="colorSpace"></param>
        /// <param name="res"></param>
        /// <param name="editExclusions"></param>
        /// <returns></returns>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns a fully rendered preview glyph for the product requested.
        /// </summary>
        /// <param name="maxSize"></param>
        /// <returns>The image, or null if the product is null or the image cannot be made for any reason.</returns>
        public Image GetImage(uint maxSize)
        {
            if( !IsProductValid)
                return null;

            Image img = null;

            if( IsPreviewAlwaysRenderedOnDemand)
            {
                img = RenderGlyph(maxSize);
            }
            else
            {
                string filename = CreateGlyphPathName(maxSize);

                if (filename == null)
                {
                    return null;
                }

                img = GetGlyph(filename);

                if (img == null)
                {
                    CreateTemplatePreviewGlyphFolder();
                    img = RenderGlyph(maxSize);
                    // render and save if necessary
                    if (img != null)
                    {
                        // Save once here, never again; This should prevent
                        // a high cost we'd pay if the file was saved every time our
                        // user opens a template after creating the glyph.
                        try
                        {
                            img.Save(filename, ImageFormat.Png);
                        }
                        catch (Exception ex)
                        {
                            EventLog.LogErr("Unable to save glyph to " + filename + ".\n" + ex.ToString());
                        }
                    }
                }
            }            

            return img;
        }

        #endregion  // ISupplyTemplatePreview

        #region IRenderable

        /// This supplier cannot supply a chain (directly). 
        public bool SuppliesChain { get { return false; } }

        #endregion // IRenderable

        // All code below this line is related to reading and writing glyphs //
        // and creation of the preview glyph path;        
        LoggingHelper EventLog 
        { 
            get 
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("TemplatePreviewSupplier");
                }
                return mLog;
            } 
        }

        bool IsProductValid
        {
            get
            {
                if (Product == null)
                    return false;

                if (Product.ProductTag == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Creates a filename that is depedent on the product tag and preview size.
        /// This will be used to find a file on disk or to use as a template base
        /// when save a rendered template in previw form.
        /// </summary>
        /// <param name="previewSize">Size of the preview 88,204,225,360</param>
        /// <returns>Filename (fully qualified) or null.</returns>
        private string CreateGlyphPathName(uint previewSize)
        {
            string fileext = ".png";            
            string filename = null;

            if (IsProductValid)
            {
                // Legacy naming used for the Product tag
                // This made sense back when one file goes to once style of rendered preview.
                filename = PreviewGlyphPath + "\\" + Product.ProductTag + "_" + previewSize.ToString();
                if (Product is IProductInfo14)
                {
                    IProductInfo14 pi14 = Product as IProductInfo14;

                    if (pi14.NumberOfCalendarMonths > 0)
                    {
                        CalendarMonthCollection monthList = pi14.CalendarMonths;
                        filename += "_M" + monthList[0].Month;
                        filename += "_Y" + monthList[0].Year;
                        filename += "_FD" + monthList[0].FirstDayOfWeek;
                    }
                }

                if (!String.IsNullOrWhiteSpace(Language))
                {
                    filename += "_L" + Language;
                }
                filename = filename + fileext;
            }
            else
            {
                EventLog.LogErr("Unable to create glyphs filename because product instance is invalid.");
            }

            if (String.IsNullOrEmpty(filename))
            {
                EventLog.LogErr("Unable to create glyph filename for product with tag " + Product.ProductTag);
            }
            return filename;
        }

        /// <summary>
        /// Diagnostic creation of glyph path folders to permit writing a rendered template preview image out.
        /// By running the creation we learn about many runtime permission problems up front.
        /// </summary>
        private void CreateTemplatePreviewGlyphFolder() 
        {
            // Creation of the preview glyph path.
            if (PreviewGlyphPath != null)
            {
                if (!Directory.Exists(PreviewGlyphPath))
                {
                    lock (mLock)
                    {
                        try
                        {
                            if (!Directory.Exists(PreviewGlyphPath))
                            {
                                Directory.CreateDirectory(PreviewGlyphPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLog.LogErr("Unable to create directory, " + PreviewGlyphPath + ".\n" + ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the glyph.
        /// </summary>
        /// <param name="previewSize">Size of the preview.</param>
        /// <returns></returns>
        private Image GetGlyph(uint previewSize)
        {
            // use helper method to build the filename based on the preview size
            string filename = CreateGlyphPathName(previewSize);
            return GetGlyph(filename);
        }

        /// <summary>
        /// get the glyph
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <returns></returns>
        private Image GetGlyph(string filename)
        {
            Image image = null;
            if (filename != null)
            {                
                image = LoadGlyph(filename);
            }
            return image;
        }

        /// <summary>
        ///  load a single glyph
        /// </summary>
        /// <param name="glyphFile">The glyph file.</param>
        /// <returns></returns>
        private Image LoadGlyph(string glyphFile)
        {
            Image image = null;
            
            if (File.Exists(glyphFile))
            {
                try
                {
                    using (FileStream stream = new FileStream(glyphFile, FileMode.Open))
                    using (Image loaded = Image.FromStream(stream))
                    {
                        image = new Bitmap(loaded);
                    }
                }
                catch (Exception ex)
                {
                    EventLog.LogErr("Unable to read glyph, " + glyphFile + ".\n" + ex.ToString());
                }
            }
            return image;
        }

  
        /// <summary>
        /// let the RenderRequester thread create the glyph.
        /// </summary>
        /// <param name="previewSize">Original preview size, we try to preserve this in rendered preview glyph</param>
        /// <returns>WYG preview glyph.</returns>
        private Image RenderGlyph(uint previewSize)
        {
            RenderRequest renderRequest = new RenderRequest("TemplatePreviewSupplier", (IRenderable)Product, null, previewSize, ImageSize.MaxSize_88);
            Image returnVal = null;

            PreviewRenderThread.RequestQueue.AddAndWait(renderRequest, out returnVal);

            return returnVal;
        }

        /// <summary>
        /// Internal method for the root value for preview glyph storage
        /// </summary>
        /// <returns>Fully qualified folder name to store preview glyphs</returns>
        private static string GetPreviewGlyphRoot_Internal()
        {
            if (mPreviewGlyphPathRoot == null)
            {
                lock (mLock)
                {
                    if (mPreviewGlyphPathRoot == null)
                    {
                        mPreviewGlyphPathRoot = Config.Cfg.GetString(ConfigKey, "TemplatePreviewGlyphPathRoot");
                        mPreviewGlyphPathRoot = PathAccessor.Qualify(mPreviewGlyphPathRoot);
                    }
                }
            }

            if( string.IsNullOrEmpty(mPreviewGlyphPathRoot))
            {
                LoggingHelper log = new LoggingHelper("TemplatePreviewSupplier");
                log.LogErr("TemplatePreviewGlyphPathRoot is null/empty string. Config data in TemplatePreviews.xml is invalid");
            }

            return mPreviewGlyphPathRoot;
        }

        /// <summary>
        /// Method to create the enclosing folder that will contain rendered preview glpyhs. This is
        /// not the same as the folder containing the preivew glyphs only.
        /// </summary>
        private static void CreateTemplatePreviewGlyphRootFolder()
        {
            string previewGlyphPathRoot = GetPreviewGlyphRoot_Internal();

            if (Directory.Exists(previewGlyphPathRoot))
                return;
            
            lock (mLock)
            {
                try
                {
                    if (!Directory.Exists(previewGlyphPathRoot))
                    {
                        Directory.CreateDirectory(previewGlyphPathRoot);
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper log = new LoggingHelper("TemplatePreviewSupplier");
                    log.LogErr("Unable to create directory, " + previewGlyphPathRoot + ".\n" + ex.ToString());
                }
            }
        }
    }
}
