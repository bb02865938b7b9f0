/*
 * Copies border product data from a border source database into the configuration database through
 * business-object row collections, and keeps each border's localized "_MM" message text in a
 * separate text database file. UpdateBorderList fills matched border items from a source table,
 * including PriceableItemID from the GroupID column, and copies their message rows into the text
 * database. InstallBorderToDb will not proceed without a non-empty PriceableItemID, so border
 * items must carry one, as UpdateBorderList supplies, before they are installed. InstallBorderToDb
 * and DeleteBorderList then add or remove product destination, priceable item and price rows for
 * each item. Each database helper gets its own collection from the factory, disposes it in
 * finally, and logs errors instead of throwing, so callers see failures only as a false result or
 * not at all.
 */
using System;
using System.Data;
using Velneto.PM.AppObjects;
using Velneto.PM.ModuleSupport.BorderModule;
using Velneto.PM.Views.InstallBorders;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.LocalContentManager;



using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using BO = Velneto.RetailPlatform.BusinessObjects;

namespace InstallPromoBorders
{
    /// <summary>
    /// This class installs the required EasyFit border data into the MWS Configuration database.
    /// It calls various Add/Update functions to get the jobs done.
    /// </summary>
    public class PynkInstallHelper
    {
        /// <summary>
        /// Logger tagged at construction; every failure path in the class reports through it rather
        /// than rethrowing.
        /// </summary>
        private LoggingHelper               _log;
        /// <summary>
        /// Source of every row collection used below; each helper requests a fresh collection by
        /// name and disposes it itself.
        /// </summary>
        private IBOFactory                  _boFactory;

        /// <summary>
        /// Path of the text database that holds the "_MM" message entries, fixed when the helper is
        /// created and shared by update and delete.
        /// </summary>
        private string textDBFile = BorderInstanceObject.getTextDBFile();
        /// <summary>
        /// One accessor per helper, used for the source database, the CD text file and the text
        /// database alike.
        /// </summary>
        private PynkBorderCDAccessor PYNKAccessor = new PynkBorderCDAccessor();

        public PynkInstallHelper()
        {
            _log = new LoggingHelper("EasyFitInstallHelper");
            _boFactory = new BOFactory();
        }

