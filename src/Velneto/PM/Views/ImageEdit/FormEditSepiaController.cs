/*
 * Lets the user apply one of a list of colour effects, stored as a BWSepia edit, to the current
 * image, and shows a thumbnail for every effect. On its first call, GetPreviewImage renders a
 * synchronous preview and also writes a JPEG of the image without the BWSepia, compose and text
 * edits. GetRenderableImage builds each effect's thumbnail from that JPEG, and the lazily created
 * ThumbnailCache renders them page by page and reports them through ThumbnailReady. BeginEditing
 * must run before CurrentEffectIndex is set, and EndEditing or a navigation handler closes the
 * session. LeavingForm shuts the cache down and deletes the JPEG.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditSepiaController : EditFormBaseController, ThumbnailCache.ISupplyRenderables, FormEditSepia.IController, FormEditSepia.IController2
    {
        #region Protected Members

        /// <summary>
        /// Edit helper from BeginEdit2, used to read and write the effect ID parameter; it is null
        /// outside an edit session.
        /// </summary>
        private IEditFormHelper mHelper;
        private IEditImage mImage;

        private ThumbnailCache mCache;
        /// <summary>
        /// Path of the temporary JPEG that GetRenderableImage reads; it is created by
        /// GetPreviewImage and deleted in LeavingForm.
        /// </summary>
        private string mHalfRenderedFilename = null;

        /// <summary>
        /// Index into BWSepiaHelper.ColorEffects; 0 means no BWSepia edit in the chain.
        /// </summary>
        private int mCurrentEffectIndex;

        #endregion

        #region Constructors

        public FormEditSepiaController(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion

        #region Implementation

        #region IViewService Members

        public virtual void EnteringForm()
        {
        }

        public virtual Image GetPreviewImage(int maxDimension)
        {
            // The current image must also be an IRenderable, because the render queue and GetChain
            // both need one.
            IRenderable src = GetCurrentImage() as IRenderable;
            if (src == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            RenderRequest rr = new RenderRequest("FormEditSepiaController", src, null, (uint)maxDimension, ImageSize.eScreenRes);

            Image bmp = null;

            // Compose and text edits are left out of the preview, so the effect is judged on the
            // photo alone.
            rr.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
            // AddAndWait blocks until the render ends; a false return makes the flag true, so any
            // partial bitmap is disposed and an exception is thrown.
            bool sucess = ! RenderThread.Queue.AddAndWait(rr, out bmp);

            if (sucess)
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                throw new Exception("Error during synchronous render preview image.");
            }
            // The base JPEG is rendered only once per form visit, since later calls reuse the file
            // until LeavingForm clears the field.
            if (mHalfRenderedFilename == null)
            {
                // GetTempFileName creates an empty file, and only its name is kept with a .jpg
                // extension; the empty file is then deleted and RenderToFile writes the JPEG.
                mHalfRenderedFilename = Path.GetTempFileName();
                string temp = mHalfRenderedFilename;
                mHalfRenderedFilename = Path.ChangeExtension(mHalfRenderedFilename, "jpg");
                File.Delete(temp);

                ITransform transform = null;
                try
                {
                    // BWSepia is excluded as well, so every effect thumbnail starts from an image
                    // without the effect rather than stacking a second one.
                    string excludes = EditNames.CreativeComposeName + "," + EditNames.TextName + ","
                      + EditNames.BWSepiaName;
                    transform = src.GetChain(ColorSpaceNames.Srgb8, ImageSize.eFullRes, excludes);
                    RenderUtilities.RenderToFile(transform, mHalfRenderedFilename, maxDimension);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during synchronous render original image: " + ex.Message);
                }
                finally
                {
                    // The chain is released in both the success and failure paths.
                    if (transform != null)
                    {
                        transform.Release();
                        transform = null;
                    }
                }
            }

            return bmp;
        }

        public void BeginEditing()
        {
            mImage = GetCurrentImage();
            // This is checked before BeginEdit2, so an effect saved by an earlier session can be
            // restored.
            bool containsWB = mImage.EditIsInChain(EditNames.BWSepiaName);

            mHelper = mImage.BeginEdit2(EditNames.BWSepiaName, EditNames.CreativeComposeName + "," + EditNames.TextName);

            mImage.SetCachePoint();
            if (containsWB)
            {
                // The field is set directly, not through the property, so the stored ID is not
                // written back.
                mCurrentEffectIndex = mHelper.ReadNamedIntParameter(BWSepiaHelper.parmColorEffectID);
            }
            else
            {
                // The property setter runs here; with no BWSepia edit in the chain it neither
                // removes nor writes anything.
                CurrentEffectIndex = 0;
            }

            if (! mImage.EditIsInChain(EditNames.BWSepiaName))
            {
                // When this is reached, the BWSepia edit is added even though the index is 0.
                mImage.AddEdit();
            }
        }

        public void EndEditing(bool commit)
        {
            mImage.EndEdit(commit);
            mImage = null;
            mHelper = null;
        }

        #region FormEditSepia.IController Members

        #region Navigation

        public override void HandlePrevious()
        {
            // Each navigation path discards uncommitted changes with EndEditing(false) before base
            // navigation runs.
            EndEditing(false);
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            EndEditing(false);
            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            EndEditing(false);
            base.HandleTimeout();
        }

        #endregion

        public int Count
        {
            get { return BWSepiaHelper.ColorEffects.Length; }
        }

        /// <summary>
        /// Index 0 returns the base JPEG unchanged. Any other index adds a BWSepia edit with that
        /// effect ID, so index 2 gives effect 2 applied to the same base image. The file must
        /// already exist, so GetPreviewImage has to have run first.
        /// </summary>
        public IRenderable GetRenderableImage(int index)
        {
            // The on-ramp enhancement is turned off so thumbnails match the already rendered base
            // image.
            IImageEdits theImage = new ImageEdits(new FileImageSource(mHalfRenderedFilename) { OnRampEnhanceModeOverride = "None" });
            if (index > 0)
            {
                IEditFormHelper wbHelper = theImage.BeginEdit2(EditNames.BWSepiaName, EditNames.CreativeComposeName + "," + EditNames.TextName);
                wbHelper.WriteNamedIntParameter(BWSepiaHelper.parmColorEffectID, index);
                theImage.EndEdit(true);
            }

            return theImage;
        }

        public string[] ColorEffectNames
        {
            get
            {
                return Array.ConvertAll<ColorEffectInfo, string>(
                  BWSepiaHelper.ColorEffects,
                  delegate(ColorEffectInfo cei) { return cei.EffectName; });
            }
        }

        public event Velneto.PM.Views.ImageEdit.FormEditSepia.ThumbNailReadyHandler ThumbnailReady;

        public int ThumbnailSize
        {
            get; set;
        }

        public int PageSize
        {
            get;
            set;
        }

        public void PageChanged(int newPageNumber)
        {
            StartCaching(newPageNumber);
        }

        public void LeavingForm()
        {
            if (mCache != null)
            {
                // The order is: stop queuing, wait for the render in progress, flush, then
                // dispose, so no callback arrives after disposal.
                ThumbnailCache.StopCaching();
                ThumbnailCache.WaitForNextRenderToComplete();
                ThumbnailCache.FlushCache();
                ThumbnailCache.Dispose();
                mCache = null;
            }

            if (mHalfRenderedFilename != null)
            {
                // Failures to delete the temp file are ignored, and the field is cleared either
                // way.
                try
                {
                    File.Delete(mHalfRenderedFilename);
                }
                catch
                { }
                mHalfRenderedFilename = null;
            }
        }

        public int CurrentEffectIndex
        {
            get
            {
                return mCurrentEffectIndex;
            }
            set
            {
                mCurrentEffectIndex = value;
                // This requires an open edit session, because mImage and mHelper come from
                // BeginEditing. Setting 0 removes the BWSepia edit; setting a positive value adds
                // it if it is missing and writes the effect ID.
                if (mCurrentEffectIndex == 0 && mImage.EditIsInChain(EditNames.BWSepiaName))
                {
                    mImage.RemoveEdit();
                }
                else if (mCurrentEffectIndex > 0 && !mImage.EditIsInChain(EditNames.BWSepiaName))
                {
                    mImage.AddEdit();
                }
                if (mCurrentEffectIndex > 0)
                {
                    mHelper.WriteNamedIntParameter(BWSepiaHelper.parmColorEffectID, mCurrentEffectIndex);
                }
            }
        }

        #endregion

        #endregion

        #endregion


        #region Thumb Caching
        /// <summary>
        /// Returns the tumbnail cache used for updating the thumbnail view
        /// </summary>
        protected virtual ThumbnailCache ThumbnailCache
        {
            get
            {
                // The cache is created on first use from ThumbnailSize and PageSize, so both must
                // be set beforehand. The page count is Count / PageSize + 1, so 7 effects with a
                // page size of 4 give 2 pages, and 8 effects give 3 pages.
                if (mCache == null)
                {
                    mCache = new ThumbnailCache(this, (uint)ThumbnailSize, PageSize, Count / PageSize + 1, Count / PageSize + 1, 0, (int)ImageSize.eThumbnail);
                    // Thumbnails larger than 250 are rendered from screen-resolution sources
                    // instead of the default thumbnail resolution.
                    if (ThumbnailSize > 250)
                    {
                        mCache.SourceRes = ImageSize.eScreenRes;
                    }
                }
                return mCache;
            }
        }

        protected void StartCaching(int pageNumber)
        {
            // If caching is already running, only the page changes. Otherwise the handler is
            // removed before being added, so repeated starts never register it twice.
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.CurrentPage = pageNumber;
            }
            else
            {
                ThumbnailCache.OnImageReady -= new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                ThumbnailCache.OnImageReady += new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                ThumbnailCache.StartCaching();
            }
        }

        /// <summary>
        /// Defines the callback for the thumbnail caching.  It is called by the thumbnail cache when
        /// it has a thumbnail ready.
        /// </summary>
        /// <param name="pageIndex">zero-based page index</param>
        /// <param name="imageIndexWithinPage">zero-based image index on the page</param>
        /// <param name="imageIndexOverall">zero-based image index overall</param>
        /// <param name="img">The thumbnail</param>
        protected virtual void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            // Only the overall index is passed on, because the view addresses thumbnails by effect
            // index.
            RaiseThumbnailReady(imageIndexOverall, img);
        }

        /// <summary>
        /// See description of ThumbnailReady event handler declaration.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="img"></param>
        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            // The handler is invoked only when at least one subscriber is attached.
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }

        #endregion
    }
}
