using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Renders thumbnails of the renderables a supplier hands out, on a thread of its own, a window of pages
    /// at a time: the current page first, then the pages ahead, then the pages behind. Each thumbnail is
    /// announced by <see cref="OnImageReady"/> as it is rendered, and those of the current page already cached again
    /// when caching starts or the page changes; thumbnails that fall out of the window are dropped.
    /// </summary>
    public class ThumbnailCache : IThumbnailCache
    {
        /// <summary>
        /// Hands out the renderables whose thumbnails the cache holds.
        /// </summary>
        public interface ISupplyRenderables
        {
            /// <summary>How many renderables the supplier has.</summary>
            int Count { get; }

            /// <summary>The renderable at <paramref name="index"/>; null when it has no image.</summary>
            IRenderable GetRenderableImage(int index);
        }

        /// <summary>Raised for each thumbnail rendered.</summary>
        public delegate void ImageReadyHandler(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img);

        /// <summary>Raised when the number of caches that are caching changes.</summary>
        public delegate void ActiveCacheCountHandler(int activeThumbnailCacheCount);

        /// <summary>Raised (on the cache's thread) whenever a cache becomes active or goes idle.</summary>
        public static event ActiveCacheCountHandler OnActiveCacheCountChanged;

        private static readonly object sCountLock = new object();
        private static int sActiveCacheCount;

        private readonly object mLock = new object();
        private ISupplyRenderables mSupplier;
        private readonly uint mThumbnailSize;
        private int mPageSize;
        private int mFuturePages;
        private int mPastPages;
        private int mCurrPage;
        private int mFirstImage;
        private bool mPageMode = true;
        private int mSupplierCount = -1;
        private uint mRenderPriority;
        private Imaging.Common.ImageSize mSourceRes = Imaging.Common.ImageSize.Thumbnail;

        private readonly Dictionary<int, Image> mImages = new Dictionary<int, Image>();
        private readonly List<Image> mReserved = new List<Image>();
        private Thread mThread;
        private bool mCaching;
        private bool mActive;
        private bool mRendering;
        private bool mDisposed;
        private bool mAnnounce;
        private int mShiftCount;

        /// <summary>Raised when the cache becomes active.</summary>
        public event EventHandler OnBecomingActive;

        /// <summary>Raised when the cache goes idle.</summary>
        public event EventHandler OnGoingIdle;

        /// <summary>Raised as each thumbnail is rendered.</summary>
        public event ImageReadyHandler OnImageReady;

        /// <summary>
        /// Makes a cache of thumbnails no larger than <paramref name="thumbnailSize"/> pixels, <paramref name="pageSize"/>
        /// to a page, keeping <paramref name="futurePages"/> pages ahead of and <paramref name="pastPages"/> behind <paramref name="currPage"/>.
        /// </summary>
        /// <param name="renderPriority">Priority of the rendering thread; lower values give higher priority.</param>
        public ThumbnailCache(ISupplyRenderables supplier, uint thumbnailSize, int pageSize, int futurePages, int pastPages, int currPage, int renderPriority)
        {
            mSupplier = supplier;
            mThumbnailSize = thumbnailSize;
            mPageSize = Math.Max(1, pageSize);
            mFuturePages = Math.Max(0, futurePages);
            mPastPages = Math.Max(0, pastPages);
            mCurrPage = Math.Max(0, currPage);
            mRenderPriority = renderPriority < 0 ? 0 : (uint)renderPriority;
        }

        /// <summary>
        /// The form the simple passports' image selection makes it in: <paramref name="useRotation"/> false, the
        /// thumbnails drawn as the pictures stand (this cache turns none).
        /// </summary>
        public ThumbnailCache(ISupplyRenderables supplier, uint thumbnailSize, bool useRotation, int pageSize, int futurePages, int pastPages, int currPage, int renderPriority)
            : this(supplier, thumbnailSize, pageSize, futurePages, pastPages, currPage, renderPriority)
        {
        }

        /// <summary>A cache that starts at the first page and renders at the usual priority (1).</summary>
        public ThumbnailCache(ISupplyRenderables supplier, uint thumbnailSize, int pageSize, int futurePages, int pastPages)
            : this(supplier, thumbnailSize, pageSize, futurePages, pastPages, 0, 1)
        {
        }

        #region Window

        private int Count
        {
            get
            {
                if (mSupplierCount >= 0) return mSupplierCount;
                return mSupplier == null ? 0 : mSupplier.Count;
            }
        }

        private int WindowStart
        {
            get { return mPageMode ? mCurrPage * mPageSize : mFirstImage; }
        }

        /// <summary>The indexes to cache, in the order they are rendered: current page, pages ahead, pages behind.</summary>
        private List<int> WindowOrder()
        {
            int count = Count;
            int start = WindowStart;
            List<int> order = new List<int>();
            int end = Math.Min(count, start + mPageSize * (1 + mFuturePages));
            for (int i = Math.Max(0, start); i < end; i++) order.Add(i);
            int back = Math.Max(0, start - mPageSize * mPastPages);
            for (int i = Math.Min(start, count) - 1; i >= back; i--) order.Add(i);
            return order;
        }

        private void DropImage(int index)
        {
            Image img;
            if (mImages.TryGetValue(index, out img))
            {
                mImages.Remove(index);
                DisposeUnlessReserved(img);
            }
        }

        private void DisposeUnlessReserved(Image img)
        {
            if (img != null && !mReserved.Contains(img)) img.Dispose();
        }

        /// <summary>Drops the thumbnails outside the window.</summary>
        private void TrimToWindow()
        {
            HashSet<int> keep = new HashSet<int>(WindowOrder());
            foreach (int index in new List<int>(mImages.Keys))
            {
                if (!keep.Contains(index)) DropImage(index);
            }
        }

        private void Clear()
        {
            foreach (Image img in mImages.Values) DisposeUnlessReserved(img);
            mImages.Clear();
        }

        private void Wake()
        {
            lock (mLock)
            {
                Monitor.PulseAll(mLock);
            }
        }

        #endregion

        #region Caching thread

        /// <summary>Start the caching thread; caching begins at the current page (or FirstImage) and goes forward.</summary>
        public void StartCaching()
        {
            lock (mLock)
            {
                if (mDisposed) throw new ObjectDisposedException("ThumbnailCache");
                mCaching = true;
                mAnnounce = true;
                if (mThread == null)
                {
                    mThread = new Thread(CacheThread);
                    mThread.IsBackground = true;
                    mThread.Name = "ThumbnailCache";
                    mThread.Priority = mRenderPriority <= 1 ? ThreadPriority.Normal : ThreadPriority.BelowNormal;
                    mThread.Start();
                }
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>Stops caching; the thumbnail being rendered is finished first.</summary>
        public void StopCaching()
        {
            Thread thread;
            lock (mLock)
            {
                mCaching = false;
                thread = mThread;
                mThread = null;
                Monitor.PulseAll(mLock);
            }
            if (thread != null && thread != Thread.CurrentThread) thread.Join();
            SetActive(false);
        }

        /// <summary>Cache is either caching or is idle waiting for StartCaching to be called.</summary>
        public bool IsCaching
        {
            get { lock (mLock) { return mCaching; } }
        }

        private void CacheThread()
        {
            while (true)
            {
                int index = -1;
                int shifts = 0;
                bool goIdle = false;
                IRenderable renderable = null;
                List<KeyValuePair<int, Image>> shown = null;
                lock (mLock)
                {
                    while (true)
                    {
                        if (!mCaching || mThread != Thread.CurrentThread)
                        {
                            mRendering = false;
                            Monitor.PulseAll(mLock);
                            return;
                        }
                        TrimToWindow();
                        if (mAnnounce)
                        {
                            // the page shown again: its thumbnails already cached are announced too
                            mAnnounce = false;
                            shown = new List<KeyValuePair<int, Image>>();
                            foreach (KeyValuePair<int, Image> cached in mImages)
                                if (cached.Key >= WindowStart && cached.Key < WindowStart + mPageSize) shown.Add(cached);
                            break;
                        }
                        foreach (int i in WindowOrder())
                        {
                            if (!mImages.ContainsKey(i)) { index = i; break; }
                        }
                        if (index >= 0) break;
                        mRendering = false;
                        Monitor.PulseAll(mLock);
                        if (mActive) { goIdle = true; break; }
                        Monitor.Wait(mLock);
                    }
                    if (!goIdle && shown == null)
                    {
                        mRendering = true;
                        shifts = mShiftCount;
                        renderable = mSupplier == null ? null : mSupplier.GetRenderableImage(index);
                    }
                }
                if (shown != null)
                {
                    foreach (KeyValuePair<int, Image> cached in shown) RaiseImageReady(cached.Key, cached.Value);
                    continue;
                }
                if (goIdle)
                {
                    SetActive(false);
                    continue;
                }
                if (!mActive) SetActive(true);

                Image img = Render(renderable);

                bool stored = false;
                lock (mLock)
                {
                    if (mCaching && mThread == Thread.CurrentThread && shifts == mShiftCount && !mImages.ContainsKey(index) && index < Count)
                    {
                        mImages[index] = img;
                        stored = true;
                    }
                }
                if (stored) RaiseImageReady(index, img);
                else if (img != null) img.Dispose();
            }
        }

        /// <summary>
        /// The thumbnail of <paramref name="renderable"/>: one that supplies a chain (an image source, a product) is
        /// rendered by the render thread from the chain at the cache's source resolution; any other draws itself.
        /// </summary>
        private Image Render(IRenderable renderable)
        {
            if (renderable == null) return null;
            if (!renderable.SuppliesChain) return renderable.GetImage(mThumbnailSize);
            Image img;
            RenderThread.Queue.AddAndWait(new RenderRequest("ThumbnailCache", renderable, null, mThumbnailSize, mSourceRes, null, mRenderPriority), out img);
            return img;
        }

        private void RaiseImageReady(int index, Image img)
        {
            ImageReadyHandler handler = OnImageReady;
            if (handler != null) handler(index / mPageSize, index % mPageSize, index, img);
        }

        private void SetActive(bool active)
        {
            if (mActive == active) return;
            mActive = active;

            EventHandler handler = active ? OnBecomingActive : OnGoingIdle;
            if (handler != null) handler(this, EventArgs.Empty);

            int count;
            lock (sCountLock)
            {
                sActiveCacheCount += active ? 1 : -1;
                count = sActiveCacheCount;
            }
            ActiveCacheCountHandler countHandler = OnActiveCacheCountChanged;
            if (countHandler != null) countHandler(count);
        }

        /// <summary>Suspends the caller until the current and pending renders of the window are done (or caching stops).</summary>
        public void WaitForNextRenderToComplete()
        {
            lock (mLock)
            {
                while (mRendering || (mCaching && mThread != null && WindowOrder().Exists(i => !mImages.ContainsKey(i))))
                {
                    Monitor.Wait(mLock);
                }
            }
        }

        /// <summary>Priority of the rendering thread; lower values give higher priority.</summary>
        public uint RenderPriority
        {
            get { return mRenderPriority; }
            set { mRenderPriority = value; }
        }

        #endregion

        #region Pages

        /// <summary>Current page, when in page mode.</summary>
        public int CurrentPage
        {
            get { return mCurrPage; }
            set
            {
                lock (mLock)
                {
                    if (value < 0 || (value > 0 && value >= PageTotal))
                        throw new ArgumentOutOfRangeException("value", value, "ThumbnailCache.CurrentPage is outside the pages of the supplier");
                    mPageMode = true;
                    mCurrPage = value;
                    mAnnounce = true;
                    Monitor.PulseAll(mLock);
                }
            }
        }

        /// <summary>When not in page mode, the index of the first image of the cache. Setting it leaves page mode and re-caches from there.</summary>
        public int FirstImage
        {
            get { return mFirstImage; }
            set
            {
                lock (mLock)
                {
                    mPageMode = false;
                    mFirstImage = Math.Max(0, value);
                    Clear();
                    Monitor.PulseAll(mLock);
                }
            }
        }

        /// <summary>Changes the page layout; the cached thumbnails are kept where they are still in the window.</summary>
        public void SetPageSize(int newPageSize, int newFuturePages, int newPastPages, int newCurrPage)
        {
            lock (mLock)
            {
                mPageSize = Math.Max(1, newPageSize);
                mFuturePages = Math.Max(0, newFuturePages);
                mPastPages = Math.Max(0, newPastPages);
                mCurrPage = Math.Max(0, newCurrPage);
                mPageMode = true;
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>The data is cached a page at a time (CurrentPage), rather than from FirstImage.</summary>
        public bool PageMode { get { return mPageMode; } }

        /// <summary>The number of thumbnails to a page.</summary>
        public int PageSize { get { return mPageSize; } }

        /// <summary>The number of pages of the supplied data.</summary>
        public int PageTotal
        {
            get { return (Count + mPageSize - 1) / mPageSize; }
        }

        /// <summary>The index of the first image of the page behind us.</summary>
        public int PageBack
        {
            get { return Math.Max(0, WindowStart - mPageSize); }
        }

        /// <summary>The index of the first image of the page ahead of us.</summary>
        public int PageForward
        {
            get { return WindowStart + mPageSize; }
        }

        /// <summary>How many suppliers this cache contains; setting it re-caches them all.</summary>
        public int SupplierCount
        {
            set
            {
                lock (mLock)
                {
                    mSupplierCount = value;
                    Clear();
                    Monitor.PulseAll(mLock);
                }
            }
        }

        /// <summary>The resolution of the sources the thumbnails are rendered from.</summary>
        public Imaging.Common.ImageSize SourceRes
        {
            get { return mSourceRes; }
            set { mSourceRes = value; }
        }

        #endregion

        #region Images

        /// <summary>
        /// The thumbnail at <paramref name="imageIndexWithinCurrPage"/> of the current page. One not cached is rendered
        /// now when the cache is not running; when it is running, it is announced by OnImageReady once rendered.
        /// </summary>
        public bool GetImage(int imageIndexWithinCurrPage, out Image img)
        {
            int index = WindowStart + imageIndexWithinCurrPage;
            IRenderable renderable;
            lock (mLock)
            {
                if (mImages.TryGetValue(index, out img) && img != null) return true;
                if (mCaching)
                {
                    Monitor.PulseAll(mLock);
                    return false;
                }
                if (mSupplier == null || index < 0 || index >= Count) return false;
                renderable = mSupplier.GetRenderableImage(index);
            }
            img = Render(renderable);
            if (img == null) return false;
            lock (mLock)
            {
                Image old;
                if (mImages.TryGetValue(index, out old)) DisposeUnlessReserved(old);
                mImages[index] = img;
            }
            return true;
        }

        /// <summary>Keeps <paramref name="img"/> alive when the cache drops it, until <see cref="Unreserve"/>.</summary>
        public void Reserve(Image img)
        {
            lock (mLock)
            {
                if (img != null) mReserved.Add(img);
            }
        }

        /// <summary>Ends a <see cref="Reserve"/>; an image the cache no longer holds is disposed.</summary>
        public ThumbnailCache Unreserve(Image img)
        {
            lock (mLock)
            {
                if (img != null && mReserved.Remove(img) && !mReserved.Contains(img) && !mImages.ContainsValue(img))
                    img.Dispose();
            }
            return this;
        }

        /// <summary>An image was inserted into the supplier at <paramref name="index"/>: the thumbnails after it move up one.</summary>
        public void InsertImage(int index)
        {
            lock (mLock)
            {
                List<int> keys = new List<int>(mImages.Keys);
                keys.Sort();
                keys.Reverse();
                foreach (int key in keys)
                {
                    if (key < index) continue;
                    Image img = mImages[key];
                    mImages.Remove(key);
                    mImages[key + 1] = img;
                }
                mShiftCount++;
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>An image was inserted into the supplier at <paramref name="imageIndex"/> of <paramref name="pageIndex"/>.</summary>
        public void InsertImage(int pageIndex, int imageIndex)
        {
            InsertImage(pageIndex * mPageSize + imageIndex);
        }

        /// <summary>The image at <paramref name="index"/> was removed from the supplier: its thumbnail goes, those after it move down one.</summary>
        public void RemoveImage(int index)
        {
            lock (mLock)
            {
                DropImage(index);
                List<int> keys = new List<int>(mImages.Keys);
                keys.Sort();
                foreach (int key in keys)
                {
                    if (key <= index) continue;
                    Image img = mImages[key];
                    mImages.Remove(key);
                    mImages[key - 1] = img;
                }
                mShiftCount++;
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>The image at <paramref name="imageIndex"/> of <paramref name="pageIndex"/> was removed from the supplier.</summary>
        public void RemoveImage(int pageIndex, int imageIndex)
        {
            RemoveImage(pageIndex * mPageSize + imageIndex);
        }

        /// <summary>Drops the thumbnail at <paramref name="index"/> so that it is rendered again.</summary>
        public void FlushImage(int index)
        {
            lock (mLock)
            {
                DropImage(index);
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>Drops the thumbnail at <paramref name="imageIndex"/> of <paramref name="pageIndex"/> so that it is rendered again.</summary>
        public void FlushImage(int pageIndex, int imageIndex)
        {
            FlushImage(pageIndex * mPageSize + imageIndex);
        }

        /// <summary>Drops the thumbnails of <paramref name="pageIndex"/> so that they are rendered again.</summary>
        public void FlushPage(int pageIndex)
        {
            lock (mLock)
            {
                for (int i = 0; i < mPageSize; i++) DropImage(pageIndex * mPageSize + i);
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>Stops the rendering and flushes the cache.</summary>
        public void FlushCache()
        {
            StopCaching();
            lock (mLock)
            {
                Clear();
            }
        }

        /// <summary>Frees the cached images and lets go of the supplier; the cache is not to be used afterwards.</summary>
        public void Dispose()
        {
            FlushCache();
            lock (mLock)
            {
                mDisposed = true;
                mSupplier = null;
                mReserved.Clear();
            }
        }

        /// <summary>One line on the state of the cache, for the log.</summary>
        public string GetSummary()
        {
            lock (mLock)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("ThumbnailCache: {0} of {1} cached, {2}, page size {3} (+{4}/-{5} pages), {6}",
                    mImages.Count, Count, mPageMode ? "page " + mCurrPage : "first image " + mFirstImage,
                    mPageSize, mFuturePages, mPastPages, mCaching ? "caching" : "idle");
                return sb.ToString();
            }
        }

        #endregion
    }
}
