/*
 * Installs promotions from a promotion CD, moves installed promotions through activation,
 * deactivation, expiry and deletion by date and enabled flag, and lists them for kiosk screens.
 * Install checks the disc, the free space and the expiration date, runs the disc's setup program,
 * merges any bundled databases, records each promotion from the disc's XML file, and then calls
 * UpdatePromotions to apply the date rules to every installed promotion. The listing methods each
 * read the installed promotions from configuration again through getAvailablePromotions and then
 * filter them. Upsell promotions come instead from a kiosk menu chosen by session state and cart
 * contents. Failures are reported by a false result together with the shared static
 * mErrorMessageKey, which the static constructor seeds and the failure paths overwrite.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using Velneto.RetailPlatform.Media;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.AppObjects.PromotionManagement;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.DataAccessLayer;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The methods that do work are static, so callers use the class without an instance. Promotion
    /// state lives in configuration and in PromoInfo objects. The static state here is the key
    /// names, the month table, the error key and the lazily built logger.
    /// </summary>
    public class PromotionManager
    {
        //#################
        // Fields and Props

        private const string className = "PromotionHelper";

        /// <summary>
        /// Configuration key names read by GetThankYouPlaylist: the root key whose subkeys are
        /// playlist sections, the value that holds each section's segment path, and the value that
        /// gives its position.
        /// </summary>
        private static readonly string ThankYouPlaylist;
        private static readonly string ThankYouSegment;
        private static readonly string SortOrder;

        /// <summary>
        /// Index 0 holds a placeholder, so a month number from 1 to 12 indexes its abbreviation
        /// directly; in formatWildCardDate, a month of 00 turns into that placeholder.
        /// </summary>
        private static string[] MonthNames;

        /// <summary>
        /// Install, RunACommand and CanInstallPromotionCD overwrite this on failure, but no path
        /// clears it on success, so it is meaningful only right after a false result.
        /// </summary>
        public static string mErrorMessageKey;


        /// <summary>
        /// Fills the readonly key names and the month table, and seeds the error key with the
        /// generic install failure key.
        /// </summary>
        static PromotionManager()
        {
            ThankYouPlaylist = "ThankYouPlaylist";
            ThankYouSegment = "ThankYouSegment";
            SortOrder = "SortOrder";
            MonthNames = new string[] { "--", "Jan", "Feb", "Mar", "Apr", "May", "June", "July", "Aug", "Sep", "Oct", "Nov", "Dec" };
            mErrorMessageKey = "FormInstallPromotions.InstallNoSuccessful";
        }


        //#################
        // Public Functions

        /// <summary>
        /// Install additional AppObjects/EnablerMgr/Mediasupport/Multimedia
        /// </summary>
        /// <param name="installDriver">promotion CD driver</param>
        /// <returns>success</returns>
        public static bool Install(string installDriver)
        {
            string command = "";

            // Setup.exe is preferred when both setup files exist; with neither present, the drive
            // is rejected before any other check runs.
            if (File.Exists(installDriver + "\\Setup.exe"))
                command = installDriver + "\\Setup.exe";
            else if (File.Exists(installDriver + "\\Setup.bat"))
                command = installDriver + "\\Setup.bat";
            else
            {
                mErrorMessageKey = "FormInstallPromotions.InsertValidCD";
                return false;
            }

            // That method sets mErrorMessageKey itself on each of its failures, so its false
            // result is passed back unchanged.
            bool canInstall = CanInstallPromotionCD();

            if (!canInstall)
                return canInstall;

            bool installed = true;

            // A launch error, or a promotion.err file left in the promotion folder, makes this
            // false and stops the install before any database or promotion record is touched.
            installed = RunACommand(command);

            if (!installed)
                return installed;

            // Merges any optional database files found at the drive root into the kiosk databases;
            // this step has no result of its own.
            InstallDatabases(installDriver);

            // The result of recording the promotions becomes Install's result, yet
            // UpdatePromotions below still runs when it is false.
            installed = AddPromotionInfo(installDriver);

            // Applies the date and enabled rules to all installed promotions, so a promotion just
            // added whose window has already begun is activated during the install.
            UpdatePromotions();

            return installed;
        }

        /// <summary>
        /// Finds the first installed promotion whose name matches exactly, sets the new enabled
        /// status and re-runs the lifecycle step for it, so disabling an active promotion
        /// deactivates it at once. Returns false when no name matches or when the update throws.
        /// </summary>
        public static bool SetEnabled(string promoName, bool promoState)
        {
            bool retCode = false;

            //set enable flag for each promo here
            PromoInfo[] availablePromotions = getAvailablePromotions();
            foreach (PromoInfo thisPromotion in availablePromotions)
            {
                if (thisPromotion.PromoName == promoName)
                {
                    retCode = UpdateOnePromotionsEnableStatus(thisPromotion, promoState);
                    break;
                }
            }

            return retCode;
        }

        /// <summary>
        /// Call this function each time the app is loading
        /// </summary>
        public static void UpdatePromotions()
        {
            //activate/deactivate promo and delete expired promo here
            PromoInfo[] availablePromotions = getAvailablePromotions();
            // No exception is caught in this loop, so one that escapes UpdateOnePromotions stops
            // the remaining promotions from being processed.
            foreach (PromoInfo thisPromotion in availablePromotions)
            {
                UpdateOnePromotions(thisPromotion);
            }
        }

        /// <summary>
        /// Counts every installed promotion, active or not, by building the list again from
        /// configuration.
        /// </summary>
        public static int GetNumInstalledPromos()
        {
            PromoInfo[] availablePromotions = getAvailablePromotions();
            return availablePromotions.Length;
        }

        public static PromoInfo GetPromo(string promotionName)
        {

            // Linear, case-sensitive search by PromoName over a newly built list; the first match
            // wins, and null means no promotion has that name.
            PromoInfo[] promotions = GetInstalledPromos();
            for (int i = 0; i < promotions.Length; i++)
            {
                if (promotions[i].PromoName.Equals(promotionName))
                    return promotions[i]; //found it
            }
            return null; // could not find promotion

        }

        /// <summary>
        /// Returns all installed promotions, active or not, straight from getAvailablePromotions.
        /// </summary>
        public static PromoInfo[] GetInstalledPromos()
        {
            return getAvailablePromotions();
        }

        /// <summary>
        /// Counts only the promotions whose PromoActive is true.
        /// </summary>
        public static int GetNumActivePromos()
        {
            PromoInfo[] availablePromotions = getActivePromotions();
            return availablePromotions.Length;
        }

        public static PromoInfo[] GetActivePromos()
        {
            return getActivePromotions();
        }

        /// <summary>
        /// The index refers to the active list as built during this call; an index at or past its
        /// length returns null instead of throwing.
        /// </summary>
        public static PromoInfo GetActivePromo(int index)
        {
            PromoInfo[] activePromotions = getActivePromotions();
            if (index < activePromotions.Length)
                return activePromotions[index];
            return null;
        }

        /// <summary>
        /// Returns the active promotions that also have a non-blank PromoAppNav.
        /// </summary>
        public static PromoInfo[] GetActiveAppPromos()
        {
            return getApplicationPromotions();
        }

        /// <summary>
        /// Same bounds rule as GetActivePromo, applied to the active promotions that have an app
        /// navigation value.
        /// </summary>
        public static PromoInfo GetActiveAppPromo(int index)
        {
            PromoInfo[] activePromotions = getApplicationPromotions();
            if (index < activePromotions.Length)
                return activePromotions[index];
            return null;
        }

        /// <summary>
        /// Counts the upsell menu entries for the task's session; the menu is built again on each
        /// call.
        /// </summary>
        public static int GetNumUpsellPromos(State state)
        {
            PromoInfo[] activePromotions = getUpsellPromotions(state);
            return activePromotions.Length;
        }

        public static PromoInfo[] GetUpsellPromos(State state)
        {
            PromoInfo[] activePromotions = getUpsellPromotions(state);
            return activePromotions;
        }

        /// <summary>
        /// Builds the upsell list again from the current session and cart before indexing it, so a
        /// count taken earlier through GetNumUpsellPromos can differ if the session changed in
        /// between. An index past the end returns null.
        /// </summary>
        public static PromoInfo GetUpsellPromo(State state, int index)
        {
            PromoInfo[] activePromotions = GetUpsellPromos(state);
            if (index < activePromotions.Length)
                return activePromotions[index];
            return null;
        }

        public static string[] GetThankYouPlaylist()
        {
            // Each subkey of the ThankYouPlaylist key is one playlist entry; a null or empty set
            // of subkeys returns null rather than an empty array.
            string[] sections = Cfg.GetSubKeyNames(ThankYouPlaylist);
            // verify the proper config exists and allocate return array
            if (sections == null || sections.Length == 0)
                return null;

            // allocate return array
            string[] playlist = new string[sections.Length];

            foreach (String section in sections)
            {
                string root = ThankYouPlaylist + @"\" + section;
                // SortOrder picks the slot: with three sections whose SortOrder values are 2, 0
                // and 1, each segment lands in the slot named by its value. The values must be
                // distinct and below the section count. A repeated value leaves some slot null,
                // and a value that is too large throws IndexOutOfRangeException.
                int index = Cfg.GetInt(root, SortOrder);
                string segment = Cfg.GetString(root, ThankYouSegment);
                segment = PathAccessor.Qualify(segment);

                //NOTE: assumes indexing starts at zero
                playlist[index] = segment;
            }

            return playlist;
        }

        /// <summary>
        /// Run the cmd command, used for Install and Activate/De-activate a promotion
        /// </summary>
        public static bool RunACommand(string cmd)
        {
            // The setup program and the activate, deactivate, expire and delete commands all run
            // through here; the promotion folder is where the code looks for a promotion.err file
            // after the command finishes.
            string promoFolder = PromotionCD.getPromotionFolder();
            string workingDirectory = Path.GetDirectoryName(cmd);

            promoFolder = PathAccessor.Qualify(promoFolder);

            // Removes a promotion.err file left by an earlier command first; otherwise every later
            // command would be reported as failed.
            if (File.Exists(promoFolder + "\\promotion.err"))
                File.Delete(promoFolder + "\\promotion.err");
            bool bSuccess = true;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            try
            {
                startInfo.FileName = PathAccessor.Qualify(cmd);
                // The working directory is taken from the command text as given, while FileName
                // above uses the qualified path.
                startInfo.WorkingDirectory = workingDirectory;
                // A command containing ".exe" after its first character, matched case-sensitively,
                // gets the -s argument; .bat files and other commands run with no arguments.
                if (cmd.IndexOf(".exe") > 0)
                {
                    startInfo.Arguments = "-s";
                }
            
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process p = Process.Start(startInfo);
                // Blocks the calling thread until the process exits, with no timeout.
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(className);
                // A start failure, such as a missing file, is logged and makes the result false
                // with the generic install failure key.
                logger.LogEvent(EventSeverity.Error, "PromotionHelper : Call extern Programme Error : " + ex.Message);
                mErrorMessageKey = "FormInstallPromotions.InstallNoSuccessful";
                bSuccess = false;
            }
            finally
            {
                // This check sits in finally, so it applies after both a normal exit and a launch
                // failure. The exit code is never read; only this marker file signals that the
                // command itself failed.
                if (File.Exists(promoFolder + "\\promotion.err"))
                    bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Return current date in format yyyyMMdd
        /// </summary>
        public static int getCurrentDate()
        {
            // The yyyyMMdd text, built from local time, converts to an int that orders the same
            // way the dates do, so dates compare with plain integer operators.
            DateTime currentTime = DateTime.Now;
            string formattedCurrentDate = getFormattedDate(currentTime);
            return Convert.ToInt32(formattedCurrentDate);
        }

        /// <summary>
        /// Returns the 8 digit converted date from the input string.
        /// returns 0 if the date string is not numeric
        /// </summary>
        public static int getIntDate(string strDate)
        {
            // An empty string or a lone '*' gives 0. Otherwise a four-character year,
            // two-character month or two-character day field made entirely of stars is taken from
            // today's date.
            string convertedDate = strDate;
            if (strDate.Equals(""))
                convertedDate = "0";
            else if (strDate.Equals("*"))
                convertedDate = "0";
            else if (strDate.IndexOf('*') >= 0)
            {
                DateTime currentTime = DateTime.Now;
                string formattedCurrentDate = currentTime.ToString("yyyyMMdd");
                // A field is replaced only when it is all stars. With "****1231" the result is the
                // current year followed by 1231. A partly starred field such as "20*4" is kept as
                // it is, and the conversion below then fails to 0. The string needs at least eight
                // characters here, because Substring throws outside the try.
                if (strDate.Substring(0, 4).Equals("****"))
                    convertedDate = formattedCurrentDate.Substring(0, 4);
                else
                    convertedDate = strDate.Substring(0, 4);
                if (strDate.Substring(4, 2).Equals("**"))
                    convertedDate += formattedCurrentDate.Substring(4, 2);
                else
                    convertedDate += strDate.Substring(4, 2);
                if (strDate.Substring(6, 2).Equals("**"))
                    convertedDate += formattedCurrentDate.Substring(6, 2);
                else
                    convertedDate += strDate.Substring(6, 2);
            }
            else
            {
                // A string without '*' passes through unchanged, so any text that is not a valid
                // int, including a number too long for an int, becomes 0 below.
                convertedDate = strDate;
            }
            try
            {
                return Convert.ToInt32(convertedDate);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Delete the promotion
        /// </summary>
        public static bool deleteOnePromotion(PromoInfo thisPromotion)
        {
            bool success;
            LoggingHelper logger;
            try
            {
                // The stored record is removed first. If that fails, the delete command does not
                // run. If it succeeds and the command then fails, the record stays gone while the
                // result turns false.
                success = PromoInfo.DelPromoInfo(thisPromotion);
                if (!success)
                {
                    return success;
                }

                if (thisPromotion.PromoDeleteCmd != null && thisPromotion.PromoDeleteCmd != "")
                {
                    success = RunACommand(thisPromotion.PromoDeleteCmd);
                }

                return success;
            }
            catch (Exception ex)
            {
                // Any exception from the removal or from the command is logged and reported as
                // false, without being rethrown.
                logger = new LoggingHelper(className);
                logger.LogEvent(EventSeverity.Error, "PromotionHelper : deleteOnePromotion Error : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// get the valid date format from input string
        /// </summary>
        public static string formatWildCardDate(string strDate)
        {
            string formattedDate = "";
            string tempDate;
            int i = 0;
            string month;

            try
            {
                // True when the string ends in '*', and also for an empty string, where
                // LastIndexOf gives -1 and so does Length - 1. The stars are then stripped: when
                // nothing is left the result is "----", but when digits remain, such as a year
                // followed by stars, the result stays empty.
                if (strDate.LastIndexOf('*') == (strDate.Length - 1))
                {
                    tempDate = "";
                    for (i = 0; i < strDate.Length; i++)
                    {
                        if (strDate.Substring(i, 1) != "*")
                            tempDate += strDate.Substring(i, 1);
                    }
                    if (tempDate.Length == 0)
                        formattedDate = "----";
                }
                else
                {
                    //has wildecard
                    strDate = strDate.Replace("*", "0");
                    // Other strings have their stars read as zeros and need at least eight
                    // characters. With "****1201", month 12 selects the "Dec" entry, which is
                    // passed through GetTextString, the day becomes 1 without its leading zero,
                    // and the zero year is dropped, giving "Dec 1". A nonzero year is added after
                    // a comma.
                    tempDate = strDate.Substring(4, 2);
                    month = MediaSupport.Instance.GetTextString(MonthNames[Convert.ToInt32(tempDate)]);
                    tempDate = strDate.Substring(6, 2);
                    formattedDate = month + " " + Convert.ToInt32(tempDate).ToString();
                    tempDate = strDate.Substring(0, 4);
                    if (Convert.ToInt32(tempDate) != 0)
                        formattedDate = formattedDate + ", " + tempDate;
                }
            }
            catch (Exception ex)
            {
                // A month above 12, non-digit characters, a short string or a null input throws
                // into this catch, which logs the error and returns "----".
                LoggingHelper logger = new LoggingHelper(className);
                logger.LogEvent(EventSeverity.Error, "PromotionHelper : formatWildCardDate Error : " + ex.Message);
                formattedDate = "----";
            }

            return formattedDate;
        }

        /// <summary>
        /// Get all the available Promotions in the promotion folder
        /// </summary>
        private static PromoInfo[] getAvailablePromotions()
        {
            // Each subkey name under Promotions\\Promotions is taken as a promotion ID. Every call
            // enumerates the subkeys again and builds new PromoInfo objects, so callers never
            // share instances between calls.
            string[] promoIDs = Cfg.GetSubKeyNames("Promotions\\Promotions\\");
            ArrayList availablePromotions = new ArrayList();
            PromoInfo promotionInfo;

            foreach (string promoID in promoIDs)
            {
                promotionInfo = new PromoInfo(promoID);
                availablePromotions.Add(promotionInfo);
            }

            // The array is sized from the ID count, which matches the list because exactly one
            // PromoInfo is added per ID.
            PromoInfo[] aList = new PromoInfo[promoIDs.Length];
            availablePromotions.CopyTo(aList);
            return aList;
        }

        /// <summary>
        /// Get all the Active Promotions
        /// </summary>
        private static PromoInfo[] getActivePromotions()
        {
            // Filters the full installed list in its enumeration order, keeping the promotions
            // whose PromoActive is true; no matches give a zero-length array, never null.
            ArrayList sActivePromotions = new ArrayList();
            PromoInfo[] availablePromotions = getAvailablePromotions();

            foreach (PromoInfo thisPromotion in availablePromotions)
            {
                if (thisPromotion.PromoActive)
                    sActivePromotions.Add(thisPromotion);
            }

            PromoInfo[] aList = new PromoInfo[sActivePromotions.Count];
            sActivePromotions.CopyTo(aList);
            return aList;
        }

        /// <summary>
        /// Get all active application promotions
        /// </summary>
        private static PromoInfo[] getApplicationPromotions()
        {
            ArrayList sActivePromotions = new ArrayList();
            PromoInfo[] activePromotions = getActivePromotions();

            foreach (PromoInfo thisPromotion in activePromotions)
            {
                // A PromoAppNav made only of whitespace counts as absent, so only active
                // promotions with a non-blank value reach the app listing.
                if (thisPromotion.PromoAppNav != null && !thisPromotion.PromoAppNav.Trim().Equals(""))
                    sActivePromotions.Add(thisPromotion);
            }

            PromoInfo[] aList = new PromoInfo[sActivePromotions.Count];
            sActivePromotions.CopyTo(aList);
            return aList;
        }

        private static PromoInfo[] getUpsellPromotions(State state)
        {
            // The task session must hold a Hashtable under "session-state". When
            // "output-immediacy" is missing, the mode stays "none", so the last branch below uses
            // the tag "upsell-none".
            ISession Session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable modeTable = Session.GetBusinessObject("session-state") as Hashtable;

            string mode = "none";
            if (modeTable.ContainsKey("output-immediacy"))
                mode = modeTable["output-immediacy"].ToString();

            string menuTag = "unknown";

            // The menu is chosen by user mode settings in priority order: regulated offsite
            // applications first, then multiple service levels, and otherwise the output-immediacy
            // mode.
            if (UserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
            {
                Session = SessionManager.Instance.GetTaskSession(state.TaskId);
                Velneto.RetailPlatform.ShoppingCart.IShoppingCart shoppingCart = (Velneto.RetailPlatform.ShoppingCart.IShoppingCart)Session.GetBusinessObject("shopping-cart");

                ProductTally pt = new ProductTally();
                // The cart is tallied by product type, and the first type with a nonzero count
                // picks the menu: Hub, then Lab, then Gifting, then LocalThermal. When none of
                // them is counted, the onsite-btc menu is used.
                pt.TallyCart(shoppingCart);
            
                if (pt.GetCount(ProductTally.ProductType.Hub, ProductTally.CountType.Total) > 0)
                {
                    menuTag = "upsell-regulated-offsite-Hub";
                }
                else if (pt.GetCount(ProductTally.ProductType.Lab, ProductTally.CountType.Total) > 0)
                {
                    menuTag = "upsell-regulated-offsite-lab";
                }
                else if (pt.GetCount(ProductTally.ProductType.Gifting, ProductTally.CountType.Total) > 0)
                {
                    // Gifting with a Poster in the same cart uses the offsite lab menu; gifting
                    // without a poster uses the gifting menu.
                    if (pt.GetCount(ProductTally.ProductType.Poster, ProductTally.CountType.Total) > 0)
                    {
                        menuTag = "upsell-regulated-offsite-lab";
                    }
                    else
                    {
                        menuTag = "upsell-regulated-gifting";
                    }
                }
                else if (pt.GetCount(ProductTally.ProductType.LocalThermal, ProductTally.CountType.Total) > 0)
                {
                    menuTag = "upsell-regulated-onsite-seconds";
                }
                else
                {
                    menuTag = "upsell-regulated-onsite-btc";
                }

            }
            else if (UserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS"))
            {
                string serviceType = "unknown";
                // The service-type value is converted to an int and back to text, so a value of 2
                // selects "upsell-masl-2". Values other than 1, 2, 3 and 5 only cause a warning
                // and still form a tag. A missing value gives "upsell-masl-unknown".
                if (state.Contains("service-type"))
                {
                    serviceType = Convert.ToInt32(state["service-type"]).ToString();
                    if ("1" != serviceType &&
                        "2" != serviceType &&
                        "3" != serviceType &&
                        "5" != serviceType)
                    {
                        Logger.LogWarn("Unexpected service-type found while Multiple APEX Service Levels is set: {0}", serviceType);
                    }
                }
                menuTag = string.Format("upsell-masl-{0}", serviceType);
            }
            else
            {
                menuTag = string.Format("upsell-{0}", mode);
            }

            Logger.LogInfo("Using menu {0}", menuTag);

            // The chosen tag is passed to the kiosk menu manager. Each menu item, in menu order,
            // becomes a PromoInfo built from the item's ToString value, which is passed twice, and
            // from its GUI text, graphic, slide show and marketing entries.
            KioskMenu menu = KioskMenuManager.Mgr.MakeMenu(menuTag);
            ArrayList activePromotions = new ArrayList(menu.Count);
            

            for (int i = 0; i < menu.Count; ++i)
            {
                KioskMenuItem kmi = menu[i];
                PromoInfo pi = new PromoInfo(kmi.ToString(), kmi["GUI\\TextKey"], kmi["GUI\\GraphicKey"],
                    kmi.ToString(), kmi["GUI\\SlideShowKey"], kmi["GUI\\MarketingText"], kmi["GUI\\MarketingTextContent"]);
                activePromotions.Add(pi);
            }
            PromoInfo[] list = new PromoInfo[activePromotions.Count];
            activePromotions.CopyTo(list);
            return list;
        }

        /// <summary>
        /// Convert the date into string format
        /// </summary>
        private static string getFormattedDate(DateTime dt)
        {
            string formattedDate;

            // Pads the month and the day to two digits by prefixing "0" and keeping the last two
            // characters: month 7 gives "07", while 12 gives "012" and then "12". The year is
            // written as is, so a four-digit year yields the eight-character yyyyMMdd form.
            string month = "0" + dt.Month.ToString();
            month = month.Substring(month.Length - 2, 2);

            int year = dt.Year;

            formattedDate = year.ToString() + month;
            month = "0" + dt.Day.ToString();
            month = month.Substring(month.Length - 2, 2);

            formattedDate = formattedDate + month;

            return formattedDate;
        }

        /// <summary>
        /// Check if the date is between startDate and EndDate
        /// </summary>
        private static bool IsValidIntDate(int startDate, int endDate, int checkedDate)
        {
            // Both bounds are inclusive, so a promotion counts as valid on its start day and on
            // its end day.
            if (startDate <= checkedDate && checkedDate <= endDate)
                return true;
            return false;
        }

        /// <summary>
        /// Check if the current date is later than startDate, and earlier than endDate
        /// </summary>
        private static bool CanActivate(PromoInfo CheckedPromotion)
        {
            // An empty or "*" start converts to 0 and so is always reached; a partly starred date
            // takes its starred fields from today.
            int startDate = getIntDate(CheckedPromotion.PromoStartDate);
            int endDate = getIntDate(CheckedPromotion.PromoEndDate);
            // A bare "*" end would convert to 0 and close the window at once, so it is raised to
            // int.MaxValue to mean no end. An empty end date still converts to 0, and the window
            // never opens.
            if (CheckedPromotion.PromoEndDate.Equals("*"))
                endDate = int.MaxValue;
            int todayDate = getCurrentDate();

            if (IsValidIntDate(startDate, endDate, todayDate))
                return true;
            return false;
        }

        /// <summary>
        /// Process each promo for Acitvate/de-activate/deletion
        /// </summary>
        private static void UpdateOnePromotions(PromoInfo thisPromotion)
        {
            // The branches are exclusive and tried in order: delete promotions past their end
            // date, activate enabled ones whose window is open, deactivate disabled ones that are
            // active, and finally expire active ones that are outside their window.
            if (CanDelete(thisPromotion))
            {
                deleteOnePromotion(thisPromotion);
            }
            else if (thisPromotion.PromoEnabled && !thisPromotion.PromoActive
                && CanActivate(thisPromotion))
            {
                // Without an activate command the promotion counts as activated. With one, the
                // activation stamp is written only when the command succeeds.
                bool activated = true;
                if (thisPromotion.PromoActivateCmd != null && thisPromotion.PromoActivateCmd != "")
                    activated = RunACommand(thisPromotion.PromoActivateCmd);
                if (activated)
                {
                    DateTime tempDate = DateTime.Now;
                    String activatedDate = tempDate.ToString("yyyyMMddHHmmss");
                    thisPromotion.PromoActivatedDate = activatedDate;
                }
            }
            else if (!thisPromotion.PromoEnabled && thisPromotion.PromoActive)
            {
                // The results of the deactivate and expire commands are ignored: the promotion is
                // marked "INACTIVE" even when its command fails.
                if (thisPromotion.PromoDeactivateCmd != null && thisPromotion.PromoDeactivateCmd != "")
                    RunACommand(thisPromotion.PromoDeactivateCmd);
                thisPromotion.PromoActivatedDate = "INACTIVE";
            }
            else if (thisPromotion.PromoActive && !CanActivate(thisPromotion))
            {
                if (thisPromotion.PromoExpireCmd != null && thisPromotion.PromoExpireCmd != "")
                    RunACommand(thisPromotion.PromoExpireCmd);
                thisPromotion.PromoActivatedDate = "INACTIVE";
            }

        }

        /// <summary>
        /// Update Promotion status (Active and inActive)
        /// </summary>
        private static bool UpdateOnePromotionsEnableStatus(PromoInfo thisPromotion, bool isEnabled)
        {
            try
            {
                // Sets the status first and then re-runs the lifecycle step on the same object; an
                // exception from either step is logged and turned into false.
                thisPromotion.SetPromoEnabledStatus(isEnabled);
                UpdateOnePromotions(thisPromotion);
            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(className);
                logger.LogEvent(EventSeverity.Error, "PromotionHelper : UpdateOnePromotionsEnableStatus Error : " + ex.Message);
                return false;
            } //end catch
            return true;
        }

        /// <summary>
        /// Read the file from CD or HardDrive
        /// </summary>
        public static void ReadPromotion(PromotionCD mPromotionCd, out string promoName, out string promoStart, out string promoExp, out long promoSize)
        {
            promoName = null;
            promoStart = null;
            promoExp = null;
            promoSize = 0;
            StreamReader str = null;
            try
            {
                // The text file name is appended straight to CDDrive, with no separator inserted.
                // The file holds one value per line, in this order: name, expiration date, start
                // date, and size in bytes.
                FileStream fs = new FileStream(mPromotionCd.CDDrive + PromotionCD.getPromotionTextFileName(), FileMode.Open, FileAccess.Read);
                str = new StreamReader(fs);
                str.BaseStream.Seek(0, SeekOrigin.Begin);

                //list readers here
                promoName = str.ReadLine();
                //do not want to leave null
                if (promoName == null)
                    promoName = "";
                // The expiration date is read before the start date, which is the reverse of the
                // order of the out parameters.
                promoExp = str.ReadLine();
                //do not want to leave null
                if (promoExp == null)
                    promoExp = "";
                promoStart = str.ReadLine();
                //do not want to leave null
                if (promoStart == null)
                    promoStart = "";
                // A missing fourth line gives 0, because Convert.ToInt64 maps null to 0; text that
                // is not a number throws, and the catch below resets every output.
                promoSize = Convert.ToInt64(str.ReadLine());

                str.Close();

            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(className);
                logger.LogEvent(EventSeverity.Error, "PromotionHelper: CDExists: can't read file: " + ex.Message);
                // The reader is closed here as well, so the file is released on failure; closing
                // the reader also closes the FileStream beneath it.
                if (str != null)
                    str.Close();
                // Values read before the failure are discarded: every output goes back to an empty
                // string or 0, and the empty expiration date then fails checkExpirationDate.
                promoName = "";
                promoExp = "";
                promoStart = "";
                promoSize = 0;
            }

        }

        /// <summary>
        /// Check the remaining disk size and make sure there is enough space to install this promotion
        /// </summary>
        private static bool checkPromotionSize(long promoSize)
        {
            LoggingHelper logger = new LoggingHelper(className);

            long freeBytesAvailable = 0;
            long totalNumberOfBytes = 0;
            long totalNumberOfFreeBytes = 0;
            long minFreeSpace = -1;
            // grace is in gigabytes and reserveSpace is a percentage of the whole disk; the larger
            // of the two becomes the space that must stay free.
            long grace = 2;

            long reserveSpace = 10; // reserving 10% of the total disk space

            bool bSuccess = false;

            string promoFolder = PromotionCD.getPromotionFolder();
            promoFolder = PathAccessor.Qualify(promoFolder);

            try
            {
                // Queries the volume that holds the promotion folder through GetDiskFreeSpaceExW;
                // freeBytesAvailable is the space available to the calling user, which can be less
                // than the total free space.
                bSuccess = GetDiskFreeSpace(promoFolder,
                                            ref freeBytesAvailable,
                                            ref totalNumberOfBytes,
                                            ref totalNumberOfFreeBytes);
            }
            catch (Exception ex)
            {
                logger.LogEvent(EventSeverity.Error,
                                EventCategory.ControlFlow,
                                "PromotionHelper: Error getting disk space: " + ex.Message);
            }

            // A failed query, whether it returned false or threw, refuses the install.
            if (bSuccess == false)
            {
                logger.LogEvent(EventSeverity.Error,
                                EventCategory.ControlFlow,
                                "PromotionHelper: Error on GetDiskFreeSpaceEx in determining border disk usage info: Exiting");
                return bSuccess;
            }

            //set minimum free space here
            minFreeSpace = (long)(totalNumberOfBytes * ((float)reserveSpace / 100));

            // For example, a 100 GB disk reserves 10 GB, which is above the 2 GB floor, so more
            // than 10 GB must remain after the promotion size is subtracted. On a 10 GB disk, the
            // 1 GB reserve is raised to 2 GB.
            long gig = 1024 * 1024 * 1024;
            long mingrace = grace * gig;

            if (minFreeSpace < mingrace)
                minFreeSpace = mingrace;

            // A promoSize of 0, as produced when the info file could not be read, subtracts
            // nothing.
            long availFreeSpace = freeBytesAvailable - promoSize;

            logger.LogEvent(EventSeverity.Informational, "PromotionHelper: " + totalNumberOfBytes.ToString() + " <=> " +
                freeBytesAvailable.ToString());
            logger.LogEvent(EventSeverity.Informational, "PromotionHelper: Disk Space for Promotions " + availFreeSpace.ToString() + " <=> " +
                minFreeSpace.ToString());

            // The comparison is strict, so free space exactly equal to the reserve is refused.
            if (availFreeSpace > minFreeSpace)
                return true;

            return false;
        }


        /// <summary>
        /// Check current date; if current date is later than the end date, then we can delete the promotion
        /// </summary>
        private static bool CanDelete(PromoInfo thisPromotion)
        {
            // Any '*' in the end date means the promotion is never deleted by date. Otherwise
            // deletion applies from the day after the end date. An empty or non-numeric end date
            // converts to 0, so such a promotion is deleted on the next pass.
            if (thisPromotion.PromoEndDate.IndexOf("*") >= 0)
                return false;
            int endDate = getIntDate(thisPromotion.PromoEndDate);
            int todayDate = getCurrentDate();

            if (todayDate > endDate)
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when the promotion may still be installed: the date contains any '*', or
        /// today is on or before it. An empty or unreadable date converts to 0 and so returns
        /// false.
        /// </summary>
        private static bool checkExpirationDate(string promoExp)
        {
            int currentDate = getCurrentDate();
            if (promoExp.IndexOf("*") >= 0)
                return true;
            int promoExpDate = getIntDate(promoExp);
            if (currentDate <= promoExpDate)
                return true;
            return false;
        }

        private static bool CanInstallPromotionCD()
        {
            LoggingHelper logger = new LoggingHelper(className);

            // The checks run in a fixed order and stop at the first failure, each setting its own
            // mErrorMessageKey: first a valid disc, then free space for the size read from the
            // disc's info file, then the expiration date.
            PromotionCD CheckNewPromotionCD = new PromotionCD();
            bool isValidCD = CheckNewPromotionCD.IsValidPromotionCD();

            //Check if the required CD drive is removed
            if (!isValidCD)
            {
                logger.LogEvent(EventSeverity.Informational, "PromotionHelper: In FormInstallPromotions: CD not found");
                mErrorMessageKey = "FormInstallPromotions.InsertValidCD";
                return false;
            }

            string promoName, promoStart, promoExp;
            long promoSize;

            // A read failure does not stop the checks; it leaves size 0 and empty strings, and the
            // expiration check then rejects the disc.
            ReadPromotion(CheckNewPromotionCD,
                out promoName, out promoStart, out promoExp, out promoSize);

            bool hasEnoughSpace = checkPromotionSize(promoSize);

            //Check if the promotion need more disk space to be installed
            if (!hasEnoughSpace)
            {
                logger.LogEvent(EventSeverity.Informational, "PromotionHelper: In FormInstallPromotions: Cannot install promotion. Insufficient disk space.");
                mErrorMessageKey = "FormInstallPromotions.DiskSpaceFull";
                return false;
            }

            //Check if the promotion is expired
            bool hasExpired = checkExpirationDate(promoExp);
            // checkExpirationDate returns true when the date is still good, so this false branch
            // is the expired case.
            if (!hasExpired)
            {
                logger.LogEvent(EventSeverity.Informational, "PromotionHelper: In FormInstallPromotions: Cannot install promotion. Expired.");
                string[] args = new string[2];
                // Both dates are shown through formatWildCardDate. Today's eight-digit date has no
                // '*', so it takes that method's month, day and year path.
                args[0] = formatWildCardDate(promoExp);
                args[1] = formatWildCardDate(getCurrentDate().ToString());
                // Here the field receives the value that GetTextStringSubst returns for the
                // expired-promotion entry with both dates filled in, rather than a key name.
                mErrorMessageKey = MediaSupport.Instance.GetTextStringSubst("FormInstallPromotions.PromotionExpiredMessage", args);
                return false;
            }

            return true;

        } //end CanInstallPromotionCD

        /// <summary>
        /// Add promotion info from the xml file to the database
        /// </summary>
        /// <param name="installDriver">promotion CD driver</param>
        private static bool AddPromotionInfo(string installDriver)
        {
            bool returnStatus = false;
            bool returnValue = true;
            try
            {
                string testFile = PromotionCD.getPromotionXMLFileName();
                // The XML file name is appended straight to the drive path, with no separator
                // inserted, as in ReadPromotion.
                testFile = installDriver + testFile;
                XmlDocument G4PromotionXmlDoc = new XmlDocument();
                G4PromotionXmlDoc.Load(testFile);

                // Every Promotion element anywhere in the document is read, not only the ones
                // directly under the root.
                XmlNodeList promotionList = G4PromotionXmlDoc.SelectNodes("//Promotion");

                for (int i = 0; i < promotionList.Count; i++)
                {
                    XmlNode node;
                    node = promotionList[i];
                    XmlNodeList nodes = node.ChildNodes;

                    SortedList promotionInfoData = new SortedList();
                    // Each child becomes an entry mapping its name to its inner XML.
                    // SortedList.Add throws on a repeated child name, which ends the whole loop
                    // through the catch; promotions added before that point stay added.
                    for (int j = 0; j < nodes.Count; j++)
                    {
                        XmlNode childNode = nodes[j];
                        promotionInfoData.Add(childNode.Name, childNode.InnerXml);
                    }
                    PromoInfo newPromotionInfo = GeneratePromotionInfo(promotionInfoData);
                    returnStatus = PromoInfo.AddPromoInfo(newPromotionInfo);

                    // The result stays false once any promotion fails to add, but the remaining
                    // promotions are still processed.
                    returnValue = (returnValue == false ? false : returnStatus);
                }

            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(className);
                // Load and parse failures of the XML file also end here and return false.
                logger.LogEvent(EventSeverity.Error, "PromotionHelper : There is a problem with the 'G4Promotion.xml' file  : " + ex.Message);
                return false;
            }
            return returnValue;

        }

        /// <summary>
        /// Generate PromoInfo object from a SortedList that has been read from the xml file
        /// </summary>
        private static PromoInfo GeneratePromotionInfo(SortedList mPromotionInfoData)
        {
            string strTemp;
            PromoInfo newPromo = null;

            // Without a PromoID child the result is null; every other field falls back to an empty
            // string when its child element is absent.
            if (mPromotionInfoData.ContainsKey("PromoID"))//Must have a promoID
            {
                strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoID")).ToString();
                newPromo = new PromoInfo(strTemp, "");

                if (mPromotionInfoData.ContainsKey("PromoName"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoName")).ToString();
                else
                    strTemp = "";
                newPromo.PromoName = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoActivateCmd"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoActivateCmd")).ToString();
                else
                    strTemp = "";
                newPromo.PromoActivateCmd = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoDeactivateCmd"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoDeactivateCmd")).ToString();
                else
                    strTemp = "";
                newPromo.PromoDeactivateCmd = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoExpireCmd"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoExpireCmd")).ToString();
                else
                    strTemp = "";
                newPromo.PromoExpireCmd = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoDeleteCmd"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoDeleteCmd")).ToString();
                else
                    strTemp = "";
                newPromo.PromoDeleteCmd = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoGraphic"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoGraphic")).ToString();
                else
                    strTemp = "";
                newPromo.PromoGraphic = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoAppNav"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoAppNav")).ToString();
                else
                    strTemp = "";
                newPromo.PromoAppNav = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoSetupAppNav"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoSetupAppNav")).ToString();
                else
                    strTemp = "";
                newPromo.PromoSetupAppNav = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoConfigCmd"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoConfigCmd")).ToString();
                else
                    strTemp = "";
                newPromo.PromoConfigCmd = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoThankYouSegment"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoThankYouSegment")).ToString();
                else
                    strTemp = "";
                newPromo.PromoThankYouSegment = strTemp;

                if (mPromotionInfoData.ContainsKey("ConflictingProducts"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("ConflictingProducts")).ToString();
                else
                    strTemp = "";
                newPromo.ConflictingProducts = strTemp;

                if (mPromotionInfoData.ContainsKey("RequiredInputs"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("RequiredInputs")).ToString();
                else
                    strTemp = "";
                newPromo.RequiredInputs = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoStartDate"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoStartDate")).ToString();
                else
                    strTemp = "";
                newPromo.PromoStartDate = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoEndDate"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoEndDate")).ToString();
                else
                    strTemp = "";
                newPromo.PromoEndDate = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoEnabled"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoEnabled")).ToString();
                else
                    strTemp = "";
                // Only a case-insensitive "true" enables the promotion; any other text, including
                // a missing element, leaves it disabled.
                newPromo.PromoEnabled = strTemp.ToLower().Equals("true");

                if (mPromotionInfoData.ContainsKey("StateParameters"))
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("StateParameters")).ToString();
                else
                    strTemp = "";
                newPromo.StateParameters = strTemp;

                if (mPromotionInfoData.ContainsKey("PromoState"))
                {
                    strTemp = mPromotionInfoData.GetByIndex(mPromotionInfoData.IndexOfKey("PromoState")).ToString();
                    // PromoState keeps the raw inner XML, split after each closing Value tag:
                    // "<Value>a</Value><Value>b</Value>" gives "<Value>a</Value>",
                    // "<Value>b</Value>" and a trailing empty string. A '#' already present in the
                    // content also causes a split, and a missing element yields a single empty
                    // entry.
                    strTemp = strTemp.Replace("</Value>", "</Value>#");
                }
                else
                    strTemp = "";
                newPromo.PromoState = strTemp.Split('#');
            }

            return newPromo;
        }


        /// <summary>
        /// Install additional databases from the promotion CD to the kiosk
        /// </summary>
        private static void InstallDatabases(string installDriver)
        {
            // changed makes the media cache reset happen once, after all the merges, and only when
            // at least one file was merged.
            bool changed = false;

            string dbPath = "";
            DBaccessor db = new DBaccessor();

            // Each of the four database files is optional and is looked for at the drive root. A
            // file that is present is merged into the kiosk database found under its PathAccessor
            // key, using the name pair given for that file.
            if (File.Exists(installDriver + "\\ZALSALIOAppText.mdb"))
            {
                dbPath = PathAccessor.GetPath("apptext-database");
                db.MergeDB(dbPath, installDriver + "\\ZALSALIOAppText.mdb", "Messages", "Message Description");
                changed = true;
            }

            if (File.Exists(installDriver + "\\ZALSALIOBitmap.mdb"))
            {
                dbPath = PathAccessor.GetPath("bitmap-database");
                db.MergeDB(dbPath, installDriver + "\\ZALSALIOBitmap.mdb", "Messages", "Message Description");
                changed = true;
            }

            if (File.Exists(installDriver + "\\ZALSALIOButton.mdb"))
            {
                dbPath = PathAccessor.GetPath("button-database");
                // The button database is merged with a different name pair from the other three
                // files.
                db.MergeDB(dbPath, installDriver + "\\ZALSALIOButton.mdb", "ButtonState", "ButtonID");
                changed = true;
            }

            if (File.Exists(installDriver + "\\ZALSALIOMultimedia.mdb"))
            {
                dbPath = PathAccessor.GetPath("multimedia-database");
                db.MergeDB(dbPath, installDriver + "\\ZALSALIOMultimedia.mdb", "Messages", "Message Description");
                changed = true;
            }

            if (changed)
                MediaSupport.Instance.ResetCache();
        }


        //#####################
        // Member Variables (_t)

        private IMediaSupport _mm = MediaSupport.Instance;

        //###########################
        // DLL public method to check disk usage

        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetDiskFreeSpaceExW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool GetDiskFreeSpace(string drive,
                                        ref long freeBytes,
                                        ref long totalBytes,
                                        ref long totalFreeBytes);

        /// <summary>
        /// Created on first use and then reused; getUpsellPromotions logs through it, while the
        /// other methods create their own LoggingHelper on each call.
        /// </summary>
        private static LoggingHelper _logger;
        private static LoggingHelper Logger
        {
            get
            {
                if (null == _logger)
                {
                    _logger = new LoggingHelper("PromotionManager");
                }
                return _logger;
            }
        }
    }
}
