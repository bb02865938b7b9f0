/*
 * Implements IConsumeJson by passing a JSON file name to a new ContentPopularityMassager, which
 * applies new content priorities from that file.
 */
using System;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    public class ContentSortingHelper : IConsumeJson
    {
        private LoggingHelper _log = new LoggingHelper("ContentSortingHelper");

        public ContentSortingHelper()
        {
        }

        public void DoWork(string jsonFilename)
        {
            try
            {
                ContentPopularityMassager massager = new ContentPopularityMassager();
                massager.NewContentPriorites(jsonFilename);
            }
            catch (Exception ex)
            {
                // Exceptions from the massager are logged with the file name and are not rethrown,
                // so the caller is not told that processing failed.
                _log.LogErr("Exception occured while calling the ContentPopularityMassager to process a new json file: {0}. {1}", jsonFilename, ex.ToString());
            }
        }
    }
}
