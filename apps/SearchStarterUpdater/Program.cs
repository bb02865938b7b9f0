using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using ContentServiceClient = Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient;
using ContentSearchStarter = Velneto.RetailPlatform.BusinessObjects.ContentSearchStarter;

namespace SearchStarterUpdater
{
    class Program
    {
        private enum UpdateMode
        {
            ALL,
            CONTENT_RETURNED_AUDIT,
            SORT_ORDER_AND_ENABLEMENT_IN_CATGS,
            RETRIEVE_SEARCH_STARTERS,
            SCHEDULE_SEARCH_STARTERS,
            FORCE_ALL
        }

        private static ILoggingHelper _log = new LoggingHelper("SearchStarterUpdater");


        static int Main(string[] args)
        {
            _log.LogInfo("Program started...");

            List<UpdateMode> modesToPerform = new List<UpdateMode>();

            bool invalidArgsFound = false;

            //  Command line parameter to use...
            if (args.Length > 0)
            {
                foreach (string arg in args)
                {
                    if ((arg == "-c") || (arg == "-C"))
                    {
                        modesToPerform.Add(UpdateMode.CONTENT_RETURNED_AUDIT);
                    }
                    else if ((arg == "-s") || (arg == "-S"))
                    {
                        modesToPerform.Add(UpdateMode.SORT_ORDER_AND_ENABLEMENT_IN_CATGS);
                    }
                    else if ((arg == "-r") || (arg == "-R"))
                    {
                        modesToPerform.Add(UpdateMode.RETRIEVE_SEARCH_STARTERS);
                    }
                    else if ((arg == "-e") || (arg == "-E"))
                    {
                        modesToPerform.Add(UpdateMode.SCHEDULE_SEARCH_STARTERS);
                    }
                    else if ((arg == "-f") || (arg == "-F"))
                    {
                        modesToPerform.Add(UpdateMode.FORCE_ALL);
                    }
                    else
                    {
                        invalidArgsFound = true;
                        break;
                    }
                }
            }
            else
            {
                //   No command line switches, do everything
                modesToPerform.Add(UpdateMode.ALL);
            }

            if (invalidArgsFound)
            {
                Console.WriteLine("Usage: {0} [-c]|[-r]|[-s]", System.IO.Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]));
                Console.WriteLine("-c : Perform search starter audit to disable those returning no content");
                Console.WriteLine("-r : Retrieve search starters from web service.  Only downloads if a new version is available.");
                Console.WriteLine("-s : Perform updates of search starter sort order and enablement within their categories");
                Console.WriteLine("-e : Perform updates of scheduled search starters");
                Console.WriteLine("-f : Perform default operations ( -r -c -s ) but force retrieval of search starters from web service. Bypasses search starter versioning checks.");
                Console.WriteLine("No parameters : Perform default operations. -r -c -s");
                Console.WriteLine("Can include multiple command line switches to perform those functions in the specified order");
                _log.LogErr("Called with invalid command line parameters!");
                return 1;
            }

