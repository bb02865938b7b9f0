/*
 * Runs the music choice for a picture DVD movie. The constructor loads the DVDMUSIC categories
 * with their licensed songs and orders them into tabs, and the paging members show eight songs per
 * page of the active tab. EnteringForm resets per-visit state, creates the movie creator, resolves
 * the order and DVD product, and waits for the first subsampled previews. AnalyzePreview either
 * builds the preview job through SetupPreview and analyzes, or first stops a running movie
 * creation and resumes in the creation-ended handlers. The leave handlers detach events and stop
 * the preview, while State keys carry the started job and the music volume between visits.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RpMovieCreator;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Output
{
	public partial class FormSelectMusicController : KioskFormController, FormSelectMusic.IController
	{
		private LoggingHelper _logger;
		/// <summary>
		/// Maps each category name to its CategoryType and is filled once in the constructor; a
		/// later row with the same name replaces the earlier one.
		/// </summary>
		private Hashtable _categories;
		/// <summary>
		/// Holds the category names in ascending SortOrder, and a tab index is a position in this
		/// list. It stays null when sorting failed or no category was loaded.
		/// </summary>
		private ArrayList _categoryInSortOrder;

		private string _MediaState;
		private string _appName;
		/// <summary>
		/// Holds one page index per tab and is recreated with zeros on every entry; PageChanged
		/// moves the active tab's entry.
		/// </summary>
		private int[] _currentPageOnTab;
		private SongType _currentSong;
		private string _orderID;
		/// <summary>
		/// Page size for the song lists: 19 songs give pages of 8, 8 and 3.
		/// </summary>
		private int _songsPerTab = 8;
		/// <summary>
		/// Caps the number of tabs: with 12 categories only the first 9 in sort order get a tab and
		/// a page counter.
		/// </summary>
		private int _maxTabs = 9;
		private long _previewWindowHandle;
		private int _activeTab;
		private int _volume;
		private bool _renderErrors = false;
		/// <summary>
		/// Set when AnalyzePreview stopped a running movie creation. The creation completed, failed
		/// or cancelled handler clears it and then starts the analysis once.
		/// </summary>
		private bool _startingAnalysis = false;

		protected string _defaultProductID;
		protected IDVDProductInstance _DVDProductInstance;
		protected MIKE _mike;
		protected SubsampledMovieInputFileInfo[] _files;

		private IRpMovieCreator _movieCreator;

		private DVDMovieHelper _dvdMovieHelper;

		private const string LOCALDVD_DESTINATION = "LocalDVD";
	    private const string APEX_LOCALDVD_ENABLER = "APEXLocalDVD";

		public FormSelectMusicController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormSelectMusicController");
			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = session.GetBusinessObject("mike") as MIKE;

			_volume = AudioHelper.GetVolume("PictureDVDMovie", 50);
	
			// Categories must be loaded before SortCategory can order them.
			GetCategoriesFromBO();

			SortCategory();
		}

		/// <summary>
		/// Stays true until SetupPreview has run its one-time job setup for this visit. StopPreview
		/// does nothing while it is set, since no preview exists yet.
		/// </summary>
		private bool _firstTime = true;

		public virtual void EnteringForm()
		{
			_appName = (string)State["application-name"];
			_renderErrors = false;
			_startingAnalysis = false;
			_firstTime = true;

			try
			{
				// The stored category name selects the tab through its SortOrder value. An unknown
				// name or a null value gives tab 0, and when the key is absent the previous tab is
				// kept.
				if (this.State.Contains("ActiveMusicCategory"))
				{
					string category = this.State["ActiveMusicCategory"] as string;
					if (category == null)
						_activeTab = 0;
					else
					{
						CategoryType cType = this._categories[category] as CategoryType;
						if (cType == null)
							_activeTab = 0;
						else
							_activeTab = cType.SortOrder;
					}
				}
			}
			catch (Exception)
			{
			}

			// Creates one zeroed counter per tab, at most _maxTabs of them.
			_currentPageOnTab = new int[GetNumberOfCategories()];
			_currentSong = null;

			// When the creator can't be made, the order, product and preview files are not
			// refreshed and the wait below is skipped.
			if (CreateMovieCreator())
			{
				ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
				IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");
				_dvdMovieHelper = (DVDMovieHelper)session.GetBusinessObject("dvd-movie-orders");

				int orderId = (int)orderAccessor.Order.Id;

				_orderID = orderId.ToString();

				_defaultProductID = this.State["default-product"].ToString();

				// The first product returned for the default product id and the application name
				// is used as the DVD product.
				IProductInstance[] dvdProduct = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
				if (dvdProduct.Length > 0)
					_DVDProductInstance = dvdProduct[0] as IDVDProductInstance;

				ICustomMovieSupport customMovieSupport = _DVDProductInstance as ICustomMovieSupport;

				SetupPictureDVD dvdSetup = new SetupPictureDVD();
				customMovieSupport.TheMovieThemeName = dvdSetup.DVD_MovieThemeName;
				customMovieSupport.EnablePanZoomEffect = dvdSetup.AutoZoomEnabled;

				_logger.LogInfo("Waiting for subsampled preview images.");

				bool previewReady = false;
				int numimgs = 0;

				// Polls until each of the first six preview files is ready or failed, or until
				// there are no files. With file 3 still pending, the loop sleeps 500 ms and
				// queries all the files again, even if files 0 to 2 were ready. A failed file is
				// logged and sets _renderErrors. The wait itself has no time limit.
				while (previewReady == false)
				{
					_files = customMovieSupport.GetSubsampledMovieInputs();
					numimgs = _files.Length;
					if (numimgs > 6)
						numimgs = 6;
					if (numimgs == 0)
						previewReady = true;

					for (int n = 0; n < numimgs; n++)
					{
						if (_files[n]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageReady)
						{
							previewReady = true;
						}
						else if (_files[n]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageFailed)
						{
							_logger.LogErr("Error during subsampling for image " + _files[n]._subsampledImageFileName);
							_renderErrors = true;
							previewReady = true;
						}
						else
						{
							previewReady = false;
							try
							{
								System.Threading.Thread.Sleep(500);
							}
							catch
							{
							}
							break;
						}
					}

				}
			}

			_logger.LogInfo("Got preview images.");

			try
			{
				// Restores the volume saved by a previous visit through the Volume setter, which
				// also applies it. A missing or unparsable value leaves the current volume in
				// place.
				if (this.State.Contains("PictureDVDMovieVolume"))
				{
					Volume = int.Parse(Convert.ToString(this.State["PictureDVDMovieVolume"]));
				}
			}
			catch (Exception)
			{
			}

		}

		public int Volume
		{
			get { return _volume; }
			// Every assignment is pushed to the picture DVD audio right away.
			set
			{
				_volume = value;
				// Set this to main "picture DVD movie" port
				AudioHelper.SetVolumeForPictureDVD(_volume);
			}
		}

		public int SystemVolume
		{
			get { return AudioHelper.GetSystemVolume(); }
		}

		/// <summary>
		/// Decides whether the movie creation started earlier must be stopped before analysis.
		/// appStartsCreateMovie is true unless the APEX local DVD enabler is on and LocalDVD is
		/// routed PrintAndSend or SendAndPrint. If it is true, creation is already running and
		/// FullMoviePreview is off, the job is stopped and analysis waits for a creation-ended
		/// handler. Otherwise SetupPreview runs and analysis starts now.
		/// </summary>
		public void AnalyzePreview()
		{
			SetupPictureDVD setup = new SetupPictureDVD();

			bool appStartsCreateMovie;
			try
			{
				// If the LocalDVD enabler is initialized, and the Disk Routing is: Print And Send/Send And Print, then
				// Create Movie was started earlier
				if (!EnablerManager.IsDeviceEnabled(APEX_LOCALDVD_ENABLER))
				{
					appStartsCreateMovie = true;
				}
				else
				{
					DiskRoutingHelper diskRoutingHelper = new DiskRoutingHelper();
					if (diskRoutingHelper[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.PrintAndSend &&
					    diskRoutingHelper[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.SendAndPrint)
					{
						appStartsCreateMovie = true;
					}
					else
					{
						appStartsCreateMovie = false;
					}
				}
				_logger.LogInfo("appStartsCreateMovie = " + appStartsCreateMovie.ToString());
				if (appStartsCreateMovie && _dvdMovieHelper.MovieCreationStarted && !setup.FullMoviePreview)
				{
					// only do stop for quicker analysis
					_startingAnalysis = true;
					_dvdMovieHelper.StopCreateMovie();
				}
				else
				{
					SetupPreview();
					_movieCreator.Analyze(_orderID, false);
				}
			}
			catch (Exception ex)
			{
				// On any failure AnalysisComplete is still raised, so the view doesn't keep
				// waiting for an analysis that never started.
				_logger.LogErr("Could not start the preview analysis. \n" + ex.Message);
				if (this.AnalysisComplete != null)
				{
					AnalysisComplete();
				}
			}

		}

		public void StartPreview()
		{
			_movieCreator.StartPreview(_orderID, 20u);
		}
		public void StopPreview()
		{
			// Before SetupPreview has run in this visit there is no preview to stop.
			if (!_firstTime)
				_movieCreator.StopPreview(_orderID);
		}

		public event FormSelectMusic.AnalysisProgressHandler AnalysisProgress;

		public event FormSelectMusic.AnalysisCompleteHandler AnalysisComplete;

		public event FormSelectMusic.PreviewCompleteHandler PreviewComplete;

		/// <summary>
		/// tabIndex must be below the number of sorted categories; otherwise the ArrayList indexer
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public string CategoryNameAt(int tabIndex)
		{
			if (_categoryInSortOrder == null)
				return null;

			object key = _categoryInSortOrder[tabIndex];

			return ((CategoryType)this._categories[key]).UIName;
		}

		public CategoryType CategoryAt(int tabIndex)
		{
			if (_categoryInSortOrder == null)
				return null;
			object key = _categoryInSortOrder[tabIndex];
			return (CategoryType)this._categories[key];
		}

		private void GetCategoriesFromBO()
		{
			try
			{
				this._categories = new Hashtable();
				IBOFactory boFactory = new BOFactory();
				IRowCollection collection = (IRowCollection)boFactory.GetBO("CategoryGroupXrefCollection", true);
				// Only categories cross-referenced to the DVDMUSIC group are taken. A name without
				// a row in CategoryCollection is skipped, and the first matching row supplies the
				// sort value, UI name and songs.
				IRow[] rows = collection.GetRows(false, " groupname = 'DVDMUSIC'");
				IRowCollection categoryColColllections = (IRowCollection)boFactory.GetBO("CategoryCollection", true);
				foreach (IRow aRow in rows)
				{
					IRow[] cRows = categoryColColllections.GetRows(true, "CategoryName='" + EscapeFilterValue(aRow["categoryname"]) + "'");
					if (cRows != null && cRows.Length > 0)
					{
						IRow oneRow = cRows[0];
						CategoryType aCategory = new CategoryType((string)oneRow["categoryname"]);
						aCategory.SortOrder = (int)oneRow["sortValue"];
						aCategory.UIName = (string)oneRow["UIName"];
						aCategory.Songs = GetSongForCategory((string)oneRow["categoryname"]);
						this._categories[aCategory.Name] = aCategory;
					}
				}
			}
			catch (Exception ex)
			{
				// A failure part-way through keeps the categories read so far.
				_logger.LogErr("Could not get Music Categories from BO database. \n" + ex.Message);
			}

		}

		private void SortCategory()
		{
			try
			{


				// With no categories, _categoryInSortOrder stays null, so the tab accessors return
				// null.
				if (this._categories == null || this._categories.Count == 0)
					return;

				// Names and sort values are gathered in parallel arrays and sorted together: Rock
				// 2, Jazz 0 and Pop 1 become Jazz, Pop, Rock.
				string[] keys = new string[this._categories.Count];
				int[] sortOrders = new int[this._categories.Count];
				int i = 0;
				foreach (object key in this._categories.Keys)
				{
					CategoryType cat = this._categories[key] as CategoryType;
					keys.SetValue(cat.Name, i);
					sortOrders.SetValue(cat.SortOrder, i);
					i++;
				}

				//Sort the sortOrders and at same time reorder the keys use the same order
				Array.Sort(sortOrders, keys);
				this._categoryInSortOrder = new ArrayList(this._categories.Count);
				CopyArrayToArrayList(keys, this._categoryInSortOrder);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Could not sort the catogories. \n" + ex.Message);
				// A null order list makes CategoryNameAt and CategoryAt return null.
				_categoryInSortOrder = null;
			}
		}

		private void CopyArrayToArrayList(Array source, ArrayList dest)
		{
			dest.Clear();
			System.Collections.IEnumerator enu = source.GetEnumerator();
			while (enu.MoveNext())
			{
				dest.Add(enu.Current);
			}

		}

		/// <summary>
		/// Returns the songs keyed by vendor id. It returns null when the category has no rows or
		/// the query fails, and a repeated vendor id keeps the last row.
		/// </summary>
		private Hashtable GetSongForCategory(string categoryName)
		{
			try
			{
				Hashtable songs = null;
				IBOFactory boFactory = new BOFactory();
				IRowCollection collection = (IRowCollection)boFactory.GetBO("LicensedAudioCollection", true);
				IRow[] rows = collection.GetRows(true, " category='" + EscapeFilterValue(categoryName) + "'");
				if (rows != null && rows.Length > 0)
				{
					songs = new Hashtable();
					foreach (IRow aRow in rows)
					{
						SongType aSong = new SongType((int)aRow["licensedAudioId"], (string)aRow["vendorId"]);
						aSong.FilePath = (string)aRow["contentPath"];
						aSong.UIName = (string)aRow["title"];
						songs[aSong.VendorID] = aSong;
					}
				}
				return songs;
			}
			catch (Exception ex)
			{
				this._logger.LogErr("Could not get songs from BO with category= " + categoryName + "\r\n" + ex.Message);
				return null;
			}
		}

		// Quotes a value for use inside a single-quoted row filter
		private static string EscapeFilterValue(object value)
		{
			// A value like Rock'n'Roll becomes Rock''n''Roll, so an embedded quote can't end the
			// filter string.
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// True only when State records that a movie job was started for this very order id.
		/// </summary>
		private bool JobAlreadyStarted(string orderID)
		{
			bool isStarted = false;
			try
			{
				if (this.State.Contains("PictureDVDMovieStarted"))
				{
					string mtype = this.State["PictureDVDMovieStarted"] as string;
					if (mtype.Equals(orderID))
						isStarted = true;
				}
			}
			catch (Exception)
			{
			}
			return isStarted;
		}
		public int GetNumberOfCategories()
		{
			if (_categories == null)
				return 0;
			// More categories than _maxTabs are cut off: 12 categories give 9 tabs.
			if (_categories.Count > _maxTabs)
				return _maxTabs;
			return _categories.Count;
		}

		/// <summary>
		/// Returns the names in the same UI-name order as GetSongList, or null when the category
		/// has no songs.
		/// </summary>
		public string[] GetSongNameList(string categoryName)
		{
			SongType[] songtypes = GetSongList(categoryName);
			if (songtypes == null)
				return null;

			string[] songNames = new string[songtypes.Length];
			int index = 0;
			foreach (SongType songType in songtypes)
			{
				songNames[index] = songType.UIName;
				index++;
			}

			if (index == 0)
				return null;
			return songNames;
		}

		public string[] GetSongNamesOnPage()
		{
			SongType[] songsOnPage = GetSongsOnPage();
			if (songsOnPage == null)
				return null;
			string[] songNames = new string[songsOnPage.Length];
			int index = 0;
			foreach (SongType songType in songsOnPage)
			{
				songNames[index] = songType.UIName;
				index++;
			}

			if (index == 0)
				return null;
			return songNames;
		}

		/// <summary>
		/// Returns the current song's position on the visible page, matched by vendor id. It
		/// returns -1 when no song is chosen or the song is on another page or tab.
		/// </summary>
		public int IsCurrentSongOnPage()
		{
			int songIndex = -1;
			if (this._currentSong != null)
			{
				SongType[] songsOnPage = GetSongsOnPage();
				if (songsOnPage == null)
					return songIndex;

				for (int index = 0; index < songsOnPage.Length; index++)
				{
					if (this._currentSong.VendorID.Equals(songsOnPage[index].VendorID))
					{
						songIndex = index;
						break;
					}
				}

			}
			return songIndex;
		}

		/// <summary>
		/// Requires a song already chosen with SetSong.
		/// </summary>
		public string GetSongPath()
		{
			return _currentSong.FilePath;
		}

		/// <summary>
		/// index counts from the first song of the active tab's current page, not from the start of
		/// the whole category.
		/// </summary>
		public void SetSong(int index)
		{
			SongType[] songsOnPage = GetSongsOnPage();
			this._currentSong = songsOnPage[index];
		}
		public int GetNumberOfSongsInCategory(string categoryName)
		{
			if (this._categories == null || this._categories.Count == 0)
				return 0;
			CategoryType categoryType = this._categories[categoryName] as CategoryType;
			if (categoryType == null)
				return 0;
			// Counts the category's SongIDs, and returns 0 for an unknown category or when no
			// categories loaded.
			return categoryType.SongIDs.Count;
		}

		public int NumberOfSongsOnPage
		{
			get
			{
				int pageIndex = _currentPageOnTab[_activeTab];
				CategoryType categoryType = this._categories[this._categoryInSortOrder[this._activeTab]] as CategoryType;
				if (categoryType == null || categoryType.Songs == null)
					return 0;
				// Counts the songs left from this page on, capped at one page: 19 songs on page 2
				// give 19 - 16 = 3, and on page 0 give 8.
				int numberOfSongs = categoryType.Songs.Count - _songsPerTab * pageIndex;
				if (numberOfSongs >= _songsPerTab)
					numberOfSongs = _songsPerTab;
				return numberOfSongs;
			}
		}

		public bool IsFirstPage
		{
			get
			{
				int pageIndex = _currentPageOnTab[_activeTab];
				if (pageIndex == 0)
					return true;
				else
					return false;
			}
		}

		public bool IsLastPage
		{
			get
			{
				CategoryType categoryType = this._categories[this._categoryInSortOrder[this._activeTab]] as CategoryType;
				if (categoryType == null || categoryType.Songs == null)
					return true;
				// The page count is rounded up. 19 songs give 2 full pages plus 3 left over, so 3
				// pages with a last index of 2; 16 songs give exactly 2 pages.
				int maxPages = categoryType.Songs.Count / _songsPerTab;
				int haveSongs = categoryType.Songs.Count - _songsPerTab * maxPages;
				if (haveSongs > 0)
					maxPages++;
				if (_currentPageOnTab[_activeTab] == maxPages - 1)
					return true;
				else
					return false;
			}
		}

		public bool RenderErrorsOccurred
		{
			get { return _renderErrors; }
		}

		public string GetCategoryText(string categoryName)
		{
			if (this._categories.ContainsKey(categoryName))
				return ((CategoryType)this._categories[categoryName]).UIName;
			else
				return null;
		}

		public void PageChanged(int pageDelta)
		{
			// No bounds are applied here; IsFirstPage and IsLastPage report the limits.
			_currentPageOnTab[_activeTab] = _currentPageOnTab[_activeTab] + pageDelta;
		}

		public int ActiveTab
		{
			set { _activeTab = value; }
			get { return _activeTab; }
		}

		/// <summary>
		/// SetupPreview passes this handle to the movie creator, so it must be set before the first
		/// AnalyzePreview of a visit.
		/// </summary>
		public long PreviewWindowHandle
		{
			set { _previewWindowHandle = value; }
		}
		#region Private methods

		/// <summary>
		/// On the first call of a visit, it reuses a job already started for this order by deleting
		/// its images. Otherwise it starts a new job, records it in State, and sets the theme,
		/// pan-zoom and NTSC or PAL. It then sets the preview window, the titles and up to six
		/// ready preview images. Every call swaps the audio for the current song.
		/// </summary>
		private void SetupPreview()
		{
			if (_firstTime)
			{
				if (JobAlreadyStarted(_orderID))
				{
					_movieCreator.DeleteAllImages(_orderID);
				}
				else
				{
					SetupPictureDVD dvdSetup = new SetupPictureDVD();

					try
					{
						_dvdMovieHelper.StartMovieJob(_movieCreator, _orderID);

						// The job is marked as started only after StartMovieJob returned, so
						// JobAlreadyStarted sees it on the next visit.
						State["PictureDVDMovieStarted"] = _orderID;

						_movieCreator.SetMovieTheme(_orderID, dvdSetup.DVD_MovieThemeName);
						_movieCreator.EnablePanZoomEffect(_orderID, dvdSetup.AutoZoomEnabled);

						if (dvdSetup.DVDFormat.ToUpper() == "NTSC".ToUpper())
							_movieCreator.SetNTSCFormat(_orderID);
						else
							_movieCreator.SetPALFormat(_orderID);
					}
					catch
					{
						_logger.LogErr("Error while Starting a Movie Creator Job");
					}
				}
				_movieCreator.SetPreviewWindowHandle(_orderID, _previewWindowHandle);
				_movieCreator.SetAudioSynchronization(_orderID, 0x0004);
				ICustomMovieSupport customMovieSupport = _DVDProductInstance as ICustomMovieSupport;
				// The product's title list is rebuilt to match the titles sent to the creator.
				customMovieSupport.RemoveAllMovieTitles();

				if (this.State.Contains("dvdTitleText"))
				{
					String movieTitleText = (String)this.State["dvdTitleText"];
					// Exactly three title lines are sent: "Summer\nBeach" gives Summer, Beach and
					// a single space. Lines past the third are dropped.
					String[] textSubstrings = movieTitleText.Split(new Char[] { '\n' });
					String[] movieTitle = new String[3];
					for (int i = 0; i < movieTitle.Length; i++)
					{
						if (i < textSubstrings.Length)
							movieTitle[i] = textSubstrings[i];
						else
							movieTitle[i] = " "; // Previously these were String.Empty, however RpMovieCreator's 'SetTitleText' doesn't like that
					}

					for (int i = 0; i < movieTitle.Length; i++)
					{
						// Empty lines, such as the one between two consecutive newlines, are also
						// sent as a single space.
						if ((movieTitle[i] != null) && (movieTitle[i] != ""))
						{
							_movieCreator.SetTitleText(_orderID, (ushort)i, movieTitle[i]);
							// the corresponding movie titles in MIKE need to know movie titles for eMenu rendering
							customMovieSupport.AddMovieTitle(movieTitle[i]);
						}
						else
						{
							_movieCreator.SetTitleText(_orderID, (ushort)i, " ");
							customMovieSupport.AddMovieTitle(" ");
						}
					}
				}

				// Uses the same first six files that the wait in EnteringForm checked, skipping
				// any that failed or have no name.
				for (int n = 0; n < 6 && n < _files.Length; n++)
				{
					if (_files[n]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageReady)
					{
						if (_files[n]._subsampledImageFileName != null)
						{
							if (_files[n]._subsampledImageFileName.Length > 0)
							{
								_movieCreator.AddImage(_orderID, _files[n]._subsampledImageFileName);
							}
						}
					}

				}

				this._firstTime = false;
			}

			// One song is added everytime
			_movieCreator.DeleteAllAudio(_orderID);

			// _currentSong must be set through SetSong before AnalyzePreview, or this line throws
			// a NullReferenceException.
			string songFile = _currentSong.FilePath;

			_movieCreator.AddAudio(_orderID, songFile);

		}

		private SongType[] GetSongsOnPage()
		{
			// Tabs beyond the page counters, such as those past _maxTabs, have no page.
			if (_activeTab >= _currentPageOnTab.Length)
				return null;

			CategoryType categoryType = this._categories[this._categoryInSortOrder[this._activeTab]] as CategoryType;
			if (categoryType == null)
				return null;

			SongType[] songs = GetSongList(categoryType.Name);

			if (songs == null || songs.Length == 0)
				return null;

			// Page 1 of 19 sorted songs starts at 8 and takes min(8, 11) = 8 songs, indices 8 to
			// 15; page 2 takes the last 3.
			int startIndex = _songsPerTab * _currentPageOnTab[_activeTab];
			int number = songs.Length - startIndex;
			if (_songsPerTab < number)
				number = _songsPerTab;
			SongType[] songsOnPage = new SongType[number];
			for (int i = 0; i < number; i++)
			{
				songsOnPage[i] = songs[startIndex + i];
			}

			return songsOnPage;
		}

		private SongType[] GetSongList(string categoryName)
		{

			int count = 0;
			SongType[] songtypes = null;
			string[] songNames = null;
			// Walks the category's SongIDs, keeps the ones found in Songs, and sorts them by UI
			// name with the names as sort keys. It returns null when none is found.
			CategoryType category = _categories[categoryName] as CategoryType;
			if (category.Songs != null)
			{
				songtypes = new SongType[category.SongIDs.Count];

				songNames = new string[category.SongIDs.Count];

				foreach (Object key in category.SongIDs)
				{
					SongType st = category.Songs[key] as SongType;
					if (st != null)
					{

						songtypes[count] = st;
						songNames[count] = st.UIName;
						count++;
					}
				}

			}
			if (count == 0)
				return null;
			Array.Sort(songNames, songtypes);

			return songtypes;
		}
		#endregion

		#region Movie Creator Helpers

		private void OnAnalysisMovieProgress(string sJobId, int percentage)
		{
			if (this.AnalysisProgress != null)
			{
				AnalysisProgress(percentage);
			}
		}

		private void OnAnalysisMovieCompleted(string sJobId)
		{
			if (this.AnalysisComplete != null)
			{
				AnalysisComplete();
			}
		}

		/// <summary>
		/// A failed analysis also raises AnalysisComplete, so the view goes on the same way; the
		/// error code is not passed on.
		/// </summary>
		private void OnAnalysisMovieFailed(string sJobId, int errCode)
		{
			if (this.AnalysisComplete != null)
			{
				AnalysisComplete();
			}
		}

		private void OnPreviewCompleted(string sJobId, int errCode)
		{
			if (this.PreviewComplete != null)
			{
				PreviewComplete();
			}
		}

		private void OnCreateMovieCompleted(string sJobId)
		{
			// Runs only when AnalyzePreview stopped the creation. The flag is cleared first so the
			// deferred analysis starts once, and the failed and cancelled handlers below do the
			// same.
			if (_startingAnalysis)
			{
				_startingAnalysis = false;

				SetupPreview();
				_movieCreator.Analyze(_orderID, false);
			}
		}

		private void OnCreateMovieFailed(string sJobId, int errCode)
		{
			if (_startingAnalysis)
			{
				_startingAnalysis = false;
				// start the analysis
				SetupPreview();
				_movieCreator.Analyze(_orderID, false);
			}
		}

		private void OnCreateMovieCancelled(string sJobId)
		{
			if (_startingAnalysis)
			{
				_startingAnalysis = false;

				SetupPreview();
				_movieCreator.Analyze(_orderID, false);
			}
		}

		#endregion

		public virtual string MediaState
		{
			get
			{
				return _MediaState;
			}
			set
			{
				// A null value is ignored and the previous state is kept.
				if (value != null)
				{
					_MediaState = value;
				}
			}
		}

		/// <summary>
		/// Keeps the movie job running, unlike HandlePrevious, and stores the chosen song's vendor
		/// id on the DVD product before moving on. With FullMoviePreview off, the full preview
		/// screen is bypassed.
		/// </summary>
		public override void HandleAction()
		{
			// Remove Movie Creator event handling
			this.RemoveEventHandlers();
			this.StopPreview();
			AudioHelper.RestoreSystemVolume();
			// save music volume in State before moving on
			this.State["PictureDVDMovieVolume"] = this._volume;

			ICustomMovieSupport customMovieSupport = _DVDProductInstance as ICustomMovieSupport;
			customMovieSupport.MovieMusicTrack = _currentSong.VendorID;

			SetupPictureDVD dvdSetup = new SetupPictureDVD();
			if (dvdSetup.FullMoviePreview)
			{
				base.HandleAction();
			}
			else
				Navigate("bypassPreview");
		}

		/// <summary>
		/// Going back ends the movie job and clears its State marker, so a later visit starts a
		/// fresh job in SetupPreview.
		/// </summary>
		public override void HandlePrevious()
		{
			// Remove Movie Creator event handling
			this.RemoveEventHandlers();
			this.StopPreview();
			_dvdMovieHelper.EndMovieJob();
			if (State.Contains("PictureDVDMovieStarted"))
				State.Remove("PictureDVDMovieStarted");
			AudioHelper.RestoreSystemVolume();
			// save music volume in State before moving on
			this.State["PictureDVDMovieVolume"] = this._volume;
			base.HandlePrevious();
		}

		// Handle when the user starts over
		public override bool HandleStartOver()
		{
			// Remove Movie Creator event handling
			this.RemoveEventHandlers();
			this.StopPreview();
			// Clearing the marker means a new visit doesn't treat this order's job as already
			// started.
			if (State.Contains("PictureDVDMovieStarted"))
				State.Remove("PictureDVDMovieStarted");
			AudioHelper.RestoreSystemVolume();
			return base.HandleStartOver();
		}

		public override void HandleTimeout()
		{
			this.RemoveEventHandlers();
			this.StopPreview();
			// As on start over, the job marker is cleared; the music volume is not saved here.
			if (State.Contains("PictureDVDMovieStarted"))
				State.Remove("PictureDVDMovieStarted");
			base.HandleTimeout();
		}

	}	
	
}