        /// <summary>
        /// Walks the source table row by row, matches each row to a border in the collection by
        /// creative name and ID, and for each match sets Destination and PriceableItemID (from
        /// GroupID) and copies the matching "_MM" message row into the text database. An exception
        /// stops the walk at the row where it happened, so rows after it are not applied; it is
        /// logged and not rethrown.
        /// </summary>
        public void UpdateBorderList(string mdbFile, string CD_mdbTextFile, BorderCollection collection)
        {
            try
            {
                DataTable borderItemsExtraInfo = PYNKAccessor.GetExtraBorderInfo(mdbFile);
                // The text database is closed before the supported languages are read from it and
                // reopened afterwards for the per-border writes; the finally block closes it
                // again.
                PYNKAccessor.CloseDataBase(textDBFile);
                System.Collections.ArrayList systemLanguages;
                PYNKAccessor.GetSupportedLanguage(textDBFile, out systemLanguages);
                PYNKAccessor.OpenDataBase(textDBFile);

                foreach (DataRow dr in borderItemsExtraInfo.Rows)
                {
                    string creativeID = dr["Creative ID"].ToString();
                    string creativeName = dr["Creative Name"].ToString();
                    string GroupID = dr["GroupID"].ToString();

                    // Rows whose name and ID match no border in the collection are skipped without
                    // logging.
                    BorderItem borderItem = FindBorder(collection, creativeName, creativeID);
                    if (borderItem != null)
                    {
                        borderItem.Destination = dr["Destination"].ToString();
                        borderItem.PriceableItemID = GroupID;

                        // The lookup key is the creative name with "_MM" appended, e.g. creative
                        // "Spring" gives "Spring_MM", and the same key is used when writing to and
                        // deleting from the text database.
                        DataTable borderTextFromCD = PYNKAccessor.GetBorderDesFromDisk(CD_mdbTextFile, borderItem.CreativeName + "_MM");
                        foreach (DataRow drMM in borderTextFromCD.Rows)
                        {
                            // Only the first row whose "Message Description" or "English - US"
                            // value equals the key is taken; the break ends the search after it.
                            if ((borderItem.CreativeName + "_MM") == drMM["Message Description"].ToString() ||
                                (borderItem.CreativeName + "_MM") == drMM["English - US"].ToString())
                            {
                                foreach (DataColumn myColumn in borderTextFromCD.Columns)
                                {
                                    // Every column of the matched row, whatever it holds, is
                                    // stored in LangMessageMM under its column name; a value that
                                    // cannot be read is stored as an empty string.
                                    borderItem.LangMessageMM.Add(myColumn.ColumnName, SafeStringRead2(drMM, myColumn.ColumnName));
                                }
                                break;
                            }
                        }

                        // Runs for every matched border, even when no "_MM" row matched and
                        // LangMessageMM received nothing from this pass.
                        PYNKAccessor.AddMetricBorderDesToDisk(textDBFile, borderItem.CreativeName + "_MM", borderItem.LangMessageMM, systemLanguages);     
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred in UpdateBorderList({0}, {1}): {2}", mdbFile, CD_mdbTextFile, ex.ToString());
            }
            finally
            {
                // ReSharper disable EmptyGeneralCatchClause
                try { PYNKAccessor.CloseDataBase(textDBFile); }
                catch (Exception) {}
                // ReSharper restore EmptyGeneralCatchClause
            }
        }

        /// <summary>
        /// Reads a column as text and returns defVal if the indexer throws, for example when the
        /// column name is not in the row; a DBNull value gives an empty string through ToString
        /// rather than defVal.
        /// </summary>
        private static string SafeStringRead2(DataRow dr, string seg, string defVal = "")
        {
            try { return dr[seg].ToString(); }
            catch (Exception)
            {
                return defVal;
            }
        }

        /// <summary>
        /// Returns true only when a matching product info row exists, PriceableItemID is non-empty,
        /// and each required row already exists or is added. Without product info, or with an empty
        /// PriceableItemID, it returns false without logging. Once result turns false, the later
        /// steps are skipped, but rows already added by earlier steps stay in place.
        /// </summary>
        public bool InstallBorderToDb(BorderBase borderBase, BorderItem borderItem)
        {
            bool result = false;
            try
            {
                if (ProductInfoExists(borderItem) && (!string.IsNullOrEmpty(borderItem.PriceableItemID)))
                {
                    result = true;

                    // Only items with a nonzero isVirtual get product destination rows; others go
                    // straight to the priceable item step.
                    if (result && (borderItem.isVirtual != 0))
                    {
                        if (!ProductDestinationExists(borderItem))
                        {
                            if (!AddProductDestination(borderItem))
                            {
                                result = false;

                                _log.LogErr("InstallBorderToDb failed to add ProductDestination entry.");
                            }
                        }
                    }

                    // Priceable item and price steps each add a row only when the existence check
                    // finds none, so repeating an install does not add these rows twice while they
                    // can still be found.
                    if (result && !PriceableItemExists(borderItem))
                    {
                        if (!AddPriceableItem(borderItem))
                        {
                            result = false;

                            _log.LogErr("InstallBorderToDb failed to add PriceableItem entry.");
                        }
                    }

                    if (result && !PriceExists(borderItem))
                    {
                        if (!AddPrice(borderItem))
                        {
                            result = false;

                            _log.LogErr("InstallBorderToDb failed to add Price entry.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;

                _log.LogErr("Exception occurred in InstallBorderToDb: {0}", ex.ToString());
            }

            return (result);
        }

        /// <summary>
        /// Removes, for every sub-border of every border, its priceable item, price and product
        /// destination rows and its "_MM" text entry. Each item has its own try, so one failing
        /// item is logged and the loop carries on with the next.
        /// </summary>
        public void DeleteBorderList(BorderCollection collection)
        {
            foreach (BorderBase borderBase in collection)
            {
                foreach (BorderItem b in borderBase.SubBorders)
                {
                    try
                    {
                        // The three row deletions log and swallow their own errors, so this catch
                        // mainly sees exceptions from the text database deletion.
                        DeletePriceableItem(b);
                        DeletePrice(b);
                        DeleteProductDestination(b);

                        PYNKAccessor.DeleteBorderDesFromDisk(textDBFile, b.CreativeName + "_MM");
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("Error in DeleteBorderCollection: " + ex + ex.StackTrace);
                    }
                }
            }
        }


        /********************** the following are inner functions ********************/
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted filter literal, e.g.
            // O'Neil becomes O''Neil; null stays null, which string concatenation then turns into
            // an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the first sub-border of the first border whose Name equals creativeName and
        /// whose first sub-border has the given CreativeID, or null when none match.
        /// </summary>
        private BorderItem FindBorder(BorderCollection collection, string creativeName, string creativeID)
        {
            BorderItem borderItem = null;
            foreach (BorderBase borderBase in collection)
            {                
                // The name test runs first and && short-circuits, so SubBorders[0] is only read
                // for borders with a matching name; such borders are expected to have at least one
                // sub-border.
                if ( (borderBase.Name == creativeName) &&
                     (borderBase.SubBorders[0].CreativeID == creativeID)) 
                {
                    borderItem = borderBase.SubBorders[0];
                    break;
                }
            }
            return borderItem;
        }

        /// <summary>
        /// True when a product info row matches the item's OwnerApp, GroupID and CreativeID with
        /// ProductFamily 28. A lookup error is logged and returns false, so it looks the same as a
        /// missing row and makes InstallBorderToDb give up.
        /// </summary>
        private bool ProductInfoExists(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");
                IRow[] rs = rows.GetRows(true, "(ProductUsage = '" + EscapeFilterValue(borderItem.OwnerApp) + "') AND (ProductFamily = 28) AND (UIName = '" + EscapeFilterValue(borderItem.GroupID) + "') AND (ProductIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("ProductInfoExists error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
            return (result);
        }

        /// <summary>
        /// True when any product destination row has ProductID equal to the item's CreativeID,
        /// whichever tier it carries.
        /// </summary>
        private bool ProductDestinationExists(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                BO.IRow[] rs = rows.GetRows(true, "(ProductID = '" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("ProductDestinationExists error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
            return (result);
        }

        /// <summary>
        /// Looks up by PriceableItemID, the same value AddPriceableItem writes into that column.
        /// </summary>
        private bool PriceableItemExists(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                BO.IRow[] rs = rows.GetRows(true, "(PriceableItemID = '" + EscapeFilterValue(borderItem.PriceableItemID) + "')");
                if (rs != null && rs.Length > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("PriceableItemExists error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
            return (result);
        }

        /// <summary>
        /// Matches the PriceableItemID column against the item's CreativeID, the same value
        /// AddPrice writes there, so the check and the insert agree.
        /// </summary>
        private bool PriceExists(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceCollection");
                BO.IRow[] rs = rows.GetRows(true, "(PriceableItemID = '" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("PriceExists error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
            return (result);
        }

        /// <summary>
        /// Looks up creative content by CreativeID in the CreativeIdentifier column, using the base
        /// collection interface rather than IRowCollection.
        /// </summary>
        private bool CreativeContentInfoExists(BorderItem borderItem)
        {
            bool result = false;
            IRowCollectionBase rows = null;
            try
            {
                rows = (IRowCollectionBase)_boFactory.GetBO("CreativeContentInfoCollection");
                BO.IRow[] rs = rows.GetRows(true, "(CreativeIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("CreativeContentInfoExists error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
            return (result);
        }

        /// <summary>
        /// Adds three product destination rows for the item, identical except for tier: one with no
        /// tier set, one "TierBTC" and one "TierBTC5". Each row is saved on its own, so an
        /// exception partway leaves the earlier rows saved while the method returns false.
        /// </summary>
        private bool AddProductDestination(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            IRowCollection towho = null;

            try
            {
                rows = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");
                // The size filter accepts either orientation: a 4 by 6 item matches product info
                // rows sized 4 by 6 or 6 by 4, along with the same OwnerApp, ProductFamily 1 and
                // ImageCount 1.
                BO.IRow[] rs = rows.GetRows(true, "(((PageWidth ='"
                                + borderItem.PageWidth + "') AND (PageHeight='"
                                + borderItem.PageHeight
                                + "')) OR ((PageWidth ='" + borderItem.PageHeight + "') AND (PageHeight='" + borderItem.PageWidth + "')) ) AND (ProductUsage = '" + EscapeFilterValue(borderItem.OwnerApp) +
                                "') AND (ProductFamily = 1) AND (ImageCount = 1)");

                // The rows are added whenever the query returns an array, including an empty one;
                // its rows are not read.
                if (rs != null)
                {
                    towho = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                    BO.IRow row1 = towho.AddRow();
                    row1["isVelnetoInstalled"] = true;
                    row1["ProductID"] = borderItem.CreativeID;
                    row1["Destination"] = null;
                    row1["PriceableItemId"] = borderItem.PriceableItemID;
                    row1["SortValue"] = 0;
                    row1["isenabled"] = 1;
                    row1["isBTCEnabled"] = true;
                    row1.Update();


                    BO.IRow row2 = towho.AddRow();
                    row2["isVelnetoInstalled"] = true;
                    row2["ProductID"] = borderItem.CreativeID;
                    row2["Destination"] = null;
                    row2["PriceableItemId"] = borderItem.PriceableItemID;
                    row2["SortValue"] = 0;
                    row2["isenabled"] = 1;
                    row2["tier"] = "TierBTC";
                    row2["isBTCEnabled"] = true;
                    row2.Update();

                    BO.IRow row3 = towho.AddRow();
                    row3["isVelnetoInstalled"] = true;
                    row3["ProductID"] = borderItem.CreativeID;
                    row3["Destination"] = null;
                    row3["PriceableItemId"] = borderItem.PriceableItemID;
                    row3["SortValue"] = 0;
                    row3["isenabled"] = 1;
                    row3["tier"] = "TierBTC5";
                    row3["isBTCEnabled"] = true;
                    row3.Update();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("AddProductDestination error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }

                if (towho != null)
                {
                    towho.Dispose();
                    towho = null;
                }
            }

            return (result);
        }

        /// <summary>
        /// Adds one priceable item row keyed by PriceableItemID and named by GroupID; an empty
        /// PriceableItemID returns false without logging.
        /// </summary>
        private bool AddPriceableItem(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                if (!string.IsNullOrEmpty(borderItem.PriceableItemID))
                {
                    BO.IRow row = rows.AddRow();
                    row["IsVelnetoInstalled"] = false;
                    row["PriceableItemID"] = borderItem.PriceableItemID;
                    row["UIName"] = borderItem.GroupID;
                    row["Type"] = "product";
                    row["UPC"] = "00000000000";
                    row["SortValue"] = 0;

                    row.Update();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("AddPriceableItem error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }

            return (result);
        }

        /// <summary>
        /// Adds a zero-priced price row. The guard checks PriceableItemID, but the row's
        /// PriceableItemID column receives the CreativeID, which is the value PriceExists and
        /// DeletePrice search for.
        /// </summary>
        private bool AddPrice(BorderItem borderItem)
        {
            bool result = false;
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceCollection");
                if (!string.IsNullOrEmpty(borderItem.PriceableItemID))
                {
                    BO.IRow row = rows.AddRow();
                    row["isVelnetoInstalled"] = false;
                    row["PriceableItemID"] = borderItem.CreativeID;
                    row["MinQty"] = 0;
                    row["BandPriceInUnits"] = 0;
                    row["SolePriceInUnits"] = 0;
                    row["BandPriceInMoolah"] = 0;
                    row["SolePriceInMoolah"] = 0;
                    row["UPCOverride"] = null;
                    row.Update();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                _log.LogErr("AddPrice error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }

            return (result);
        }

        /// <summary>
        /// Deletes every product destination row for the item's CreativeID, covering all three
        /// tiered rows AddProductDestination adds, and commits them with one Update; nothing is
        /// committed when no rows match. Errors are only logged, so the caller gets no signal.
        /// </summary>
        private void DeleteProductDestination(BorderItem borderItem)
        {
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                BO.IRow[] rs = rows.GetRows(true, "(ProductID ='" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                {
                    foreach (BO.IRow r in rs)
                    {
                        rows.DeleteRow(r);
                    }
                    rows.Update();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("DeleteProductDestination error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
        }

        /// <summary>
        /// Matches PriceableItemId against the item's CreativeID and commits all matching deletions
        /// with a single Update; errors are logged and swallowed.
        /// </summary>
        private void DeletePriceableItem(BorderItem borderItem)
        {
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                BO.IRow[] rs = rows.GetRows(true, "(PriceableItemId ='" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                {
                    foreach (BO.IRow r in rs)
                    {
                        rows.DeleteRow(r);
                    }
                    rows.Update();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("DeletePriceableItem error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
        }

        /// <summary>
        /// Removes the price rows written by AddPrice, which store the CreativeID in the
        /// PriceableItemId column; all matches go in one Update.
        /// </summary>
        private void DeletePrice(BorderItem borderItem)
        {
            IRowCollection rows = null;
            try
            {
                rows = (IRowCollection)_boFactory.GetBO("PriceCollection");
                BO.IRow[] rs = rows.GetRows(true, "(PriceableItemId ='" + EscapeFilterValue(borderItem.CreativeID) + "')");
                if (rs != null && rs.Length > 0)
                {
                    foreach (BO.IRow r in rs)
                    {
                        rows.DeleteRow(r);
                    }
                    rows.Update();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("DeletePrice error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
        }

        /// <summary>
        /// Deletes creative content rows whose CreativeIdentifier equals the item's CreativeName,
        /// while CreativeContentInfoExists searches the same column by CreativeID.
        /// </summary>
        private void DeleteCreativeContentInfo(BorderItem borderItem)
        {
            IRowCollectionBase rows = null;
            try
            {
                rows = (IRowCollectionBase)_boFactory.GetBO("CreativeContentInfoCollection");
                BO.IRow[] rs = rows.GetRows(true, "(CreativeIdentifier ='" + EscapeFilterValue(borderItem.CreativeName) + "')");
                if (rs != null && rs.Length > 0)
                {
                    foreach (BO.IRow r in rs)
                    {
                        rows.DeleteRow(r);
                    }
                    rows.Update();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("DeleteCreativeContentInfo error: {0}", ex.ToString());
            }
            finally
            {
                if (rows != null)
                {
                    rows.Dispose();
                    rows = null;
                }
            }
        }
    }
}
