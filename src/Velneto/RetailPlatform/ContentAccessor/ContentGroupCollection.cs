/*
 * Models the groupings the content service answers. FilterCondition pairs a grouping type with a
 * group id. ContentGroupCollection holds the groups of one response, together with the language,
 * filters and content count that were asked for. ContentGroup is one group: it reads its language
 * and filters from its collection and can make a FilterCondition that narrows later requests to
 * itself. It loads its glyph from GlyphURL, either directly through GetImage or on the thread pool
 * through GetGlyph, with a cookie jar for cancellation. GroupGlyphSupplier hands a thumbnail cache
 * the glyphs of the groups that have them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using static Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// A filter of the content: a grouping and the id of one of its groups.
    /// </summary>
    public class FilterCondition : IFilterCondition
    {
        public FilterCondition(ContentGroupingType groupingType, string id)
        {
            GroupingType = groupingType;
            Id = id;
        }

        public ContentGroupingType GroupingType { get; private set; }

        public string Id { get; private set; }
    }

    /// <summary>
    /// The groups of the content the content service answered for the accessor's filters (GetGrouping): each group
    /// with its name, glyph and content count, and the number of content items that the filters select.
    /// </summary>
    internal class ContentGroupCollection : IContentGroupCollection
    {
        private readonly List<IContentGroup> mGroups = new List<IContentGroup>();

        public ContentGroupCollection(string language, GroupInfo[] groups, int contentCount, List<IFilterCondition> filters)
        {
            Language = language;
            ContentCount = contentCount;
            // Copied, so changes to the caller's list do not reach this collection or its groups.
            Filters = filters == null ? new List<IFilterCondition>() : new List<IFilterCondition>(filters);
            List<ContentGroupingType> groupingTypes = new List<ContentGroupingType>();
            if (groups != null)
            {
                foreach (GroupInfo group in groups)
                {
                    // Null entries are skipped, so Count can be less than the length of the
                    // response's array.
                    if (group == null)
                        continue;
                    ContentGroup contentGroup = new ContentGroup(this, group);
                    mGroups.Add(contentGroup);
                    // GroupingTypes lists each type once, in the order it first appears among the
                    // groups.
                    if (!groupingTypes.Contains(contentGroup.Type))
                        groupingTypes.Add(contentGroup.Type);
                }
            }
            GroupingTypes = groupingTypes.ToArray();
        }

        public string Language { get; private set; }

        public List<IFilterCondition> Filters { get; private set; }

        public ContentGroupingType[] GroupingTypes { get; private set; }

        public int ContentCount { get; private set; }

        public int Count
        {
            get { return mGroups.Count; }
        }

        public IContentGroup this[int index]
        {
            get { return mGroups[index]; }
        }

        /// <summary>Hands out the groups' glyphs to a thumbnail cache.</summary>
        public ISupplyRenderables NewRenderableSupplier()
        {
            // The supplier gets an array copy of the groups as they are at this call.
            return new GroupGlyphSupplier(mGroups.ToArray());
        }

        public IEnumerator<IContentGroup> GetEnumerator()
        {
            return mGroups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class GroupGlyphSupplier : ISupplyRenderables
        {
            private readonly IContentGroup[] mGroups;

            public GroupGlyphSupplier(IContentGroup[] groups)
            {
                mGroups = groups;
            }

            public int Count
            {
                get { return mGroups.Length; }
            }

            public IRenderable GetRenderableImage(int index)
            {
                ContentGroup group = mGroups[index] as ContentGroup;
                // Groups without a glyph give null, so the cache has nothing to render for them.
                return (group != null && group.HasGlyph) ? group : null;
            }
        }
    }

    /// <summary>
    /// A group of the content (a usage, class, vendor, design...): its name in the accessor's language, its glyph and
    /// how many content items it holds; its filter condition narrows the accessor to it.
    /// </summary>
    internal class ContentGroup : IContentGroup, IRenderable
    {
        private readonly ContentGroupCollection mMyCollection;
        /// <summary>
        /// Created eagerly, one per group, whereas Content creates its jars on first use.
        /// </summary>
        private readonly CookieJar mGetGlyphCookies = new CookieJar();

        public ContentGroup(ContentGroupCollection myCollection, GroupInfo group)
        {
            mMyCollection = myCollection;
            // The service's grouping is mapped to a ContentGroupingType by
            // ContentAccessorHelpers.Convert.
            Type = ContentAccessorHelpers.Convert(group.Grouping);
            Id = group.Id;
            Name = group.LocalizedName;
            GlyphURL = group.GlyphURL;
            ContentCount = group.ContentCount;
        }

        public string Language
        {
            get { return mMyCollection.Language; }
        }

        public List<IFilterCondition> Filters
        {
            get { return mMyCollection.Filters; }
        }

        public ContentGroupingType Type { get; private set; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string GlyphURL { get; private set; }

        public bool HasGlyph
        {
            // An empty URL counts as no glyph, as it does in Content.
            get { return !string.IsNullOrEmpty(GlyphURL); }
        }

        public int ContentCount { get; private set; }

        /// <summary>
        /// Returns a new condition with this group's type and id, to add to the filters of a later
        /// request.
        /// </summary>
        public IFilterCondition NewFilterCondition()
        {
            return new FilterCondition(Type, Id);
        }

        public void GetGlyph(string cookie, object clientData, Action<string, object, ContentAccessorError, Image> callback)
        {
            // Added before queuing, so a cancel issued before the worker runs is seen at Release.
            mGetGlyphCookies.AddRef(cookie);
            ThreadPool.QueueUserWorkItem(x =>
            {
                // The glyph is null when there is no URL or when the helper returns no image.
                Image glyph = HasGlyph ? ContentAccessorHelpers.GetImage(GlyphURL) : null;
                bool canceled;
                mGetGlyphCookies.Release(cookie, out canceled);
                // A canceled request never calls back, and the glyph it loaded is disposed here.
                if (canceled)
                {
                    if (glyph != null)
                        glyph.Dispose();
                    return;
                }
                if (callback != null)
                {
                    // MISSING_ASSET reports that no glyph was loaded; exceptions from the callback
                    // are swallowed.
                    try { callback(cookie, clientData, glyph == null ? ContentAccessorError.MISSING_ASSET : ContentAccessorError.SUCCESS, glyph); }
                    catch { }
                }
            });
        }

        public void CancelGetGlyph(string cookie)
        {
            mGetGlyphCookies.Cancel(cookie);
        }

        // The group's glyph is its thumbnail (as Content's): no transform chain.
        public Image GetImage(uint maxSize)
        {
            // Loads on the caller's thread and ignores maxSize; the caller owns the returned
            // image.
            return HasGlyph ? ContentAccessorHelpers.GetImage(GlyphURL) : null;
        }

        public bool SuppliesChain
        {
            get { return false; }
        }

        public Velneto.RetailPlatform.Imaging.Transforms.ITransform GetChain(string colorSpace, Velneto.RetailPlatform.Imaging.Common.ImageSize res, string editExclusions)
        {
            return null;
        }
    }
}
