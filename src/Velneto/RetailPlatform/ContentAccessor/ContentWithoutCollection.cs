/*
 * Describes a content item built from a ContentInfo without a collection, keeping its own language
 * and submitter id, and starts creative retrieval through GetCreativesImpl.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public class ContentWithoutCollection : Content
    {
        private string mLanguage;

        /// <summary>
        /// Passes null as the base's first argument, so language and submitter are stored here.
        /// </summary>
        public ContentWithoutCollection(ContentInfo contentInfo, string submitterId, string language) : base(null, contentInfo)
        {
            mLanguage = language;
            SubmitterId = submitterId;
        }

        public override string Language { get { return mLanguage; } }
        public string SubmitterId { get; internal set; }

        /// <summary>
        /// Created on first use and then reused, so all GetCreatives calls on this instance share
        /// one jar.
        /// </summary>
        private CookieJar GetCreativesCookies
        {
            get
            {
                if (mGetCreativesCookies == null)
                {
                    mGetCreativesCookies = new CookieJar();
                }
                return mGetCreativesCookies;
            }
        }

        public override void GetCreatives(string cookie, object clientData, string localFolder, CreativeResolution resolution, Action<string, object, ContentAccessorError, ICreative[]> callback)
        {
            GetCreativesCookies.AddRef(cookie);   // may throw   
            // The cookie is registered before the worker starts. The worker gets the same jar and
            // reports results through callback.
            var getImpl = new GetCreativesImpl(SubmitterId, Language, cookie, GetCreativesCookies, clientData, Id, localFolder, resolution, Usage, callback);
            getImpl.Start();
        }
    }
}
