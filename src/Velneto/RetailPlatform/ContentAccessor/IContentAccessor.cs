using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The content service as the kiosk asks it (ContentAccessor): the groupings and the content of a submitter in a
    /// language, narrowed by filters, each answered through a callback and cancelled by its cookie.
    /// </summary>
    public interface IContentAccessor
    {
        String SubmitterId { get; set; }
        String Language { get; set; }
        List<IFilterCondition> Filters { get; }

        void GetGrouping(String cookie, Object clientData,
                         Action<String, Object, ContentAccessorError, IContentGroupCollection> callback,
                         params ContentGroupingType[] groupBy);

        void CancelGetGrouping(String cookie);

        void GetContent(String cookie, Object clientData, IContentCollection collectionToAppendTo,
                        Int32 startingIndex, Int32 maxItemsToReturn,
                        Action<String, Object, ContentAccessorError, IContentCollection> callback);

        void CancelGetContent(String cookie);
    }
}
