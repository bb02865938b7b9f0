/*
 * Reads named requirement entries from configuration and carries them out. An entry can merge
 * recipe files into the destination recipe, merge them only when a destination's hold setting
 * matches a flag, or add and remove TaskSuffix rows in the product destination property table. The
 * hold decision uses the destination's Worker property as its fulfiller, picks the HoldCDorDVD or
 * HoldPrints branch from its MediaType property, and reads a HoldOrder flag under that path. All
 * members are static and share one lazily created business object factory and two cached row
 * collections: the first method that needs each one creates it, and later calls reuse it.
 */
namespace Velneto.PM.SaveLoadSettings
{
    using System;
    using System.IO;
    using System.Text;

    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    using Velneto.PM.EnablerManagement;
    //===============================
    //
    // CommonGateHelperClass
    //
    public class CommonGateHelperClass
    {
        /// <summary>
        /// Shared factory, created on first use by whichever method runs first and reused by every
        /// later call.
        /// </summary>
        static private Velneto.RetailPlatform.BusinessObjects.IBOFactory ifactory = null;
        /// <summary>
        /// Cached once loaded; later IsLocalDestination calls search this same collection with
        /// FindRows rather than fetching it again.
        /// </summary>
        static private Velneto.RetailPlatform.BusinessObjects.IRowCollection sharedDeviceTable = null;
        /// <summary>
        /// Cached collection reused by GetFulfillerWorker and IsCDorDVD, which still call GetRows
        /// on it for each lookup.
        /// </summary>
        static private Velneto.RetailPlatform.BusinessObjects.IRowCollection productDestinationPropertyCollection = null;

        static LoggingHelper _log = new LoggingHelper("CommonHelperClass");

        public CommonGateHelperClass()
        {
            // Constructing an instance replaces the shared static logger with a new one of the
            // same name.
            _log = new LoggingHelper("CommonHelperClass");
        }

