/*
 * Holds the content items the content service answered for one set of filters, indexed by
 * position, and keeps the thumbnail caches linked to it informed. Update merges each
 * GetContentResponse into the list under a lock. It grows the list with placeholder items where
 * nothing was fetched, and replaces items at positions where the response supplies data. After
 * leaving the lock, it tells the linked caches which positions were inserted and which were
 * replaced. ContentSupplier exposes the collection to thumbnail caches, and
 * ContentCollectionFactory builds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using static Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The content the content service answered for the accessor's filters (GetContent). It holds a place for each
    /// item the service has available: the items fetched so far, and placeholders for the others until a later
    /// GetContent appended to the collection fetches them. The thumbnail caches linked to it hear of each change.
    /// </summary>
    internal class ContentCollection : IContentCollection, IContentCollectionUpdate
    {
        private readonly List<IContent> mContent = new List<IContent>();
        private readonly List<ThumbnailCache> mCaches = new List<ThumbnailCache>();
        private readonly object mLock = new object();

        public ContentCollection(IContentAccessor contentAccessor, string submitterId, string language,
            GetContentResponse contentData, List<IFilterCondition> filters)
        {
            ContentAccessor = contentAccessor;
            SubmitterId = submitterId;
            Language = language;
            // The filters are copied, so later changes to the caller's list do not alter the
            // collection.
            Filters = filters == null ? new List<IFilterCondition>() : new List<IFilterCondition>(filters);
            // No cache is linked yet, so this first Update notifies nobody.
            Update(contentData);
        }

        public IContentAccessor ContentAccessor { get; private set; }

        public string SubmitterId { get; private set; }

        public string Language { get; private set; }

        public List<IFilterCondition> Filters { get; private set; }

        public int Count
        {
            get { lock (mLock) return mContent.Count; }
        }

        public IContent this[int index]
        {
            get { lock (mLock) return mContent[index]; }
        }

        /// <summary>
        /// Puts the fetched items in their places (from the response's starting index), with placeholders up to
        /// the number of items available. False when the response holds nothing.
        /// </summary>
        public bool Update(GetContentResponse contentResponse)
        {
            if (contentResponse == null)
                return false;
            List<int> inserted = new List<int>();
            List<int> replaced = new List<int>();
            List<ThumbnailCache> caches;
            lock (mLock)
            {
                ContentInfo[] content = contentResponse.Content ?? new ContentInfo[0];
                // A negative starting index is treated as 0.
                int start = Math.Max(0, contentResponse.StartingIndex);
                // Example: StartingIndex 2, three items and AvailableContentCount 10 give size 10;
                // on an empty list this inserts indices 0 to 9, with 2 to 4 built from data and
                // the rest as placeholders. A later response at index 5 with three items then
                // replaces 5 to 7.
                int size = Math.Max(contentResponse.AvailableContentCount, start + content.Length);
                for (int index = 0; index < size; ++index)
                {
                    // Indices outside the response's slice give null, which leaves an existing
                    // item untouched but adds a placeholder at a new position.
                    ContentInfo info = index >= start && index - start < content.Length ? content[index - start] : null;
                    if (index >= mContent.Count)
                    {
                        inserted.Add(index);
                        mContent.Add(new Content(this, info));     // null: a placeholder until it is fetched
                    }
                    else if (info != null)
                    {
                        // A position is replaced whenever the response has data for it, whether
                        // the old item was a placeholder or had already been fetched.
                        replaced.Add(index);
                        mContent[index] = new Content(this, info);
                    }
                }
                // The caches are copied so they can be notified without holding mLock.
                caches = new List<ThumbnailCache>(mCaches);
            }
            foreach (ThumbnailCache cache in caches)
            {
                // New positions are inserted into each cache, and replaced ones are flushed so the
                // cache reloads their thumbnails.
                foreach (int index in inserted)
                    cache.InsertImage(index);
                foreach (int index in replaced)
                    cache.FlushImage(index);
            }
            // False when nothing changed, for example an empty slice over positions already
            // present; the list never shrinks, so a smaller AvailableContentCount leaves trailing
            // items in place.
            return inserted.Count > 0 || replaced.Count > 0;
        }

        /// <summary>Hands out the items (their glyphs) to a thumbnail cache.</summary>
        public ISupplyRenderables NewRenderableSupplier()
        {
            return new ContentSupplier(this);
        }

        public void LinkThumbnailCache(ThumbnailCache cache)
        {
            lock (mLock)
            {
                // Null and duplicate caches are ignored.
                if (cache != null && !mCaches.Contains(cache))
                    mCaches.Add(cache);
            }
        }

        public bool UnlinkThumbnailCache(ThumbnailCache cache)
        {
            lock (mLock)
                return mCaches.Remove(cache);
        }

        public IEnumerator<IContent> GetEnumerator()
        {
            List<IContent> content;
            // Enumerates a copy, so Update may run while a caller enumerates.
            lock (mLock)
                content = new List<IContent>(mContent);
            return content.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class ContentSupplier : ISupplyRenderables
        {
            private readonly ContentCollection mCollection;

            public ContentSupplier(ContentCollection collection)
            {
                mCollection = collection;
            }

            public int Count
            {
                get { return mCollection.Count; }
            }

            public IRenderable GetRenderableImage(int index)
            {
                // Content implements IRenderable, so this yields the item or placeholder itself;
                // an index at or past Count gives null.
                return index < mCollection.Count ? mCollection[index] as IRenderable : null;
            }
        }
    }

    internal class ContentCollectionFactory : IContentCollectionFactory
    {
        public IContentCollection NewCollection(IContentAccessor contentAccessor, string submitterId, string language,
            GetContentResponse contentData, List<IFilterCondition> filters)
        {
            return new ContentCollection(contentAccessor, submitterId, language, contentData, filters);
        }
    }
}
