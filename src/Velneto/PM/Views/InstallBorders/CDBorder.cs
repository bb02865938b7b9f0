/*
 * Keeps an in-memory collection of installed border products in step with the product database and
 * with the border folders on disk. The constructor loads the shared collection and the configured
 * paths. GetInstalledBorders queries spec-family creative rows and groups them by virtual product
 * identifier into BorderBase entries that hold BorderItem children, then stores the collection
 * back in BorderInstanceObject. The show/hide and delete methods read each border's Quantity, and
 * some compare it with OriginalQuantity set beforehand, to decide which rows and folders to
 * change. Installs chain check-then-add steps over category, group, product and cross-reference
 * tables, and bulk deletes report progress through OnBorderFilesEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.AppObjects;




namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// Most public methods read or replace BorderCDCollection, so callers must load or set it
    /// before calling show/hide, delete or file methods. Failures are mostly logged and turned into
    /// a false return or into _InstallErrorCode being set to 1. That code is never reset here, so
    /// it stays 1 for the rest of the object's life once any step has failed.
    /// </summary>
    public class InstallBorderObject : IBorderProgress
    {
        /// <summary>
        /// Backing multicast delegate for OnBorderFilesEvent; SendDeleteBorderFilesEvent reads it
        /// directly and sends nothing while it is null.
        /// </summary>
        private BorderFilesEventHandler _BorderFilesEvent;

        /// <summary>
        /// Custom accessors replace the compiler-generated ones but keep the same lock-free
        /// compare-and-swap pattern, so handlers can be added or removed from several threads
        /// without losing one another's changes.
        /// </summary>
        public virtual event BorderFilesEventHandler OnBorderFilesEvent
        {
            add
            {
                // Snapshot of the current delegate; delegates are immutable, so Combine builds a
                // new instance and this snapshot stays valid while the loop runs.
                BorderFilesEventHandler eventHandler = _BorderFilesEvent;
                BorderFilesEventHandler prevHandler;
                do
                {
                    prevHandler = eventHandler;
                    BorderFilesEventHandler newHandler = (BorderFilesEventHandler)System.Delegate.Combine(prevHandler, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // prevHandler; it returns what the field actually held. If another thread
                    // changed the field in between, the two differ and the loop retries with the
                    // newer value.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _BorderFilesEvent, newHandler, prevHandler);
                } while (eventHandler != prevHandler);
            }
            remove
            {
                BorderFilesEventHandler eventHandler = _BorderFilesEvent;
                BorderFilesEventHandler prevHandler;
                do
                {
                    prevHandler = eventHandler;
                    // Delegate.Remove returns null once the last handler is removed, which leaves
                    // the field null so no events are raised afterwards.
                    BorderFilesEventHandler newHandler = (BorderFilesEventHandler)System.Delegate.Remove(prevHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _BorderFilesEvent, newHandler, prevHandler);
                } while (eventHandler != prevHandler);
            }
        }

        private LoggingHelper mLog;
        /// <summary>
        /// Working set of borders for show/hide, delete and file methods; starts from the shared
        /// BorderInstanceObject collection and is replaced by GetInstalledBorders or the
        /// CurrentBorderCollection setter.
        /// </summary>
        private BorderCollection BorderCDCollection = null;
        /// <summary>
        /// Root folder that CopyOneBorderFilesToDisk builds each destination folder under, as root,
        /// category and source folder name.
        /// </summary>
        private String BorderDestination;
        /// <summary>
        /// Path handed to InstallBorderHelper.MakeNewXmlFile while copying files; RectifyBorderData
        /// has a parameter of the same name that hides this field.
        /// </summary>
        private String pathString;
        /// <summary>
        /// Text database holding border descriptions; each BorderCDAccessor open, query, delete and
        /// close call gets this path.
        /// </summary>
        private String textDBFile;
        /// <summary>
        /// When false, GetInstalledBorderProduct adds a clause that excludes rows whose
        /// ProductUsage is 'Pynk'.
        /// </summary>
        private Boolean _displayPynk;

        /// <summary>
        /// Shared business-object factory for most table access; several methods create a local
        /// BOFactory that hides this field.
        /// </summary>
        private IBOFactory factory;

        /// <summary>
        /// 0 while all is well; set to 1 by failing configuration, copy, category, product-check
        /// and show/hide steps, and read through ErrorCode.
        /// </summary>
        private int _InstallErrorCode = 0;

        //  overwrite existing border files when set
        private bool _update;

        /// <summary>
        /// Reads configuration once per instance; later methods use these fields without checking
        /// them again.
        /// </summary>
        public InstallBorderObject()
        {
            // Runs outside the try, so the collection is set even when the configuration reads
            // below throw.
            BorderCDCollection = BorderInstanceObject.GetBorderCollections();
            mLog = new LoggingHelper("InstallBorderObject");
            try
            {
                factory = new BOFactory();
                pathString = BorderInstanceObject.getPathString();
                BorderDestination = BorderInstanceObject.getBorderDestination();
                textDBFile = PathAccessor.GetPath("apptext-database");
                
            }
            catch (Exception ex)
            {
                // Any field not yet assigned when the exception hit stays null, and later methods
                // that use it fail inside their own try blocks.
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow,
                              "Can not Get Configuration Data : " + ex.Message);
            }
        }

        /// <summary>
        /// Setting this replaces only the local working set; unlike GetInstalledBorders it does not
        /// store the collection back in BorderInstanceObject.
        /// </summary>
        public BorderCollection CurrentBorderCollection
        {
            get
            {
                return BorderCDCollection;
            }
            set
            {
                BorderCDCollection = value;
            }
        }

        public bool DisplayPynk
        {
            set {
                _displayPynk = value;
            }
            get {
                return _displayPynk;
            }
        }

        /// <summary>
        /// When true, CopyOneBorderFilesToDisk overwrites files already present in the destination
        /// folder; when false, those files are kept.
        /// </summary>
        public  bool Update
        {
            get {return _update;}
            set {_update = value;}
        }

        // Begin function calling..........

        /// <summary>
        /// Get Default Border Collection and TextMessage from Database.
        /// And Set to the Parameter of GetInstalledBorders.
        /// </summary>
        public void GetInstalledBorders(bool isOnlyCurrLanguages, string UsageUIName, string application, string category)
        {
            // A fresh collection each call, so borders loaded before are dropped rather than
            // merged.
            BorderCDCollection = new BorderCollection();

            IRow[] InstalledProductRows = GetInstalledBorderProduct(isOnlyCurrLanguages, UsageUIName, application, category);

            // The query returns null when it threw, so in that case an empty collection is kept.
            if (InstalledProductRows != null && InstalledProductRows.Length > 0)
            {
                GenerateBorderCollection(InstalledProductRows);
            }

            // Stored even when empty, so a failed or empty query also clears the shared collection
            // other views read.
            BorderInstanceObject.SetBorderCollections(BorderCDCollection);

        }

        #region Show/Hide Function 

        /// <summary>
        /// Applies one state to every border: Quantity becomes 1 to show or 0 to hide, and each sub
        /// item's own product row gets IsHidden = !showMe. Virtual product rows are not touched
        /// here, unlike BorderUpdateShowHideStatus. All items are processed even after one fails.
        /// </summary>
        public bool BorderShowOrHideAllInCollection(bool showMe)
        {
            int showHideQuantity = 0;
            if (showMe)
            {
                showHideQuantity = 1;
            }

            bool result = false;
            bool finalResult = true;

            try
            {
                foreach (BorderBase _BorderOne in BorderCDCollection)
                {
                    _BorderOne.Quantity = showHideQuantity;
                    foreach (BorderItem _CurrentBorderItem in _BorderOne.SubBorders)
                    {
                        result = BorderUpdateOneBorderShowHideStatus(_CurrentBorderItem.CreativeID, !showMe);
                        // Once finalResult is false it stays false, while each later update still
                        // runs. Example: results true, false, true give finalResult true, false,
                        // false.
                        finalResult = (!finalResult) ? false : result;
                    }

                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so borders after the failing one keep their old
                // Quantity and hidden state.
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow,
                    "BorderShowOrHideAllInCollection exception : " + ex.Message);
                finalResult = false;
            }

            return finalResult;
        }


        /// <summary>
        /// Sets the baseline that BorderUpdateShowHideStatus compares Quantity against: 1 when at
        /// least one sub item is enabled, else 0.
        /// </summary>
        public void SetBorderCollectionForShowHide()
        {
            foreach (BorderBase _OneBorder in BorderCDCollection)
            {
                _OneBorder.OriginalQuantity = 0;
                foreach (BorderItem _CurrentBorderItem in _OneBorder.SubBorders)
                {
                    // Ordinal string compare against the "True"/"False" text
                    // GenerateBorderCollection writes, so any other casing counts as disabled.
                    if (_CurrentBorderItem.Enabled == "True")
                    {
                        _OneBorder.OriginalQuantity = 1;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Delete Functions

        /// <summary>
        /// Baseline 0 for every border; only OriginalQuantity changes, and Quantity, which the
        /// delete methods test, is left as is.
        /// </summary>
        public void SetBorderCollectionForDelete()
        {
            SetBorderCollectionIntialQuantity(0);
        }

        /// <summary>
        /// Baseline 1 for every border, again leaving Quantity unchanged.
        /// </summary>
        public void SetAllBorderCollectionForDelete()
        {
            SetBorderCollectionIntialQuantity(1);
        }

        /// <summary>
        /// set the borders collection original state
        /// </summary>
        private void SetBorderCollectionIntialQuantity(int mQuantity)
        {
            // Overwrites OriginalQuantity on every border, whatever value it held before.
            foreach (BorderBase _OneBorder in BorderCDCollection)
            {
                _OneBorder.OriginalQuantity = mQuantity;
            }
        }

        #endregion

        // End function calling. 

        // Begin function call in this class.....

        #region PrerareInstallBorderData.....

        private void GenerateBorderCollection(IRow[] borderList)
        {
            // Turns each creative row into a BorderItem and groups items that share
            // VirtualProductIdentifier under one BorderBase. The group's name, description, owner
            // app, category and thumbnail come from the first row seen for that identifier. The
            // text database is opened once for the whole loop so each description lookup can reuse
            // it.
            InstallBorderHelper installHelper = new InstallBorderHelper();

            BorderItem _BorderItem = null;
            BorderBase _OneBorder = null;

            string virtualBorderName = null;
            IRow olr;
            Boolean isAdded;

            BorderCDAccessor _CDAccessor = new BorderCDAccessor();
            _CDAccessor.OpenDataBase(textDBFile);

            for (int i = 0; i < borderList.Length; i++)
            {
                olr = borderList[i];
                _BorderItem = new BorderItem();

                // Grouping key for this row; read without a guard, so a missing column throws out
                // of the method.
                virtualBorderName = (olr["VirtualProductIdentifier"]).ToString();

                _BorderItem.CategoryName = (olr["CategoryName"]).ToString();
                _BorderItem.CreativeID = (olr["ProductIdentifier"]).ToString();
                _BorderItem.CreativeName = (olr["UIName"]).ToString();
                _BorderItem.CreativeType = (olr["ProductFamily"]).ToString();

                // IsHidden is matched case-insensitively against "TRUE"; Enabled holds the inverse
                // as text. Example: IsHidden "true" gives Enabled "False".
                if ((olr["IsHidden"]).ToString().ToUpper().Equals("TRUE"))
                {
                    _BorderItem.Enabled = "False";
                }
                else
                {
                    _BorderItem.Enabled = "True";
                }

                _BorderItem.Language = (olr["Language"]).ToString();

                _BorderItem.LinktoCreativeFolder = (olr["SpecFileName"]).ToString();

                // The qualified spec-file value is what the thumbnail path and the folder-deletion
                // code later cut apart at its last '.' or backslash.
                _BorderItem.LinktoCreativeFolder = PathAccessor.Qualify(_BorderItem.LinktoCreativeFolder);

                _BorderItem.SortOrder = (olr["SortValue"]).ToString();
                _BorderItem.OwnerApp = (olr["ProductUsage"]).ToString();
                // Falls back to the virtual identifier when the text database has no description
                // for this name.
                _BorderItem.Message = GetBorderDes(_CDAccessor, _BorderItem.CreativeName, virtualBorderName);
                // Direct unboxing casts: the column value must be a boxed double, or an
                // InvalidCastException escapes the method.
                _BorderItem.PageHeight = (double)olr["PageHeight"];
                _BorderItem.PageWidth = (double)olr["PageWidth"];

                // If either column is missing, HoleCount defaults to "1" and GroupID to null.
                // Since VirtualProductIdentifier was already read above without a guard, the
                // fallback applies in practice when ImageHoleCount is missing. A null GroupID
                // makes later code derive the virtual id with CreateVirtualName.
                try
                {
                    _BorderItem.HoleCount = (olr["ImageHoleCount"]).ToString();
                    _BorderItem.GroupID = (olr["VirtualProductIdentifier"]).ToString();

                }
                catch
                {
                    _BorderItem.HoleCount = "1";
                    _BorderItem.GroupID = null;
                }

                isAdded = false;
                // Linear search for an existing group with the same ID; the first match wins, so
                // the item goes into at most one group.
                foreach (BorderBase _CurrentBorder in BorderCDCollection)
                {
                    if (_CurrentBorder.ID == virtualBorderName)
                    {
                        _CurrentBorder.AddItem(_BorderItem);
                        isAdded = true;
                        break;
                    }
                }

                if (!isAdded)
                {
                    // First row for this identifier: the group starts with Quantity 0 and copies
                    // its display fields from this item.
                    _OneBorder = new BorderBase();
                    _OneBorder.ID = virtualBorderName;
                    _OneBorder.Quantity = 0;
                    _OneBorder.Name = _BorderItem.CreativeName;
                    _OneBorder.Description = _BorderItem.Message;
                    _OneBorder.OwnerApp = _BorderItem.OwnerApp;
                    _OneBorder.Category = _BorderItem.CategoryName;

                    // Swaps everything after the last '.' for ".101". Example: "C:\b\Cat\X\X.xml"
                    // gives "C:\b\Cat\X\X.101". With no '.' at all, LastIndexOf returns -1 and
                    // Substring throws.
                    _OneBorder.ThumbnailPath = _BorderItem.LinktoCreativeFolder.Substring(0, _BorderItem.LinktoCreativeFolder.LastIndexOf(".")) + ".101";
                    _OneBorder.AddItem(_BorderItem);
                    BorderCDCollection.Add(_OneBorder);
                }
            }

            _CDAccessor.CloseDataBase(textDBFile);
        }

        /// <summary>
        /// Looks up the description row by border name and reads the column named after the current
        /// language code. When the table has no row, the value is null or empty, or any call throws
        /// (including a missing language column), it returns borderID instead.
        /// </summary>
        private string GetBorderDes(BorderCDAccessor CDAccessor, string borderName, string borderID)
        {
            String BorderDes = null;

            try
            {
                DataTable _BorderDesTable = CDAccessor.GetBorderDesFromDisk(textDBFile, borderName);
                if (_BorderDesTable.Rows.Count > 0)
                {
                    // Only the first matching row is used when several rows share the name.
                    BorderDes = _BorderDesTable.Rows[0][Velneto.RetailPlatform.Media.Languages.Current].ToString();
                }

                if (BorderDes == null || BorderDes.Length == 0)
                {
                    BorderDes = borderID;
                }
            }
            catch (Exception)
            {
                BorderDes = borderID;
            }
            return BorderDes;
        }


        #endregion

        #region......

        /// <summary>
        /// Give the Default Image Path to UI
        /// </summary>
        /// <param name="nImageIndex">Index of the Path for required picture</param>
        /// <returns>The Path of the Picture</returns>
        private Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource SelectBorderImage(int nImageIndex)
        {
            // Returns a file image source pointing at the thumbnail of the border at nImageIndex,
            // or null when the index is at or past the collection count.
            Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource _FileImageSource = null;
            if (nImageIndex < BorderCDCollection.Count)
            {
                _FileImageSource = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource();
                _FileImageSource.OriginalFileName = BorderCDCollection[nImageIndex].ThumbnailPath;
            }

            return _FileImageSource;
        }
        #endregion

        #region show/hide function

        /// <summary>
        /// Acts only on borders whose Quantity differs from OriginalQuantity: Quantity 0 hides
        /// them, any other value shows them. Each sub item's own product row is updated, and each
        /// distinct virtual identifier of the border is then updated once. Call
        /// SetBorderCollectionForShowHide first, or the baseline will not reflect what is in the
        /// database.
        /// </summary>
        public bool BorderUpdateShowHideStatus()
        {
            bool result = false;
            bool finalResult = true;
            try
            {

                foreach (BorderBase _OneBorder in BorderCDCollection)
                {
                    if (_OneBorder.OriginalQuantity != _OneBorder.Quantity)
                    {
                        bool _IsHidden;
                        if (_OneBorder.Quantity == 0)
                        {
                            _IsHidden = true;
                        }
                        else
                        {
                            _IsHidden = false;
                        }

                        string mProductIndentify = "";
                        SortedList EnableList = new SortedList();
                        foreach (BorderItem _CurrentBorder in _OneBorder.SubBorders)
                        {
                            // The virtual id is GroupID when set; otherwise it is derived from the
                            // creative id, matching how the install path names virtual products.
                            if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                            {
                                mProductIndentify = _CurrentBorder.GroupID;

                            }
                            else
                            {
                                mProductIndentify = CreateVirtualName(_CurrentBorder.CreativeID);
                            }

                            // The SortedList drops duplicates and keeps keys ordered. Example: two
                            // items both in group "G1" give one entry, so the virtual row is
                            // updated once.
                            if (!EnableList.ContainsKey(mProductIndentify))
                            {
                                EnableList.Add(mProductIndentify, mProductIndentify);
                            }
                            result = BorderUpdateOneBorderShowHideStatus(_CurrentBorder.CreativeID, _IsHidden);
                            finalResult = (!finalResult) ? false : result;
                        }

                        // Runs after the item loop so each virtual product row is written once per
                        // border with the same hidden flag as its items.
                        for (int m = 0; m < EnableList.Count; m++)
                        {
                            mProductIndentify = EnableList.GetByIndex(m).ToString();
                            result = BorderUpdateOneBorderShowHideStatus(mProductIndentify, _IsHidden);
                            finalResult = (!finalResult) ? false : result;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception stops the scan; borders after the failing one are left unchanged.
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow,
                    "Update Borders Show/Hide Status Error : " + ex.Message);
                result = false;
            }
            return finalResult;

        }

        #endregion

        #region Delete function

        /// <summary>
        /// Calls BorderDeleteOneSelected for every border (each one skips borders whose Quantity is
        /// not 1), then updates the module manager and the software manifest. No progress events
        /// are sent, unlike BorderDeleteAllSelected.
        /// </summary>
        public bool BorderDeleteSelected()
        {
            bool result = false;
            bool finalResult = true;

            mLog.LogEvent(EventSeverity.Informational, "Start Faster to Delete Borders ");

            try
            {
                foreach (BorderBase _OneBorder in BorderCDCollection)
                {
                    result = BorderDeleteOneSelected(_OneBorder);
                    // Keeps going after a failed border so the others are still deleted; one
                    // failure makes the overall result false.
                    finalResult = (!finalResult) ? false : result;
                }

                UpdateThoseWhoCareBordersWereDeleted();

            }
            catch (System.Exception ex)
            {
                // An exception from the notification step or a border is only logged; the return
                // value reflects just the per-border results gathered so far.
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Borders " + ex.Message);
            }

            mLog.LogEvent(EventSeverity.Informational, "Finished to Delete Borders ");
            return finalResult;
        }

        /// <summary>
        /// Deletes the checked borders and then notifies the module manager and the manifest.
        /// </summary>
        public bool BorderDeleteAllSelected()
        {
            return BorderDeleteAllSelected(true, true);
        }

        public bool BorderDeleteAllSelected(bool notifyInterestedParties)
        {
            return BorderDeleteAllSelected(notifyInterestedParties, true);
        }

        /// <summary>
        /// Bulk delete in three passes. First the database rows of each border with Quantity 1.
        /// Then the description of each collected UI name and the folder of each collected spec
        /// file, but only once no remaining creative row still refers to them. Progress events go
        /// out as Started, one Progress per border, one Text per name, one Directories per spec
        /// file, and exactly one Complete, marked failed or successful.
        /// </summary>
        public bool BorderDeleteAllSelected(bool notifyInterestedParties, bool updateModuleMgr)
        {
            bool result = true;
            ArrayList textDisDirs = new ArrayList();
            ArrayList borderFiles = new ArrayList();

            BorderCDAccessor _CDAccessor = new BorderCDAccessor();

            string mProductIdentifier = "";

            SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesStarted, BorderCDCollection.Count, 0, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);

            try
            {

                IRow[] _InstalledBorders = null;
                // Loaded once for all borders; DeleteRows takes no filter, so what it removes
                // depends on the GetRows call made just before it on the same collection, and the
                // two calls must stay paired.
                IRowCollectionBase allCreativesCollec = (IRowCollectionBase)factory.GetBO("CreativeCollection", true);
                IRowCollectionBase ViritualCreativesCollec = (IRowCollectionBase)factory.GetBO("VirtualCreativeCollection", true);
                foreach (BorderBase _OneBorder in BorderCDCollection)
                {
                    if (_OneBorder.Quantity == 1)
                    {
                        mProductIdentifier = _OneBorder.ID;
                        // The cross-reference rows for this virtual id give the represented
                        // product ids. BuildFilterFromCollection turns them into a filter on
                        // productid, and every matching destination row is deleted.
                        IRowCollection xrefCollec = factory.GetBO("VirtualToRepresentedProductXRefCollection") as IRowCollection;
                        xrefCollec.FilterCollection("virtualProductIdentifier = '" + EscapeFilterValue(_OneBorder.ID) + "'", true);
                        string filter = xrefCollec.BuildFilterFromCollection("productid", "RepresentedProductIdentifier");
                        IRowCollection destCollec = factory.GetBO("ProductDestinationCollection") as IRowCollection;
                        _InstalledBorders = destCollec.GetRows(true, filter);
                        foreach (IRow r in _InstalledBorders)
                        {
                            destCollec.DeleteRow(r);
                        }

                        // Virtual creative rows for this border are loaded and then removed
                        // together by DeleteRows when any were found.
                        _InstalledBorders = ViritualCreativesCollec.GetRows(true, "virtualProductIdentifier = '" + EscapeFilterValue(_OneBorder.ID) + "'");
                        if (_InstalledBorders.Length > 0)
                        {
                            ViritualCreativesCollec.DeleteRows();
                        }

                        _InstalledBorders = allCreativesCollec.GetRows(true, "virtualProductIdentifier = '" + EscapeFilterValue(_OneBorder.ID) + "'");
                        if (_InstalledBorders.Length > 0)
                        {
                            foreach (IRow childRow in _InstalledBorders)
                            {
                                // UI names and spec files are recorded before the creative rows
                                // are deleted, because after DeleteRows they can no longer be read
                                // from these rows.
                                if (!textDisDirs.Contains(childRow["UIName"]))
                                {
                                    textDisDirs.Add(childRow["UIName"]);
                                }
                                if (!borderFiles.Contains(childRow["SpecFileName"]))
                                {
                                    borderFiles.Add(childRow["SpecFileName"]);
                                }
                            }

                            allCreativesCollec.DeleteRows();
                        }
                    }

                    // Progress index is the border's position in the collection, found by IndexOf
                    // on each pass, so borders with Quantity 0 still advance the bar.
                    SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesProgress, BorderCDCollection.Count, BorderCDCollection.IndexOf(_OneBorder), "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                }

                // The description is removed only when no remaining creative row uses the name,
                // since borders from other groups may share a UI name.
                _CDAccessor.OpenDataBase(textDBFile);

                {
                    for (int i = 0; i < textDisDirs.Count; i++)
                    {
                        string mUiName = textDisDirs[i].ToString();
                        _InstalledBorders = allCreativesCollec.GetRows(false, "UIName = '" + EscapeFilterValue(mUiName) + "'");
                        if (_InstalledBorders == null || _InstalledBorders.Length == 0)
                        {
                            _CDAccessor.DeleteBorderDesFromDisk(textDBFile, mUiName);
                        }
                        SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesText, textDisDirs.Count, i, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                    }

                    _CDAccessor.CloseDataBase(textDBFile);
                }
                {
                    // file directories
                    for (int i = 0; i < borderFiles.Count; i++)
                    {
                        string mSpecName = borderFiles[i].ToString();
                        _InstalledBorders = allCreativesCollec.GetRows(false, "SpecFileName = '" + EscapeFilterValue(mSpecName) + "'");
                        if (_InstalledBorders == null || _InstalledBorders.Length == 0)
                        {
                            // The stored spec name is made into a full path and its directory is
                            // removed recursively, taking every file in it along.
                            mSpecName = PathAccessor.Qualify(mSpecName);
                            // the full path to the file, but delete the directory - cut off the filename
                            DeleteOneFolder(Path.GetDirectoryName(mSpecName));
                        }
                        SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesDirectories, borderFiles.Count, i, "",
                                                    BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                    }
                    // When false, neither the module manager nor the manifest hears about the
                    // deletion; when true, updateModuleMgr still decides whether the module
                    // manager is included.
                    if (notifyInterestedParties)
                    {
                        UpdateThoseWhoCareBordersWereDeleted(updateModuleMgr);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Work done before the exception is kept; the failed Complete event carries the
                // exception text and the success event below is skipped.
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Borders " + mProductIdentifier + " - " + ex.Message);
                SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete, 0, 0, ex.ToString(), BorderFilesEventArgs.BorderFilesEventCompletionStatus.Failed);
                result = false;
            }
            if (result)
                SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete, 0, 0, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.CompletedSuccessfully);
            return result;
        }

        /// <summary>
        /// Deletes one border only when its Quantity is 1. Per item it removes the product row
        /// (with its destinations and outgoing maps) and both cross-references. Next come the
        /// virtual products no longer referenced, then the shared description. Folders go last and
        /// only when every database step succeeded. Exceptions are logged and the result gathered
        /// so far is returned.
        /// </summary>
        public bool BorderDeleteOneSelected(BorderBase b)
        {
            bool result = false;
            bool finalResult = true;
            try
            {
                if (b.Quantity == 1)
                {
                    string mProductIdentifier = null;
                    string mCategory = null;
                    SortedList VirtualList = new SortedList();

                    foreach (BorderItem _BorderItem in b.SubBorders)
                    {
                        if (_BorderItem.GroupID != null && !_BorderItem.GroupID.Equals(""))
                        {
                            // GroupID wins when set; otherwise the id is derived from CreativeID,
                            // as at install time.
                            mProductIdentifier = _BorderItem.GroupID;
                        }
                        else
                        {
                            mProductIdentifier = CreateVirtualName(_BorderItem.CreativeID);
                        }

                        if (!VirtualList.ContainsKey(mProductIdentifier))
                        {
                            VirtualList.Add(mProductIdentifier, mProductIdentifier);
                        }

                        result = BorderDeleteProductInfo(_BorderItem.CreativeID);
                        finalResult = (!finalResult) ? false : result;


                        // Overwritten on every pass, so the virtual cross-reference removal below
                        // uses the category of the last item only.
                        mCategory = _BorderItem.CategoryName;
                        result = BorderDeleteCategoryToProductXRef(_BorderItem.CategoryName, _BorderItem.CreativeID);
                        finalResult = (!finalResult) ? false : result;


                        // Removes only the pairing of this item with its own virtual id; other
                        // items in the group keep theirs until their turn in the loop.
                        result = BorderDeleteVirtualToRepresentedProductXRef(_BorderItem.CreativeName, _BorderItem.CreativeID, mProductIdentifier);
                        finalResult = (!finalResult) ? false : result;

                    }

                    //  delete Virtual product info.
                    for (int m = 0; m < VirtualList.Count; m++)
                    {
                        mProductIdentifier = VirtualList.GetByIndex(m).ToString();
                        // BorderDeleteCheckVirtual is true while other cross-reference rows still
                        // point at the virtual id, and also on a query error, so a virtual product
                        // shared with other borders, or one whose check failed, is kept.
                        if (!BorderDeleteCheckVirtual(mProductIdentifier))
                        {
                            result = BorderDeleteVirtualProductInfo(mProductIdentifier);
                            finalResult = (!finalResult) ? false : result;

                            result = BorderDeleteCategoryToProductXRef(mCategory, mProductIdentifier);
                            finalResult = (!finalResult) ? false : result;
                        }
                    }

                    //Check existed products
                    if (!BorderDeleteCheckTextName(b.Name))
                    {
                        BorderCDAccessor _CDAccessor = new BorderCDAccessor();
                        _CDAccessor.OpenDataBase(textDBFile);
                        bool deleteMsg = _CDAccessor.DeleteBorderDesFromDisk(textDBFile, b.Name);
                        // A failed description delete is only logged as a warning and does not
                        // change the result.
                        if (!deleteMsg)
                        {
                            mLog.LogEvent(EventSeverity.Warning, "delete Border(" + b.Name + ") Language messages failed!");
                        }

                        _CDAccessor.CloseDataBase(textDBFile);
                    }

                    // Folders are touched only after all database deletions succeeded, so a
                    // partial failure leaves the files in place for another attempt.
                    if (finalResult)
                    {
                        foreach (BorderItem _BorderItem in b.SubBorders)
                        {
                            BorderDeleteOneBorderFiles(_BorderItem);
                        }
                    }

                }

            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Borders " + ex.Message);
            }
            return finalResult;
        }


        /// <param name="bi">The border item to delete</param>
        /// <returns>True for success</returns>
        public bool BorderDeleteOneBorderFiles(BorderItem bi)
        {
            // Deletes the item's folder only if no other item anywhere in the collection uses the
            // same LinktoCreativeFolder, as borders may share a folder. The folder is the text
            // before the last backslash. Example: "C:\B\Cat\X\X.xml" gives "C:\B\Cat\X". With no
            // backslash, Substring throws and the method returns false.
            bool checkedIsLastUseOfFolder;
            try
            {
                checkedIsLastUseOfFolder = true;
                foreach (BorderBase mOneBorder in BorderCDCollection)
                {
                    foreach (BorderItem mBorder in mOneBorder.SubBorders)
                    {
                        // Equals skips the item itself, so only a different item with the same
                        // path keeps the folder.
                        if (!mBorder.Equals(bi) && mBorder.LinktoCreativeFolder.Equals(bi.LinktoCreativeFolder))
                        {
                            checkedIsLastUseOfFolder = false;
                            break;
                        }
                    }
                    // Leaves the outer loop too once a shared use is found.
                    if (!checkedIsLastUseOfFolder)
                        break;
                }
                
               if (checkedIsLastUseOfFolder)
               {
                   // delete the folder
                    // the full path to the file, but delete the directory - cut off the filename
                    string mDelPath = bi.LinktoCreativeFolder.Substring(0, bi.LinktoCreativeFolder.LastIndexOf("\\"));
                    return DeleteOneFolder(mDelPath);
               }
                return true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Could not delete border files /r/n" + ex.Message);
                return false;

            }
        }

        /// <summary>
        /// A folder that does not exist counts as success; any exception from the recursive delete
        /// is logged and returns false.
        /// </summary>
        public bool DeleteOneFolder(String deletedFolder)
        {
            try
            {
                DirectoryInfo _DirInfo = new DirectoryInfo(deletedFolder);
                if (_DirInfo.Exists)
                {
                    DirectoryInfo _del = new DirectoryInfo(deletedFolder);
                    // Recursive delete: removes all files and subfolders, not just the border's
                    // spec file.
                    _del.Delete(true);
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Could not delete border files /r/n" + ex.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region install functions

        /// <summary>
        /// copy border files to destination directory
        /// </summary>
        public bool CopyOneBorderFilesToDisk(BorderItem bi)
        {
            // Copies one border's source folder into BorderDestination, builds its new XML with
            // InstallBorderHelper, and stores the hole and page sizes it reports on the item. The
            // wallet check runs last. Returns false on any exception and sets ErrorCode; an XML
            // build that reports failure sets ErrorCode but the copy still goes on.
            InstallBorderHelper installHelper;
            String mDestDir;
            DirectoryInfo _DestDir;
            // new holes
            double newMainHoleWidth;
            double newMainHoleHeight;
            double newPageWidth;
            double newPageHeight;
            try
            {
                // Destination is root + separator + category + the last segment of the source path
                // (with its leading separator) + separator. Example: root "D:\B", category
                // "Floral", source "E:\cd\Floral\4P100" gives "D:\B\Floral\4P100\".
                mDestDir = BorderDestination + Path.DirectorySeparatorChar + bi.CategoryName + bi.LinktoCreativeFolder.Substring(bi.LinktoCreativeFolder.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
                _DestDir = new DirectoryInfo(mDestDir);
                // Created on demand; Create also makes any missing parent folders.
                if (!_DestDir.Exists)
                {
                    _DestDir.Create();
                }


                newMainHoleWidth = 0;
                newMainHoleHeight = 0;
                newPageWidth = 0;
                newPageHeight = 0;

                // make the new XML file first, must do it before the ini file is copied, as the "old" XML is need!
                installHelper = new InstallBorderHelper(); 
                // A false return only sets ErrorCode; the out values are still copied onto the
                // item below and the copy goes on.
                if (!installHelper.MakeNewXmlFile(bi.LinktoCreativeFolder, pathString, mDestDir, 
                                                  out newMainHoleWidth, out newMainHoleHeight, 
                                                  out newPageWidth, out newPageHeight))
                {
                    _InstallErrorCode = 1;
                }
// Since it seems impossible to do at a category/line level need an object to 
// pass out the important parts of Spec File such as Border frame holeHeight

                // update the object in memory, must make decision if object should be exported to DB, 
                // and or put in manifest
                bi.MainHoleHeight = newMainHoleHeight;
                bi.MainHoleWidth = newMainHoleWidth;
                bi.PageHeight = newPageHeight;
                bi.PageWidth = newPageWidth;
                // end the logic to determine how to pass out border frame size of Spec File

                // copy other files
                DirectoryInfo _RefDirSource = new DirectoryInfo(bi.LinktoCreativeFolder);
                // Only top-level files are copied; subfolders of the source are not.
                FileInfo[] _RefFiles = _RefDirSource.GetFiles();
                FileInfo _DestFile;
                foreach (FileInfo fs in _RefFiles)
                {
                    _DestFile = new FileInfo(mDestDir + fs.Name);
                    String _name = fs.Name.Trim().ToLower();
                    // Names are trimmed and lower-cased first, so ".INFO" and ".Nam" files are
                    // skipped as well.
                    if (!_name.EndsWith(".info") && !_name.EndsWith(".nam"))
                    {   
                        // Existing destination files are kept unless Update is set.
                        if (!_DestFile.Exists ||  Update )
                        {
                            fs.CopyTo(mDestDir + fs.Name, true);
                            // Clears attributes such as read-only that CopyTo carries over from
                            // the source, so a later overwrite or DeleteOneFolder can remove the
                            // file.
                            File.SetAttributes(mDestDir + fs.Name, FileAttributes.Normal);
                        }
                    }
                }                
// wallet code here
                String XMLFile = null;
                try
                {
                    // XML named after the source folder inside the destination. Example:
                    // "D:\B\Floral\4P100\4P100.xml".
                    XMLFile =  mDestDir + bi.LinktoCreativeFolder.Substring(bi.LinktoCreativeFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1).ToString() + ".xml";
                    Boolean isWallet = AdjustBorderXML.Instance.IsWalletBorder(XMLFile);
                    if (isWallet == true)
                        AdjustBorderXML.Instance.AdjustWallet(XMLFile);

                }
                catch (System.Exception ex)
                {
                    _InstallErrorCode = 1;
                    // Files already copied stay on disk; the error is logged with the full
                    // exception and the method returns false.
                    mLog.LogErr("Exception trying to adjust wallet border XML for '" + XMLFile + "' file "+ex.ToString());
                    return false;
                }

            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error, "Could not copy border files /r/n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Installs with no promotion name and not hidden.
        /// </summary>
        public bool BorderInstallOneBorderToDb(string _BorderDestination, BorderItem bi)
        {
            return BorderInstallOneBorderToDb(_BorderDestination, bi, null);
        }

        public bool BorderInstallOneBorderToDb(string _BorderDestination, BorderItem bi, string PromoName)
        {
            return BorderInstallOneBorderToDb(_BorderDestination, bi, PromoName, false);
        }

        /// <summary>
        /// Makes sure the category, the category's BORDER group cross-reference and the product
        /// rows exist, adding each only when its check says it is absent. Any add that fails
        /// returns false at once. A caught exception sets ErrorCode to 1 and falls through to the
        /// final return.
        /// </summary>
        public bool BorderInstallOneBorderToDb(string _BorderDestination, BorderItem bi, string PromoName, bool installHidden)
        {
            try
            {
                // BorderCheckCategory reports true for a null or empty category, so no category
                // row is added then.
                if (!BorderCheckCategory(bi.CategoryName))
                {
                    if (!BorderAddCategory(bi.CategoryName))
                    {
                        _InstallErrorCode = 1;
                        mLog.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow,
                            "Add One Border Category Error: Return false");
                        return false;
                    }
                }
                // A failed group cross-reference add returns false without setting ErrorCode,
                // unlike the category step.
                if (!BorderCheckCategoryGroupXrefy(bi.CategoryName))
                {
                    if (!BorderAddCategoryGroupXrefy(bi.CategoryName))
                    {
                        mLog.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow,
                            "Add One Border Category Group X ref Error: Return false");
                        return false;
                    }
                }
                // A product that already exists is skipped entirely, so its cross-references and
                // virtual rows are not checked again.
                if (!BorderCheckProductInfo(bi.CreativeID))
                {
                    if (!BorderAddProductInfo(_BorderDestination, bi, PromoName, installHidden))
                    {
                        mLog.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow,
                            "Add One Border To DB Error: Return false");
                        return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow,
                              "Add One Border To DB Error: " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// 1 once any step in this instance has failed, else 0.
        /// </summary>
        public  int ErrorCode
        {
            get
            {
                return _InstallErrorCode;
            }
        }


        #endregion

        #region Delete Languages


        #region......

        /// <summary>
        /// Get Datatable for UI
        /// </summary>
        /// <param name="langTypes"></param>
        /// <returns></returns>
        public DataTable BorderGetUnSelectedLanguageProduct(string[] langTypes)
        {
            // Rows whose language is not in langTypes, as a string-typed table for display.
            IRow[] InstalledProductRows = BorderGetUnSelectedLanguageProductRows(langTypes);
            DataTable table = TranslateFromRowToDataTable(InstalledProductRows);
            return table;
        }

        /// <summary>
        /// Get Datatable for UI
        /// </summary>
        /// <param name="langTypes"></param>
        /// <returns></returns>
        public DataTable BorderGetSelectedLanguageProduct(string[] langTypes)
        {
            // Rows whose language is in langTypes, as a string-typed table for display.
            IRow[] InstalledProductRows = BorderGetSelectedLanguageProductRows(langTypes);
            DataTable table = TranslateFromRowToDataTable(InstalledProductRows);
            return table;
        }


        /// <summary>
        /// Removes every spec-family creative in the given languages, then cleans up what became
        /// unused: virtual creative rows, descriptions and folders. Each is removed only when no
        /// remaining creative still refers to it. With a null or empty list the filter has no
        /// language clause and every spec-family creative is removed. Finishes with exactly one
        /// Complete event.
        /// </summary>
        public bool BorderDeleteAllSelectedLanguages(string[] langTypes)
        {
            SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesStarted, 0, 0, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
            bool result = true;

            ArrayList textDisDirs = new ArrayList();
            ArrayList borderFiles = new ArrayList();
            ArrayList borderVirtualIdentifies = new ArrayList();

            try
            {
                IRow[] _InstalledBorders = BorderGetSelectedLanguageProductRows(langTypes);
                IRowCollectionBase allCreativesCollec = (IRowCollectionBase)factory.GetBO("CreativeCollection", true);
                IRowCollectionBase ViritualCreativesCollec = (IRowCollectionBase)factory.GetBO("VirtualCreativeCollection", true);

                //get Print products
                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                // Example for {"en","fr"}: " ProductFamily = <spec family> and (Language = 'en'
                // or Language = 'fr'  )".
                string WhereStatement = " ProductFamily = " + SpecUIProductFamily;
                if (langTypes != null && langTypes.Length >= 1)
                {
                    WhereStatement += " and (Language = '" + EscapeFilterValue(langTypes[0].ToString()) + "' ";
                    for (int j = 1; j < langTypes.Length; j++)
                    {
                        WhereStatement += " or Language = '" + EscapeFilterValue(langTypes[j].ToString()) + "' ";
                    }

                    WhereStatement += " )";
                }
                _InstalledBorders = allCreativesCollec.GetRows(false, WhereStatement);


                // Counts from 1 on the first row, so the last Progress event reports the total row
                // count.
                int _AddedNumber = 0;
                foreach (IRow childRow in _InstalledBorders)
                {
                    if (!textDisDirs.Contains(childRow["UIName"]))
                    {
                        textDisDirs.Add(childRow["UIName"]);
                    }
                    if (!borderFiles.Contains(childRow["SpecFileName"]))
                    {
                        borderFiles.Add(childRow["SpecFileName"]);
                    }
                    if (!borderVirtualIdentifies.Contains(childRow["VirtualProductIdentifier"]))
                    {
                        borderVirtualIdentifies.Add(childRow["VirtualProductIdentifier"]);
                    }
                    _AddedNumber += 1;
                    SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesProgress, _InstalledBorders.Length, _AddedNumber, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                }

                // Removes the creative rows loaded by the GetRows call above; the lookups below
                // then see only what is left.
                allCreativesCollec.DeleteRows();

                {
                    // deleting virtual creatives
                    for (int i = 0; i < borderVirtualIdentifies.Count; i++)
                    {
                        string mVirtualId = borderVirtualIdentifies[i].ToString();
                        _InstalledBorders = allCreativesCollec.GetRows(false, "VirtualProductIdentifier = '" + EscapeFilterValue(mVirtualId) + "'");
                        // Virtual creative rows go only when no remaining creative still carries
                        // this virtual id.
                        if (_InstalledBorders == null || _InstalledBorders.Length == 0)
                        {
                            _InstalledBorders = ViritualCreativesCollec.GetRows(false, "virtualProductIdentifier = '" + EscapeFilterValue(mVirtualId) + "'");
                            foreach (IRow childRow in _InstalledBorders)
                            {
                                // Rows are deleted one at a time here, unlike the DeleteRows call
                                // used for creatives.
                                ViritualCreativesCollec.DeleteRow(childRow);
                            }
                        }
                    }

                    {
                        // deleting text
                        BorderCDAccessor _CDAccessor = new BorderCDAccessor();
                        _CDAccessor.OpenDataBase(textDBFile);

                        for (int i = 0; i < textDisDirs.Count; i++)
                        {
                            string mUiName = textDisDirs[i].ToString();
                            _InstalledBorders = allCreativesCollec.GetRows(false, "UIName = '" + EscapeFilterValue(mUiName) + "'");
                            if (_InstalledBorders == null || _InstalledBorders.Length == 0)
                            {
                                // Skipped while any remaining creative still uses the UI name.
                                _CDAccessor.DeleteBorderDesFromDisk(textDBFile, mUiName);
                            }

                            SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesText, textDisDirs.Count, i, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                        }

                        _CDAccessor.CloseDataBase(textDBFile);
                    }

                    {
                        // file directories
                        for (int i = 0; i < borderFiles.Count; i++)
                        {
                            string mSpecName = borderFiles[i].ToString();
                            _InstalledBorders = allCreativesCollec.GetRows(false, "SpecFileName = '" + EscapeFilterValue(mSpecName) + "'");
                            if (_InstalledBorders == null || _InstalledBorders.Length == 0)
                            {
                                mSpecName = PathAccessor.Qualify(mSpecName);
                                // the full path to the file, but delete the directory - cut off the filename
                                DeleteOneFolder(mSpecName.Substring(0, mSpecName.LastIndexOf("\\")));
                            }
                            SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesDirectories, borderFiles.Count, i, "",
                                                BorderFilesEventArgs.BorderFilesEventCompletionStatus.NotCompletedYet);
                        }
                        // Always notifies, including the module manager, once the folder pass
                        // finishes.
                        UpdateThoseWhoCareBordersWereDeleted();
                    }
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Borders " + ex.Message);
                SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete, 0, 0, ex.ToString(), BorderFilesEventArgs.BorderFilesEventCompletionStatus.Failed);
                result = false;
            }
            if (result)
                SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete, 0, 0, "", BorderFilesEventArgs.BorderFilesEventCompletionStatus.CompletedSuccessfully);
            return result;
        }

        #endregion

        #endregion

        // End function call in this class.  

        //Begin function call other class.....	

        /// <summary>
        /// translate from Row[] to DataTable
        /// </summary>
        /// <param name="InstalledProductRows"></param>
        /// <returns></returns>
        private DataTable TranslateFromRowToDataTable(IRow[] InstalledProductRows)
        {
            // Columns come from the first row's field names and are all typed as string; values
            // are then copied by position from each row. A null or empty input gives an
            // "InstalledProducts" table with no columns or rows.
            DataTable table = new DataTable("InstalledProducts");

            if (InstalledProductRows != null && InstalledProductRows.Length >= 1)
            {
                IRow _OneLine = InstalledProductRows[0];
                DataColumn column;

                for (int i = 0; i < _OneLine.FieldCount; i++)
                {
                    column = new DataColumn();
                    column.ColumnName = _OneLine.GetFieldName(i);
                    column.DataType = System.Type.GetType("System.String");
                    table.Columns.Add(column);
                }

                // Create new DataRow objects and add to the table's Rows collection.
                DataRow aDataRow;
                for (int i = 0; i < InstalledProductRows.Length; i++)
                {
                    _OneLine = InstalledProductRows[i];
                    aDataRow = table.NewRow();
                    for (int j = 0; j < _OneLine.FieldCount; j++)
                    {
                        // Positional copy: each later row must have at least as many fields as the
                        // first one, or the index runs past the columns.
                        aDataRow[j] = _OneLine[j];
                    }
                    table.Rows.Add(aDataRow);
                }
            }

            return table;
        }

        /// <summary>
        /// Returns false only when the query ran and found no category with that name. A null or
        /// empty name skips the query and reports true. Exceptions from the lookup are not caught
        /// here; BorderInstallOneBorderToDb catches them.
        /// </summary>
        public bool BorderCheckCategory(string _CategoryName)
        {
            bool cateGoryInd = false;

            IRow[] _ExistedCategories = null;
            if (_CategoryName != null && !_CategoryName.Equals(""))
            {
                IRowCollection categoryRows = (IRowCollection)factory.GetBO("CategoryCollection");
                _ExistedCategories = (categoryRows).GetRows(true, "CategoryName='" + EscapeFilterValue(_CategoryName) + "'");
            }

            if (_ExistedCategories != null && _ExistedCategories.Length < 1)
            {
                cateGoryInd = false;
            }
            else
            {
                cateGoryInd = true;
            }

            return cateGoryInd;
        }

        /// <summary>
        /// Adds an enabled category row marked as installed with sort value 1; Update commits it.
        /// Returns false and sets ErrorCode on failure.
        /// </summary>
        public bool BorderAddCategory(string categoryName)
        {
            bool result = false;
            try
            {
                IRowCollection categoryRowsAdd = (IRowCollection)factory.GetBO("CategoryCollection", true);
                IRow aCategoryRow = categoryRowsAdd.AddRow();

                aCategoryRow["CategoryName"] = categoryName;
                aCategoryRow["IsVelnetoInstalled"] = true;
                aCategoryRow["IsEnabled"] = true;
                aCategoryRow["sortValue"] = 1;
                aCategoryRow.Update();

                result = true;
            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error, "BorderAddCategory error : " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// True when a spec-family product row with this identifier exists, or when the identifier
        /// is null or empty. An exception returns false and sets ErrorCode, which makes the install
        /// path try to add the product.
        /// </summary>
        public bool BorderCheckProductInfo(string _CreativeID)
        {
            bool productInfoBool = false;
            try
            {
                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                IRow[] _ExistedProducts = null;
                if (_CreativeID != null && !_CreativeID.Equals(""))
                {
                    IRowCollection productInfoRowsCheck = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    // Uses the N'...' Unicode literal form and the escaped id, and restricts the
                    // match to the spec family.
                    String productInfoCheckString = "ProductIdentifier= N'" + EscapeFilterValue(_CreativeID) + "' AND ProductFamily=" + SpecUIProductFamily;

                    _ExistedProducts = (productInfoRowsCheck).GetRows(true, productInfoCheckString);
                }

                if (_ExistedProducts != null && _ExistedProducts.Length < 1)
                {
                    productInfoBool = false;
                }
                else
                {
                    productInfoBool = true;
                }
            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error, "BorderCheckProductInfo error : " + ex.Message);
            }
            return productInfoBool;
        }



        /// <summary>
        /// Same chain as below with installHidden false.
        /// </summary>
        public bool BorderAddProductInfo(string pathString, BorderItem _CurrentBorder, string PromoName)
        {
            return BorderAddProductInfo(pathString, _CurrentBorder, PromoName, false);
        }

        /// <summary>
        /// Chain run in order, each step only when the previous one returned true. First the item's
        /// data are adjusted in place, then the virtual cross-reference, the product row, the
        /// category cross-reference, the virtual category cross-reference, and last the virtual
        /// product row if absent. Rows added before a failing step are left in place; the failure
        /// is logged with the creative id.
        /// </summary>
        public bool BorderAddProductInfo(string pathString, BorderItem _CurrentBorder, string PromoName, bool installHidden)
        {
            bool result = false;

            // Runs first because it sets SpecFileName and may rename OwnerApp, both written into
            // the product row below.
            _CurrentBorder = RectifyBorderData(pathString, _CurrentBorder);

            result = BorderVerifyVirtualToRepresentedProductXRef(_CurrentBorder);
            if (result)
            {
                result = BorderAddProductInfoData(_CurrentBorder, PromoName, installHidden);

                if (result)
                {
                    result = BorderVerifyCategoryToProductXRef(_CurrentBorder);
                    if (result)
                    {
                        result = BorderVerifyVirtualCategoryToProductXRef(_CurrentBorder);
                        if (result)
                        {
                            if (!BorderCheckVirtualProductInfo(_CurrentBorder))
                            {
                                result = BorderAddVirtualProductInfoData(_CurrentBorder, PromoName);
                            }
                        }
                    }
                }
            }

            if (!result)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderAddProductInfo error : " + _CurrentBorder.CreativeID);
            }
            return result;
        }


        /// <summary>
        /// Writes IsHidden on the first matching spec-family product row. An empty or null id, or
        /// no matching row, still returns true because there is nothing to change; only an
        /// exception returns false and sets ErrorCode.
        /// </summary>
        public bool BorderUpdateOneBorderShowHideStatus(string ProductIdentifier, bool _IsHidden)
        {
            bool result = false;

            try
            {
                if (ProductIdentifier != null && !ProductIdentifier.Equals(""))
                {
                    IRow[] CheckRows = null;
                    int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;

                    IRowCollection productInfoCollection = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    string WhereStatement = " ProductIdentifier = N'" + EscapeFilterValue(ProductIdentifier) + "' and ProductFamily = " + SpecUIProductFamily;

                    CheckRows = productInfoCollection.GetRows(true, WhereStatement);

                    if (CheckRows != null && CheckRows.Length >= 1)
                    {
                        IRow _CurrentHiddenBorder = CheckRows[0];

                        _CurrentHiddenBorder["IsHidden"] = _IsHidden;
                        _CurrentHiddenBorder.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error,
                             "BorderUpdateOneBorderShowHideStatus(" + ProductIdentifier + "," + _IsHidden + ") error: /r/n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same lookup as the show/hide update, but writes IsEnabled instead of IsHidden.
        /// </summary>
        public bool BorderUpdateOneBorderEnabledStatus(string ProductIdentifier, bool BorderStatus)
        {
            bool result = false;

            try
            {

                if (ProductIdentifier != null && !ProductIdentifier.Equals(""))
                {
                    IRow[] CheckRows = null;
                    int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;

                    IRowCollection productInfoCollection = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    string WhereStatement = " ProductIdentifier = N'" + EscapeFilterValue(ProductIdentifier) + "' and ProductFamily = " + SpecUIProductFamily;

                    CheckRows = productInfoCollection.GetRows(true, WhereStatement);

                    if (CheckRows != null && CheckRows.Length >= 1)
                    {
                        IRow _CurrentHiddenBorder = CheckRows[0];
                        _CurrentHiddenBorder["IsEnabled"] = BorderStatus;
                        _CurrentHiddenBorder.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                _InstallErrorCode = 1;
                mLog.LogEvent(EventSeverity.Error,
                             "BorderUpdateOneBorderEnabledStatus(" + ProductIdentifier + "," + BorderStatus + ") error: /r/n" + ex.Message);
            }

            return result;
        }



        /// <summary>
        /// Deletes a real product's row and its destination and outgoing-map rows.
        /// </summary>
        public bool BorderDeleteProductInfo(string ProductIdentifier)
        {
            return BorderDeleteProductInfo(ProductIdentifier, false);
        }

        /// <summary>
        /// As the real-product delete, plus the matching virtual creative properties row.
        /// </summary>
        public bool BorderDeleteVirtualProductInfo(string ProductIdentifier)
        {
            return BorderDeleteProductInfo(ProductIdentifier, true);
        }

        /// <summary>
        /// Deletes the category cross-reference only when exactly one row matches; zero or several
        /// matches change nothing and still return true. A null category escapes to null and
        /// concatenates as empty text, giving "categoryname=''".
        /// </summary>
        public bool BorderDeleteCategoryToProductXRef(string CategoryName, string CreativeID)
        {
            bool result = false;

            try
            {
                if (CreativeID != null && !CreativeID.Equals(""))
                {
                    IRow[] CheckRows = null;

                    IRowCollection catToProdXRef = (IRowCollection)factory.GetBO("CategoryToProductXRefCollection");


                    String CategoryProduct = "categoryname='" + EscapeFilterValue(CategoryName) + "' AND ProductIdentifier = N'" + EscapeFilterValue(CreativeID) + "'";

                    CheckRows = catToProdXRef.GetRows(true, CategoryProduct);

                    if (CheckRows.Length == 1)
                    {
                        IRow _CategoryRow = CheckRows[0];
                        catToProdXRef.DeleteRow(_CategoryRow);
                        catToProdXRef.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderDeleteCategoryToProductXRef(" + CategoryName + "," + CreativeID + ") error: /r/n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// With a null VirtualName the filter matches on the represented id alone, in any virtual
        /// group. Exactly one match is required for the delete. Uses its own factory rather than
        /// the shared one.
        /// </summary>
        public bool BorderDeleteVirtualToRepresentedProductXRef(string CreativeName, string CreativeID, string VirtualName)
        {
            bool result = false;

            try
            {
                if (CreativeID != null && !CreativeID.Equals(""))
                {
                    IRow[] productXref = null;
                    IBOFactory factory = new BOFactory();
                    IRowCollection _VRProdRows = (IRowCollection)factory.GetBO("VirtualToRepresentedProductXRefCollection");

                    String CreativeProduct;
                    if (VirtualName == null)
                    {
                        CreativeProduct = "RepresentedProductIdentifier = N'" + EscapeFilterValue(CreativeID) + "'";
                    }
                    else
                    {
                        CreativeProduct = "VirtualProductIdentifier= N'" + EscapeFilterValue(VirtualName) + "' AND RepresentedProductIdentifier = N'" + EscapeFilterValue(CreativeID) + "'";
                    }

                    productXref = _VRProdRows.GetRows(true, CreativeProduct);

                    if (productXref.Length == 1)
                    {
                        IRow _VRProdXRefRow = productXref[0];
                        _VRProdRows.DeleteRow(_VRProdXRefRow);
                        _VRProdRows.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderDeleteVirtualToRepresentedProductXRef(" + CreativeName + "," + CreativeID + ") error: /r/n" + ex.Message);
            }

            return result;

        }

        /// <summary>
        /// Rows whose language is in the list; a null or empty list returns every spec-family row.
        /// </summary>
        public IRow[] BorderGetSelectedLanguageProductRows(string[] deleteLanguageList)
        {
            return BorderGetLanguageProduct(deleteLanguageList, true);
        }

        /// <summary>
        /// Rows whose language is in none of the list entries; a null or empty list returns every
        /// spec-family row.
        /// </summary>
        public IRow[] BorderGetUnSelectedLanguageProductRows(string[] deleteLanguageList)
        {
            return BorderGetLanguageProduct(deleteLanguageList, false);
        }

        /// <summary>
        /// Spec-family creatives in one language; null when the query throws.
        /// </summary>
        public IRow[] GetOneLangBorderItems(string deleteLang)
        {
            IRow[] rowborder = null;
            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection allCreativesCollec = (IRowCollection)factory.GetBO("CreativeCollection", true);


                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                string WhereStatement = " ProductFamily = " + SpecUIProductFamily + " and Language =  '" + EscapeFilterValue(deleteLang) + "' ";

                rowborder = allCreativesCollec.GetRows(true, WhereStatement);
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "GetOneLangBorderItems(" + deleteLang + ") error: /r/n" + ex.Message);
            }

            return rowborder;
        }

        /// <summary>
        /// Builds the filter from whichever arguments are non-null. Example with category "Floral",
        /// current languages only and DisplayPynk false: " ProductFamily = &lt;spec family&gt; and
        /// CategoryName = 'Floral' and (Language =  '&lt;current&gt;' or Language = 'all') and
        /// ProductUsage &lt;&gt; 'Pynk'". Returns null when the query throws.
        /// </summary>
        public IRow[] GetInstalledBorderProduct(bool isOnlyCurrLanguages, string UsageUIName, string application, string category)
        {
            IRow[] InstalledProductRows = null;

            try
            {
                IRowCollection allCreativesCollec = (IRowCollection)factory.GetBO("CreativeCollection", true);

                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                string WhereStatement = " ProductFamily = " + SpecUIProductFamily;
                if (category != null)
                {
                    WhereStatement += " and CategoryName = '" + EscapeFilterValue(category) + "'";
                }
                if (UsageUIName != null)
                {
                    WhereStatement += " and UsageUIName = '" + EscapeFilterValue(UsageUIName) + "'";
                }
                if (application != null)
                {
                    WhereStatement += " and ProductUsage = '" + EscapeFilterValue(application) + "'";
                }
                // Rows tagged 'all' are kept alongside the current language.
                if (isOnlyCurrLanguages)
                {
                    WhereStatement += " and (Language =  '" + Velneto.RetailPlatform.Media.Languages.Current + "' or Language = 'all')";
                }
                if (!DisplayPynk)
                    WhereStatement += " and ProductUsage <> 'Pynk'";
                InstalledProductRows = allCreativesCollec.GetRows(true, WhereStatement);
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "GetInstalledBorderProduct error: \r\n" + ex.Message + ex.StackTrace);
            }

            return InstalledProductRows;
        }

        /// <summary>
        /// True when any product row has this UI name. A null or empty name gives false without a
        /// query, and an exception gives true after a warning.
        /// </summary>
        public bool BorderCheckProductInfoMessage(string creativeName)
        {
            bool creativeNameBool = false;

            try
            {
                if (creativeName != null && !creativeName.Equals(""))
                {
                    IRow[] CheckRows = null;

                    IRowCollection CheckRow = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    string CheckRowString = " UIName = '" + EscapeFilterValue(creativeName) + "'";

                    CheckRows = CheckRow.GetRows(true, CheckRowString);

                    if (CheckRows != null && CheckRows.Length == 0)
                    {
                        creativeNameBool = false;
                    }
                    else
                    {
                        creativeNameBool = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Warning,
                             "BorderProductInfoLanguages error /r/n" + ex.Message);
                creativeNameBool = true;
            }
            return creativeNameBool;
        }



        /// <summary>
        /// Collects the distinct languages of all spec-family creatives. SortedList keeps them
        /// ordered by key, and the key equals the value. An exception returns the languages
        /// gathered so far.
        /// </summary>
        public SortedList BorderProductInfoLanguages()
        {
            IRow[] CheckRows = null;
            SortedList oneLanguage = new SortedList();

            try
            {
                int SpecUIProductFamily =
                    (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                string CheckRowString = " ProductFamily = " + SpecUIProductFamily;


                IRowCollection CheckRow =
                    (IRowCollection)factory.GetBO("CreativeCollection", true);

                CheckRows = CheckRow.GetRows(true, CheckRowString);

                for (int i = 0; i < CheckRows.Length; i++)
                {
                    Boolean isAdded = true;
                    // The same ContainsValue check is repeated once per stored entry, so the
                    // result is the same as one check; with an empty list the loop does not run
                    // and the first language is always added.
                    for (int j = 0; j < oneLanguage.Count; j++)
                    {
                        if (oneLanguage.ContainsValue(CheckRows[i]["Language"].ToString()))
                        {
                            isAdded = false;
                            break;
                        }
                    }
                    if (isAdded)
                    {
                        // The duplicate check above keeps Add from throwing on a repeated key.
                        oneLanguage.Add(CheckRows[i]["Language"].ToString(), CheckRows[i]["Language"].ToString());
                    }
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderProductInfoLanguages error /r/n" + ex.Message);
            }
            return oneLanguage;
        }

        /// <summary>
        /// Adds a border CD to the software manifest if remove media manager is available and enabled for the
        /// machine.
        /// </summary>
        /// <param name="name">The name of media to add to the manifest</param>
        public void AddBorderCDToManifest(string name)
        {
            // Uses the name as the media name with the "REMOVEABLE" mechanism.
            AddBorderCDToManifest(name, "REMOVEABLE", name);
        }

        /// <summary>
        /// Adds a border CD to the software manifest if Remove Media Manager is available and enabled for the
        /// machine.
        /// </summary>
        /// <param name="name">The software ID of the border CD.</param>
        /// <param name="installMechamism">Install mechanism.</param>
        /// <param name="mediaName">Name of media.</param>
        public void AddBorderCDToManifest(string name, string installMechamism, string mediaName)
        {
            // Does nothing but log when the name is null or empty. Otherwise it acts only when the
            // manifest manager reports Enabled: it reuses the current entry with this id or
            // creates one at version 1. It then sets the border category, install mechanism,
            // retain-on-upgrade flag and media name, and writes the entry back.
            if (string.IsNullOrEmpty(name))
            {
                mLog.LogErr("Trying to add a Border CD name to manifest but the name is null or empty");
                return;
            }

            // do we have a remove media manager?
            Velneto.RetailPlatform.SoftwareManifest.ISoftwareManifestSupport sm= new Velneto.RetailPlatform.SoftwareManifest.
                                                                    SoftwareManifestManager();
            if (sm.Enabled)
            {
                // Empty arguments fall back to "REMOVEABLE" and to the software id itself.
                string theMechanism = (string.IsNullOrEmpty(installMechamism)) ? "REMOVEABLE" : installMechamism;
                string theMediaName = (string.IsNullOrEmpty(mediaName)) ? name : mediaName;
                // look for the entry to see if we need to create a new one.
                Velneto.RetailPlatform.SoftwareManifest.IManifestEntry theEntry = sm.GetEntry(
                                            Velneto.RetailPlatform.SoftwareManifest.ManifestType.Current, name);
                // An existing entry keeps its version; only a new entry gets version 1.
                if (theEntry == null)
                {
                    theEntry = new Velneto.RetailPlatform.SoftwareManifest.ManifestEntry(
                                    new Velneto.RetailPlatform.SoftwareManifest.SoftwareID(name));
                    theEntry.ISoftwareID.Version = (decimal)1;

                }
                theEntry.Category = Velneto.RetailPlatform.SoftwareManifest.Category.BORDER;
                theEntry.InstallMechanism = Velneto.RetailPlatform.SoftwareManifest.ManifestEntry.GetInstallMechanismType(
                                            theMechanism);
                theEntry.RetainOnUpgrade = true;
                theEntry.InstallMediaName = theMediaName;
                sm.UpdateEntry(theEntry);
            }
        }

        #region private methods
        private void UpdateThoseWhoCareBordersWereDeleted()
        {
            // Includes the module manager update.
            UpdateThoseWhoCareBordersWereDeleted(true);
        }

        /// <summary>
        /// Runs after deletions: optionally updates the border module through ModuleMgr, whose out
        /// flag is not used afterwards. When the manifest manager is enabled, it then hands the
        /// manifest the distinct border CD names still found on virtual creative rows, along with
        /// the BORDER category.
        /// </summary>
        private void UpdateThoseWhoCareBordersWereDeleted(bool IncludingModuleMgr)
        {
            mLog.LogEvent(EventSeverity.Debug, "entering UpdateThoseWhoCareBordersWereDeleted");
            bool notKnownBecauseCalledFromMethodThatIsToldNotToUpdateTheBoarderModuleItself = false;
            if (IncludingModuleMgr)
            {
                Velneto.RetailPlatform.ModuleMgmt.ModuleMgr.Update(Velneto.PM.ModuleSupport.BorderModule.BorderModule.MY_TYPE,
                                                                    out notKnownBecauseCalledFromMethodThatIsToldNotToUpdateTheBoarderModuleItself);
                mLog.LogEvent(EventSeverity.Debug, "UpdateThoseWhoCareBordersWereDeleted: after ModuleMgr.Update ");
            }
            else
            {
                mLog.LogEvent(EventSeverity.Debug, "UpdateThoseWhoCareBordersWereDeleted: do not perform ModuleMgr.Update ");
            }

            Velneto.RetailPlatform.SoftwareManifest.ISoftwareManifestSupport sm = new Velneto.RetailPlatform.SoftwareManifest.
                                                            SoftwareManifestManager();
            if (sm.Enabled)
            {
                mLog.LogEvent(EventSeverity.Debug, "UpdateThoseWhoCareBordersWereDeleted: swManifest Enabled ");
                // collect the border CD names still referenced by the VirtualCreative rows in the DB
                List<string> BorderCDNames = new List<string>();

                IRowCollectionBase ViritualCreativesCollec = (IRowCollectionBase)factory.GetBO("VirtualCreativeCollection", true);
                foreach (IRow virtualRow in ViritualCreativesCollec.GetRows(true))
                {
                    // The as cast yields null for a DBNull or other non-string value, which the
                    // empty check below filters out.
                    string ViritualProductIdentifier = virtualRow["BorderCDName"] as string;
                    if (!string.IsNullOrEmpty(ViritualProductIdentifier) && !BorderCDNames.Contains(ViritualProductIdentifier))
                    {
                        BorderCDNames.Add(ViritualProductIdentifier);
                    }
                }

                sm.RemoveEntriesByCategory(Velneto.RetailPlatform.SoftwareManifest.Category.BORDER, BorderCDNames);
                mLog.LogEvent(EventSeverity.Debug, "UpdateThoseWhoCareBordersWereDeleted: after swManifest.RemoveEntriesByCategory");
            }
        }
 
        /// <summary>
        /// Deletes the first matching product row, then every destination and outgoing-map row for
        /// the id; the results of those two helpers are not checked. For a virtual product it then
        /// removes the first matching virtual creative properties row. That step runs outside the
        /// try, so its exceptions reach the caller.
        /// </summary>
        private bool BorderDeleteProductInfo(string ProductIdentifier, bool isVirtual)
        {
            bool result = false;
            try
            {
                if (ProductIdentifier != null && !ProductIdentifier.Equals(""))
                {
                    IRow[] CheckRows = null;

                    IRowCollection productInfoCollection = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                    string WhereStatement = " ProductIdentifier = N'" + EscapeFilterValue(ProductIdentifier) + "' and ProductFamily = " + SpecUIProductFamily;

                    CheckRows = productInfoCollection.GetRows(true, WhereStatement);

                    if (CheckRows != null && CheckRows.Length >= 1)
                    {
                        IRow ProductInfoRow = CheckRows[0];
                        productInfoCollection.DeleteRow(ProductInfoRow);
                        productInfoCollection.Update();
                    }
                }

                // Called even for a null or empty id; both helpers check for that themselves and
                // return true.
                BorderDeleteProductDestination(ProductIdentifier);
                BorderDeleteOutgoingProductMap(ProductIdentifier);
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderDeleteProductInfo error /r/n" + ex.Message);
            }

            if (result)
            {

                // for virtual properties, remove the cooresponding virtual creative
                if (isVirtual)
                {
                    IRow[] vCreativeCheckRows = null;
                    IRowCollection vCreativePropCollec = (IRowCollection)factory.GetBO("VirtualCreativePropertiesCollection", true);

                    vCreativeCheckRows = vCreativePropCollec.GetRows(true, "VirtualProductIdentifier = N'" + EscapeFilterValue(ProductIdentifier) + "'");

                    if (vCreativeCheckRows != null && vCreativeCheckRows.Length >= 1)
                    {
                        IRow vCreativeRow = vCreativeCheckRows[0];
                        vCreativePropCollec.DeleteRow(vCreativeRow);
                        vCreativePropCollec.Update();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted filter literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value stays inside a quoted filter literal. Example:
            // "O'Neil" becomes "O''Neil"; null stays null and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Delete Outgoing Product Map

        /// <summary>
        /// Deletes every outgoing map row for the id, committing after each one. The collection is
        /// disposed in finally whether or not the deletes succeed.
        /// </summary>
        private bool BorderDeleteOutgoingProductMap(string ProductIdentifier)
        {
            bool result = false;
            IRowCollection outProcMapCollec = null;
            try
            {
                if (ProductIdentifier != null && !ProductIdentifier.Equals(""))
                {
                    IRow[] _OutgoingProductMapRows = null;

                    outProcMapCollec = (IRowCollection)factory.GetBO("OutgoingProductMapCollection");

                    String WhereStaement = " ProductIdentifier = N'" + EscapeFilterValue(ProductIdentifier) + "'";

                    _OutgoingProductMapRows = outProcMapCollec.GetRows(true, WhereStaement);

                    if (_OutgoingProductMapRows != null && _OutgoingProductMapRows.Length >= 1)
                    {
                        foreach (IRow o in _OutgoingProductMapRows)
                        {
                            outProcMapCollec.DeleteRow(o);
                            outProcMapCollec.Update();
                        }
                        
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderDeleteOutgoingProductMap error /r/n" + ex.Message);
            }
            finally
            {
                if (outProcMapCollec != null)
                    outProcMapCollec.Dispose();
            }
            return result;
        }
        #endregion



        #region Delete Product Destination
        /// <summary>
        /// Same pattern as the outgoing-map delete, against destination rows keyed by ProductId.
        /// </summary>
        private bool BorderDeleteProductDestination(string ProductIdentifier)
        {
            bool result = false;

            IRowCollection prodDestCollec = null;
            try
            {
                if (ProductIdentifier != null && !ProductIdentifier.Equals(""))
                {
                    IRow[] _ProductDestinationRows = null;

                    prodDestCollec = (IRowCollection)factory.GetBO("ProductDestinationCollection");

                    string WhereStaement = " ProductId = N'" + EscapeFilterValue(ProductIdentifier) + "'";

                    _ProductDestinationRows = prodDestCollec.GetRows(true, WhereStaement);

                    if (_ProductDestinationRows != null && _ProductDestinationRows.Length >= 1)
                    {
                        foreach (IRow p in _ProductDestinationRows)
                        {
                            prodDestCollec.DeleteRow(p);
                            prodDestCollec.Update();
                        }
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderDeleteProductInfo error /r/n" + ex.Message);
            }
            finally
            {
                if (prodDestCollec != null)
                    prodDestCollec.Dispose();
            }
            return result;
        }
        #endregion

        #region install functions

        /// <summary>
        /// CheckVirtualProductInfo.
        /// </summary>
        private bool BorderCheckVirtualProductInfo(BorderItem _CurrentBorder)
        {
            // True when the item's virtual product row already exists, or when the item is null so
            // no query runs. An exception, including one from a null CreativeID, returns false, so
            // the install path then adds the virtual row.
            bool productInfoBool = false;

            try
            {
                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                IRow[] _ExistedProducts = null;

                if (_CurrentBorder != null && !_CurrentBorder.CreativeID.Equals(""))
                {
                    IRowCollection productInfoCheckRows = (IRowCollection)factory.GetBO("ProductInfoCollection");

                    String VirtualProductID;
                    if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                    {
                        VirtualProductID = _CurrentBorder.GroupID;
                    }
                    else
                    {
                        VirtualProductID = CreateVirtualName(_CurrentBorder.CreativeID);
                    }

                    String productInfoCheckString = "ProductIdentifier= N'" + EscapeFilterValue(VirtualProductID) + "' AND ProductFamily=" + SpecUIProductFamily;

                    _ExistedProducts = (productInfoCheckRows).GetRows(true, productInfoCheckString);
                }

                if (_ExistedProducts != null && _ExistedProducts.Length < 1)
                {
                    productInfoBool = false;
                }
                else
                {
                    productInfoBool = true;
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderCheckVirtualProductInfo error /r/n" + ex.Message);
            }
            return productInfoBool;
        }

        /// <summary>
        /// True while any cross-reference row still names this virtual id, and also when the query
        /// throws, since Result starts as true.
        /// </summary>
        private bool BorderDeleteCheckVirtual(string VirtualName)
        {
            bool Result = true;

            try
            {
                IRow[] CheckRows = null;

                IBOFactory factory = new BOFactory();
                IRowCollection VRProdRows = (IRowCollection)factory.GetBO("VirtualToRepresentedProductXRefCollection");

                String ProductID = "VirtualProductIdentifier= N'" + EscapeFilterValue(VirtualName) + "'";

                CheckRows = VRProdRows.GetRows(true, ProductID);

                if (CheckRows != null && CheckRows.Length < 1)
                {
                    Result = false;
                }

            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderVerifyVirtualToRepresentedProductXRef error /r/n" + ex.Message);
            }

            return Result;
        }

        /// <summary>
        /// True while any product row still has this UI name, and also when the query throws.
        /// </summary>
        private bool BorderDeleteCheckTextName(string BorderName)
        {
            bool Result = true;

            try
            {
                IRow[] CheckRows = null;

                IBOFactory factory = new BOFactory();
                IRowCollection ProductInfoRows = (IRowCollection)factory.GetBO("ProductInfoCollection");

                String ProductID = "UIName= N'" + EscapeFilterValue(BorderName) + "'";

                CheckRows = ProductInfoRows.GetRows(true, ProductID);

                if (CheckRows != null && CheckRows.Length < 1)
                {
                    Result = false;
                }

            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "ProductInfoCollection error /r/n" + ex.Message);
            }

            return Result;
        }

        /// <summary>
        /// Adds the virtual-to-represented pairing for the item when it is missing; an existing
        /// pairing also returns true. The virtual id is GroupID when set, otherwise derived from
        /// CreativeID.
        /// </summary>
        public bool BorderVerifyVirtualToRepresentedProductXRef(BorderItem _CurrentBorder)
        {
            bool result = false;

            try
            {
                if (_CurrentBorder.CreativeID != null && !_CurrentBorder.Equals(""))
                {
                    IRow[] CheckRows = null;

                    IBOFactory factory = new BOFactory();
                    IRowCollection VRProdRows = (IRowCollection)factory.GetBO("VirtualToRepresentedProductXRefCollection");

                    String UProductID;
                    if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                    {
                        UProductID = _CurrentBorder.GroupID;
                    }
                    else
                    {
                        UProductID = CreateVirtualName(_CurrentBorder.CreativeID);
                    }

                    String ProductID = "VirtualProductIdentifier= N'" + EscapeFilterValue(UProductID) + "' " + "AND RepresentedProductIdentifier = N'" + EscapeFilterValue(_CurrentBorder.CreativeID) + "'";

                    CheckRows = VRProdRows.GetRows(true, ProductID);

                    if (CheckRows != null && CheckRows.Length < 1)
                    {
                        IRow _VRProdRow = VRProdRows.AddRow();

                        _VRProdRow["VirtualProductIdentifier"] = UProductID;
                        _VRProdRow["IsVelnetoInstalled"] = true;
                        _VRProdRow["RepresentedProductIdentifier"] = _CurrentBorder.CreativeID;
                        _VRProdRow.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderVerifyVirtualToRepresentedProductXRef error /r/n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Adds the virtual product row for the item's group, marked IsVirtual and never hidden.
        /// </summary>
        private bool BorderAddVirtualProductInfoData(BorderItem _CurrentBorder, string PromoName)
        {
            return BorderAddProductInfoData(_CurrentBorder, true, PromoName, false);
        }

        /// <summary>
        /// Adds the item's own product row under its CreativeID.
        /// </summary>
        private bool BorderAddProductInfoData(BorderItem _CurrentBorder, string PromoName, bool installHidden)
        {
            return BorderAddProductInfoData(_CurrentBorder, false, PromoName, installHidden);
        }

        /// <summary>
        /// Fills and commits one spec-family product row. Pynk borders keep their raw sizes; others
        /// get hole sizes rounded to hundredths and page sizes from RectifyBorderPageSizeData. A
        /// virtual row is keyed by the group id; a real one by CreativeID, with IsVirtual taken
        /// from the item. After a virtual row, a properties row with the collection's name is added
        /// if missing; that part runs outside the try.
        /// </summary>
        private bool BorderAddProductInfoData(BorderItem _CurrentBorder, bool isVirtualBorder, string PromoName, bool installHidden)
        {
            bool result = false;
            try
            {
                if (_CurrentBorder.CreativeName != null && !_CurrentBorder.Equals(""))
                {
                    IRowCollection productInfoRows = (IRowCollection)factory.GetBO("ProductInfoCollection", true);
                    IRow _CurrentHiddenBorder = productInfoRows.AddRow();

                    _CurrentHiddenBorder["IsVelnetoInstalled"] = true;
                    _CurrentHiddenBorder["UIName"] = _CurrentBorder.CreativeName;
                    _CurrentHiddenBorder["ProductFamily"] = EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;
                    _CurrentHiddenBorder["IsEnabled"] = true;
                    _CurrentHiddenBorder["SpecFileName"] = _CurrentBorder.SpecFileName;
                    // Ordinal compare; a null OwnerApp throws here and the method returns false.
                    if (_CurrentBorder.OwnerApp.Equals("Pynk"))
                    {
                        _CurrentHiddenBorder["MainHoleWidth"] = _CurrentBorder.MainHoleWidth;
                        _CurrentHiddenBorder["MainHoleHeight"] = _CurrentBorder.MainHoleHeight;
                        _CurrentHiddenBorder["PageWidth"] = _CurrentBorder.PageWidth;
                        _CurrentHiddenBorder["PageHeight"] = _CurrentBorder.PageHeight;
                    }
                    else
                    {
                        _CurrentHiddenBorder["MainHoleWidth"] = roundUpToHundredth(_CurrentBorder.MainHoleWidth);
                        _CurrentHiddenBorder["MainHoleHeight"] = roundUpToHundredth(_CurrentBorder.MainHoleHeight);
                        float width;
                        float height;
                        // Fixed sizes for known creative-id prefixes, the item's own sizes
                        // otherwise.
                        RectifyBorderPageSizeData(_CurrentBorder, out width, out height);
                        _CurrentHiddenBorder["PageWidth"] = width;
                        _CurrentHiddenBorder["PageHeight"] = height;
                    }
                    _CurrentHiddenBorder["ProductUsage"] = _CurrentBorder.OwnerApp;
                    _CurrentHiddenBorder["UsageUIName"] = PromoName;
                    if (isVirtualBorder)
                    {
                        String CreativeUProductID;
                        if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                        {
                            CreativeUProductID = _CurrentBorder.GroupID;
                        }
                        else
                        {
                            CreativeUProductID = CreateVirtualName(_CurrentBorder.CreativeID);
                        }
                        _CurrentHiddenBorder["ProductIdentifier"] = CreativeUProductID;
                        _CurrentHiddenBorder["IsVirtual"] = true;
                    }
                    else
                    {
                        _CurrentHiddenBorder["ProductIdentifier"] = _CurrentBorder.CreativeID;
                        _CurrentHiddenBorder["IsVirtual"] = false;
                        // A real product can still be flagged virtual when the item says so.
                        if (_CurrentBorder.isVirtual == 1)
                            _CurrentHiddenBorder["IsVirtual"] = true;
                    }
                    if (installHidden)
                        _CurrentHiddenBorder["IsHidden"] = true;
                    else
                        _CurrentHiddenBorder["IsHidden"] = false;
                    _CurrentHiddenBorder["Language"] = _CurrentBorder.Language;
                    _CurrentHiddenBorder["BOFactoryID"] = "TemplatePrintSpec";
                    _CurrentHiddenBorder["ImageCount"] = _CurrentBorder.HoleCount;
                    _CurrentHiddenBorder["ImageHoleCount"] = _CurrentBorder.HoleCount;
                    // Hole count is text, so only the exact strings "1" and "0" pick the first
                    // flag value.
                    if (_CurrentBorder.HoleCount.Equals("1") || _CurrentBorder.HoleCount.Equals("0"))
                    {
                        _CurrentHiddenBorder["Flags"] = 14;
                    }
                    else
                    {
                        _CurrentHiddenBorder["Flags"] = 46;
                    }
                    _CurrentHiddenBorder["TextHoleCount"] = 0;
                    _CurrentHiddenBorder["ConsumerTextHoleCount"] = 0;
                    _CurrentHiddenBorder["LogoHoleCount"] = 0;
                    _CurrentHiddenBorder["ExportFileFormat"] = "jpg";
                    _CurrentHiddenBorder["Resolution"] = 300;

                    _CurrentHiddenBorder.Update();

                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderAddProductInfoData error /r/n" + ex.Message);
            }
            if (result)
            {
                if (isVirtualBorder)
                {
                    IRowCollection vCreativeCollec = (IRowCollection)factory.GetBO("VirtualCreativePropertiesCollection", true);
                    String VirtualProductID;
                    if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                    {
                        VirtualProductID = _CurrentBorder.GroupID;
                    }
                    else
                    {
                        VirtualProductID = CreateVirtualName(_CurrentBorder.CreativeID);
                    }

                    string WhereStatement = "VirtualProductIdentifier= N'" + EscapeFilterValue(VirtualProductID) + "'";
                    IRow[] CheckRows = vCreativeCollec.GetRows(true, WhereStatement);
                    // One properties row per virtual id; later borders in the same group do not
                    // overwrite the border CD name already stored.
                    if (CheckRows != null && CheckRows.Length < 1)
                    {
                        IRow _CurrentVirtualBorder = vCreativeCollec.AddRow();
                        _CurrentVirtualBorder["VirtualProductIdentifier"] = VirtualProductID;
                        _CurrentVirtualBorder["BorderCDName"] = this.BorderCDCollection.BorderCollectionName;
                        _CurrentVirtualBorder.Update();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For non-virtual items, true when no pairing yet links the item's GroupID to its
        /// CreativeID. Without a GroupID the virtual id is the empty string, not a derived name.
        /// Virtual items, an existing pairing or an exception give false.
        /// </summary>
        public bool BorderVerifyEasyFitVirtualToFulfilledRecord(BorderItem _CurrentBorder)
        {
            bool result = false;

            try
            {
                if (_CurrentBorder.isVirtual != 1)
                {
                    IRow[] CheckRows = null;

                    IBOFactory boFactory = new BOFactory();
                    IRowCollection VRProdRows = (IRowCollection)boFactory.GetBO("VirtualToRepresentedProductXRefCollection");
                    factory.GetBO("VirtualToRepresentedProductXRefCollection", true);

                    string UProductID = "";
                    if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                    {
                        UProductID = _CurrentBorder.GroupID;
                    }

                    String ProductID = "VirtualProductIdentifier= N'" + EscapeFilterValue(UProductID) + "' " + "AND RepresentedProductIdentifier = N'" + EscapeFilterValue(_CurrentBorder.CreativeID) + "'";

                    CheckRows = VRProdRows.GetRows(true, ProductID);

                    if (CheckRows != null && CheckRows.Length < 1)
                    {
                        result = true;
                    }

                }
                return (result);
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderVerifyVirtualToRepresentedProductXRef error /r/n" + ex.Message);
                return (result);
            }
        }

        /// <summary>
        /// Adds the GroupID-to-CreativeID pairing for non-virtual items without checking for an
        /// existing row; the Verify method above tells whether the pair is absent. Exceptions
        /// propagate to the caller.
        /// </summary>
        public void BorderAddEasyFitVirtualToFulfilledRecord(BorderItem _CurrentBorder)
        {
            if (_CurrentBorder.isVirtual != 1)
            {
                IRowCollection VRProdRows1 = (IRowCollection)factory.GetBO("VirtualToRepresentedProductXRefCollection", true);
                string UProductID = "";
                if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                {
                    UProductID = _CurrentBorder.GroupID;
                }
                IRow _VRProdRow = VRProdRows1.AddRow();
                _VRProdRow["isVelnetoInstalled"] = 1;
                _VRProdRow["VirtualProductIdentifier"] = UProductID;
                _VRProdRow["RepresentedProductIdentifier"] = _CurrentBorder.CreativeID;
                _VRProdRow.Update();
            }
        }
        #endregion

        #region AddOutGoingProductMap

        /// <summary>
        /// Adds an "InternalLab" outgoing map for the creative when none exists and returns the
        /// external name. That name is the owner app followed by the short side, "x" and the long
        /// side. Example: "Border Print", width 6, height 4 gives "Border Print4x6". Returns null
        /// when a map already exists or on error.
        /// </summary>
        private string BorderAddOutgoingProductMap(BorderItem _CurrentBorder)
        {
            string outGoingProdName = null;
            IRow[] _OutgoingProductMapRows = null;
            IRowCollection outProcMapCollec = null;
            try
            {
                outProcMapCollec = (IRowCollection)factory.GetBO("OutgoingProductMapCollection");

                _OutgoingProductMapRows = outProcMapCollec.GetRows(true, "ProductIdentifier ='" + EscapeFilterValue(_CurrentBorder.CreativeID) + "' AND Destination = 'InternalLab'");

                if (_OutgoingProductMapRows.Length >= 1)
                {
                    outGoingProdName = null;
                }
                else
                {
                    IRow _AdOutgoingProductMapClassAdd = outProcMapCollec.AddRow();

                    _AdOutgoingProductMapClassAdd["ProductIdentifier"] = _CurrentBorder.CreativeID;
                    _AdOutgoingProductMapClassAdd["Destination"] = "InternalLab";

                    string OwnerApp = _CurrentBorder.OwnerApp;

                    // store XXX (where XXX=4x6) 
                    if (_CurrentBorder.PageWidth < _CurrentBorder.PageHeight)
                    {
                        OwnerApp += _CurrentBorder.PageWidth + "x" + _CurrentBorder.PageHeight;
                    }
                    else
                    {
                        OwnerApp += _CurrentBorder.PageHeight + "x" + _CurrentBorder.PageWidth;
                    }
                    _AdOutgoingProductMapClassAdd["ExternalProductName"] = OwnerApp;
                    _AdOutgoingProductMapClassAdd.Update();

                    outGoingProdName = OwnerApp;
                }

            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderAddOutgoingProductMap error /r/n" + ex.Message);
            }
            finally
            {
                if (outProcMapCollec != null)
                    outProcMapCollec.Dispose();
            }

            return outGoingProdName;
        }

        /// <summary>
        /// Looks up product rows with the same page size in either orientation and the same usage.
        /// When the lookup returns any array, even an empty one, and the item has a Destination, it
        /// adds an enabled destination row with sort value 0. Both collections are disposed in
        /// finally.
        /// </summary>
        private bool BorderAddProductDestination(BorderItem _CurrentBorder)
        {
            bool result = false;

            IRow[] _ProductInfoRow = null;
            IRowCollection productInfoRows = null;
            IRowCollection outProcMapCollec = null;
            try
            {

                productInfoRows = (IRowCollection)factory.GetBO("ProductInfoCollection");
                _ProductInfoRow = productInfoRows.GetRows(true,
                                                      "(((PageWidth ='" + _CurrentBorder.PageWidth + "')AND(PageHeight='" + _CurrentBorder.PageHeight + "'))" +
                                                      " OR ((PageWidth ='" + _CurrentBorder.PageHeight + "')AND(PageHeight='" + _CurrentBorder.PageWidth + "')) )" +
                                                      " AND (ProductUsage = '" + EscapeFilterValue(_CurrentBorder.OwnerApp) + "') AND (ProductFamily = 1) AND (ImageCount = 1)");

                if (_ProductInfoRow == null)
                {
                    result = false;
                }
                else
                {
                    outProcMapCollec = (IRowCollection)factory.GetBO("ProductDestinationCollection");
                    // A null Destination leaves the result false without adding a row.
                    if ((outProcMapCollec != null) && (_CurrentBorder.Destination != null))
                    {
                        IRow IRowand = outProcMapCollec.AddRow();

                        IRowand["ProductID"] = _CurrentBorder.CreativeID;
                        IRowand["Destination"] = _CurrentBorder.Destination;
                        IRowand["PriceableItemId"] = _CurrentBorder.PriceableItemID;
                        IRowand["SortValue"] = 0;
                        IRowand["isenabled"] = 1;

                        IRowand.Update();
                        result = true;
                    }
                }

            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderAddProductDestination error /r/n" + ex.Message);
            }
            finally
            {
                if (productInfoRows != null)
                    productInfoRows.Dispose();
                if (outProcMapCollec != null)
                    outProcMapCollec.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Rounds to the nearest hundredth with halves going up. Examples: 2.344 gives
        /// floor(234.9)/100 = 2.34 and 2.346 gives floor(235.1)/100 = 2.35. The result is narrowed
        /// to float.
        /// </summary>
        private float roundUpToHundredth(double n)
        {
            return Convert.ToSingle(
                Math.Floor((n + 0.005f) * 100) / 100
                );
        }

        /// <summary>
        /// Prefixes "CV_"; when the id is longer than two characters and its second character is l,
        /// L, p or P, the first character is dropped first. Examples: "4P100" gives "CV_P100",
        /// "9X77" gives "CV_9X77", "AB" gives "CV_AB". So "4P100" and "5P100" share the virtual id
        /// "CV_P100". A null id throws.
        /// </summary>
        public string CreateVirtualName(string creativeID)
        {
            String BorderIdentifyThatWeCareAbout = null;
            bool isCreative = false;

            if (creativeID.Length > 2)
            {
                isCreative = creativeID.Substring(1, 1).ToLower().Equals("l") || creativeID.Substring(1, 1).ToLower().Equals("p");
            }

            if (isCreative)
            {
                BorderIdentifyThatWeCareAbout = "CV_" + creativeID.Substring(1).ToString();
            }
            else
            {
                BorderIdentifyThatWeCareAbout = "CV_" + creativeID.ToString();
            }

            return BorderIdentifyThatWeCareAbout;

        }

        /// <summary>
        /// Adjusts the item in place and returns the same object. Some owner apps get fixed
        /// aspect-ratio text and "PM2000" is renamed "Border Print", which is the usage later
        /// written to the product row. SpecFileName becomes pathString, separator, category, then
        /// the last path segment twice, then ".xml". Example: "P", "Floral", "E:\cd\Floral\4P100"
        /// gives "P\Floral\4P100\4P100.xml".
        /// </summary>
        private BorderItem RectifyBorderData(string pathString, BorderItem _CurrentBorder)
        {
            BorderItem GetBorderItem = _CurrentBorder;

            switch (GetBorderItem.OwnerApp)
            {
                case ("Sticker"):
                    GetBorderItem.MaximumAspectRatio = "1.9";
                    GetBorderItem.MinimumAspectRatio = "2.3";
                    break;
                case ("Calendars"):
                    GetBorderItem.MaximumAspectRatio = "11";
                    GetBorderItem.MinimumAspectRatio = "14";
                    break;
                case ("Greeting Cards"):
                    GetBorderItem.MaximumAspectRatio = "4";
                    GetBorderItem.MinimumAspectRatio = "8";
                    break;
                case ("Invitations"):
                    GetBorderItem.MaximumAspectRatio = "4";
                    GetBorderItem.MinimumAspectRatio = "5.5";
                    break;
                case ("PM2000"):
                    GetBorderItem.OwnerApp = "Border Print";
                    break;
                default:
                    break;
            }

            string GetLinkToXML = null;
            // Substring from the last separator keeps that separator, which is why the segment
            // appears as "\4P100" both times.
            GetLinkToXML = pathString + Path.DirectorySeparatorChar +
                           _CurrentBorder.CategoryName + _CurrentBorder.LinktoCreativeFolder.Substring(_CurrentBorder.LinktoCreativeFolder.LastIndexOf(Path.DirectorySeparatorChar)) + _CurrentBorder.LinktoCreativeFolder.Substring(_CurrentBorder.LinktoCreativeFolder.LastIndexOf(Path.DirectorySeparatorChar)) + ".xml";
            _CurrentBorder.SpecFileName = GetLinkToXML;
            return GetBorderItem;
        }

        #region PageWidth/PageHeight values of Spec files are not correct
        /// <summary>
        /// get the page size for special products
        /// </summary>
        /// <param name="_CurrentBorder"></param>
        private void RectifyBorderPageSizeData(BorderItem _CurrentBorder, out float width, out float height)
        {
            // The first two characters of CreativeID pick a fixed size, such as "4L" for 6 by 4 or
            // "8P" for 8 by 10. Greeting Cards and Invitations skip the table. An unknown or
            // lower-case prefix falls back to the item's own sizes, as does an id shorter than two
            // characters, whose Substring throws into the catch.
            try
            {
                string readCreativeID = _CurrentBorder.CreativeID.Substring(0, 2);
                if (_CurrentBorder.OwnerApp.Equals("Greeting Cards") || _CurrentBorder.OwnerApp.Equals("Invitations"))
                {
                    readCreativeID = "";
                }
                switch (readCreativeID)
                {
                    case ("2P"):
                        width = 2.5F;
                        height = 3.25F;
                        break;
                    case ("2L"):
                        width = 3.25F;
                        height = 2.5F;
                        break;
                    case ("4P"):
                        width = 4F;
                        height = 6F;
                        break;
                    case ("4L"):
                        width = 6F;
                        height = 4F;
                        break;
                    case ("5P"):
                        width = 5F;
                        height = 7F;
                        break;
                    case ("5L"):
                        width = 7F;
                        height = 5F;
                        break;
                    case ("8P"):
                        width = 8F;
                        height = 10F;
                        break;
                    case ("8L"):
                        width = 10F;
                        height = 8F;
                        break;
                    default:
                        width = Convert.ToSingle(_CurrentBorder.PageWidth);
                        height = Convert.ToSingle(_CurrentBorder.PageHeight);
                        break;
                }
            }
            catch (System.Exception)
            {
                width = Convert.ToSingle(_CurrentBorder.PageWidth);
                height = Convert.ToSingle(_CurrentBorder.PageHeight);
            }

        }
        #endregion

        /// <summary>
        /// Category pairing for the item's own CreativeID.
        /// </summary>
        private bool BorderVerifyCategoryToProductXRef(BorderItem _CurrentBorder)
        {
            return BorderVerifyCategoryToProductXRef(_CurrentBorder, false);
        }

        /// <summary>
        /// Category pairing for the item's virtual id.
        /// </summary>
        private bool BorderVerifyVirtualCategoryToProductXRef(BorderItem _CurrentBorder)
        {
            return BorderVerifyCategoryToProductXRef(_CurrentBorder, true);
        }

        /// <summary>
        /// Adds a category cross-reference when the product id has none in any category, so an
        /// existing link under another category stops the add. SortOrder goes through
        /// Convert.ToInt32: null becomes 0, while non-numeric text throws and the method returns
        /// false.
        /// </summary>
        private bool BorderVerifyCategoryToProductXRef(BorderItem _CurrentBorder, bool isVirtualBorder)
        {
            bool result = false;

            try
            {
                if (_CurrentBorder.CreativeName != null && !_CurrentBorder.Equals(""))
                {
                    IRow[] CheckRows = null;

                    IRowCollection VRProdRows = (IRowCollection)factory.GetBO("CategoryToProductXRefCollection");

                    string ProductID;
                    string CreativeUProductID = "";

                    if (isVirtualBorder)
                    {
                        if (_CurrentBorder.GroupID != null && !_CurrentBorder.GroupID.Equals(""))
                        {
                            CreativeUProductID = _CurrentBorder.GroupID;
                        }
                        else
                        {
                            CreativeUProductID = CreateVirtualName(_CurrentBorder.CreativeID);
                        }

                        ProductID = "ProductIdentifier = N'" + EscapeFilterValue(CreativeUProductID) + "'";

                    }
                    else
                    {
                        ProductID = "ProductIdentifier = N'" + EscapeFilterValue(_CurrentBorder.CreativeID) + "'";
                    }

                    CheckRows = VRProdRows.GetRows(true, ProductID);

                    if (CheckRows != null && CheckRows.Length < 1)
                    {
                        IRow _VRProdRow = VRProdRows.AddRow();

                        _VRProdRow["categoryname"] = _CurrentBorder.CategoryName;
                        _VRProdRow["IsVelnetoInstalled"] = true;
                        _VRProdRow["SortValue"] = Convert.ToInt32(_CurrentBorder.SortOrder);

                        if (isVirtualBorder)
                        {
                            _VRProdRow["ProductIdentifier"] = CreativeUProductID;
                        }
                        else
                        {
                            _VRProdRow["ProductIdentifier"] = _CurrentBorder.CreativeID;
                        }

                        _VRProdRow.Update();
                    }
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderVerifyCategoryToProductXRef error /r/n" + ex.ToString() + ex.InnerException);
                mLog.LogEvent(EventSeverity.Error, "BorderVerifyCategoryToProductXRef error /r/n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Include mode builds "(Language = a or Language = b)", exclude mode "(Language &lt;&gt; a
        /// and Language &lt;&gt; b)". With a null or empty list no language clause is added and all
        /// spec-family rows return. Returns null when the query throws.
        /// </summary>
        private IRow[] BorderGetLanguageProduct(string[] deleteLanguageList, bool isCheckToDel)
        {
            IRow[] InstalledProductRows = null;

            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection PrintProducts = (IRowCollection)factory.GetBO("CreativeCollection", true);

                int SpecUIProductFamily = (int)EPXPRODUCTMGRLib.EpxProductFamily.EpxProductFamilyInternalSpec;

                string WhereStatement = " ProductFamily = " + SpecUIProductFamily;

                if (deleteLanguageList != null && deleteLanguageList.Length >= 1)
                {
                    WhereStatement += " and (";

                    if (isCheckToDel)
                    {
                        WhereStatement += " Language = '" + EscapeFilterValue(deleteLanguageList[0].ToString()) + "' ";
                    }
                    else
                    {
                        WhereStatement += " Language <> '" + EscapeFilterValue(deleteLanguageList[0].ToString()) + "' ";
                    }

                    for (int i = 1; i < deleteLanguageList.Length; i++)
                    {
                        if (isCheckToDel)
                        {
                            WhereStatement = WhereStatement + " or Language = '" + EscapeFilterValue(deleteLanguageList[i].ToString()) + "' ";
                        }
                        else
                        {
                            WhereStatement = WhereStatement + " and Language <> '" + EscapeFilterValue(deleteLanguageList[i].ToString()) + "' ";
                        }
                    }

                    WhereStatement += " )";
                }

                InstalledProductRows = PrintProducts.GetRows(true, WhereStatement);
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderGetLanguageProduct error /r/n" + ex.Message);
            }

            return InstalledProductRows;
        }


        /// <summary>
        /// True when the category is already linked to the BORDER group, or when the name is null
        /// or empty. An exception returns false, which makes the install path try to add the link.
        /// </summary>
        private bool BorderCheckCategoryGroupXrefy(string categoryName)
        {
            bool result = false;

            try
            {
                IRow[] _ExistedCategories = null;
                if (categoryName != null && !categoryName.Equals(""))
                {
                    IRowCollection categoryRows = (IRowCollection)factory.GetBO("CategoryGroupXrefCollection");
                    _ExistedCategories = (categoryRows).GetRows(true, " groupname = 'BORDER' and CategoryName='" + EscapeFilterValue(categoryName) + "'");
                }

                if (_ExistedCategories != null && _ExistedCategories.Length < 1)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderAddCategoryGroupXrefy error /r/n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Links the category to the BORDER group and commits the row; returns false on failure
        /// without setting ErrorCode.
        /// </summary>
        private bool BorderAddCategoryGroupXrefy(string categoryName)
        {
            bool result = false;

            try
            {
                IRowCollection categoryRowsAdd =
                    (IRowCollection)factory.GetBO("CategoryGroupXrefCollection", true);

                IRow aCategoryRow = categoryRowsAdd.AddRow();

                aCategoryRow["categoryname"] = categoryName;
                aCategoryRow["groupname"] = "BORDER";

                aCategoryRow.Update();

                result = true;
            }
            catch (System.Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error,
                             "BorderAddCategoryGroupXrefy error /r/n" + ex.Message);
            }

            return result;
        }
        #endregion

        // End function call other class.

        // Send Event to GUI to notify Progress Bar.....
        /// <summary>
        /// Send Event to GUI.
        /// </summary>
        /// <param name="totalFilesToCopy">Total number of files that we will copy</param>
        /// <param name="filesCopied">Number of files copied thus far</param>
        /// <param name="fileNameInError">If error however, file we are copying generating the error</param>
        /// <param name="completionStatus">If final event, was it successful or not</param>
        private void SendDeleteBorderFilesEvent(BorderFilesEventArgs.BorderFilesEventType eventType, int totalFilesToCopy, int filesCopied, string fileNameInError, BorderFilesEventArgs.BorderFilesEventCompletionStatus completionStatus)
        {
            // Make sure someone is subscribing to events
            if (_BorderFilesEvent != null)
            {
                // Any handler exception is logged at debug level and swallowed, so a failing
                // progress listener never aborts a delete. Because a multicast delegate stops at
                // the first throwing handler, handlers after it miss that event.
                try
                {
                    BorderFilesEventArgs CopyFilesArgs = new BorderFilesEventArgs(eventType, totalFilesToCopy, filesCopied, fileNameInError, completionStatus);
                    _BorderFilesEvent(this, CopyFilesArgs);
                }
                catch(Exception e)
                {
                    string exMessage = "SendBorderFilesEventArgs - Exception caught sending copy files event, message = " + e.ToString();
                    mLog.LogDebug(exMessage);
                    // Eat this
                }
            }
        }
    }
}