        public static void HandleAdditionalRequirements(string requirementName)
        {
            string requirementPath = Path.Combine("HoldPrintsForDestinationPrivate", requirementName);

            // Each value name under HoldPrintsForDestinationPrivate\<requirementName> acts as a
            // command; names not matched by the switch are ignored.
            string[] requirements = Cfg.GetValueNames(requirementPath);

            foreach (string req in requirements)
            {
                string[] paramList = null;

                switch (req)
                {
                    case "MergeRecipe":
                        // Comma-separated recipe files, e.g. "a.xml, b.xml" gives two entries,
                        // which MergeRecipes trims.
                        string[] recipeFilesToMerge = Cfg.GetString(requirementPath, req).Split(',');
                        MergeRecipes(recipeFilesToMerge);
                        break;

                    case "IfFalse_MergeRecipe":
                        // Splits into at most two parts, destination and the rest, e.g.
                        // "Lab1,r1.xml,r2.xml" gives ["Lab1", "r1.xml,r2.xml"]; the rest is split
                        // again in If_MergeRecipe.
                        paramList = Cfg.GetString(requirementPath, req).Split(new char[] { ','}, 2);
                        If_MergeRecipe(paramList, false);
                        break;

                    case "IfTrue_MergeRecipe":
                        paramList = Cfg.GetString(requirementPath, req).Split(new char[] { ','}, 2);
                        If_MergeRecipe(paramList, true);
                        break;

                    case "TaskSuffix":
                        string[] parameters = Cfg.GetString(requirementPath, req).Split(',');
                        // Exactly three fields are required in this order: Add or Remove,
                        // destination, suffix.
                        if (parameters == null || parameters.Length != 3)
                        {
                            _log.LogErr("Bad requirement in HoldPrintsForDestinationPrivate reqname={0} reqt={1}", requirementName, req);
                        }
                        else
                        {
                            DoTaskSuffix(parameters[0], parameters[1], parameters[2]);
                        }
                        break;
                }
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted filter literal, e.g.
            // O'Neil becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        private static void DoTaskSuffix(string addRemove, string dest, string suffix)
        {
            if (null == ifactory)
            {
                ifactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
            }

            // This method assumes that the initialization that sets ifactory to point at a 
            // target (remote, file, local) is complete
            IRowCollection bo_ProdDestProps = (IRowCollection)ifactory.GetBO("ProductDestinationPropertyCollection", true);
            // The comparison is case-sensitive, so "add" falls through to the error branch.
            if (addRemove == "Add")
            {

                IRow newrow = bo_ProdDestProps.AddRow();
                newrow["Destination"] = dest;
                newrow["PropertyName"] = "TaskSuffix";
                newrow["PropertyValue"] = suffix;
                // Update commits the new row.
                bo_ProdDestProps.Update();
            }
            else if (addRemove == "Remove")
            {
                // Dest and suffix are escaped so a quote in either cannot end the filter literal
                // early.
                string filter = string.Format("Destination='{0}' and PropertyName='TaskSuffix' and PropertyValue='{1}'", EscapeFilterValue(dest), EscapeFilterValue(suffix));

                // Rows matching the filter are fetched, then located with FindRows using the same
                // filter; each is deleted, and Update commits the deletions.
                bo_ProdDestProps.GetRows(true, filter);

                IRow[] rows = bo_ProdDestProps.FindRows(filter);
                foreach (IRow r in rows)
                {
                    bo_ProdDestProps.DeleteRow(r);
                }

                bo_ProdDestProps.Update();
            }
            else
            {
                _log.LogErr("Bad TaskSuffix command {0}", addRemove);
            }
        }

        private static void If_MergeRecipe(String[] dest_recipes, Boolean checkFor)
        {
            if (dest_recipes == null || dest_recipes.Length < 2)
            {
                _log.LogErr("Not enough parameters in the IfFalse_MergeRecipe tag for destination");
            }
            else
            {
                string dest = dest_recipes[0].Trim();

                // Merges only when the hold setting equals checkFor, e.g. an IfTrue entry merges
                // when HoldOrder is true.
                if (ShouldHoldOrder(dest) == checkFor)
                {
                    MergeRecipes(dest_recipes[1].Split(','));
                }
            }
        }

        private static void MergeRecipes(string[] recipeFilesToMerge)
        {
            if (recipeFilesToMerge == null || recipeFilesToMerge.Length == 0)
            {
                return;
            }

            foreach (string recipeFile in recipeFilesToMerge)
            {
                string path = null;

                // Each file is tried separately, so one failure is logged and the loop moves on;
                // path stays null in the message if Qualify threw.
                try
                {
                    //recipename path may be virtual. Needs to be qualified
                    path = PathAccessor.Qualify(recipeFile.Trim());
                    // Every file is merged into the same target, EnablerManager.DestinationRecipe.
                    MergeRecipe.mergeRecipe(path, EnablerManager.DestinationRecipe);
                }
                catch (System.Exception)
                {
                    _log.LogErr("Could not merge Recipe from " + path + " to " + EnablerManager.DestinationRecipe);
                }
            }
        }

        public static bool ShouldHoldOrder(string dest)
        {
            // get the fulfiller ID
            string fulfiller = GetFulfillerWorker(dest);
            // A destination with no Worker property is never held, and no hold configuration is
            // read.
            if (String.IsNullOrEmpty(fulfiller))
            {
                return false;
            }

            // determine if we are HoldPrints or HoldCDorDVD
            String holdPath = String.Format(@"RpOrderHoldWorkerCfg\{0}\{1}\{2}",
                                            (IsCDorDVD(dest) ? "HoldCDorDVD" : "HoldPrints"),
                                            fulfiller,
                                            dest);

            // A missing HoldOrder value counts as false.
            return Velneto.RetailPlatform.Config.Cfg.GetBool(holdPath, "HoldOrder", false);
        }

        public static bool IsLocalDestination(string dest)
        {
            if (null == ifactory)
            {
                ifactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
            }

            if (null == sharedDeviceTable)
            {
                sharedDeviceTable = (IRowCollection)ifactory.GetBO("SharedDeviceCollection", true);
            }

            // Only the first row whose DeviceOrDestination matches decides the result; no match
            // returns false.
            IRow[] sharedDeviceRows = sharedDeviceTable.FindRows(String.Format(@"[DeviceOrDestination] = '{0}'", EscapeFilterValue(dest)));

            if (sharedDeviceRows.Length == 0)
            {
                return false;
            }

            // The stored IsLocal value is cast directly to Boolean.
            return (Boolean)sharedDeviceRows[0]["IsLocal"];
        }
        public static string GetFulfillerWorker(string dest)
        {
            if (null == ifactory)
            {
                ifactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
            }

            if (null == productDestinationPropertyCollection)
            {
                productDestinationPropertyCollection = (IRowCollection)ifactory.GetBO("ProductDestinationPropertyCollection", true);
            }

            // Only the first Worker row for the destination is used; null is returned when there
            // is none.
            IRow[] pdpRows = productDestinationPropertyCollection.GetRows(true, String.Format(@"Destination='{0}' and PropertyName='Worker'", EscapeFilterValue(dest)));
            if (pdpRows.Length > 0)
            {
                return (String)pdpRows[0]["PropertyValue"];
            }

            return null;
        }

        //
        // Returns true if the dest is a CD or DVD Fulfiller.
        //
        static public bool IsCDorDVD(string dest)
        {
            if (null == ifactory)
            {
                ifactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
            }

            if (null == productDestinationPropertyCollection)
            {
                productDestinationPropertyCollection = (IRowCollection)ifactory.GetBO("ProductDestinationPropertyCollection", true);
            }

            IRow[] pdpRows = productDestinationPropertyCollection.GetRows(true, String.Format(@"Destination='{0}' and PropertyName='MediaType'", EscapeFilterValue(dest)));
            if (pdpRows.Length > 0)
            {
                String mediaTypeStr = pdpRows[0]["PropertyValue"].ToString();
                // Case-insensitive match on cd or dvd; any other media type, or no MediaType row,
                // returns false.
                if(mediaTypeStr.ToLower() == "cd" || mediaTypeStr.ToLower() == "dvd")
                    return true;
            }

            return false;
        }

    }
}
