using System;
using System.Threading;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ContentInteractor
{
    /// <summary>
    /// The kiosk's access to the content service (designs, their groups and assets): each call opens a client of the
    /// service at the configured address (ContentServiceClient\ContentServiceAddress), asks as the kiosk's submitter in the
    /// kiosk's language, and closes it.
    /// </summary>
    [CLSCompliant(false)]
    public class ContentAccess
    {
        public const string SubmitterId = "KPK";

        private static LoggingHelper _log = new LoggingHelper("ContentAccess");

        /// <summary>The language the kiosk shows (the current UI culture), unknown (no language filter) if the
        /// service has no such language.</summary>
        public Language Language
        {
            get
            {
                Language language;
                string name = Thread.CurrentThread.CurrentUICulture.Name.Replace('-', '_');
                return Enum.TryParse(name, out language) ? language : Language.unknown;
            }
        }

        /// <summary>The designs of the filters from startIndex on, at most count of them; searchComplete tells
        /// whether no design of the filters is left after those.</summary>
        public GetContentResponse GetContentDesigns(Filter[] filters, int startIndex, int count, out bool searchComplete)
        {
            GetContentResponse response = Call(client => client.GetContent(SubmitterId, Language, filters, startIndex, count));
            int returned = response.Content == null ? 0 : response.Content.Length;
            searchComplete = startIndex + returned >= response.AvailableContentCount;
            return response;
        }

        /// <summary>The groups of the given groupings that the designs of the filters fall in.</summary>
        public GetGroupsResponse GetGroups(Filter[] filters, GroupingType[] groupings)
        {
            return Call(client => client.GetGroups(SubmitterId, Language, filters, groupings));
        }

        public ContentInfo GetContentInfo(string contentId)
        {
            return Call(client => client.GetContentInfo(SubmitterId, Language, contentId));
        }

        /// <summary>The client's model of a content for the usage (a theme, a calendar theme...: ContentServiceClient's
        /// GetContentInfo), in the kiosk's language; productId is the product the content is loaded for.</summary>
        public Velneto.RetailPlatform.ContentServiceClient.IContentInfo GetContentInfo(string submitterId, string contentId, string usage, string productId)
        {
            Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient client = new Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient();
            try
            {
                return client.GetContentInfo(submitterId, Language, contentId, usage);
            }
            finally
            {
                client.Close();
            }
        }

        public Velneto.RetailPlatform.ContentServiceClient.IContentInfo GetContentInfo(string contentId, string usage, string productId)
        {
            return GetContentInfo(SubmitterId, contentId, usage, productId);
        }

        public GetAssetsResponse GetAssets(string submitterId, string contentId, Resolution resolution)
        {
            return GetAssets(submitterId, Language, contentId, resolution);
        }

        public GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution resolution)
        {
            return Call(client => client.GetAssets(submitterId, language, contentId, resolution));
        }

        private static T Call<T>(Func<ContentServiceClient, T> call)
        {
            ContentServiceClient client = new ContentServiceClient();
            try
            {
                T result = call(client);
                client.Close();
                return result;
            }
            catch (Exception e)
            {
                _log.LogErr("Content service call failed: " + e.Message);
                client.Abort();
                throw;
            }
        }
    }
}