            try
            {
                foreach (UpdateMode mode in modesToPerform)
                {
                    switch (mode)
                    {
                        case UpdateMode.CONTENT_RETURNED_AUDIT:
                            PerformContentAudit();
                            break;
                        case UpdateMode.SORT_ORDER_AND_ENABLEMENT_IN_CATGS:
                            PerformSortOrderAndEnablementWithinCategoriesUpdate();
                            break;
                        case UpdateMode.RETRIEVE_SEARCH_STARTERS:
                            RetrieveSearchStarters(false);
                            break;
                        case UpdateMode.FORCE_ALL:
                            RetrieveSearchStarters(true);
                            PerformContentAudit();
                            PerformSortOrderAndEnablementWithinCategoriesUpdate();
                            break;
                        case UpdateMode.SCHEDULE_SEARCH_STARTERS:
                            ScheduleSearchStarters();
                            break;

                        default:
                            RetrieveSearchStarters(false);
                            PerformContentAudit();
                            PerformSortOrderAndEnablementWithinCategoriesUpdate();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception during execution: {0}", ex.ToString());
                _log.LogErr("Exception during execution: {0}", ex.ToString());
                return 2;
            }

            _log.LogInfo("Program completed successfully.");
            return 0;
        }

        /// <summary>
        /// Based on DB contents of ContentCategorySearchStarterSchedule table, for each date != Today, will
        /// mark that search starter as not enabled and give it a high sort order so they will be
        /// behind other enabled Search Starters in that category.  For each date == today,
        /// IsEnabled = true and SortOrder = SlotNumber as it was scheduled.
        /// Any search starters in the Search Starter table with values for RollOnDayOfYear or RollOffDayOfYear
        /// will take precedence over this - this function will NOT alter search starters with values in those fields.
        /// </summary>
        private static void ScheduleSearchStarters()
        {
            DateTime today = DateTime.Today;

            using (DLXEntities entities = new DLXEntities())
            {
                List<ContentCategorySearchStarterSchedule> schedEntries = new List<ContentCategorySearchStarterSchedule>();

                #region gather the search starters that need to turn off or on and turn them
                //  Retrieve search starters that don't need to be active today, turn them off and put them at the end
                IQueryable<ContentCategorySearchStarterSchedule> queryScheds =
                    from csss in entities.ContentCategorySearchStarterSchedules
                    where
                    ((csss.ActivationDayOfYear < csss.DeactivationDayOfYear) && ((today.DayOfYear < csss.ActivationDayOfYear) || (today.DayOfYear >= csss.DeactivationDayOfYear))) ||
                    ((csss.ActivationDayOfYear > csss.DeactivationDayOfYear) && ((today.DayOfYear >= csss.DeactivationDayOfYear) && (today.DayOfYear < csss.ActivationDayOfYear)))
                    select csss;

                schedEntries = queryScheds.ToList();

                ContentCategorySearchStarterXRef currentStarter;
                foreach (ContentCategorySearchStarterSchedule schedEntry in schedEntries)
                {
                    currentStarter =
                        (from ccssx in entities.ContentCategorySearchStarterXRefs
                         where ccssx.ContentCategory.Id == schedEntry.ContentCategoryId &&
                         ccssx.ContentSearchStarter.Id == schedEntry.ContentSearchStarterId &&
                         ccssx.IsEnabled == true
                         select ccssx).FirstOrDefault();

                    if (currentStarter != null)
                    {
                        currentStarter.IsEnabled = false;
                        currentStarter.SortOrder = 999;
                    }
                }

                //  Retrieve search starters that need to be active today, turn then on and put them in their slot
                schedEntries = new List<ContentCategorySearchStarterSchedule>();
                queryScheds =
                    from csss in entities.ContentCategorySearchStarterSchedules
                    where
                    //  Within the date range that need to be active today
                    (((csss.ActivationDayOfYear < csss.DeactivationDayOfYear) && (today.DayOfYear >= csss.ActivationDayOfYear) && (today.DayOfYear < csss.DeactivationDayOfYear)) ||
                    //  Or past the deactivation date from the prior year or before the activation date for the current year
                    ((csss.ActivationDayOfYear > csss.DeactivationDayOfYear) &&
                    ((today.DayOfYear < csss.DeactivationDayOfYear) || (today.DayOfYear >= csss.ActivationDayOfYear))))
                    select csss;

                schedEntries = queryScheds.ToList();

                foreach (ContentCategorySearchStarterSchedule schedEntry in schedEntries)
                {
                    currentStarter =
                        (from ccssx in entities.ContentCategorySearchStarterXRefs
                         where ccssx.ContentCategory.Id == schedEntry.ContentCategoryId &&
                         ccssx.ContentSearchStarter.Id == schedEntry.ContentSearchStarterId
                         select ccssx).FirstOrDefault();

                    if (currentStarter != null)
                    {
                        currentStarter.IsEnabled = true;
                        currentStarter.SortOrder = schedEntry.SlotNumber;
                    }
                }
                entities.SaveChanges();
                #endregion

            }
        }
        
        /// <summary>
        /// Goes through the search starters in the database, gets the filters, and calls GetContent() to the service with limit 1, to see if there's any content.  If none found,
        /// mark them IsEnabled = false, so they won't be returned by GetSearchStarters().
        /// Intended to be run when new content is introduced into the service.
        /// Enabled Search Starters that previously didn't have any content ( and hence were disabled ) won't be turned on again until after the first run of this function after new content has been added.
        /// </summary>
        private static void PerformContentAudit()
        {
            _log.LogInfo("In PerformContentAudit()...");

            int enablesGranted = 0;
            int disablesGranted = 0;
            int exceptions = 0;

            using (DLXEntities entities = new DLXEntities())
            {
                ContentServiceClient contentService = new ContentServiceClient();
                contentService.ContentSubmitter = "SearchStarterUpdater";

                GetContentResponse response = null;

                foreach (ContentSearchStarter starter in entities.ContentSearchStarters)
                {
                    try
                    {
                        response = contentService.GetContent(starter.Filters + ",LANGUAGE.EXPLICIT", 0, 1);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception calling GetContent() for search starter {0}!  Skipping.  Exception: {1}", starter.Name, ex.ToString());
                        _log.LogErr("Exception calling GetContent() for search starter {0}!  Skipping.  Exception: {1}", starter.Name, ex.ToString());

                        exceptions++;
                        continue;
                    }

                    if (response.AvailableContentCount > 0)
                    {
                        starter.IsEnabled = true;
                        enablesGranted++;
                    }
                    else
                    {
                        starter.IsEnabled = false;
                        disablesGranted++;
                    }

                }

                _log.LogInfo("Enabled {0} Search Starters.  Disabled {1} Search Starters. Skipped {2} Search Starters.", enablesGranted.ToString(), disablesGranted.ToString(), exceptions.ToString());

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Updates sort order of search starters within their categories, based on properties in the Search Starter - RollOn and RollOff dates.
        ///
        /// First builds a list of relevant Search Starters - those that have associated RollOn / RollOff dates
        /// For each search starter, it looks each all the XRef entries to see what categories they're currently in.
        /// If current date is within RollOn / RollOff range, the related category XRef will be set to Enabled 
        /// If current date falls outside RollOn / RollOff range, the related cat XRef will be set to IsEnabledAfterRollOff boolean
        /// setting from the DB.
        /// The SortOrder attribute of the XRef will be set to # of days (up to 365) from Today to RollOff Date.
        /// </summary>
        private static void PerformSortOrderAndEnablementWithinCategoriesUpdate()
        {
            _log.LogInfo("In PerformSortOrderAndEnablementWithinCategoriesUpdate()...");

            using (DLXEntities entities = new DLXEntities())
            {
                DateTime today = DateTime.Now;

                #region gather our "roll" data and store it

                /// Search starters with both a roll on and roll off date
                List<ContentSearchStarter> rollOnOffSearchStarters = new List<ContentSearchStarter>();
                IQueryable<ContentSearchStarter> queryRollOnOffStarter =
                    from css in entities.ContentSearchStarters
                    where
                    css.RollOnDayOfYear != null && css.RollOffDayOfYear != null
                    select css;
                rollOnOffSearchStarters = queryRollOnOffStarter.ToList();

                #endregion

                #region From the related records that we gathered above, go change / update the entries in the ContentCategorySearchStarterXRef table
                foreach (ContentSearchStarter css in rollOnOffSearchStarters)
                {
                    IQueryable<ContentCategorySearchStarterXRef> relatedSearchStarters =
                        from cssXref in entities.ContentCategorySearchStarterXRefs
                        where cssXref.ContentSearchStarter.Id == css.Id
                        select cssXref;

                    foreach (ContentCategorySearchStarterXRef cssr in relatedSearchStarters)
                    {
                        if ((today.DayOfYear >= (int)css.RollOnDayOfYear) && (today.DayOfYear < (int)css.RollOffDayOfYear))
                        {
                            cssr.IsEnabled = true;
                        }
                        //  Special case for roll dates that go across a year line.
                        //  later in the year, roll on day > today > next year roll off day.
                        else if (((int)css.RollOnDayOfYear > (int)css.RollOffDayOfYear) &&
                            (((today.DayOfYear < (int)css.RollOffDayOfYear) ||
                            (today.DayOfYear >= (int)css.RollOnDayOfYear))))
                        {
                            cssr.IsEnabled = true;
                        }
                        else 
                        {
                            //  This should set to default which is false unless null.
                            if (cssr.IsEnabledAfterRollOff != null)
                            {
                                cssr.IsEnabled = (bool)cssr.IsEnabledAfterRollOff;
                            }
                            else
                            {
                                cssr.IsEnabled = false;
                            }
                        }

                        cssr.SortOrder = CalculateSortOrder(today, (int)css.RollOffDayOfYear);
                    }

                    entities.SaveChanges();
                }
                #endregion
            }
        }

        /// <summary>
        /// Private helper function.  Takes today's DateTime, and a search starters Roll Off date and given that information, calculates # days from today to the roll off 
        /// date.  If datetime falls past the roll off date from last year, calculates days to next year's roll off date.
        /// </summary>
        /// <param name="today">Today's date - DateTime type</param>
        /// <param name="rollOffDayOfYear">Roll off day of year int parametr</param>
        /// <returns>Days, int, from today to roll off day</returns>
        private static int CalculateSortOrder(DateTime today, int rollOffDayOfYear)
        {
            int sortOrder = 0;

            if (rollOffDayOfYear > 0)
            {
                if (rollOffDayOfYear < today.DayOfYear)
                {
                    sortOrder = rollOffDayOfYear - today.DayOfYear + 365;
                }
                else
                {
                    sortOrder = rollOffDayOfYear - today.DayOfYear;
                }
            }

            return sortOrder;
        }

        /// <summary>
        /// Download latest search starter package from the service and install it.
        /// </summary>
        /// <param name="forceDownload">Set to true to force a download and install even if the content is already available.</param>
        private static void RetrieveSearchStarters(bool forceDownload)
        {
            _log.LogInfo("In RetrieveSearchStarters(ForceDownload={0})...", forceDownload.ToString());

            bool readyToProcess = false;

            try
            {
                _log.LogInfo("Attempting to download and install search starter package from web service.  Using config information stored in DeviceClientInfo.xml");
                CategorizedContentSearchStarterPkgInstaller _signalCategorizedContentSearchStarterPackageInstaller = new CategorizedContentSearchStarterPkgInstaller();

                if (forceDownload)
                {
                    _signalCategorizedContentSearchStarterPackageInstaller.LastUpdateToken = "FORCE";
                }

                readyToProcess = _signalCategorizedContentSearchStarterPackageInstaller.DownloadPackage();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception downloading and/or installing search starter package:  {0}", ex.ToString());
            }
            finally
            {
                if (readyToProcess)
                {
                    _log.LogInfo("Successful download and install of search starter package.");
                }
                else
                {
                    _log.LogErr("Failure downloading and/or installing search starter package!");
                }
            }
        }

    }
}
