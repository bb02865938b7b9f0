using System;
using System.Collections.Generic;
using Velneto.PM.ContentInteractor;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Tells whether a product's content is royalty based (its RoyaltyBasedLookupID, ISupplyContentVendorInfo): the
    /// content service's information of that content says whether it bears a royalty. Each ID is asked once; an ID
    /// the service cannot answer counts as not royalty based and is asked again next time.
    /// </summary>
    public sealed class RoyaltyBasedContentHelper
    {
        private static readonly RoyaltyBasedContentHelper _instance = new RoyaltyBasedContentHelper();
        private static readonly LoggingHelper _log = new LoggingHelper("RoyaltyBasedContentHelper");

        private readonly Dictionary<string, bool> _known = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        private RoyaltyBasedContentHelper()
        {
        }

        public static RoyaltyBasedContentHelper Instance
        {
            get { return _instance; }
        }

        public bool IsRoyaltyBased(string royaltyBasedLookupID)
        {
            if (string.IsNullOrEmpty(royaltyBasedLookupID))
                return false;

            lock (_known)
            {
                bool known;
                if (_known.TryGetValue(royaltyBasedLookupID, out known))
                    return known;
            }

            try
            {
                var info = new ContentAccess().GetContentInfo(royaltyBasedLookupID);
                if (info == null)
                    return false;
                bool royaltyBased = info != null && info.BearsRoyalty;
                lock (_known)
                {
                    _known[royaltyBasedLookupID] = royaltyBased;
                }
                return royaltyBased;
            }
            catch (Exception e)
            {
                _log.LogErr("Could not learn whether content " + royaltyBasedLookupID + " is royalty based: " + e.Message);
                return false;
            }
        }
    }
}
