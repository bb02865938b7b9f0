/*
 * Wraps the three content-service calls, GetGroups, GetContent and GetAssets, in one shared retry
 * loop. Each public method converts its arguments with ContentAccessorHelpers and passes a lambda
 * to Call, which gets a new client from the factory on every try.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The content accessor's calls of the content service: the accessor's language, filters, groupings and
    /// resolution are converted to the service's, each call is retried after a communication failure
    /// (ContentAccessor\CommunicationFailureRetries) and any other failure is raised as a ContentAccessorException.
    /// </summary>
    internal class ContentServiceWrapper : ServiceWrapperBase, IContentServiceWrapper
    {
        private readonly IContentServiceClientFactory mClientFactory;

        public ContentServiceWrapper()
            : this(new ContentServiceClientFactory())
        {
        }

        /// <summary>
        /// The parameterless constructor passes a ContentServiceClientFactory; any other factory
        /// can be supplied here.
        /// </summary>
        public ContentServiceWrapper(IContentServiceClientFactory clientFactory)
        {
            mClientFactory = clientFactory;
        }

        public GetGroupsResponse GetGroups(string submitterId, string language, List<IFilterCondition> filters, ContentGroupingType[] groupsToGet)
        {
            return Call("ContentService.GetGroups", client => client.GetGroups(submitterId,
                ContentAccessorHelpers.Convert(language), ContentAccessorHelpers.Convert(filters), ContentAccessorHelpers.Convert(groupsToGet)));
        }

        public GetContentResponse GetContent(string submitterId, string language, List<IFilterCondition> filters, int startingOffset, int numberToReturn)
        {
            return Call("ContentService.GetContent", client => client.GetContent(submitterId,
                ContentAccessorHelpers.Convert(language), ContentAccessorHelpers.Convert(filters), startingOffset, numberToReturn));
        }

        public GetAssetsResponse GetAssets(string submitterId, string language, string contentId, CreativeResolution res)
        {
            return Call("ContentService.GetAssets", client => client.GetAssets(submitterId,
                ContentAccessorHelpers.Convert(language), contentId, ContentAccessorHelpers.Convert(res)));
        }

        private T Call<T>(string callDescription, Func<IContentServiceClient, T> call)
        {
            // The loop has no bound of its own: it ends by returning a result or by
            // HandleException throwing, and tryNumber tells HandleException which try failed.
            for (int tryNumber = 1; ; ++tryNumber)
            {
                IContentServiceClient client = null;
                try
                {
                    // A new client is made on every try, so a faulted channel from an earlier try
                    // is never reused.
                    client = mClientFactory.NewContentServiceClient();
                    T result = call(client);
                    // Close sits inside the try, so a failure while closing also aborts the
                    // channel and goes through HandleException, which may repeat the whole call.
                    client.Close();
                    return result;
                }
                catch (Exception ex)
                {
                    ICommunicationObject channel = client as ICommunicationObject;
                    // Abort shuts the channel down without a graceful close, which a faulted WCF
                    // channel cannot complete; a client that was never created, or that is not an
                    // ICommunicationObject, is skipped.
                    if (channel != null)
                        channel.Abort();
                    HandleException(ex, tryNumber, callDescription);   // returns to retry, else throws
                }
            }
        }
    }
}
