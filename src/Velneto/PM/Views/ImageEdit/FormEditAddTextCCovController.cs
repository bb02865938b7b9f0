/*
 * Drives a form that adds or edits text on one page of a photo book product. EnteringForm pulls
 * the book, page type, text layer, suggestions and render cache out of the shared State and picks
 * the page to work on. BeginEditing takes a reference to the page's layered composite, and
 * EndEditing writes it back or discards it. GetPreview queues a render of the current page, and
 * PreviewRenderDone raises PagePreviewReady when the render finishes. EnteringForm must run before
 * the editing and preview calls because it sets the product instance they read, and PreviewSize
 * should be set before GetPreview.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PhotoBook;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditAddTextCCovController : FormEditAddTextController, FormEditAddTextCCov.IController
	{
		/// <summary>
		/// Static, so preview requests from every instance of this controller are serialized while
		/// they touch the shared render queue.
		/// </summary>
		private static object _pageRequestLock = new object();

		/// <summary>
		/// Appended to the application name to form the render queue key, and to a page index to
		/// form a cached image key, e.g. page 3 gives "3_preview".
		/// </summary>
		protected const string PREVIEW_SUFFIX = "_preview";
		/// <summary>
		/// Root of the font configuration; FontNameList appends a language or default subkey to it.
		/// </summary>
		private const string TEXT_CONFIG_KEY = @"TextConfig\TextComposeAgg";

		private Dictionary<int, bool> EditedText { get; set; }
		
		//Each product instance MUST ID itself with the productIdentifier
		private string _productIdentifier = "";

		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		
		/// <summary>
		/// Fetched from the task session in EnteringForm and used there to check that the product
		/// exists.
		/// </summary>
		protected Velneto.PM.MIKEObjects.MIKE _mike;
		protected Size _previewSize = Size.Empty;
		/// <summary>
		/// Larger side of PreviewSize, passed as the render size; it stays 0 until PreviewSize is
		/// assigned.
		/// </summary>
		private int _previewMaxDim;

		public Velneto.RetailPlatform.PhotoBook.IPhotoBookPage CurrentProduct { get; set; }
		public Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage Editor {get; set;}
		public Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite LayeredComposite {get; set;}
		
		public event FormEditAddTextCCov.PagePreviewReadyHandler PagePreviewReady;

		/// <summary>
		/// The same dictionary object held in State under "Rendered-Images", so removals here also
		/// change State's copy. Keys are a page index plus a suffix.
		/// </summary>
		protected Dictionary<string,System.Drawing.Image> _renderedImages;
		protected Velneto.PM.MIKEObjects.IPhotoBookProductInstance _pbProdInstance;
		private PhotoBookPageType _currentPageType;
		/// <summary>
		/// Changed only through CurrentPreviewPageIndex, whose setter checks the value against the
		/// page count.
		/// </summary>
		private int _currentPreviewPageIndex;
        private IPhotoBookPage _pageInfo;
		protected string _new_default_caption = "";
		protected bool _has_default_caption = false;
		public int? _currentPage = null;

		private double[] _suggestedTextColor;
		private string _suggestedTextFont;

		/// <summary>
		/// Read once from State and then removed, so a later entry without it resets this to null.
		/// </summary>
		private System.Nullable<RectangleF> _locationLimitModeRoi = null;

		/// <summary>
		/// Built per page in EnteringForm; _currentPageTextNodeNames holds its keys so that
		/// CurrentTextHoleAttrs can address nodes by position.
		/// </summary>
		private Dictionary<string,TextNodeContainer> _currentPageTextNodes = null;
		private List<string> _currentPageTextNodeNames = new List<string>();
		private int _currentTextNodeIndex;
		private int _maxTextNodesCurrentPage;

		public FormEditAddTextCCovController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormEditAddTextCCovController");
		}
		
		public bool addingText{get;set;}
		/// <summary>
		/// The State must carry "Current-Photobook" before this runs, because setting
		/// CurrentPageType and loading the page both call into _pbProdInstance.
		/// </summary>
		public override void EnteringForm()
		{
			ExplodingViewer = true;

			try
			{
				// Any failure while reading the session is ignored and leaves _mike as it was.
				Velneto.PM.Common.Session.ISession session = (Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId) as Velneto.PM.Common.Session.ISession);
				_mike = session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
			}
			catch(Exception)
			{
			}

			if(State.Contains("Current-Photobook"))
			{
				_pbProdInstance = State["Current-Photobook"] as Velneto.PM.MIKEObjects.IPhotoBookProductInstance;
			}

            _currentPageType = PhotoBookPageType.SingleOrFirst;
			if (State.Contains("Current-Page-Type"))
				_currentPageType = (PhotoBookPageType) State["Current-Page-Type"];
			// Assigned through the property rather than the field, so that the instance's current
			// page and the preview index move to the page of this type.
			CurrentPageType = _currentPageType;

			//Get the current page info, size etc.
			_pageInfo = _pbProdInstance.GetPhotoBookPage(CurrentPreviewPageIndex);
			CurrentProduct = _pageInfo;

			//Will be getting this guy back only if the Text Adjustment window exited via the "Add Text" button
			if(State.Contains("addText"))
			{
				// The flag and the suggested color and font are removed once read, so only the
				// first entry after "Add Text" starts in adding mode.
				State.Remove("addText");

                //Are we getting default text recommendations from exitState
                this.addingText = true; 

				if(State.Contains("SuggestedTextColor"))
				{
					_suggestedTextColor = State["SuggestedTextColor"] as double[];
					State.Remove("SuggestedTextColor");
				}

				if(State.Contains("SuggestedTextFont"))
				{
					_suggestedTextFont = State["SuggestedTextFont"] as string;
					State.Remove("SuggestedTextFont");
				}
			}

			//Could get this from Text Edit word bubble window too if user wants to edit already available text.
			if(State.Contains("Current-Text-Layer"))
			{
				// The stored layer is one-based and ActiveTextLayer is zero-based, e.g. layer 3
				// makes ActiveTextLayer 2. Without a stored layer both are 0.
				CurrentLayer = (State["Current-Text-Layer"] as int?).Value;
				this.ActiveTextLayer = CurrentLayer - 1;
			}
			else
			{
				CurrentLayer = 0;
				this.ActiveTextLayer = 0;
			}

			//More defaults related
			if(State.Contains("new-default-text"))
			{
				// Only this branch sets the flag, so once set it stays set for the life of this
				// controller.
				this._has_default_caption = true;
				this._new_default_caption = (string)State["new-default-text"];
			}

			# region Image Data setup
			//Set the PBProduct Instance
			this.SetProductInstance(_pbProdInstance);

			//Check to see that we have the editImage
			if(State.Contains("Rendered-Images"))
			{
				_renderedImages = State["Rendered-Images"] as Dictionary<string,System.Drawing.Image>;
			}

			//Check to see that we have the Current-ProductID out of the state
			if(State.Contains("CURRENTPRODUCTID"))
			{
				// Stays the empty string when State has no product id, and that value is then
				// passed to GetProducts.
				_productIdentifier = State["CURRENTPRODUCTID"].ToString();
			}
			
			//Check to see that we have a valid product instance
			Velneto.PM.MIKEObjects.IProductInstance[] instance = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());
			// Throwing here ends the entry before the region of interest and the text nodes are
			// set for this visit.
			if(instance == null || instance.Length == 0)
			{
				_logger.LogErr(
					"EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + 
					"\r\nState[application-name] = " + State["application-name"].ToString()
		);
				throw new Exception ("Product instance not found in MIKE!");
			}
			#endregion

			if ( State.Contains( "CCov-LocationLimitModeRoi" ) )
			{
				_locationLimitModeRoi = State[ "CCov-LocationLimitModeRoi" ] as RectangleF?;
				State.Remove( "CCov-LocationLimitModeRoi" );
			}
			else
			{
				_locationLimitModeRoi = null;
			}

			//Determine multiple text layer aspects
           
			this.CurrentTextNodeIndex = 0;
			// The layer count stays 0 unless State supplies "Current-Page-Num-Text-Layers".
			this.MaxTextNodesCurrentPage = 0;
			if (State.Contains("Current-Page-Num-Text-Layers"))
				MaxTextNodesCurrentPage = (State["Current-Page-Num-Text-Layers"] as int?).Value;
            
            // The names list is a snapshot of the keys in the dictionary's enumeration order, and
            // CurrentTextNodeIndex indexes into it.
            _currentPageTextNodes = TextNodeHelper.Instance.CreateTextNodeDictionaryForPage(_pbProdInstance,_pageInfo);
            _currentPageTextNodeNames = new List<string>(_currentPageTextNodes.Keys);
		}

		public List<string> FontNameList
		{
			get{
				// Uses the current language's subkey when it exists, e.g.
				// TextConfig\TextComposeAgg\fr, and otherwise "Default Font List". Each value
				// name's string is collected, and the list is rebuilt on every get.
				string langConfigNode = "Default Font List";
				if (RetailPlatform.Config.Cfg.KeyExists(TEXT_CONFIG_KEY + @"\" +
													   RetailPlatform.Media.MediaSupport.Instance.CurrentLanguage))
				{
					langConfigNode =
						Velneto.RetailPlatform.Media.MediaSupport.Instance.CurrentLanguage;
				}
				// Get a list of all the file names with out the path in them
				string[] fontFiles = RetailPlatform.Config.Cfg.GetValueNames(TEXT_CONFIG_KEY + @"\" +
				                                                             langConfigNode);
				List<string> fileList = new List<string>();
				foreach (string s in fontFiles)
				{
					fileList.Add(RetailPlatform.Config.Cfg.GetString
						(TEXT_CONFIG_KEY + @"\" + langConfigNode, s));
				}
				return fileList;
			}
		}

		public Dictionary<string, TextNodeContainer> CurrentPageTextNodes
		{
			get
			{
				return _currentPageTextNodes;
			}
			set
			{
				_currentPageTextNodes = value;
			}
		}
		public List<string> CurrentPageTextNodeNames
		{
			get
			{
				return _currentPageTextNodeNames;
			}
			set
			{
				_currentPageTextNodeNames = value;
			}
		}
		public int CurrentTextNodeIndex
		{
			get
			{
				return _currentTextNodeIndex;
			}
			set
			{
				_currentTextNodeIndex = value;
			}
		}
		public int MaxTextNodesCurrentPage
		{
			get 
			{ 
				return _maxTextNodesCurrentPage; 
			}
			set
			{
				_maxTextNodesCurrentPage = value;
			}
		}

		public PhotoBookPageType CurrentPageType
		{
			get {return _currentPageType;}
			set
			{
				// Looks up the index of the page of this type, sets it on the instance, and then
				// sets it again through CurrentPreviewPageIndex, which records it only if it
				// passes the range check.
				_currentPageType = value;
				int currentPageIndex = -1;
				_pbProdInstance.GetPageOfThisType(value,out currentPageIndex);
				((Velneto.PM.MIKEObjects.IMultiPageProductInstance) _pbProdInstance).CurrentPageIndex = currentPageIndex;
				CurrentPreviewPageIndex = currentPageIndex;
			}
		}

		public int CurrentPreviewPageIndex
		{
			get {return _currentPreviewPageIndex;}
			set
			{
				// Ignored when there is no instance or the value is not below the page count, e.g.
				// with 4 pages a value of 4 is dropped. The check does not reject negative values.
				if (_pbProdInstance != null && value < ((Velneto.PM.MIKEObjects.IMultiPageProductInstance)_pbProdInstance).NumberofPagesInProduct)
				{
					((Velneto.PM.MIKEObjects.IMultiPageProductInstance) _pbProdInstance).CurrentPageIndex = value;
					_currentPreviewPageIndex = value;
				}
			}
		}

		public IPhotoBookPage GetMyPhotoBookPage()
		{
			// Fetched again on every call, so it follows the latest CurrentPreviewPageIndex.
			return _pbProdInstance.GetPhotoBookPage( _currentPreviewPageIndex );
		}

	    //interface block here
		public double[] SuggestedTextColor
		{
			get{return _suggestedTextColor;}
		}

		public string SuggestedTextFont
		{
			get {return _suggestedTextFont;}
		}

		

		public string GetDefaultCaption()
		{
			return this._new_default_caption;
		}

		public bool HasDefaultCaption()
		{
			return this._has_default_caption;
		}

		public virtual void SetProductInstance(Velneto.PM.MIKEObjects.IProductInstance prod)
		{
			// An explicit cast, so an instance that is not a photo book instance raises
			// InvalidCastException.
			this._pbProdInstance = (Velneto.PM.MIKEObjects.IPhotoBookProductInstance)prod;
		}

		public override void BeginEditing()
		{
			try
			{   
				// The page object itself serves as the editor.
				this.Editor = _pbProdInstance.GetPhotoBookPage(_currentPreviewPageIndex);
                
                LayeredCompositeHelper layCompHelper =  Editor.BeginEdit(EditNames.LayeredCompositeName,false) as LayeredCompositeHelper;
                this.LayeredComposite =
                    layCompHelper == null ? null : layCompHelper.LayeredComposite;
                // The edit is closed at once, while the composite reference is kept for the text
                // changes. LayeredComposite becomes null if the helper is not a
                // LayeredCompositeHelper.
                Editor.EndEdit(true);
            }
			catch(Exception ex)
			{
				// Errors are logged only, and Editor or LayeredComposite may stay as they were
				// before this call.
				_logger.LogErr("FormEditAddTextCCovController: Error getting the image and beginning the edit" + ex + ex.StackTrace);
			}
			
    }
    
		public System.Nullable<RectangleF> LocationLimitModeRoi
		{
			get 
			{ 
				return _locationLimitModeRoi;
			}
		}

		//
		// Caption
		//
		public override string Caption
		{
		    get;
		    set;
		}

		//
		// Checkpoints
		//
		public override void CreateCheckpoint()
		{
		}

		public override void DeleteCheckpoint(int i)
		{

		}

		public override void DeleteAllCheckpoints()
		{

		}

		public override void RollbackToCheckpoint(int i)
		{

		}

		public override void RollbackToLastCheckpoint()
		{
		}

		public override int NumberOfCheckpoints
		{
			// Checkpoints are no-ops in this controller, so the count is always 0.
			get{return 0;}
		}


		//
		// Font
		//
		public override string CurrentFont
		{
		    get;
		    set;
		}

		public override int CurrentFontNum
		{
			get; 
			set;
		}

		public override int MaxFontNum
		{
			// Font numbers range 0 to 10 and color numbers 0 to 15, per the bounds below.
			get{return 10;}
		}

		public override int MinFontNum
		{
			get{return 0;}
		}


		//
		// Color
		//  
		public override int CurrentColorNum
		{
			get; set;
		}

		public override int MaxColorNum
		{
			get{return 15;}
		}

		public override int MinColorNum
		{
			get{return 0;}
		}

		public override Color CurrentColor
		{
		    get;
		    set;
		}

		public override void EndEditing(bool commit)
		{
			// Does nothing while Editor is unset, i.e. before BeginEditing has assigned it.
			if (Editor != null)
			{
				if (commit == true)
				{
					LayeredCompositeHelper layCompHelper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
					// On commit, the composite held since BeginEditing is written into a fresh
					// edit, which is then closed with true. The non-commit path opens an edit and
					// closes it with false.
					layCompHelper.LayeredComposite = this.LayeredComposite;
					Editor.EndEdit(true);
				}
				else
				{
					Editor.BeginEdit(EditNames.LayeredCompositeName, false);
					Editor.EndEdit(false);
				}
			}
		}


	   public TextJustification Justification2{get;set;}
		
		public override IEditParameter Justification
		{
			get
			{
				// A new object with value 2 is returned on each get, and the setter discards its
				// input.
				TextJustification justification = new TextJustification(2);
				return justification;
			}
			set
			{
				return;
			}
		}

		public TextJustification JustificationNew{get;set;}

		public int CurrentLayer{get;set;}

		//
		// HandleAction
		//
		public override void HandleAction()
		{
			// Records the layer only when a caption exists, otherwise -1. Suggestions and adding
			// mode are then cleared before the base class navigates.
			if (this.Caption.Length > 0) 
			{
				State["Current-Text-Layer"] = CurrentLayer;
			} 
			else 
			{
				State["Current-Text-Layer"] = -1;
			}

			this.addingText = false;
			this._suggestedTextColor = null;
			this._suggestedTextFont = null;

			base.HandleAction();
		}

		public override void HandlePrevious() 
		{
			// Going back clears the same one-shot suggestion state as HandleAction.
			this.addingText = false;
			this._suggestedTextColor = null;
			this._suggestedTextFont = null;

			base.HandlePrevious();
		}

		public virtual ViewChange ShouldShowForm()
		{
			//This view will show only if there is a product instance for this product...
			if(!this.State.Contains("Current-Photobook"))
				return ViewChange.NoChange;
			else
				return ViewChange.Refresh;
		}

		private Velneto.PM.MIKEObjects.ProductInstanceIdentifier GetInstanceIdentifier()
		{
			// Returns null when the key is absent, or logs and returns null when the stored value
			// cannot be unboxed as an int.
			Velneto.PM.MIKEObjects.ProductInstanceIdentifier pi = null;

			try
			{
				if(State.Contains("MyGreetings-prod-identifier"))
				{
					int id = (int)State["MyGreetings-prod-identifier"];
					pi = new Velneto.PM.MIKEObjects.ProductInstanceIdentifier(id);
				}
			}
			catch(Exception ex)
			{
				_logger.LogErr("Error getting product InstanceID out of State: " + ex.ToString());
				pi = null;
			}
			return pi;
		}

		protected string GetStateString(string key, string defaultValue)
		{
			// Falls back to defaultValue only when the key is missing. A present value is turned
			// into text with ToString.
			String valString = defaultValue;
			if ( State.Contains( key ) )
			{
				valString = State[key].ToString();
			}
			return valString;
		}

		public void GetPreview()
		{
			_logger.LogInfo( "GetPreview Called" );
			// Requests a preview of the page at the current preview index.
			RequestPage(_currentPreviewPageIndex, GetMyPhotoBookPage(), PREVIEW_SUFFIX);
        }

		protected void RequestPage(int pageIndex, IPhotoBookPage page, string renderType)
		{
			bool doReorient = true;

			lock( _pageRequestLock )
			{
				// Deleting any queued request under the same key keeps only the newest preview
				// pending per application.
				if ( renderType == PREVIEW_SUFFIX )
				{
					RenderThread.Queue.Delete( State["application-name"].ToString() + renderType );
				}

				try
				{
					MyPageRenderRequest2 req = null;

					RenderRequest.RenderDoneHandler handler = null;
					
					if ( renderType == PREVIEW_SUFFIX )
					{
						string previewIndex = pageIndex.ToString() + PREVIEW_SUFFIX;
						// Drops and disposes the cached preview for this page so a stale image is
						// not reused.
						if( ( _renderedImages != null ) && _renderedImages.ContainsKey( previewIndex ) )
						{
							RemoveRenderedImage( previewIndex );
						}
						// Only preview requests get a completion handler; other render types are
						// queued with a null handler.
						handler = PreviewRenderDone;
					}
					if(doReorient)
					{    
							RetailPlatform.Input.IRenderable renderable = page;
                            if (renderable == null)
                            {
                                _logger.LogInfo("RequestPage - a null product item was returned. Trying the next picture.");
                            }
                            // The request takes its page info from the current preview page rather
                            // than the page argument.
                            req = this.CreateRenderRequest(renderable, handler, pageIndex, 0, GetMyPhotoBookPage(),renderType);
						    // Fixed queue priority for these requests.
						    req.Priority = (uint)0xA;
						
						    RenderThread.Queue.Add(req);
					}
				}
				catch( Exception ) {}
			}
		}

		protected void RemoveRenderedImage( string identifierKey )
		{
			// The indexer throws when the key is absent, so callers check ContainsKey first, as
			// RequestPage does. The image is disposed after it leaves the dictionary.
			Image oldImage =  _renderedImages[identifierKey];
			_renderedImages.Remove( identifierKey );
			if (oldImage != null)
			{
				oldImage.Dispose();
			}
		}

		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyPageRenderRequest2 MyPageRequest = req as MyPageRenderRequest2;
			if(MyPageRequest != null)
			{
				// Detaches this handler so that the finished request no longer refers to the
				// controller.
				MyPageRequest.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);
				Velneto.RetailPlatform.PhotoBook.IPhotoBookPage prodInfo;

				if ( renderInfo.Status == RenderRequest.RenderState.Complete )
				{
					Image testImage = renderInfo.RenderedImage;
				}
				else
				{
					Bitmap emptyBitmap = new Bitmap( 1, 1 );
				}

				// The page is looked up by the request's own index, so the event matches the
				// rendered page even if the preview index has since changed.
				prodInfo = this._pbProdInstance.GetPhotoBookPage(MyPageRequest.PageIndex);

				// Raised whatever the render status, so listeners are told when a render completes
				// and when it does not.
				FirePagePreviewReady(MyPageRequest.PageIndex, prodInfo);
			}
		}

		protected virtual IProductInputImage CreateBackgroundFileFromPage(IPhotoBookPage page)
		{
			IProductInputImage input = null;

			double wid = 0.0;
			double hei = 0.0;


			// Books wider than tall take the first filled hole whose region is at least as wide as
			// high, e.g. holes 0.4x0.6 and 0.8x0.5 pick the second. Square or tall books use the
			// height test instead.
			if(page.MyBook.PageWidth > page.MyBook.PageHeight)
			{
				foreach(IProductInputHole hole in ((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)page).Holes)
				{
					if(hole.Input != null)
					{
						wid = hole.ImageNormalizedRoi.Width;
						hei = hole.ImageNormalizedRoi.Height;
						if(Math.Max(wid,hei) == wid)
						{
							input = ((IProductCompoundInputLayoutInfo)hole.Input).ProductInputImage;
							break;
						}
					}
				}
			}
			else
			{
				foreach(IProductInputHole hole in ((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)page).Holes)
				{
					if(hole.Input != null)
					{
						wid = hole.ImageNormalizedRoi.Width;
						hei = hole.ImageNormalizedRoi.Height;
						if(Math.Max(wid,hei) == hei)
						{
							input = ((IProductCompoundInputLayoutInfo)hole.Input).ProductInputImage;
							break;
						}
					}
				}
			}

			// Fallback: the first hole's input, or the book's first user input when that hole is
			// empty. The result is null only when there are no holes and nothing matched.
			if(input == null && ((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)page).Holes.Count > 0)
			{
				if(((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)page).Holes[0].Input != null)
					input = ((IProductCompoundInputLayoutInfo)((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)page).Holes[0].Input).ProductInputImage;
				else input = ((IProductCompoundInputLayoutInfo)((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyPagedProduct)page.MyBook).UserInputs[0]).ProductInputImage;
			}

			return input;
		}

		protected MyPageRenderRequest2 CreateRenderRequest(RetailPlatform.Input.IRenderable renderable, RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex, int imageIndex, IPhotoBookPage pageInfo, string renderType)
		{
			// The queue key is the application name plus the render type, the same key RequestPage
			// deletes. The request is sized by the preview's larger side.
			MyPageRenderRequest2 req = new MyPageRenderRequest2(State["application-name"].ToString() + renderType, renderable, renderDoneHander, (uint)_previewMaxDim);

			req.InputRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview;
			// Crop edits are left out of the render.
			req.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            req.PageIndex = pageIndex;
			req.ImageIndex = imageIndex;
			return req;
		}

		public Size PreviewSize
		{
			set
			{
				// Write-only. It keeps the larger side, e.g. 800x600 gives 800, and equal sides
				// give the height.
				_previewSize = value;
				if ( _previewSize.Width > _previewSize.Height )
				{
					_previewMaxDim = _previewSize.Width;
				}
				else
				{
					_previewMaxDim = _previewSize.Height;
				}
			}
		}

		protected virtual void FirePagePreviewReady(int page, Velneto.RetailPlatform.PhotoBook.IPhotoBookPage pageInfo)
		{
			// Raised only when a listener is attached, and it is called on whatever thread runs
			// this method.
			if (PagePreviewReady != null)
			{
				PagePreviewReady(page,pageInfo);
			}
		}

		/// <summary>
		/// Zero-based index of the composite layer that RotateText changes.
		/// </summary>
		public int ActiveTextLayer{get;set;}

		public Image BackgroundImage{get;set;}

		//
		// XLoc
		//
		public override double XLoc
		{
			// Position and range values are fixed at 0.0 and the setters below discard input, so
			// these members offer no positioning.
			get{return 0.0;}
		}

		public override double xLocation
		{
			get
			{
				return 0.0;
			}
			set
			{
			}
		}

		//
		// YLoc
		//

		public override double yLocation
		{
			get{return 0.0;}
			set{}
		}
		
		public override double YLoc
		{
			get{return 0.0;}
		}


		//
		// MaxX
		//	
		public override double MaxX
		{
			get{return 0.0;}
		}

		//
		// MinX
		//
		public override double MinX
		{
			get{return 0.0;}
		}


		//
		// MaxY
		//
		public override double MaxY
		{
			get{return 0.0;}
		}


		//
		// MinY
		//
		public override double MinY
		{
			get{return 0.0;}
		}

		//
		// PanAmt
		//
		public override double PanAmt
		{
			get{return 0.0;}
		}


		//
		// maxXLoc
		//
		public override double maxXLoc
		{
			get{return 0.0;}
			set{}
		}


		//
		// minXLoc
		//
		public override double minXLoc
		{
			get{return 0.0;}
			set{}
		}


		//
		// maxYLoc
		//
		public override double maxYLoc
		{
			get{return 0.0;}
			set{}
		}


		//
		// minYLoc
		//
		public override double minYLoc
		{
			get{return 0.0;}
			set{}
		}

		//
		// Vertical panning
		//
		public override void MoveDown()
		{
		}

		/// <summary>
		/// Panning does nothing in this controller.
		/// </summary>
		public override void MoveUp()
		{
		}


		//
		// Horizontal panning
		//
		public override void MoveRight()
		{
		}

		public override void MoveLeft()
		{
		}

		/// <summary>
		/// These enable flags are plain auto-properties that start as false until a caller sets
		/// them.
		/// </summary>
		public virtual bool ColorEnabled
		{
		    get;
		    set;
		}

		public virtual bool FontEnabled
		{
		    get;
		    set;
		}

		public virtual bool AlignmentEnabled
		{
		    get;
		    set;
		}

		public virtual bool PositionEnabled
		{
		    get;
		    set;
		}

		public virtual bool AddTextEnabled
		{
		    get;
		    set;
		}
		
		public virtual bool EditTextEnabled
		{ 
		    get;
		    set;
		}

		public virtual bool DeleteTextEnabled 
		{ 
		    get;
		    set;
		}

		//handle size
		public virtual bool SizeUpEnabled 
		{ 
		    get;
		    set;
		}

		public virtual bool SizeDownEnabled 
		{ 
		    get;
		    set;
		}

		/// <summary>
		/// Sets the active layer's rotation back to zero rather than stepping it. It needs
		/// LayeredComposite from BeginEditing and an editable layer at ActiveTextLayer.
		/// </summary>
		public override void RotateText()
		{
			(this.LayeredComposite.GetLayeredObject(ActiveTextLayer) as IEditableLayer).RotationAngle = 0.0;
		}

		public TextNodeContainer.TextAttributes CurrentTextHoleAttrs
		{
			get{
				try
				{
					// Gives null once the index passes the list, e.g. with 2 names an index of 2
					// returns null. A lookup exception is logged and then also ends in the second
					// log line and null.
					if (CurrentTextNodeIndex < CurrentPageTextNodeNames.Count)
					{
						return CurrentPageTextNodes[CurrentPageTextNodeNames[CurrentTextNodeIndex]].textAttributes;
					}
				}
				catch (Exception e)
				{
					Logger.LogErr("Exception getting CurrentTextHoleAttrs :" + e.ToString());
				}
				
				Logger.LogErr("Could not return CurrentTextHoleAttrs :currentTextNodeIndex=" +CurrentTextNodeIndex+" Array len=" +CurrentPageTextNodeNames.Count);
				return null;
			}			
		}
	}
}
