/*
 * Declares a read-only, indexable, enumerable collection of content items tied to a submitter,
 * language and filter list, plus internal contracts for building one from a GetContentResponse and
 * refreshing it from a later response. Callers can also link thumbnail caches to the collection
 * and unlink them again.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using static Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;


namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IContentCollection : IEnumerable<IContent>
    {
        String SubmitterId { get; }
        String Language { get; }
        List<IFilterCondition> Filters { get; }

        Int32 Count { get; }


        IContent this[Int32 index] { get; }

        ISupplyRenderables NewRenderableSupplier();
            
		 /// <summary>
		 /// The paired UnlinkThumbnailCache returns a Boolean, while linking returns nothing.
		 /// </summary>
		 void LinkThumbnailCache(ThumbnailCache cache);

        bool UnlinkThumbnailCache(ThumbnailCache cache);
    }

    internal interface IContentCollectionFactory
    {
        /// <summary>
        /// The collection is built from the raw service response and also receives the accessor,
        /// submitter, language and filters behind that request.
        /// </summary>
        IContentCollection NewCollection(IContentAccessor contentAccessor,
                                         String submitterId, 
                                         String language,
                                         GetContentResponse contentData,
                                         List<IFilterCondition> filters);
    }

    internal interface IContentCollectionUpdate
    {
        /// <summary>
        /// Applies a later service response to a collection that already exists, rather than
        /// creating a new one.
        /// </summary>
        Boolean Update(GetContentResponse contentResponse);
    }

}
