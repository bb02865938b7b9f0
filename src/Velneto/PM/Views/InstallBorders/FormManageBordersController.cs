/*
 * Runs the screen that lists installed borders and deletes them, filtering and sorting the list
 * for display. RefreshData rebuilds everything. GetContentList turns each border in
 * _ContentCollection into a ContentInfo row in _arrContent. Distinct language, category,
 * collection and application lists are built from those rows. FilterList marks which rows match
 * the current selections, and SortCollection copies the marked rows, in order, into
 * _arrFilteredContent. Deletes run DeleteBorders on a background thread, and OnBorderFilesEvent
 * turns the border object's file events into progress, failure and completion events, then
 * refreshes the data.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.PM.ModuleSupport;

namespace Velneto.PM.Views.InstallBorders
{
	public class FormManageBordersController : SetupKioskFormController, FormManageBorders.IController
	{
		private LoggingHelper _log = new LoggingHelper("FormManageBorders");

		/// <summary>
		/// Borders reported as installed; ContentInfo rows refer back into this collection by
		/// position.
		/// </summary>
		private BorderCollection _ContentCollection;

		/// <summary>
		/// One ContentInfo per entry of _ContentCollection, in the same order; it is rebuilt on
		/// every refresh.
		/// </summary>
		private ArrayList _arrContent;
		/// <summary>
		/// Only the rows whose Displayed flag is set, in sort order; it stays null until
		/// SortCollection first runs.
		/// </summary>
		private ArrayList _arrFilteredContent;

		/// <summary>
		/// Each of these four lists is keyed by the upper-cased value and holds the first spelling
		/// seen, so values that differ only in case appear once, ordered by key.
		/// </summary>
		private SortedList _listCategories;
		private SortedList _listLanguages;
		private SortedList _listCollections;
		private SortedList _listApplications;
		
		/// <summary>
		/// An empty string means no filter on that field; the list builders reset each one to empty
		/// when they rebuild.
		/// </summary>
		private string _selectedLanguage = "";
		private string _selectedCategory = "";
		private string _selectedCollection = "";
		private string _selectedApplication = "";

		/// <summary>
		/// Created on first load and reused afterwards; both the delete thread and the event
		/// handler work through it.
		/// </summary>
		private InstallBorderObject _BorderObject;
		private bool _bAscendingSort = true;
		private ContentSortFields _eSortField;

		/// <summary>
		/// Set when a delete starts and cleared to null when the completion event arrives.
		/// </summary>
		private Thread _backgroundThread;

		private int _diskSpacePercentage;
		
		/// <summary>
		/// These are raised from the delete path and from OnBorderFilesEvent, so subscribers may be
		/// called off the UI thread.
		/// </summary>
		public event FormManageBorders.DeleteCompleteEventHandler DeleteCompleteEvent;
		public event FormManageBorders.DeleteProgressEventHandler DeleteProgressEvent;
		public event FormManageBorders.DeleteFailedEventHandler DeleteFailedEvent;

		public FormManageBordersController(Navigator navigator) : base(navigator)
		{
		}

        /// <summary>
        /// Loads all content, filter lists and disk usage; any failure is only logged, so the form
        /// can open with partial or empty lists.
        /// </summary>
        public void EnteringForm()
        {
			try
			{
				RefreshData();
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception while initializing the form. {0}",ex.ToString());
			}
		}

		#region Accessor Methods

		#region List accessor methods
		/// <summary>
		///  Return a sortable list with all languages available for CreativeSpace content.
		/// </summary>
		public SortedList LanguageList
		{
            get
            {
                // The list is rebuilt when it is null or empty, and rebuilding clears
                // SelectedLanguage; with no installed content, each read rebuilds and clears it
                // again.
                if (_listLanguages == null || _listLanguages.Count == 0)
                {
                    GetContentLanguages();
                }
                return _listLanguages;
            }
		}

		/// <summary>
		///  Return a sortable list with all supported content categories.
		/// </summary>
		public SortedList CategoryList
		{
            get
            {
                // Rebuilding here also clears SelectedCategory.
                if (_listCategories == null || _listCategories.Count == 0)
                {
                    GetContentCategories();
                }
                return _listCategories;
            }
		}

		/// <summary>
		///  Return a sortable list with all supported content collections.
		/// </summary>
		public SortedList CollectionList
		{
            get
            {
                // Rebuilding here also clears SelectedCollection.
                if (_listCollections == null || _listCollections.Count == 0)
                {
                    GetContentCollections();
                }
                return _listCollections;
            }
		}

		/// <summary>
		///  Return a sortable list with all supported applications.
		/// </summary>
		public SortedList ApplicationList
		{
            get
            {
                // Rebuilding here also clears SelectedApplication.
                if (_listApplications == null || _listApplications.Count == 0)
                {
                    GetContentApplications();
                }
                return _listApplications;
            }
		}
		#endregion

		#region Filter accessor methods

		/// <summary>
		///  Return the currently selected language.
		/// </summary>
		public string SelectedLanguage
		{
			get { return _selectedLanguage; }
			// Setting a filter does not refilter; call FilterList afterwards to update the
			// filtered rows.
			set { _selectedLanguage = value; }
		}

		/// <summary>
		///  Return the currently selected category.
		/// </summary>
		public string SelectedCategory
		{
			get { return _selectedCategory; }
			set { _selectedCategory = value; }
		}

		/// <summary>
		///  Return the currently selected collection.
		/// </summary>
		public string SelectedCollection
		{
			get { return _selectedCollection; }
			set { _selectedCollection = value; }
		}

		/// <summary>
		///  Return the currently selected application.
		/// </summary>
		public string SelectedApplication
		{
			get { return _selectedApplication; }
			set { _selectedApplication = value; }
		}

		#endregion

		#region Indexer methods for adding/reading data

		/// <summary>
		///  Get the content item at the given position.
		/// </summary>
		/// <returns>Content item, null on error</returns>
		public ContentInfo GetContentItem(int iContent)
		{
			// Indexes the unfiltered list, in _ContentCollection order, and returns null for any
			// position that is out of range.
			if (_arrContent == null || iContent < 0 || iContent >= _arrContent.Count)
				return null;

			return (ContentInfo)_arrContent[iContent];
		}

		/// <summary>
		///  Get the content item at the given position in the filtered collection.
		/// </summary>
		/// <returns>Content item, null on error</returns>
        public ContentInfo GetFilteredContentItem(int iContent)
        {
            // Indexes the filtered, sorted list, which is the order the form displays.
            if (_arrFilteredContent == null || iContent < 0 || iContent >= _arrFilteredContent.Count)
            {
                return null;
            }
            return (ContentInfo)_arrFilteredContent[iContent];
        }
		#endregion

		#region Counting methods

		/// <summary>
		///  Get the number of items currently installed.
		/// </summary>
		public int ContentInstalledCount
		{
            get
            {
                if (_arrContent != null)
                    return _arrContent.Count;

                return 0;
            }
		}

		/// <summary>
		///  Get the number of items in the current filter.
		/// </summary>
		public int ContentFilteredCount
		{
			// Reads the filtered list directly, so it needs FilterList or SortCollection to have
			// run first; EnteringForm does this through RefreshData.
			get { return _arrFilteredContent.Count; }
		}

		#endregion

		/// <summary>
		///  Get the percentage of disk space used by the installed content.
		/// </summary>
		public int DiskSpacePercentage
		{
			// Holds the value from the last refresh; it is not recalculated on read.
			get { return _diskSpacePercentage; }
		}
		
		/// <summary>
		///  Get the current value of the field being sorted upon.
		/// </summary>
		public ContentSortFields SortField
		{
			// Only records the field; the list is reordered the next time SortCollection or
			// FilterList runs.
			set { _eSortField = value; }
			get { return _eSortField; }
		}

		/// <summary>
		///  Get the state of the sort (ascending/descending)
		/// </summary>
		public bool SortOrder
		{
			// True means ascending. The new order is used the next time SortCollection runs.
			set { _bAscendingSort = value; }
			get { return _bAscendingSort; }
		}
		#endregion

        #region Array sorting methods
        /// <summary>
        ///  Sort the filtered collection based upon the presented field.
        /// </summary>
        public void SortCollection(ContentSortFields eField)
        {
            try
            {
                // Rebuilds the filtered list by insertion sort. Each displayed row is placed
                // before the first existing row it should precede, or appended at the end.
                // Ascending example with [A, C] and new row B: IsBigger(B, A) is false and
                // IsBigger(B, C) is true, so B goes in at position 1, giving [A, B, C].
                _eSortField = eField;
                _arrFilteredContent = new ArrayList();
                for (int index = 0; index < _arrContent.Count; ++index)
                {
                    // Rows that FilterList marked as not displayed are left out entirely.
                    if (((ContentInfo)_arrContent[index]).Displayed == true)
                    {
                        bool inserted = false;
                        for (int index2 = 0; index2 < _arrFilteredContent.Count; ++index2)
                        {
                            // Insert ascending or descending
                            if (_bAscendingSort == true)
                            {
                                // IsBigger is true when the new row sorts before the existing one,
                                // so inserting here keeps the list ascending.
                                if (IsBigger((ContentInfo)_arrContent[index], (ContentInfo)_arrFilteredContent[index2], eField) == true)
                                {
                                    _arrFilteredContent.Insert(index2, _arrContent[index]);
                                    inserted = true;
                                    break;
                                }
                            }
                            else
                            {
                                // In descending mode the row goes before the first row it does not
                                // precede. Example with [C, A] and new B: IsBigger(B, C) is true,
                                // so the loop moves on; IsBigger(B, A) is false, so B goes at 1,
                                // giving [C, B, A].
                                if (IsBigger((ContentInfo)_arrContent[index], (ContentInfo)_arrFilteredContent[index2], eField) == false)
                                {
                                    _arrFilteredContent.Insert(index2, _arrContent[index]);
                                    inserted = true;
                                    break;
                                }
                            }
                        }
                        //if not inserted, add at end
                        if (inserted == false)
                        {
                            _arrFilteredContent.Add(_arrContent[index]);
                        }
                    }
                }
             }
            catch (Exception ex)
            {
                // A failure mid-sort leaves the filtered list holding only the rows placed so far.
                _log.LogErr("An error occurred while sorting the content collection. {0}", ex.ToString());
            }  
        }
        #endregion

		#region Content Methods
		public Image GetContentImageSource(int nContent)
		{
			Image imgItem = null;
			try
			{
				try
				{
					// The index points into _ContentCollection, not the filtered list. A thumbnail
					// that is missing or unreadable gives null instead of an error.
					imgItem = Image.FromFile(_ContentCollection[nContent].ThumbnailPath);
				}
				catch
				{
					imgItem = null;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the image of a content item. {0}",ex.ToString());
				imgItem = null;
			}

			return imgItem;
		}
		#endregion

		#region Controller Methods
		/// <summary>
		///  Process form DONE button
		/// </summary>
		public void DoneButtonClicked()
		{
			HandlePrevious();
		}

		/// <summary>
		///  Process the Delete All button
		///  No Selection required.
		/// </summary>
		public void DeleteAllClicked()
		{
			// The delete runs on a new thread, and this method goes on to remove the content info
			// file at the same time.
			_backgroundThread = new Thread(new ThreadStart(DeleteBorders));
			if (_backgroundThread != null)
			{
				_backgroundThread.Start();
			}
			else
			{
				_log.LogErr("Couldn't create the background thread for deleting the content.");
				return;
			}

			// If we are removing everything then remove the content info file
			try
			{
				// The file is made writable first, so a read-only attribute does not block
				// File.Delete.
				string path = PathAccessor.Qualify(@"{contentinfo-loc}");
				if (File.Exists(path))
				{
					File.SetAttributes(path,FileAttributes.Normal);
					File.Delete(path);
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while deleting installed content information file ContentInfo.txt. {0}",ex.ToString());
			}
		}


        /// <summary>
        /// Process the Delete Selected button.
        /// Creates a Collection of selected to be deleted.
        /// </summary>
        public void DeleteSelectedClicked()
        {
            try
            {
                // Builds a collection of the borders behind the rows checked in the filtered list.
                // BorderIndex is used to reach back into _ContentCollection.
                BorderCollection ContentCollection = new BorderCollection();
                for (int index = 0; index < _arrFilteredContent.Count; index++)
                {
                    if (((ContentInfo)_arrFilteredContent[index]).Selected)
                    {
                        ContentCollection.Add(_ContentCollection[((ContentInfo)_arrFilteredContent[index]).BorderIndex]);
                    }
                }
                // The chosen borders are handed to the border object before the delete thread
                // starts.
                _BorderObject.CurrentBorderCollection = ContentCollection;
                // DeleteBorders is run in a separate thread
                _backgroundThread = new Thread(new ThreadStart(DeleteBorders));
                if (_backgroundThread != null)
                {
                    _backgroundThread.Start();
                }
                else
                {
                    _log.LogErr("Couldn't create the background thread for deleting the content.");
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while building a list of selected content items to delete. {0}", ex.ToString());
            }
        }

        #endregion

        #region Filtering Methods
        /// <summary>
        ///  Create a filtered collection based on the currently selection values
        /// </summary>
        public void FilterList()
        {
            try
            {
                bool include = true;
                foreach (ContentInfo info in _arrContent)
                {
                    include = true;
                    // Each active filter is a case-insensitive exact match; a row must match every
                    // non-empty selection to stay displayed.
                    if (_selectedLanguage.Length > 0 && String.Compare(_selectedLanguage, info.Language, true) != 0)
                       include = false;
                    if (_selectedCategory.Length > 0 && String.Compare(_selectedCategory, info.Category, true) != 0)
                        include = false;
                    if (_selectedCollection.Length > 0 && String.Compare(_selectedCollection, info.Collection, true) != 0)
                        include = false;
                    if (_selectedApplication.Length > 0 && String.Compare(_selectedApplication, info.Application, true) != 0)
                        include = false;
                    // The flag is stored on the shared ContentInfo objects, and SortCollection
                    // reads it to decide which rows to copy.
                    info.Displayed = include;
                }
                // The rows are re-sorted on the last chosen field, so filtering keeps the current
                // order.
                SortCollection(_eSortField);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while filtering content list. {0}", ex.ToString());
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        ///  Border Files Event Handler
        /// </summary>
        public void OnBorderFilesEvent(object sender, BorderFilesEventArgs args)
        {
            // Progress is split into phases: file events map to 0-30, text events to 30-60,
            // directory events to 60-90, and completion to 100. Example: a text event with 5 of 10
            // files done gives 30 + 0.5 * 30 = 45.
            float workDone = 0f;
            try
            {
                switch (args.EventType)
                {
                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesStarted:
                        // The start event passes the unscaled copied-to-total value, and
                        // FireProgress clamps it into 0..100.
                        FireProgress((int)(args.FilesCopied / args.TotalFilesToCopy));
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesProgress:
                        // Float division keeps fractions; for example 3 of 12 gives 0.25 * 30 =
                        // 7.5, which is cut to 7.
                        workDone = ((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 30f;
                        FireProgress((int)workDone);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesText:
                        workDone = 30f + (((float)args.FilesCopied /
                            (float)args.TotalFilesToCopy) * 30f);
                        FireProgress((int)workDone);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesDirectories:
                       workDone = 60f + (((float)args.FilesCopied /
                            (float)args.TotalFilesToCopy) * 30f);
                        FireProgress((int)workDone);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesError:	// Error
                       // A file error only logs and raises DeleteFailedEvent; completion is still
                       // reported later by the complete event.
                       _log.LogErr("OnBorderFilesEventEvent received an error while deleting the file {0}.",
                            args.FileNameInError);
                       if (DeleteFailedEvent != null)
                           DeleteFailedEvent();
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete:	// Completed (Success or Partial Success)
                        _log.LogInfo("OnBorderFilesEvent received with BorderFilesComplete argument.");
                        // Removing a newly created delegate works because delegates compare by
                        // target and method, so this detaches the handler that DeleteBorders
                        // added.
                        _BorderObject.OnBorderFilesEvent -= new	BorderFilesEventHandler(OnBorderFilesEvent);

                        // Refresh Data
                        _backgroundThread = null;
                        // Reloads the content so deleted borders drop out of the lists. The filter
                        // lists are rebuilt too, which clears every selection.
                        RefreshData();
                        FireProgress(100);

                        // A partial success raises DeleteFailedEvent before DeleteCompleteEvent,
                        // so subscribers see the failure first.
                        if (args.CompletionStatus != BorderFilesEventArgs.BorderFilesEventCompletionStatus.CompletedSuccessfully && DeleteFailedEvent != null)
                        {
                            DeleteFailedEvent();
                            _log.LogErr("OnBorderFilesEventEvent completed with errors.  Status is {0}.", args.CompletionStatus.ToString());
                        }

                        if (DeleteCompleteEvent != null)
                            DeleteCompleteEvent();
                        break;

                    default:
                        _log.LogErr("OnBorderFilesEventEvent received with UNKNOWN argument.");
                        break;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a border deletion event. {0}", ex.ToString());
            }
        }

        /// <summary>
        ///  Get a current collection of installed content
        /// </summary>
        private void GetContentList()
        {
            try
            {
                // Starts a fresh list, so rows from an earlier load never remain.
                _arrContent = new ArrayList();
                IMediaSupport objMedia = MediaSupport.Instance;
                if (_BorderObject == null)
                {
                    _BorderObject = new InstallBorderObject();
                }
                // Asks the border object for the installed borders, then reads the resulting
                // collection through BorderInstanceObject.
                _BorderObject.GetInstalledBorders(false,null, null, null);
                _BorderObject.SetBorderCollectionForDelete();
                _ContentCollection = BorderInstanceObject.GetBorderCollections();

                IBOFactory factory = new BOFactory();
                // The virtual creative collection table supplies the collection name for each
                // border, looked up by its ID.
                IRowCollectionBase rowCollection = (IRowCollectionBase)factory.GetBO("VirtualCreativeCollection", true);

                IRow[] rows = null;
                for (int index = 0; index < _ContentCollection.Count; index++)
                {
                    BorderBase content = _ContentCollection[index];
                    // Names, categories and owner applications are text keys resolved through the
                    // media support's text table and trimmed.
                    string description = objMedia.GetTextString(content.Name).Trim();
                    string category = objMedia.GetTextString(content.Category).Trim();
                    string application = objMedia.GetTextString(content.OwnerApp).Trim();
                    string productSize = getAllSize(content).Trim();
                    string language = "";
                    string collectionName = "";

                    try
                    {
                        // Single quotes in the ID are doubled, so the value stays inside the
                        // quoted literal of the filter expression.
                        rows = rowCollection.GetRows(false, "virtualProductIdentifier = '" + String.Format("{0}", content.ID).Replace("'", "''") + "'");
                        // If no row comes back, or the value cannot be cast, the catch below
                        // leaves the collection name empty and only logs at info level.
                        IRow vcRow = rows[0]; //returns only one branch but being consistent with rest of framework.
                        collectionName = (string)vcRow["BorderCDName"];
                    }
                    catch(Exception exp)
                    {
                        _log.LogInfo("Exception occurred while getting the Collection name for the creative with ID {0}. {1}", content.ID, exp.ToString());
                        collectionName = "";
                    }

					// Builds a comma-joined list of distinct languages, ordered by upper-cased
					// key. Example: sub-borders in en, EN and fr give "en,fr", keeping the
					// spelling seen first.
					SortedList itemLanguages = new SortedList();
					foreach (BorderItem item in content.SubBorders)	
					{
						if (!itemLanguages.ContainsKey(item.Language.ToUpper()))
						{
							itemLanguages.Add(item.Language.ToUpper(), item.Language);
						}
					}

					for (int i = 0; i < itemLanguages.Count; i++)
					{
						if (language.Length <= 0) //first language in list
						{
							language = (string)itemLanguages.GetByIndex(i);
						}
						else
						{
							language = language + "," + (string)itemLanguages.GetByIndex(i);
						}
					}
					
					// The loop index records the border's position in _ContentCollection, which is
					// how a selected row maps back to its border for delete and thumbnail lookups.
					ContentInfo info = new ContentInfo(description, category, application, language, productSize, collectionName, index);
					_arrContent.Add(info);
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception while getting the collection of content from the CD.",ex.ToString());
                // On failure _ContentCollection is nulled, but _arrContent keeps the rows added
                // before the error.
                _ContentCollection = null;
			}
		}

		/// <summary>
		/// Returns the distinct sizes of a border's sub-borders, joined with ", " and ordered by
		/// upper-cased key. A sub-border with no usable page size falls back to the first two
		/// characters of its CreativeID.
		/// </summary>
		private string getAllSize(BorderBase _borderbaseInstance)
		{
			string _productSize ="";
			try
			{
				SortedList itemProductSize = new SortedList();
                for (int index = _borderbaseInstance.SubBorders.Count, i = 0; i < index; i++)
				{
					_productSize = _borderbaseInstance.SubBorders[i].CreativeID.Substring(0, 2);
                    
					// Only positive width and height replace the fallback; the values are rounded
					// to whole numbers, for example 3.9 x 5.9 becomes 4x6.
					if (_borderbaseInstance.SubBorders[i].PageWidth > 0 && _borderbaseInstance.SubBorders[i].PageHeight > 0)
					{
						int _width = (int)Math.Round(_borderbaseInstance.SubBorders[i].PageWidth);
						int _height = (int)Math.Round(_borderbaseInstance.SubBorders[i].PageHeight);
						
						// The comparison is case-sensitive: a fallback that starts with lower-case
						// "d" adds one to each side, so 4x6 becomes 5x7.
						if(_productSize.StartsWith("d"))
						{
							_width += 1;
							_height += 1;
						}
						_productSize = _width.ToString() + "x" +_height.ToString();
					}

					if (!itemProductSize.ContainsKey(_productSize.ToUpper()))
					{
						itemProductSize.Add(_productSize.ToUpper(), _productSize);
					}
				}

				_productSize = "";
				foreach (string _size in itemProductSize.Values)
				{
					_productSize += _size + ", ";
				}
				// Removes the trailing ", ". With no sub-borders the string is empty, Substring
				// throws, and the catch returns "".
				_productSize = _productSize.Substring(0, _productSize.Length - 2);
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the product sizes supported by the content.",ex.ToString());
				_productSize = "";
			}
			return _productSize;
		}

		/// <summary>
		///  Update the list of languages available in the installed content.
		/// </summary>
		private void GetContentLanguages()
		{
			try
			{
                // The four list builders share one pattern: start a new list, clear the matching
                // selection, then add each distinct upper-cased value from _arrContent.
                _listLanguages = new SortedList();
                _selectedLanguage = "";

				// Get the languages from the current list of installed content
				if (_arrContent == null)
					return;

                foreach (ContentInfo info in _arrContent)
                {
                    // The first spelling of a value wins; later values that differ only in case
                    // are skipped.
                    if (_listLanguages.ContainsKey(info.Language.ToUpper()))
                        continue;
                    _listLanguages.Add(info.Language.ToUpper(), info.Language);
                }
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the list of languages from the installed content. {0}", ex.ToString());
			}
		}

		/// <summary>
		///  Update the list of categories available in the installed content.
		/// </summary>
		private void GetContentCategories()
		{
			try
			{
                _listCategories = new SortedList();
                _selectedCategory = "";

                // Get the Categories from the current list of installed content
                if (_arrContent == null)
					return;

                foreach (ContentInfo info in _arrContent)
                {
                    if (_listCategories.ContainsKey(info.Category.ToUpper()))
                        continue;
                    _listCategories.Add(info.Category.ToUpper(), info.Category);
                }
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the list of categories from the installed content. {0}", ex.ToString());
			}
		}

		/// <summary>
		///  Update the list of collections available in the installed content.
		/// </summary>
		private void GetContentCollections()
		{
			try
			{
                _listCollections = new SortedList();
                _selectedCollection = "";

                // Get the collections from the current list of installed content
                if (_arrContent == null)
					return;

                foreach (ContentInfo info in _arrContent)
                {
                    if (_listCollections.ContainsKey(info.Collection.ToUpper()))
                        continue;
                    _listCollections.Add(info.Collection.ToUpper(), info.Collection);
                }
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the list of collections from the installed content. {0}", ex.ToString());
			}
		}

		/// <summary>
		///  Update the list of applications available in the installed content.
		/// </summary>
		private void GetContentApplications()
		{
			try
			{
                _listApplications = new SortedList();
                _selectedApplication = "";

                // Get the Applications from the current list of installed content
                if (_arrContent == null)
					return;

                foreach (ContentInfo info in _arrContent)
                {
                    if (_listApplications.ContainsKey(info.Application.ToUpper()))
                        continue;
                    _listApplications.Add(info.Application.ToUpper(), info.Application);
                }
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the list of Applications from the installed content. {0}", ex.ToString());
			}
		}


		/// <summary>
		///  Update/calculate the amount of disk space currently being used
		///  by the installed content.
		/// </summary>
        private void GetDiskSpacePercentage()
        {
            // A zero-size install check is run only to refresh the usage figure, which is then
            // copied out.
            DiskSpaceUsageCheck check = new DiskSpaceUsageCheck();
            check.InitDiskSpaceUsageCheck(null);
            check.CheckCanInstall(0);
            _diskSpacePercentage = check.DiskSpacePercentage;
        }

        /// <summary>
        ///  Check named fields to see if the first ContentInfo item is larger
        ///  than the second content info item.
        /// </summary>
        private bool IsBigger(ContentInfo info1, ContentInfo info2, ContentSortFields eField)
        {
            // Returns true when info1 sorts before info2, so the name means "comes first". If
            // comparing throws, the result stays true.
            bool Result = true;
            try
            {
                // Setup
                string strSort = info1.Description;
                string strCmp = info2.Description; // Bias in favor of the description
                // Any field not listed, including the description field, sorts by description.
                switch (eField)
                {
                    case ContentSortFields.SortCategory:
                        strSort = info1.Category;
                        strCmp = info2.Category;
                        break;
                    case ContentSortFields.SortApplication:
                        strSort = info1.Application;
                        strCmp = info2.Application;
                        break;
                    case ContentSortFields.SortLanguage:
                        strSort = info1.Language;
                        strCmp = info2.Language;
                        break;
                    case ContentSortFields.SortCollection:
                        strSort = info1.Collection;
                        strCmp = info2.Collection;
                        break;
                    case ContentSortFields.SortProductSize:
                        strSort = info1.ProductSize;
                        strCmp = info2.ProductSize;
                        break;
                }

                // Check based upon the field, if equal use the description as a secondary
                int val = strSort.CompareTo(strCmp);
                // A tie on the chosen field falls back to the description. Comparisons use the
                // culture-aware CompareTo, which is case-sensitive.
                if (val == 0)
                {
                    Result = (0 > info1.Description.CompareTo(info2.Description));
                }
                else
                {
                    Result = (0 > val);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while sorting the content list.", ex.ToString());
            }
            
            return Result;
        }

        /// <summary>
        ///  Call into the InstallBorderObject, background thread method.
        /// </summary>
        private void DeleteBorders()
        {
			// Runs on the background thread. The handler is attached before deleting, so every
			// file event from this run reaches OnBorderFilesEvent.
			bool bError = false;
			_BorderObject.OnBorderFilesEvent += new BorderFilesEventHandler(this.OnBorderFilesEvent);

			try
			{
                // Marks the border object's full collection for deletion before the delete call.
                _BorderObject.SetAllBorderCollectionForDelete();
                // Do the delete
                if (_BorderObject.BorderDeleteAllSelected() == false)
                {
                    _log.LogErr("BorderDeleteAllSelected returned an error.");
                    bError = true;
                }
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while trying to delete all content. {0}",ex.ToString());
				bError = true;
			}
			
			// If there was an error, hit the complete event and remove the handler
			if (bError)
			{
				// On error both events are raised and the handler is detached here, so the form
				// still hears that the run ended. On success, detaching is left to the completion
				// event.
				if (DeleteFailedEvent != null)
					DeleteFailedEvent();
				if (DeleteCompleteEvent != null)
					DeleteCompleteEvent();
				_BorderObject.OnBorderFilesEvent -= new BorderFilesEventHandler(this.OnBorderFilesEvent);
			}
        }
 
		/// <summary>
		///  Refresh content data.
		/// </summary>
		private void RefreshData()
		{
			// The content list must load first because every later step reads _arrContent.
			// FilterList runs last, after the selections have been cleared, so all rows are
			// displayed.
			GetContentList();
			GetContentLanguages();
			GetContentCategories();
			GetContentCollections();
			GetContentApplications();
			GetDiskSpacePercentage();
			FilterList();
		}
        
        /// <summary>
        ///  Fire progress event
        /// </summary>
        /// <param name="percentDone">Percentage of the work done</param>
        public void FireProgress(int percentDone)
        {
            // With no subscriber nothing is built or sent.
            if (DeleteProgressEvent != null)
            {
                // Clamps into 0..100, so values outside that range cannot reach the progress
                // display.
                if (percentDone < 0)
                    percentDone = 0;
                if (percentDone > 100)
                    percentDone = 100;

                ProgressEventArgs eventArgs = new ProgressEventArgs(percentDone);
                DeleteProgressEvent(eventArgs);
            }
        }
        #endregion
    }
}
