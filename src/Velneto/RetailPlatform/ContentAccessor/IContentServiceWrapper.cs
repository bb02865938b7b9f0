/*
 * Declares three content service calls, each taking a submitter id and a language. One fetches
 * groups of the requested grouping types under filter conditions. One fetches a window of content
 * from a starting offset. One fetches the assets of one content id at a given resolution.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IContentServiceWrapper
    {
        GetGroupsResponse GetGroups
        (
            String submitterId,
            String language,
            List<IFilterCondition> filters,
            ContentGroupingType[] groupsToGet
        );

        GetContentResponse GetContent (
            String submitterId,
            String language,
            List<IFilterCondition> filters,
            Int32 startingOffset,
            Int32 numberToReturn
        );

        GetAssetsResponse GetAssets (
            String submitterId,
            String language,
            String contentId,
            CreativeResolution res
        );
    }
}
