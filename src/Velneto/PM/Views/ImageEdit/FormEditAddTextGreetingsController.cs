/*
 * Backs the greeting-card add-text form: it reads the task's State on entry, reads and writes back
 * the card's layered composite through an image editor, describes the card face's holes to the
 * view, and renders page previews in the background. EnteringForm must run first, because it loads
 * the MIKE business object and the card face that later members read. Preview pages are built by
 * RequestPage, which queues render requests. PreviewRenderDone stores each result in the shared
 * _renderedImages cache and raises PagePreviewReady once a page's pictures and background are all
 * present. Most positioning and checkpoint members are fixed at zero or do nothing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Logging = Velneto.RetailPlatform.Logging;

using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;


using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using MGC = Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{	
	/// <summary>
	/// Controller for both the greeting text form and the text-with-preview form; all of its inputs
	/// from earlier screens arrive through string keys in State.
	/// </summary>
	public class FormEditAddTextGreetingsController : FormEditAddTextController, FormEditAddTextGreetings.IController, FormEditAddTextWithPreview.IController
	{
        /// <summary>
        /// Appended to the application name to form the render queue key; RequestPage also compares
        /// renderType with it to decide whether a preview handler is attached and the ready event
        /// is raised.
        /// </summary>
        protected const string PREVIEW_SUFFIX = "_preview";
        private const string TEXT_CONFIG_KEY = "TextConfig\\TextComposeAgg";

		/// <summary>
		/// Only sets up the logger; all other state is loaded later by EnteringForm and
		/// BeginEditing.
		/// </summary>
		public FormEditAddTextGreetingsController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base( navigator )
		{
            _logger = new Logging::LoggingHelper("FormEditAddTextGreetingsController");
		}

		#region Properties
        private Dictionary<int, bool> EditedText { get; set; }

        /// <summary>
        /// Set true when EnteringForm finds the one-shot "addText" flag, and cleared again by
        /// HandleAction and HandlePrevious.
        /// </summary>
        public bool addingText { get; set; }

		public CreativePageInfo CurrentProduct { get; set; }

        public IEditImage Editor { get; set; }

        public ILayeredComposite LayeredComposite { get; set; }

        public event FormEditAddTextGreetings.PagePreviewReadyHandler PagePreviewReady;

		/// <summary>
		/// Unlike the keys EnteringForm reads, this one is not checked with Contains first, so
		/// callers depend on it already being set to a CardClass value.
		/// </summary>
		public MGCHelper.CardClass CardClass
		{
			get
			{
				return (MGCHelper.CardClass)State["MyGreetings-Current-Page-Type"];
			}
		}
		/// <summary>
		/// Same as CardClass: it reads and unboxes the State entry without checking that it exists.
		/// </summary>
		public int CurrentPage
		{
			get
			{
                return (int)State["MyGreetings-Current-Page"];
			}
		}

		#endregion 
			
        private Logging::LoggingHelper _logger;
        protected MIKE _mike;
        /// <summary>
        /// Larger side of the preview size, set by the PreviewSize setter and passed as the size
        /// limit of every render request; it stays 0 until PreviewSize is assigned.
        /// </summary>
        private int _previewMaxDim;
        private double[] _suggestedTextColor;
        private string _suggestedTextFont;
        /// <summary>
        /// Created lazily by EnteringForm and kept across later entries to the form.
        /// </summary>
        private Dictionary<int, int> _textHoleInfoReMap;
        private int _currentHoleIndex;
        private string _productIdentifier = "";
        /// <summary>
        /// Returned by LocationLimitModeRoi; it starts as null.
        /// </summary>
        private System.Nullable<RectangleF> _locationLimitModeRoi = null;
        /// <summary>
        /// Exposed read-only through ApplicationMaxFontSize.
        /// </summary>
        private int _applicationMaxFontSize = 72;
        
        #region Template methods from BaseImageEditController
        /// <summary>
        /// Order matters here: MIKE is fetched before the product lookup below, and the card face
        /// is reset before being reloaded from State.
        /// </summary>
        public override void EnteringForm()
        {
            ExplodingViewer = true;

            // Any exception from the session lookup is swallowed, so _mike keeps its previous
            // value and the GetProducts call below relies on it.
            try
            {
                _mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
            }
            catch (Exception)
            {
            }
            // "addText" is consumed on read, together with its optional suggested colour and font,
            // so entering the form again without a new flag does not restart add mode.
            if (State.Contains("addText"))
            {
                State.Remove("addText");
                addingText = true;
                if (State.Contains("SuggestedTextColor"))
                {
                    _suggestedTextColor = State["SuggestedTextColor"] as double[];
                    State.Remove("SuggestedTextColor");
                }
                if (State.Contains("SuggestedTextFont"))
                {
                    _suggestedTextFont = State["SuggestedTextFont"] as string;
                    State.Remove("SuggestedTextFont");
                }
            }
            // Cleared first so that a face from an earlier visit is not kept when State no longer
            // holds one.
            _greetingCardFace = null;
            if (State.Contains("GreetingCard-Cardface"))
            {
                this.CurrentCardFace = (MGC.GreetingCardFace)State["GreetingCard-Cardface"];
            }
            // Overwritten only when present; otherwise the index from the previous visit
            // (initially 0) stays.
            if (State.Contains("GreetingCard-Current-Hole-Index"))
            {
                this.CurrentHoleIndex = (int)State["GreetingCard-Current-Hole-Index"];
            }
            if (State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            }
            // The result is used only as an existence check. No product, or an empty array, is
            // logged and raised as an exception, and State must hold "application-name".
            IProductInstance[] productInstanceArray = this._mike.GetProducts(_productIdentifier, State["application-name"].ToString());
            if ((productInstanceArray == null) || (productInstanceArray.Length == 0))
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + State["application-name"].ToString());
                throw new Exception("Product instance not found in MIKE!");
            }
            if (_textHoleInfoReMap == null)
            {
                _textHoleInfoReMap = new Dictionary<int, int>();
            }
        }

        // Suggested Formatting
        public double[] SuggestedTextColor
        {
            // Null unless EnteringForm took a suggestion from State; HandleAction and
            // HandlePrevious clear it again.
            get { return this._suggestedTextColor; }
        }
        public string SuggestedTextFont
        {
            get { return this._suggestedTextFont; }
        }
        
		
	    /// <summary>
	    /// Returns _new_default_caption, which starts as an empty string.
	    /// </summary>
	    public string GetDefaultCaption()
		{
            return _new_default_caption;
		}
		protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;
        protected string _new_default_caption = "";
		protected string _caption = "";

        /// <summary>
        /// Cache of rendered picture images keyed by product item ID string, shared by RequestPage
        /// and PreviewRenderDone; the first image stored for an ID is kept.
        /// </summary>
        protected Dictionary<string, Image> _renderedImages;
		protected bool _has_default_caption;
		
		
		public bool HasDefaultCaption()
		{
			return _has_default_caption;
		}
		
		private ICreative[] _creatives;
		private IContent _content;
		protected MGC.GreetingCardFace _greetingCardFace;
		
		/// <summary>
		/// Each value is copied only when its key exists; a value of the wrong type becomes null
		/// through "as", and failures are logged, not rethrown.
		/// </summary>
		public void LoadCreatives()
		{
			try
			{					
                if (State.Contains("CreativeGreetingsProduct"))
                {
                    _content = State["CreativeGreetingsProduct"] as IContent;
                }
                if (State.Contains("MyGreetings-Creatives"))
                {
                    _creatives = State["MyGreetings-Creatives"] as ICreative[];
                }
						
			}
			catch (Exception e)
			{
				_logger.LogErr("LoadCreatives - Failed to Load Creatives" + e);
			}						
		}
		
		/// <summary>
		/// CurrentProductInfo returns null in this class, so a derived class has to supply it;
		/// otherwise the editor call below throws and the error is only logged.
		/// </summary>
		public override void BeginEditing()
		{
			try
			{
    			this.Editor = this.CurrentProductInfo as IEditImage;
				
				// The edit session is opened and closed at once with commit; only the composite
				// reference is kept, and the view edits that object until EndEditing writes it
				// back.
				LayeredCompositeHelper helper = this.Editor.BeginEdit(EditNames.LayeredCompositeName,false) as LayeredCompositeHelper;
				if (helper != null) 
				{
					this.LayeredComposite = helper.LayeredComposite;
				}
				else
				{
					this.LayeredComposite = null;
				}
				this.Editor.EndEdit(true);
			}
			catch (Exception e)
			{
                _logger.LogErr("FormEditAddTextMyGreetingsController: " + "Error getting the image and beginning the edit" + e + e.StackTrace);
			}
		}
		#endregion
        
        #region Capabilities
		public System.Nullable<RectangleF> LocationLimitModeRoi
		{
			get
			{
				return _locationLimitModeRoi;
			}
		}
		public override string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}
		}
		
		/// <summary>
		/// Checkpoints are not supported here: these overrides do nothing and NumberOfCheckpoints
		/// is always 0.
		/// </summary>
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
			get
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Uses the current language's subkey if it exists, otherwise "Default Font List". For
		/// language "fr" it reads every value under TextConfig\TextComposeAgg\fr, in the order
		/// GetValueNames returns them.
		/// </summary>
		public List<string> FontNameList
        {
          get
          {

            string format = "Default Font List";
            if (Cfg.KeyExists("TextConfig\\TextComposeAgg\\" + MediaSupport.Instance.CurrentLanguage))
            {
              format = MediaSupport.Instance.CurrentLanguage;
            }
            string[] valueNames = Cfg.GetValueNames(String.Format("TextConfig\\TextComposeAgg\\{0}", format));

            List<string> list = new List<string>();
            foreach (string s in valueNames)
            {
              list.Add(Cfg.GetString(String.Format("TextConfig\\TextComposeAgg\\{0}", format), s));
            }

            return list;
          }
        }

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
		
		/// <summary>
		/// Together with MinFontNum this gives the font index range 0 to 10; the colour members
		/// below give 0 to 15.
		/// </summary>
		public override int MaxFontNum
		{
            get { return 10; }
		}
		
		public override int MinFontNum
		{
            get { return 0; }
		}
		
		public override int CurrentColorNum
		{
            get;
            set;
		}
		
		public override int MaxColorNum
		{
            get { return 15; }
		}
		
		public override int MinColorNum
		{
            get { return 0; }
		}

		/// <summary>
		/// Nothing happens when BeginEditing never obtained an editor. On commit the held composite
		/// is assigned into a new edit session and committed; otherwise a session is opened and
		/// ended without commit.
		/// </summary>
		public override void EndEditing(bool commit)
		{
            if (this.Editor != null)
            {
                if (commit == true)
                {
                    LayeredCompositeHelper helper = this.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    helper.LayeredComposite = this.LayeredComposite;
                    this.Editor.EndEdit(true);
                }
                else
                {
                    this.Editor.BeginEdit(EditNames.LayeredCompositeName, false);
                    this.Editor.EndEdit(false);
                }
            }
		}
		
		/// <summary>
		/// Plain stored value, independent of Justification and JustificationNew.
		/// </summary>
		public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2
		{
            get;
            set; 
		}
		
		/// <summary>
		/// Each read builds a new TextJustification with value 2, and assignments are discarded.
		/// </summary>
		public override Velneto.RetailPlatform.Imaging.Common.IEditParameter Justification
		{			
			get
			{
				return new Velneto.RetailPlatform.Imaging.Common.TextJustification( 2 );
			}
			set
			{
			}
		}
		
        public Velneto.RetailPlatform.Imaging.Common.TextJustification JustificationNew
		{
			get;
			set;
		}

        public int CurrentLayer { get; set; }

        /// <summary>
        /// The hole index is saved back to State, so the next EnteringForm restores the same hole;
        /// add mode and suggestions are cleared before the base handles navigation.
        /// </summary>
        public override void HandleAction()
        {
            State["GreetingCard-Current-Hole-Index"] = this.CurrentHoleIndex;
            this.addingText = false;
            this._suggestedTextColor = null;
            this._suggestedTextFont = null;
            base.HandleAction();
        }

        /// <summary>
        /// Clears add mode and suggestions like HandleAction, but does not save the hole index to
        /// State.
        /// </summary>
        public override void HandlePrevious()
        {
            this.addingText = false;
            this._suggestedTextColor = null;
            this._suggestedTextFont = null;
            base.HandlePrevious();
        }
        
        public int ApplicationMaxFontSize
		{
			get	{return _applicationMaxFontSize;}
		}		
        #endregion

        #region FormShow Stuff
        /// <summary>
        /// The form is handled only when State holds both the card face and the current layer
        /// index.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            if (!State.Contains("GreetingCard-Cardface") || !State.Contains("GreetingCard-Current-Layer-Index"))
                return ViewChange.NotHandled;
            return ViewChange.Handled;
        }
        #endregion

        #region private helper methods
        /// <summary>
        /// Returns the State value as a string, or defaultValue when the key is absent.
        /// </summary>
        protected string GetStateString(string key, string defaultValue)
        {
            string ret = defaultValue;
            if ( State.Contains(key))
            {
                ret = State[key].ToString();
            }
            return ret;
        }
        #endregion

        #region IController Members

        /// <summary>
        /// Returns the field as is, including null when no card face was loaded.
        /// </summary>
        public MGC.GreetingCardFace CurrentCardFace
        {
            get 
            {
                if (_greetingCardFace == null)
                {
                    return null;
                }
                else
                    return _greetingCardFace; 
            }
            set { _greetingCardFace = value; }
        }

        public virtual IProductInfo9 CurrentProductInfo
        {
            get { return null; }
        }

        /// <summary>
        /// Only logs; previews are produced through RequestPage.
        /// </summary>
        public void GetPreview()
        {
            _logger.LogInfo("GetPreview Called");
        }

        /// <summary>
        /// When every picture is already cached and the background is rendered, references are
        /// updated at once and, for previews, the event fires. Otherwise pending preview requests
        /// under the same queue key are deleted, and one request is queued for each uncached
        /// picture plus one for a missing background. For example, 3 pictures with 1 cached and no
        /// background queue 3 requests. Non-preview render types get no done handler from this
        /// class.
        /// </summary>
        protected void RequestPage(int pageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            if (CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count && CreativePageInfo.BackgroundRendered)
            {
                CreativePageInfo.UpdatePictureReferences(_renderedImages);
                if (renderType == PREVIEW_SUFFIX)
                    FirePagePreviewReady(pageIndex, CreativePageInfo);
            }
            else
            {
                if (renderType == PREVIEW_SUFFIX)
                    RenderThread.Queue.Delete(State["application-name"].ToString() + renderType);
                try
                {
                    MyCreativePageRenderRequest mgreq = null;
                    RenderRequest.RenderDoneHandler renderDoneHandler = null;
                    if (renderType == PREVIEW_SUFFIX)
                        renderDoneHandler = PreviewRenderDone;
                    int j = 0;
                    for (j = 0; j < CreativePageInfo._pictures.Count; ++j)
                    {
                        // render the Greeting Card pictures here                            
                        if (!CreativePageInfo.IsPictureRendered(j, _renderedImages))
                        {
                            // The picture's identifier is turned into a product item through MIKE,
                            // and that item supplies the renderable.
                            IProductItem productItem = this._mike.ConvertProductItemID(CreativePageInfo._pictures[j].TheProductItemIdentifier);
                            mgreq = CreateRenderRequest(productItem.RenderProductItem(), renderDoneHandler, pageIndex, j, CreativePageInfo, renderType);
                            RenderThread.Queue.Add(mgreq);
                        }
                    }

                    Velneto.RetailPlatform.Input.IRenderable renderable = null;
                    // The background is requested with image index -1, which PreviewRenderDone
                    // uses to tell it apart from pictures.
                    if (CreativePageInfo._background == null)
                    {
                        renderable = CreateRenderableForBackground(CreativePageInfo._backgroundFilename);
                        mgreq = CreateRenderRequest(renderable, renderDoneHandler, pageIndex, -1, CreativePageInfo, renderType);
                        RenderThread.Queue.Add(mgreq);
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception in RequestPage(): " + e.ToString());
                }
            }
        }

        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            //this guard should not be necessary, but for reasons presently unknown, this function can sometimes be called twice on the same request
            //Merlin 11833
            MyCreativePageRenderRequest request = req as MyCreativePageRenderRequest;
            if (request == null)
                return;

            //should not be necessary, but shouldn't hurt
            request.OnRenderDone -= PreviewRenderDone;

            // A failed render still supplies an image, a 1x1 bitmap, so the page can complete and
            // the event still fires.
            Image newImage;
            if (renderInfo.Status == RenderRequest.RenderState.Done) // for success, use the rendered image
                newImage = renderInfo.RenderedImage;
            else // for failure, use a transparent 1x1
                newImage = new System.Drawing.Bitmap(1, 1);

            CreativePageInfo pageInfo = request.CreativePage;
            // Only the first result is kept, for the background or for a picture ID; a later
            // duplicate image is disposed so it is not leaked.
            if (request.ImageIndex == -1)
            {
                if (pageInfo._background == null)
                    pageInfo._background = newImage;
                else
                    newImage.Dispose();
            }
            else
            {
                string id = pageInfo._pictures[request.ImageIndex].TheProductItemIdentifier.ItemID.ToString();
                if (!_renderedImages.ContainsKey(id))
                    _renderedImages[id] = newImage;
                else
                    newImage.Dispose();
            }

            // Same completion test as RequestPage; the page index comes from the request, so a
            // result for any queued page fires with its own index.
            if (pageInfo.NumberPicturesRendered(_renderedImages) == pageInfo._pictures.Count && pageInfo.BackgroundRendered)
            {
                pageInfo.UpdatePictureReferences(_renderedImages);
                FirePagePreviewReady(request.CreativePageIndex, pageInfo);
            }
        }
        /// <summary>
        /// Wraps the background file in a file image source with a fresh input media object of the
        /// picture media type.
        /// </summary>
        protected Velneto.RetailPlatform.Input.IRenderable CreateRenderableForBackground(string filename)
        {
            // new FileImageSource if it's a normal, full-bleed image
            ImageSource background = new FileImageSource();
            ((Velneto.RetailPlatform.Input.Source)background).OriginalFileName = filename;
            // very important, since the Widescreen calcs are dependant on it
            ((Velneto.RetailPlatform.Input.Source)background).MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
            ((Velneto.RetailPlatform.Input.Source)background).MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
            return background;
        }

        /// <summary>
        /// The queue name is application name plus renderType, the same key RequestPage deletes, so
        /// a new preview request drops unfinished ones. Page index, image index and page info
        /// travel with the request back to PreviewRenderDone.
        /// </summary>
        protected MyCreativePageRenderRequest CreateRenderRequest(Velneto.RetailPlatform.Input.IRenderable renderable, RenderRequest.RenderDoneHandler renderDoneHander,
          int pageIndex, int imageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            MyCreativePageRenderRequest mgreq = new MyCreativePageRenderRequest(State["application-name"].ToString() + renderType,
              renderable,                // IRenderable : Device or Image
              renderDoneHander,                // RenderDoneHandler
              (uint)_previewMaxDim
            );
            mgreq.InputRes = ImageSize.ScaleSuggestCropRotateFlatten;              // Return Proxy
            mgreq.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName; //so the calculated crop marks can be used and it won't re-render because of them
            mgreq.CreativePageIndex = pageIndex;
            mgreq.ImageIndex = imageIndex;
            mgreq.CreativePage = CreativePageInfo;

            return mgreq;
        }

        /// <summary>
        /// Write-only; it keeps the larger side as the render limit, and the height on a tie. For
        /// example, 640x480 gives 640 and 300x400 gives 400.
        /// </summary>
        public Size PreviewSize 
		{
			set
			{
				this._previewSize = value;

				if (_previewSize.Width > _previewSize.Height)
				{
					_previewMaxDim = _previewSize.Width;
				}
				else
				{
					_previewMaxDim = _previewSize.Height;
					}
			}
		}
		
		/// <summary>
		/// One entry per text hole and one per image hole, in hole order. j counts every hole, so
		/// each entry's index is the hole's position in Holes. For example, holes [image, text,
		/// other] give entries 0 and 1, and index 2 is skipped. A hole marked for both gets two
		/// entries with the same index. This needs CurrentCardFace to be set.
		/// </summary>
		public List<ImaCompositionEditor.HoleInfo> HoleInfosForCurrentCardFace
		{
			get
			{
			    List<ImaCompositionEditor.HoleInfo> holeinfos = new List<ImaCompositionEditor.HoleInfo>();

                int j = 0;
                foreach (IProductInputHole productInputHole in this.CurrentCardFace.Holes)
                {
                    // Text Holes
                    if (productInputHole.IsForATextBlock)
                    {
                        System.Drawing.RectangleF rectf = productInputHole.InputNormalizedRoi.ToRectangleF();
                        bool isTextBlock = productInputHole.IsForATextBlock;
                        double rot = productInputHole.RotationAngle;
                        Sizeability sizability = Sizeability.AspectFixed;
                        // Handle the Widescreen, Rotated Image Frames
                        if (productInputHole is ProductInputFFHole && productInputHole.IsForATextBlock)
                        {
                            sizability = Sizeability.AspectFree;
                        }
                        Selectability selectable = Selectability.NotSelectable;

                        RetailPlatform.Gui.WinForm.ImaCompositionEditor.HoleInfo hi = new ImaCompositionEditor.HoleInfo(
                          rectf,
                          rot,
                          j,
                          isTextBlock,
                          selectable,
                          sizability
                        );
                        holeinfos.Add(hi);
                    }

                    if (productInputHole.IsForAnImage)
                    {
                        System.Drawing.RectangleF rectf = productInputHole.InputNormalizedRoi.ToRectangleF();
                        bool isTextBlock = productInputHole.IsForATextBlock;
                        double rot = productInputHole.RotationAngle;
                        // Image holes are selectable and use the constructor that takes no
                        // sizeability.
                        RetailPlatform.Gui.WinForm.ImaCompositionEditor.HoleInfo hi = new ImaCompositionEditor.HoleInfo(
                          rectf,
                          rot,
                          j,
                          isTextBlock,
                          Selectability.Selectable
                        );
                      holeinfos.Add(hi);
                    }
                    ++j;
                }
			    
            	return holeinfos;
			}
		}

        /// <summary>
        /// Virtual so derived controllers can change how page readiness is reported; nothing
        /// happens when no handler is attached.
        /// </summary>
        protected virtual void FirePagePreviewReady(int page, CreativePageInfo pageInfo)
        {
            if (this.PagePreviewReady != null)
            {
                this.PagePreviewReady(page, pageInfo);
            }
        }
      

	    public int CurrentHoleIndex
		{
			get
			{
			    return this._currentHoleIndex;            
			}
			set
			{
			   this._currentHoleIndex = value;                          
			}
		}

        public System.Drawing.Image BackgroundImage { get; set; }

        #region HighlightingNodeFrame TextBlock Property Functions
        /// <summary>
        /// These getters index TextNodes with CurrentHoleIndex without the bounds fallback that
        /// CurrentTextHoleAttrs has; textWidth and textHeight both return FontSize.
        /// </summary>
        public float textXLocation
        {
            get
            {
                return this.CurrentProduct.TextNodes[this.CurrentHoleIndex].textAttributes.Location.X;
            }
        }

        public float textYLocation
        {
            get
            {
                return this.CurrentProduct.TextNodes[this.CurrentHoleIndex].textAttributes.Location.Y;
            }
        }

        public double textWidth
        {
            get
            {
                return this.CurrentProduct.TextNodes[this.CurrentHoleIndex].textAttributes.FontSize;
            }
        }

        public double textHeight
        {
            get
            {
                return this.CurrentProduct.TextNodes[this.CurrentHoleIndex].textAttributes.FontSize;
            }
        }
        public override Color CurrentColor
        {
            get;
            set;
        }
        /// <summary>
        /// Every positional value and limit below is fixed at 0, and their setters ignore input.
        /// </summary>
        public override double XLoc
        {
            get
            {
                return 0;
            }
        }

        public override double xLocation
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override double yLocation
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override double YLoc
        {
            get
            {
                return 0;
            }
        }

        public override double MaxX
        {
            get
            {
                return 0;
            }
        }

        public override double MinX
        {
            get
            {
                return 0;
            }
        }

        public override double MaxY
        {
            get
            {
                return 0;
            }
        }

        public override double MinY
        {
            get
            {
                return 0;
            }
        }

        public override double PanAmt
        {
            get
            {
                return 0;
            }
        }

        public override double maxXLoc
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override double minXLoc
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override double maxYLoc
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override double minYLoc
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// The move overrides do nothing.
        /// </summary>
        public override void MoveDown()
        {
        }

        public override void MoveUp()
        {
        }

        public override void MoveRight()
        {
        }

        public override void MoveLeft()
        {
        }

        /// <summary>
        /// Resets the rotation of the layer at CurrentHoleIndex to 0. It needs the composite from
        /// BeginEditing, and that layer must be an IEditableLayer.
        /// </summary>
        public override void RotateText()
        {
            ((IEditableLayer)this.LayeredComposite.GetLayeredObject(this.CurrentHoleIndex)).RotationAngle = 0;
        }
        #endregion

        #region Text Attributes
        /// <summary>
        /// Plain flags, false until the view or a derived class sets them.
        /// </summary>
        public virtual bool ColorEnabled { get; set; }
        public virtual bool FontEnabled { get; set; }
        public virtual bool AlignmentEnabled { get; set; }
        public virtual bool PositionEnabled { get; set; }
        public virtual bool AddTextEnabled { get; set; }
        public virtual bool EditTextEnabled { get; set; }
        public virtual bool DeleteTextEnabled { get; set; }
        public virtual bool SizeUpEnabled { get; set; }
        public virtual bool SizeDownEnabled { get; set; }

        #endregion

        /// <summary>
        /// When the hole index is past the end of TextNodes, the first node's attributes are
        /// returned; for example, 2 nodes and index 3 give node 0. Any exception, such as a null
        /// product or an empty list, yields a new default TextAttributes.
        /// </summary>
        public MGCHelper.TextAttributes CurrentTextHoleAttrs
        {
            get
            {
                try
                {
                    if (this.CurrentProduct.TextNodes.Count > this.CurrentHoleIndex)
                    {
                        return this.CurrentProduct.TextNodes[this.CurrentHoleIndex].textAttributes;
                    }
                    else
                    {
                        return this.CurrentProduct.TextNodes[0].textAttributes;
                    }
                }
                catch (Exception ex)
                {
                    return new MGCHelper.TextAttributes();
                }
            }
        }
	#endregion
    }
}
