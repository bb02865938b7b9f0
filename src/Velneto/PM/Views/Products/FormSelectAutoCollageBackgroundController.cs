using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Drawing;
using System.Collections;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.Views.Products
{
	public class FormSelectAutoCollageBackgroundController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormSelectAutoCollageBackground.IController, ThumbnailCache.ISupplyRenderables
	{
	    Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		public FormSelectAutoCollageBackgroundController( Navigator navigator ) : base ( navigator )
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSelectAutoCollageBackgroundController");
        }

		public virtual ViewChange ShouldShowForm() {
			// If the user navigates from the "Theme" page then show the page regardless
			// of whether there is more than one background theme.
			if ( State.Contains( "my-pictures-theme-choice" ) )
			{
				// The first time in move to next page, on all other visits redisplay the previous page
				if ( State.Contains( "FirstVisitFormSelectAutoCollageBackground" ) )
				{
					State.Remove( "FirstVisitFormSelectAutoCollageBackground" );
					Navigate( "previous" );
					return ViewChange.ViewNext;
				}
				else
				{
					State[ "FirstVisitFormSelectAutoCollageBackground" ] = true;
					Navigate( "continue" );
					return ViewChange.ViewNext;
				}

			}

			// Skip this screen only if there is a single background
			Velneto.RetailPlatform.ProductSupport.ProductSelectionList list = GetCreativeBackgrounds();
			if ( State.Contains( "FirstVisitFormSelectAutoCollageBackground" ) )
			{
				State.Remove( "FirstVisitFormSelectAutoCollageBackground" );
				if ( list != null && list.Count > 1 )
					return ViewChange.ViewThis;
				else
				{
					Navigate( "previous" );
					return ViewChange.ViewNext;
				}
			}
			else if ( list != null && list.Count <= 1)
			{
				State[ "FirstVisitFormSelectAutoCollageBackground" ] = true;
				State[ "SelectedCollageBackgroundIndex" ] = 0;
				_logger.LogInfo("SelectedCollageBackgroundIndex- " + 0);
				Navigate( "continue" );
				return ViewChange.ViewNext;
			}
			else
				return ViewChange.ViewThis;
		}

		public virtual void EnteringForm() {
			_appName = (string)State["application-name"];

			try
			{
				_firstTime = (bool) State["FirstVisitFormSelectAutoCollageBackground"];
			}
			catch
			{
				_firstTime = true;
				State[ "FirstVisitFormSelectAutoCollageBackground" ] = true;
			}
			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = session.GetBusinessObject("mike") as MIKE;

			InitCreatives();
			StartCaching(0);
		}

		public int NumberOfCreatives() {
			if ( !State.Contains( "product-selection-list" ) || IsPlainTheme() )
				return (_collageGraphicList.Count);
			else
			{
				if (_enabledCreativeSelectionList != null)
					return _enabledCreativeSelectionList.Count;
				else
					return 0;
			}
		}

		string GetCreativePath(ProductSelectionItem item) {
			string path = null;
			try
			{
				path = item.SpecFileName;
				path = PathAccessor.Qualify( path );
				path = path.Substring( 0, path.LastIndexOf( "." ) ) + ".101";
			}
			catch (Exception)
			{
			}
			return path;
		}

		public void PageChanged(int newPageNumber) {
			_currentPage = newPageNumber;
			StartCaching( newPageNumber );
		}


		public int Count
		{
			get
			{
				if ( !State.Contains("product-selection-list") || IsPlainTheme())
					return (_collageGraphicList.Count);
				else
				{
					if (_enabledCreativeSelectionList != null)
						return _enabledCreativeSelectionList.Count;
					else
						return 0;
				}
					
			}
		}


		// this is where the creative renderable image is accessed
		public IRenderable GetRenderableImage(int index)
		{
			FileImageSource img = null;

			try
			{
				if ( !State.Contains( "product-selection-list" ) || IsPlainTheme() )
				{
					img = new FileImageSource( _collageGraphicList[index] as string );
				}
				else
				{
					img = new FileImageSource( GetCreativePath( _enabledCreativeSelectionList.Item(index) ), "KioskFile" );
				}
			}
			catch
			{
				img = null;
			}

			return img;
		}

		private ThumbnailCache ThumbnailCache
		{
			get
			{
				Hashtable cacheTable = ThumbnailCacheTable;
				string key = "creative";
				if (cacheTable.Contains(key))
				{
					return (ThumbnailCache) cacheTable[key];
				}
				else
				{
					// create a new ThumbnailCache
					ThumbnailCache thumbnailCache = 
						new ThumbnailCache(			(ThumbnailCache.ISupplyRenderables) this,
													(uint) ThumbnailSize,
													_thumbsPerPage,
													CacheFuturePagesCount,
													CachePastPagesCount,
													0,
													1);		// Min # of threads

					if ( ThumbnailSize > 250 )
					{
						thumbnailCache.SourceRes = ImageSize.DS300;
					}

					// put the new cache in the table for future use
					cacheTable[key] = thumbnailCache; 

					// return the newly created thumbnail cache
					return thumbnailCache;
				}

			}
		}

		/// <summary>
		/// Return a hashtable of ThumbnailCache objects, containing one ThumbnailCache
		/// object for each creative type.  In this case there is only one creative type
		/// so this hashtable will only contain one ThumbnailCache object.  The key value
		/// works well if there were more than one creative type though because if there was
		/// only one ThumbnailCache object shared with all the creatives then they would all
		/// have thumbnails of the user's selected "Theme" type.
		/// </summary>
		private Hashtable ThumbnailCacheTable
		{
			get
			{
				if (State.Contains("creative-cache-table"))
				{
					return (State["creative-cache-table"] as Hashtable);
				}
				else
				{
					Hashtable thumbnailCacheTable = new Hashtable();
					State["creative-cache-table"] = thumbnailCacheTable;
					return thumbnailCacheTable;
				}
			}
		}

		// This is the size of the thumbnail to generate
		public virtual int ThumbnailSize
		{
			get{return _thumbnailSize;}
			set
			{
				if(value <= 0)
				{
					_thumbnailSize = 100;
				}
				else
				{
					_thumbnailSize = value;
				}
			}
		}

		protected virtual int CacheFuturePagesCount
		{
			get{return 1;}
		}

		protected virtual int CachePastPagesCount
		{
			get{return 1;}
		}

		protected virtual void RaiseThumbnailReady( int index, Image img)
		{
			if ( ThumbnailReady != null )
				ThumbnailReady( index, img );
		}

		private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
		{
			if (pageIndex != _currentPage)
				return;

			if (img != null)
			{
				try
				{
					System.Drawing.Size size = img.Size;
				}
				catch
				{
					return;
				}
			}

			RaiseThumbnailReady( imageIndexOverall, img );
		}


		public event FormSelectAutoCollageBackground.ThumbNailReadyHandler ThumbnailReady;

		public virtual string MediaState
		{
			get{return _MediaState;}
			set
			{
				if(value != null)
				{
					_MediaState = value;
				}
			}
		}

		public virtual void HandleAction(int creativeIndex) {
			State[ "SelectedCollageBackgroundIndex" ] = creativeIndex;
			_logger.LogInfo("SelectedCollageBackgroundIndex- " + creativeIndex);
			StopCaching();
			FlushCaches();
			// Special handling for initial viewing
			if(_firstTime)
			{
				State[ "FirstVisitFormSelectAutoCollageBackground" ] = false;
			}
			base.HandleAction();
		}

		public override bool HandleStartOver() {
			StopCaching();
			FlushCaches();
			return base.HandleStartOver();
		}

		public override void HandlePrevious() {
			StopCaching();
			FlushCaches();
			// Special handling for initial visiting
			if ( State.Contains( "FirstVisitFormSelectAutoCollageBackground" ) )
				State.Remove( "FirstVisitFormSelectAutoCollageBackground" );
			base.HandlePrevious();
		}


		private void FlushCaches()
		{
			// This will cause the cache to free resources
			Hashtable cacheTable = ThumbnailCacheTable;
			ICollection keys = cacheTable.Keys;
			ThumbnailCache cache;
			foreach (string key in keys)
			{
				cache = (ThumbnailCache)cacheTable[key];
				cache.FlushCache();
				cache.Dispose();
				cache = null;
			}

			cacheTable.Clear();
			if (State.Contains("creative-cache-table"))
			{
				State.Remove("creative-cache-table");	
			}
		}

		public void StopCaching()
		{
			if (ThumbnailCache.IsCaching)
			{
				ThumbnailCache.StopCaching();
				ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				ThumbnailCache.WaitForNextRenderToComplete();
			}
		}

		private void StartCaching( int pageNumber )
		{
			if (ThumbnailCache.IsCaching)
			{
				ThumbnailCache.CurrentPage = pageNumber;
			}
			else
			{
				if(NumberOfCreatives() > 0)
				{
					ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
					ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
					ThumbnailCache.SetPageSize(_thumbsPerPage,
						CacheFuturePagesCount,
						CachePastPagesCount,
						pageNumber);

					ThumbnailCache.StartCaching();
				}
			}
		}

		public bool IsPlainTheme()
		{
			// Check for a flag indicating that the "Plain" creative should be used
			bool plainFlagChecked = false;

			ProductSelectionList frameList = (ProductSelectionList)State["product-selection-list"];

			for (int i = 0; i < frameList.Count; i++)
			{
				string id = frameList.Item(i).ProductID;
				if (id.Contains("plain"))
				{
					return true;
				}
			}

			return plainFlagChecked;
		}

		public ProductSelectionList GetCreativeBackgrounds()
		{
			// Get the list of frames from the state
			ProductSelectionList list = (ProductSelectionList) State["product-selection-list"];
			
			return list;
		}

		public ArrayList GetGraphicBackgrounds()
		{
			string key, path;

			string[] keys = Cfg.GetValueNames("AutoCollageBackgrounds");
			ArrayList graphicList = new ArrayList();

			for ( int i = 0; i < keys.Length; i++ )
			{
                // Load the creatives matching the selected orientation
                if("portrait" == (string)State["AutoCollageOrientation"])
                {
                    if ( keys[i].EndsWith("P") )
                    {
                        key = keys[i];
                        path = PathAccessor.Qualify( Cfg.GetString( "AutoCollageBackgrounds", key ) );
                        graphicList.Add(path);
                    }
                }
                else
                {
                    if ( !keys[i].EndsWith("P") )
                    {
                        key = keys[i];
                        path = PathAccessor.Qualify( Cfg.GetString( "AutoCollageBackgrounds", key ) );
                        graphicList.Add(path);
                    }
                }
			}
			return graphicList;
		}

		private void InitCreatives()
		{
			_collageGraphicList = GetGraphicBackgrounds();

			_enabledCreativeSelectionList = GetCreativeBackgrounds();
		}

		private void LogDebugInfo(string debugMessage)
		{
		}

		private string _MediaState;
		private string _appName;
		private bool _firstTime = true;
		private int _thumbsPerPage = 6;
		private int _thumbnailSize = 190;  //initial value is 190

		private int _currentPage;

		private ProductSelectionList _enabledCreativeSelectionList;
		// this list holds the unchanging paths for the creative on disk.
		private ArrayList _collageGraphicList;

		// Data for the products
		protected MIKE _mike;

		// Misc
		protected string _dest;


		/// <summary>
		/// This method handles the RenderDone event that this object subscribes to.
		/// </summary>
		/// <param name="req">The RenderReqest that is done being rendered.</param>
		/// <param name="renderInfo">The RenderDoneArgs that describes how rendering went.</param>
		protected void ThumbnailRenderDone(
			Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest req,
			Velneto.RetailPlatform.Imaging.ImageObjects.RenderDoneEventArgs renderInfo )
		{

			FormSelectAutoCollageBackgroundController.MyRenderRequest myreq = req as FormSelectAutoCollageBackgroundController.MyRenderRequest;
			if ( myreq == null )
				return;

			// if the renderer sucessfully rendered our thumbnail, show it.
			Image img;
			if( renderInfo.Status == RenderRequest.RenderState.Done )
			{
				img = renderInfo.RenderedImage;
			}

			// if the renderer did not render our thumbnail, show an error message.
			else
			{
				img = null;
			}

			RaiseThumbnailReady( myreq.Index, img );
		}

		/// <summary>
		/// Class description: used internally in thumbnail gallery controller
		/// </summary>
		internal class MyRenderRequest : Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest
		{
			public MyRenderRequest(string _appName, Velneto.RetailPlatform.Input.IRenderable renderable,
				Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
				: base(_appName, renderable, doneHandler, maxSize)
			{
			}

			public int Index
			{
				get{return _index;}
				set{_index = value;}
			}

			private int _index;
		}
	}
}
