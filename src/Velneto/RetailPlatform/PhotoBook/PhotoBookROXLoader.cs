/*
 * Turns a ROX photo book description into a loaded retail PhotoBook object and estimates how much
 * work that loading takes. Both public methods find the ROX.PhotoBook through GetROXPhotoBook and
 * resolve it against the session data. They stop early when it is missing or already carries a
 * RetailObject. LoadFromROX then hands the resolved description to the object from the PhotoBook
 * property, which tests can replace.
 */
using System;
using System.Linq;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.PhotoBook
{
    public class PhotoBookROXLoader : IROXLoader
    {
        private LoggingHelper mLog = null;

        /// <summary>
        /// Creates the logger on first use and reuses it for later calls.
        /// </summary>
        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                    mLog = new LoggingHelper("PhotoBookROXLoader");

                return mLog;
            }
        }

        /// <summary>
        /// Counts one tick for the book and one per unassigned input image. If there is a page
        /// list, it adds one tick for the list, then per page one for a background image and one
        /// per compound input and input image. For example, 2 unassigned images and one page with a
        /// background and 3 input images give 1+2+1+1+3 = 8.
        /// </summary>
        public int LoadFromROXProgressTicks(object roxObject, ROX.SessionData sessionData)
        {
            var roxPhotoBook = GetROXPhotoBook(roxObject, sessionData);
            if (roxPhotoBook == null)
                return 0;

            var resolvedRoxPB = roxPhotoBook.Resolve(sessionData);
            if (resolvedRoxPB == null)
                return 0;

            // A resolved book that already has its retail object needs no loading, so no ticks are
            // counted for it.
            if (resolvedRoxPB.RetailObject != null)
                return 0;   // already done

            int progressTicks = 1;  // counting the actual PhotoBook

            if (resolvedRoxPB.UnassignedProductInputImage != null)
                progressTicks += resolvedRoxPB.UnassignedProductInputImage.Length;

            if (resolvedRoxPB.PhotoBookPage != null)
            {
                progressTicks++;

                foreach (var roxPage in resolvedRoxPB.PhotoBookPage)
                {
                    if (roxPage.BackgroundUserImage != null)
                        progressTicks++;

                    if (roxPage.ProductCompoundInput != null)
                        progressTicks += roxPage.ProductCompoundInput.Length;

                    if (roxPage.ProductInputImage != null)
                        progressTicks += roxPage.ProductInputImage.Length;
                }
            }

            return progressTicks;
        }

        public object LoadFromROX(ROX.Order order, object roxObject, ROX.SessionData sessionData, ITrackLoadProgress tracker, out bool hadError, bool throwException=false)
        {
            try
            {
                hadError = false;

                var roxPhotoBook = GetROXPhotoBook(roxObject, sessionData);
                if (roxPhotoBook == null)
                    return null;

                var resolvedRoxPB = roxPhotoBook.Resolve(sessionData);
                if (resolvedRoxPB == null)
                    return null;

                // Returns the existing retail object instead of loading it a second time.
                if (resolvedRoxPB.RetailObject != null)
                    return resolvedRoxPB.RetailObject;

                ILoadFromROXObject<ROX.PhotoBook> pb;
                try
                {
                    pb = PhotoBook;
                    pb.LoadFromROXObject(resolvedRoxPB, order, sessionData, tracker);
                    return pb;
                }
                catch (Exception e)
                {
                    // The inner handler logs with the LoadFromROXObject context and rethrows. The
                    // outer handler then logs again, sets hadError and decides whether to rethrow.
                    Log.LogErr("Exception from PhotoBook.LoadFromROXObject while in PhotoBookROXLoader.LoadFromROX: {0}", e.ToString());
                    throw e;
                }
            }
            catch (Exception e)
            {
                hadError = true;
                Log.LogErr("Exception while loading a PhotoBook in PhotoBookROXLoader.LoadFromROX: {0}", e.ToString());
                if (throwException)
                    throw e;
            }

            // Reached only after an error when throwException is false, with hadError set to true.
            return null;
        }

        /// <summary>
        /// With no roxObject, falls back to the first PhotoBook definition in the session. An
        /// OrderedItem supplies its PhotoBook, and any other type gives null.
        /// </summary>
        internal ROX.PhotoBook GetROXPhotoBook(object roxObject, ROX.SessionData sessionData)
        {
            ROX.PhotoBook roxPhotoBook = null;

            if (roxObject == null)
            {
                if (sessionData != null && sessionData.Session != null && sessionData.Session.PhotoBookDefinitions != null &&
                    sessionData.Session.PhotoBookDefinitions.Length > 0)
                    roxPhotoBook = sessionData.Session.PhotoBookDefinitions[0];
            }
            else if (roxObject is ROX.OrderedItem)
                roxPhotoBook = (roxObject as ROX.OrderedItem).PhotoBook;
            else if (roxObject is ROX.PhotoBook)
                roxPhotoBook = roxObject as ROX.PhotoBook;

            return roxPhotoBook;
        }

        internal ILoadFromROXObject<ROX.PhotoBook> PhotoBook
        {
            get
            {
                // Gives a new PhotoBook built with NGLULayoutSelector on every read, unless a
                // replacement has been set through the setter.
                if (mPhotoBookForUnitTesting == null)
                    return new PhotoBook( NGLULayoutSelector );

                return mPhotoBookForUnitTesting;
            }

            set
            {
                mPhotoBookForUnitTesting = value;
            }
        }
        ILoadFromROXObject<ROX.PhotoBook> mPhotoBookForUnitTesting = null;

        internal INGLULayoutSelector NGLULayoutSelector { get; set; }
    }
}
