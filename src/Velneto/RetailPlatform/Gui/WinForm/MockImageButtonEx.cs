using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// An image-based pushbutton, composited onto the background.
    /// </summary>
    /// The button uses a supply of up to four images: 
    /// 1. up: normal, released state
    /// 2. down: mouse down and over button
    /// 3. disabled: displayed when button's disabled
    /// 4. hilighted: displayed when the button is hilighted
    ///
    /// The images are loaded via the media support's GetButtonGraphic method.
    ///
    /// Composited means that alpha values are used to composite the button
    /// with the background when the graphic is rendered. The alpha values in each
    /// of the graphics must agree, but the RGB values can differ.
    ///
    /// Two other images are used during the button's painting sequence:
    /// buffer -- An offscreen image into which the background and the button
    ///           image are composited and then painted onto the display.
    ///           Double buffering prevents "flicker" when the image is drawn.
    /// background -- A snapshot of the portion of the display that will be
    ///               overwritten by the button. This is captured when the button
    ///               is drawn and used when the button image is composited.
    ///
    /// The capture of the background is very important. While designing the UI,
    /// refresh the screen whenever you change the background layout; otherwise,
    /// the button may also display the old background instead of the new bits.
    [System.CLSCompliant(false)]
    public class MockImageButtonEx : PictureBox, ITransparentControl3, ITransparentControl2, ITransparentControl, ITextProperties, IAutomatedTestingSupport
    {
        /// <summary>
        /// Should the button make a sound when clicked?
        /// </summary>
        public enum SoundMode
        {
            Silent,
            Sync,
            Async
        }

        /// <summary>
        /// Which of the various graphics fills the button?
        /// </summary>
        private enum ButtonGraphic {none=0, up=1, down=2, disabled=3, hilighted=4};
 
        // Up - primary state (mouse up and not toggled to different graphic)
        /// <summary>
        /// Graphic displayed when not clicked
        /// </summary>
        protected Image m_UpImage;

        // Down - mouse is down and we're over the button
        /// <summary>
        /// Graphic displayed when clicked
        /// </summary>
        protected Image m_DownImage;

        // Disabled - button can't be pushed
        /// <summary>
        /// Gryed out graphic displayed when disabled
        /// </summary>
        protected Image m_DisabledImage;

        // Hilighted - hilighted image button
        /// <summary>
        /// Graphic displayed when button is hilighted
        /// </summary>
        protected Image m_HilightedImage;
        #region Varaibles

        /// <summary>
        /// Is the mouse button released?
        /// </summary>
        private bool m_mouseButtonReleased = true;

        private Image m_background;	// Image showing the compositing background
        private Image m_buffer;			// Offscreen image for double-buffered art
        private bool m_mouseOver;			// mouse highlight
        private bool m_hilighted;		// Is the button hilighted?

        /// <summary>
        /// Database key used to find image
        /// </summary>
        protected string m_dbKey = "";
        /// <summary>
        /// The language associated with the loaded graphics 
        /// </summary>
        protected string _langLoaded = "";
        /// <summary>
        /// For autoclicking. Timer that is a counter for the auto click
        /// </summary>
        private Timer _autoClickTimer;
        /// <summary>
        /// For autoclicking. Determines if we are currently autoclicking.
        /// </summary>
        private bool _autoClicking;
        /// <summary>
        /// For autoclicking. Determines if the auto click should be restarted.
        /// </summary>
        private bool _continueAutoClicking;
        /// <summary>
        /// Has the constructor finished?
        /// </summary>
        private bool _constructed;
        /// <summary>
        /// Which key to use to lookup an audio sample to use when the button is clicked.
        /// </summary>
        private string _audioKey = "AUDIO_GENERALBUTTON";
        /// <summary>
        /// Which category of sounds to look for the audio sample in.
        /// </summary>
        private AudioCategory _audioCategory = AudioCategory.PRODUCT;
        /// <summary>
        /// The various modes that are possible when audio is played on a button click.
        /// It can either be played sycronously or asynchronously.  
        /// </summary>
        private SoundMode _clickSoundMode = SoundMode.Async;
        /// <summary>
        /// Hides the button name in the log.
        /// </summary>
        private bool _isSecureLogging;
        /// <summary>
        /// Last global text alignment to lock in for this control. If false,
        /// this control will only use its local text alignment.
        /// </summary>
        private bool _textAlignLocked;
        /// <summary>
        /// Database key used to find text
        /// </summary>
        private string _textDatabaseKey;
        /// <summary>
        /// The language for the loaded text
        /// </summary>
        private string _textLangLoaded;
        /// <summary>
        /// The key of the text currently loaded
        /// </summary>
        private string _textLoaded;
        /// <summary>
        /// Font attributes to use to draw text
        /// </summary>
        private Font _textFont;
        /// <summary>
        /// How many auto clicks per second
        /// </summary>
        private float _autoClicksPerSecond = 1.0f;
        /// <summary>
        /// How long to wait before starting the auto click
        /// </summary>
        private int _autoClickDelay = 500;
        /// <summary>
        /// Use the parent's text property?
        /// </summary>
        private bool _textUseParentText;
        /// <summary>
        /// Where the text is drawn on the button
        /// </summary>
        private ContentAlignment _textAlignment = ContentAlignment.MiddleCenter;
        /// <summary>
        /// Amount of transparency to apply to the object drawn by this control
        /// </summary>
        private int _textOpacity = 255; // no transparency
        /// <summary>
        /// Amount of offset of text drawing from one side of boundary
        /// </summary>
        private int _textMargin;
        /// <summary>
        /// Which color to use to draw text
        /// </summary>
        private string _textColorKey;
        /// <summary>
        /// Font typeface category
        /// </summary>
        private TextCategory _textFontCategory = TextCategory.TEXT;
        /// <summary>
        /// Used for trimming sizes
        /// </summary>
        private StringTrimming _textTrimming = StringTrimming.Word;

        private const byte DEFAULT_CHARSET = 1;

        /// <summary>
        /// Static content button type identifier.
        /// </summary>
        private string _identifierForButton = null;
        /// <summary>
        /// Static content text to render for button.
        /// </summary>
        private string _textToRenderForButton = null;
        /// <summary>
        /// Should the button stretch graphics to fit or size to fit/crop.
        /// </summary>
        private bool _stretchGraphics = true;
        /// <summary>
        /// Rectangle to hold text margins
        /// </summary>
        private Rectangle _textMargins = new Rectangle( 0, 0, 0, 0 );
        /// <summary>
        /// Should the text be shrunk to fit the button?
        /// </summary>
        private bool _shrinkTextToFit = true;
        /// <summary>
        /// Keeps track of button type as this is inherited from another class.
        /// </summary>
        private bool _staticContentButtonType = true;

        /// <summary>
        /// No ignore second button click.
        /// </summary>
        protected bool _ignoreSecondClick;
        private static Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper( "MockImageButtonEx" );
        #endregion

        #region Constructors and Other initialization

        public MockImageButtonEx() : base()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserMouse, true);

            InitializeComponent();
            _constructed = true;
        }

        // used to dispose images in a safe manner
        // doesn't care if the image already has been disposed or
        // if img == null
        protected void DisposeImage(ref Image img)
        {
            Image image = img;	// save and null the calling image immediately
            img = null;			// so that no one else can get a reference to unstable image
            if (image != null)
            {
                try
                {
                    image.Dispose();
                }
                catch
                {
                    // eat exception
                }
            }
        }

        [System.ComponentModel.DefaultValue( true )]
        [System.ComponentModel.Description( "Whether or not to shrink/expand button graphics to fit button" )]
        public bool StrecthGraphicsToFit
        {
            get { return this._stretchGraphics; }
            set
            {
                if( value == this._stretchGraphics )
                {
                    return;
                }
                this._stretchGraphics = value;
                m_UpImage = null;
                m_DownImage = null;
                m_DisabledImage = null;
                m_HilightedImage = null;
                LoadGraphicsForKey( this.DatabaseKey );
                this.Invalidate();
                this.RefreshBackground();
            }
        }

        [System.ComponentModel.DefaultValue( true )]
        [System.ComponentModel.Description( "Whether or not to shrink the text to fit the text area." )]
        public bool ShrinkTextToFit
        {
            get { return this._shrinkTextToFit; }
            set
            {
                if( value == this._shrinkTextToFit )
                {
                    return;
                }
                this._shrinkTextToFit = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Description( "Text margins: left,top,right,bottom" )]
        public Rectangle TextMargins
        {
            get
            {
                return this._textMargins;
            }
            set
            {
                this._textMargins = value;
                this.Invalidate();
            }
        }


        // Should be called by any overridden properties to make sure button
        // knows to load graphics for current key
        public virtual void LoadGraphicsForKey( string key )
        {
            if( !this._stretchGraphics )
            {
                this.BaseLoadGraphicsForKey( key );
                return;
            }
            this.DisposeImage( ref m_UpImage );
            this.DisposeImage( ref m_DownImage );
            this.DisposeImage( ref m_DisabledImage );
            this.DisposeImage( ref m_HilightedImage );

            _langLoaded = "";	// force load, even if language hasn't changed

            if( key == null || key.Length == 0 )
            {
                return;
            }

            IMediaSupport imageSupport = MediaSupport.Instance;
            _langLoaded = Languages.Current;	// for which we are loading images

            GetButtonImage( ref m_UpImage, ButtonGraphicType.up );
            GetButtonImage( ref m_DownImage, ButtonGraphicType.down );
        }


        protected virtual void BaseLoadGraphicsForKey( string key )
        {
            m_UpImage = null;
            m_DownImage = null;
            m_DisabledImage = null;
            m_HilightedImage = null;

            _langLoaded = "";	// force load, even if language hasn't changed

            if( key == null || key.Length == 0 )
            {
                return;
            }

            IMediaSupport imageSupport = MediaSupport.Instance;
            _langLoaded = Languages.Current;	// for which we are loading images

            GetButtonImage( ref m_UpImage, ButtonGraphicType.up );
            GetButtonImage( ref m_DownImage, ButtonGraphicType.down );
        }

        /// <summary>
        /// Changes the graphic that is used on the button when it is in the up position
        /// </summary>
        public Image UpImage
        {
            set
            {
                m_UpImage = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Changes the graphic that is used on the button when it is in the down position
        /// </summary>
        public Image DownImage
        {
            set
            {
                m_DownImage = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Changes the graphic that is used on the button when it is disabled
        /// </summary>
        public Image DisabledImage
        {
            set
            {
                m_DisabledImage = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Changes the graphic that is used on the button when it is hilighted
        /// </summary>
        public Image HilightedImage
        {
            set
            {
                m_HilightedImage = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Changes hilight state of the image.  Graphical state is updated.
        /// </summary>
        public bool Hilighted
        {
            get { return m_hilighted; }
            set
            {
                m_hilighted = value;
                NewGraphicalState();
            }
        }


        /// <summary>
        /// Gets/sets the database key for the button
        /// </summary>
        public string DatabaseKey
        {
            get
            {
                return m_dbKey;
            }
            set
            {
                m_dbKey = value;
                _langLoaded = "";	// ensure force load
                if( _staticContentButtonType == false )
                {
                    // Make sure that only something that has a dbKey acts as a the button type identifier.
                    if( _identifierForButton != null && _identifierForButton.Length > 0 )
                    {
                        SetButtonIDValue( _identifierForButton );
                    }
                    else
                    {
                        SetButtonIDValue( value );
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Key used to lookup an audio sample.
        /// </summary>
        [ DefaultValue( "AUDIO_GENERALBUTTON" ) ]
        public string AudioKey
        {
            get
            {
                return this._audioKey;
            }
            set
            {
                this._audioKey = value;
            }
        }

        /// <summary>
        /// Determines how the audio sample is played.
        /// </summary>
        [ DefaultValue( SoundMode.Async ) ]
        public SoundMode ClickSoundMode
        {
            get
            {
                return this._clickSoundMode;
            }
            set
            {
                this._clickSoundMode = value;
            }
        }

        /// <summary>
        /// Which category of sounds to search for the audio sample in.
        /// </summary>
        [ DefaultValue( AudioCategory.PRODUCT ) ]
        public AudioCategory AudioCategory
        {
            get
            {
                return this._audioCategory;
            }
            set
            {
                this._audioCategory = value;
            }
        }

        /// <summary>
        /// Determines if button should continue to autoClick as long as the mouse
        /// button is pressed down.  Default is false.
        /// </summary>
        [ DefaultValue( false ) ]
        public bool AutoClickEnabled
        {
            get
            {
                return ( _autoClickTimer != null );
            }
            set
            {
                // if trying to set same state, don't do anything
                if( ( _autoClickTimer != null ) == value )
                {
                    return;
                }

                if( value == true )
                {
                    _autoClickTimer = new Timer();
                }
                else
                {
                    StopAutoClickTimer();
                    _autoClickTimer.Dispose();
                    _autoClickTimer = null;
                }
            }
        }
        private int AutoClickInterval
        {
            get
            {
                return (int)((1.0f/AutoClicksPerSecond)*1000.0f);
            }
        }

        /// <summary>
        /// Determines milliseconds to wait before starting Autoclick.
        /// </summary>
        [ DefaultValue( 500 ) ]
        public int AutoClickDelay
        {
            get
            {
                return this._autoClickDelay;
            }
            set
            {
                this._autoClickDelay = value;
            }
        }

        /// <summary>
        /// Determines number of autoclicks to send out per second after
        /// AutoClickDelay milliseconds has elapsed (while button stays pressed).
        /// </summary>
        [ DefaultValue( 1.0f ) ]
        public float AutoClicksPerSecond
        {
            get
            {
                return this._autoClicksPerSecond;
            }
            set
            {
                this._autoClicksPerSecond = value;
            }
        }

        /// <summary>
        /// Gets / sets whether the button name is hidden in the log
        /// </summary>
        public bool SecureLogging
        {
            get
            {
                return this._isSecureLogging;
            }
            set
            {
                this._isSecureLogging = value;
            }
        }
        #endregion

        #region Graphical Update
        // Resize image whenever control size changes
        // note that we also invalidate ourselves so we get repainted
        protected override void OnResize( EventArgs e )
        {
            this.DisposeImage( ref m_background );
            this.DisposeImage( ref m_buffer );
            this.NewGraphicalState();
            base.OnResize( e );
        }

        /// <summary>
        /// Gets notified when the control moves.
        /// </summary>
        protected override void OnLocationChanged( System.EventArgs e )
        {
            this.DisposeImage( ref m_background );
            NewGraphicalState();
            base.OnLocationChanged( e );
        }

        // If the image isn't found in the cache, load it via the MediaSupport.
        protected virtual Image GetButtonImage( ref Image image, ButtonGraphicType type )
        {
            if( !this._stretchGraphics )
            {
                return this.BaseGetButtonImage( ref image, type );
            }

            if( image != null )
            {
                return image;
            }

            if( m_dbKey == null || m_dbKey.Length == 0 )
            {
                return null;
            }
            Image tempImg = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
            
            image = new Bitmap( Math.Max( this.Width, 1 ), Math.Max( this.Height, 1 ) );
            using( Graphics g = Graphics.FromImage( image ) )
            {
                int imgWidth = tempImg.Width / 3;
                Rectangle srcRect = new Rectangle( imgWidth, 0, imgWidth, tempImg.Height );
                Rectangle dstRect = new Rectangle( imgWidth, 0, this.Width - 2 * imgWidth, this.Height );
                if( dstRect.Width > 0 )
                {
                    g.DrawImage( tempImg, dstRect, srcRect, GraphicsUnit.Pixel );
                }

                srcRect = new Rectangle( 0, 0, imgWidth, tempImg.Height );
                dstRect = new Rectangle( 0, 0, imgWidth, this.Height );
                g.DrawImage( tempImg, dstRect, srcRect, GraphicsUnit.Pixel );

                srcRect = new Rectangle( tempImg.Width - imgWidth, 0, imgWidth, tempImg.Height );
                dstRect = new Rectangle( this.Width - imgWidth, 0, imgWidth, this.Height );
                g.DrawImage( tempImg, dstRect, srcRect, GraphicsUnit.Pixel );
            }
            // The source image belongs to the media support, so it is not disposed here.
            return image;

        }
        // If the image isn't found in the cache, load it via the MediaSupport.
        protected virtual Image BaseGetButtonImage( ref Image image, ButtonGraphicType type )
        {
            if( image != null )
            {
                return image;
            }

            if( m_dbKey == null || m_dbKey.Length == 0 )
            {
                return null;
            }

            image = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
            return image;
        }

        protected virtual void RenderButtonText( Graphics g )
        {
            Rectangle rect = new Rectangle( this.LeftMargin, this.TopMargin, this.Width - ( this.LeftMargin + this.RightMargin ), this.Height - ( this.TopMargin + this.BottomMargin ) );
            ITextProperties textProps = this;

            string colorKey = textProps.TextColorKey;

            bool resizingComplete = false;
            string textToDraw = GuiUtils.GetDrawText( this, textProps );
            if( textToDraw == null )
            {
                textToDraw = "";
            }
            else
            {
                textToDraw = textToDraw.Trim();
            }
            Font baseFont = textProps.TextFont;
            Font testFont = baseFont;
            if( this._shrinkTextToFit )
            {
                while( !resizingComplete )
                {
                    SizeF textSize = GuiUtils.MeasureText( g, textToDraw, 0, rect, textProps.TextTrimming, textProps.TextAlignLocked, ContentAlignment.TopLeft, colorKey, this.ForeColor, textProps.TextOpacity, testFont, this.Font );
                    if( textSize.Height <= rect.Height )
                    {
                        resizingComplete = true;
                        Rectangle wordRect = new Rectangle( 0, 0, 1024, 1024 );
                        string[] words = textToDraw.Split( new char[] { ' ', '\n' } );
                        for( int i = 0; i < words.Length && resizingComplete; i++ )
                        {
                            if( GuiUtils.MeasureText( g, words[ i ], 0, wordRect, textProps.TextTrimming, textProps.TextAlignLocked, ContentAlignment.TopLeft, colorKey, this.ForeColor, textProps.TextOpacity, testFont, this.Font ).Width > textSize.Width )
                            {
                                resizingComplete = false;
                            }
                        }
                    }
                    if( !resizingComplete )
                    {
                        if( testFont.Size <= 0.05 )
                        {
                            resizingComplete = true;
                        }
                        else
                        {
                            Font smallerFont = new Font( testFont.FontFamily, ( testFont.Size - 0.05f ), testFont.Style, GraphicsUnit.Point, DEFAULT_CHARSET );
                            if( testFont != baseFont ) testFont.Dispose();
                            testFont = smallerFont;
                        }
                    }
                }
            }
            GuiUtils.DrawText( g, textToDraw, 0, rect, textProps.TextTrimming, textProps.TextAlignLocked, textProps.TextAlign, colorKey, this.ForeColor, textProps.TextOpacity, testFont, this.Font );
            if( testFont != baseFont ) testFont.Dispose();
        
        }

        protected override void OnPaint( PaintEventArgs pe )
        {
            if( !string.IsNullOrEmpty( m_dbKey ) && !_langLoaded.Equals( Languages.Current ) )
            {
                LoadGraphicsForKey( m_dbKey );
            }

            DrawButton( pe.Graphics );

        }

        protected override void OnSizeChanged( EventArgs e )
        {
            if( this._stretchGraphics )
            {
                LoadGraphicsForKey( this.DatabaseKey );
                this.Invalidate();
                this.RefreshBackground();
            }
            base.OnSizeChanged( e );
        }

        #endregion

        #region Mouse Support
        /// <summary>
        /// Redraws the button after mouse is released.
        /// </summary>
        protected override void OnMouseUp( MouseEventArgs e )
        {
            if( e.Button == MouseButtons.Right )
            {
                StopAutoClickTimer();
                this.SetMouseButtonReleased( true );	// resizes and paints
                return;
            }

            if( this._ignoreSecondClick )
            {
                return;
            }

            this._ignoreSecondClick = true;

            if( AudioKey != null && ClickSoundMode != SoundMode.Silent && m_mouseOver )
            {
                MediaSupport.Instance.PlayAudio( this._audioKey, this._audioCategory );
            }

            this.SetMouseButtonReleased( true );	// resizes and paints
            StopAutoClickTimer();
            base.OnMouseUp( e );
            this._ignoreSecondClick = false;
        }
        #endregion

        #region OnClick
        /// <summary>
        /// Prevents manual click from occuring during auto click.
        /// </summary>
        protected override void OnClick( EventArgs e ) 
        {
            if ( this._autoClicking )
            {
                return;
            }
            base.OnClick( e );
        }
        #endregion

        #region ITransparentControl members
        /// <summary>
        /// Sets the text to display for a control when it's rendered
        /// </summary>
        public override string Text 
        {
            get
            {
                // never null: Mono's WinForms gives the Text to the window it creates and fails on null
                return this._textToRenderForButton ?? "";
            }
            set
            {
                this._textToRenderForButton = value;
            }
        }

        /// <summary>
        /// Static content identifier for the control which generated an image in WF.
        /// </summary>
        public string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                if( this._staticContentButtonType == true )
                {
                    // Make sure that only something that has a control name acts as a the button type identifier.
                    if( this._identifierForButton != null && this._identifierForButton.Length > 0 )
                    {
                        SetButtonIDValue( this._identifierForButton );
                    }
                    else
                    {
                        SetButtonIDValue( value );
                    }
                }
                base.Name = value;
            }
        }

        /// <summary>
        /// Lets the button know to redraw the background the next time it draws.
        /// </summary>
        public void RefreshBackground()
        {
            this.DisposeImage( ref m_background );
            this.NewGraphicalState();
        }

        /// <summary>
        /// Captures the background if the image for the current button state
        /// needs it.
        /// </summary>
        public void RenderIfNecessary()
        {
            Image buttonImg = GetDrawButtonImage();
            GetCapturedBackground( buttonImg );
        }

        /// <summary>
        /// Provide handler for changed image so this control forgets its background.
        /// </summary>
        public EventHandler UnderlyingImageChangedHandler
        {
            get
            {
                return new EventHandler( this.imageProvider_ImageChanged );
            }
        }

        Control[] _overlappedPeers;
        /// <summary>
        /// The peer controls that overlaps this control. Its invalidation mean also invalidation of this control
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Control[] OverlappedPeers
        {
            get { return _overlappedPeers; }
            set { this._overlappedPeers = value; }
        }
        
        #endregion ITransparentControl members

        #region ITextProperties members
        public string TextDatabaseKey
        {
            get
            {
                return this._textDatabaseKey;
            }
            set
            {
                this._textDatabaseKey = value;
                this.TextLoaded = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets which font typeface to use when drawing text
        /// </summary>
        public TextCategory TextFontCategory
        {
            get
            {
                return this._textFontCategory;
            }
            set
            {
                this._textFontCategory = value;
                GuiUtils.LoadTextFont( this );
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets which font typeface to use when drawing text
        /// </summary>
        public TextCategory FontCategory
        {
            get
            {
                return this.TextFontCategory;
            }
            set
            {
                this.TextFontCategory = value;
            }
        }

        /// <summary>
        /// specifies opacity level of text
        /// </summary>
        public int TextOpacity
        {
            get
            {
                return this._textOpacity;
            }
            set
            {
                this._textOpacity = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the string trimming on a control
        /// </summary>
        public StringTrimming TextTrimming
        {
            get
            {
                return this._textTrimming;
            }
            set
            {
                this._textTrimming = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets the string trimming on a control
        /// </summary>
        public StringTrimming Trimming
        {
            get
            {
                return this.TextTrimming;
            }
            set
            {
                this.TextTrimming = value;
            }
        }
        /// <summary>
        /// Use the parent control's text value if this is false.
        /// Use the form controls text if this is true.
        /// </summary>
        public bool TextUseParentText
        {
            get
            {
                return this._textUseParentText;
            }
            set
            {
                this._textUseParentText = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the amount of offset of text image drawing from edges
        /// </summary>
        public int TextMargin
        {
            get
            {
                return this._textMargin;
            }
            set
            {
                this._textMargin = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// How text should align with control boundaries
        /// </summary>
        public ContentAlignment TextAlign
        {
            get
            {
                return this._textAlignment;
            }
            set
            {
                this._textAlignment = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets whether or not to ignore parent's text alignment
        /// </summary>
        /// <remarks>
        /// The setter sets the flag to the desired value, telling this control to
        /// either use or ignore the parent's text attributes.
        /// The getter returns the flag directly.
        /// </remarks>
        public bool TextAlignLocked
        {
            get
            {
                return this._textAlignLocked;
            }
            set
            {
                this._textAlignLocked = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the color key to use to draw text with
        /// </summary>
        public string TextColorKey
        {
            get
            {
                return this._textColorKey;
            }
            set
            {
                this._textColorKey = value;
            }
        }
        /// <summary>
        /// Database language loaded
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string TextLangLoaded
        {
            get
            {
                return this._textLangLoaded;
            }
            set
            {
                this._textLangLoaded = value;
            }
        }
        /// <summary>
        /// Database key loaded
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string TextLoaded
        {
            get
            {
                return this._textLoaded;
            }
            set
            {
                this._textLoaded = value;
            }
        }
        /// <summary>
        /// Property containing rendering hints for text drawing
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public System.Drawing.Font TextFont
        {
            get
            {
                return this._textFont;
            }
            set
            {
                this._textFont = value;
            }
        }

        #endregion ITextProperties members

        public string IdentifierForControl
        {
            get
            {
                return this._identifierForButton;
            }
            set
            {
                this._identifierForButton = value; 
                if( value != null && value.Length > 0 )
                {
                    SetButtonIDValue( value );
                }
                else
                {
                    if( this._staticContentButtonType == true )
                    {
                        SetButtonIDValue( this.Name );
                    }
                    else
                    {
                        SetButtonIDValue( this.DatabaseKey );
                    }
                }
            }
        }
        /// <summary>
        /// Sets whether or not the button is using static content or not.
        /// </summary>
        public bool StaticContentControl
        {
            get { return this._staticContentButtonType; }
            set 
            {
                if( value != this._staticContentButtonType )
                {
                    this._staticContentButtonType = value; 
                    if( this._staticContentButtonType == true )
                    {
                        if( this._identifierForButton != null && this._identifierForButton.Length > 0 )
                        {
                            SetButtonIDValue( this._identifierForButton );
                        }
                        else
                        {
                            SetButtonIDValue( this.Name );
                        }
                    }
                    else
                    {
                        if( this._identifierForButton != null && this._identifierForButton.Length > 0 )
                        {
                            SetButtonIDValue( this._identifierForButton );
                        }
                        else
                        {
                            SetButtonIDValue( this.DatabaseKey );
                        }
                    }
                }
            }
        }

        #region Internal Functions
        private int LeftMargin
        {
            get
            {
                return this._textMargins.X;
            }
        }
        private int RightMargin
        {
            get
            {
                return this._textMargins.Width;
            }
        }
        private int TopMargin
        {
            get
            {
                return this._textMargins.Y;
            }
        }
        private int BottomMargin
        {
            get
            {
                return this._textMargins.Height;
            }
        }

        /// <summary>
        /// Load or retrieve the graphic for a given state
        /// </summary>
        /// <param name="btnState">
        /// Which state is required
        /// </param>
        /// <returns>
        /// The Image for that state.
        /// </returns>
        private Image GetButtonImage( ButtonGraphic btnState )
        {
            switch( btnState )
            {
                case ButtonGraphic.up:
                    return GetButtonImage( ref m_UpImage, ButtonGraphicType.up );
                case ButtonGraphic.down:
                    return GetButtonImage( ref m_DownImage, ButtonGraphicType.down );
                case ButtonGraphic.hilighted:
                    return GetButtonImage( ref m_HilightedImage, ButtonGraphicType.hilighted );
                case ButtonGraphic.disabled:
                    return GetButtonImage( ref m_DisabledImage, ButtonGraphicType.disabled );
                default:
                    return GetButtonImage( ref m_UpImage, ButtonGraphicType.up );
            }
        }

        /// <summary>
        /// Capture the offscreen background so that it can be refreshed later
        /// </summary>
        /// <param name="buttonImg">
        /// The button image to take advantage of its transparency
        /// </param>
        /// <returns>
        /// The background image
        /// </returns>
        private Image GetCapturedBackground( Image buttonImg )
        {
            if( !GuiUtils.HasTransparency( buttonImg ) )
            {
                return null;
            }

            if( m_background != null )
            {
                return m_background;
            }

            m_background = GuiUtils.GetBackground( this, true );
            return m_background;
        }

        /// <summary>
        /// Which image to draw based on the state of button
        /// </summary>
        /// <returns></returns>
        private Image GetDrawButtonImage()
        {
            ButtonGraphic drawState = ButtonGraphic.none;
            if( this.Enabled && !Hilighted )
            {
                drawState = ButtonGraphic.up;
            }
            else if( !this.Enabled )
            {
                drawState = ButtonGraphic.disabled;
            }
            else if( Hilighted )
            {
                drawState = ButtonGraphic.hilighted;
            }

            if( ( this.Enabled ) && !m_mouseButtonReleased && m_mouseOver )
            {
                drawState = ButtonGraphic.down;
            }

            // Fetch and capture buttonImg (as necessary) from the state
            Image buttonImg = GetButtonImage( drawState );
            return buttonImg;
        }

        /// <summary>
        /// Performs the actual drawing of the button.  The lighting, image, 
        /// pressed -- everything.
        /// </summary>
        /// <param name="g">Graphics object to use for drawing.</param>
        private void DrawButton( Graphics g )
        {
            if( this.Parent == null || this.Parent.Controls == null || this.Parent.Controls.Count == 0 || !this.Visible)
            {
                return;
            }
            // Fetch and capture buttonImg (as necessary) from the state
            Image buttonImg = GetDrawButtonImage();
            Rectangle R = new Rectangle( 0, 0, this.Size.Width, this.Size.Height );

            if( buttonImg != null )
            {
                buttonImg = ComposeFinalImage( buttonImg, R );
                g.DrawImage( buttonImg, R, R, GraphicsUnit.Pixel );
            }
            else
            {
                SolidBrush brush = new SolidBrush( Color.Turquoise );
                SolidBrush brush2 = new SolidBrush( Color.Red );
                System.Drawing.Pen rPen = new Pen( brush2, 2 );
                g.FillRectangle( brush, 0, 0, this.Size.Width, this.Size.Height );
                g.DrawRectangle( rPen, 0, 0, this.Size.Width, this.Size.Height );
                rPen.Dispose();
                brush.Dispose();
                brush2.Dispose();
            }


            if( this.DesignMode )
            {
                using( Font f = new Font( "Arial", 8 ) )
                {
                    g.DrawString( this.Name, f, Brushes.Black, 3, 3 );
                    g.DrawString( this.Name, f, Brushes.White, 2, 2 );
                }
            }

        }

        /// <summary>
        /// Merge the final image for display
        /// </summary>
        private Image ComposeFinalImage( Image button, Rectangle R )
        {
            // Compose the image inside our buffer
            Image background = GetCapturedBackground( button );
            if( m_buffer == null )
            {
                m_buffer = new Bitmap( R.Width, R.Height );
            }

            Graphics g = Graphics.FromImage( m_buffer );
            if( background != null )
            {
                g.DrawImage( background, R, R, GraphicsUnit.Pixel );
            }

            g.DrawImage( button, R, R, GraphicsUnit.Pixel );
            RenderButtonText( g );
            g.Dispose();

            g = null;

            // the buffer's the final image
            return m_buffer;
        }

#endregion

        #region Control Rendering
        /// <summary>
        /// Call this method to ensure proper refresh of graphical components.
        /// </summary>
        private void NewGraphicalState()
        {
            if ( !_constructed )
            {
                return;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Sets the mouse state and resizes and repaints image, if necessary
        /// </summary>
        /// <param name="newState">New value for state -- true is released</param>
        private void SetMouseButtonReleased( bool newState )
        {
            if( m_mouseButtonReleased == newState )	//unchanged
            {
                return;
            }
            m_mouseButtonReleased = newState;

            this.NewGraphicalState();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called when the mouse goes down on the button.
        /// </summary>
        private void ImageButton_MouseDown( object sender, MouseEventArgs e )
        {
            _autoClicking = false;
            SetMouseButtonReleased( false );
            _continueAutoClicking = true;
            StartAutoClickTimer( AutoClickDelay );
        }

        /// <summary>
        /// Called whenever the mouse moves.
        /// This method tries to determine if the mouse is over the button image.
        /// </summary>
        private void ImageButton_MouseMove( object sender, MouseEventArgs e )
        {
            Rectangle buttonRect = this.Bounds;
            buttonRect.Offset( -this.Location.X, -this.Location.Y );
            bool oldMouseOver = m_mouseOver;

            m_mouseOver = buttonRect.Contains( new Point( e.X, e.Y ) );
                
            if( m_mouseOver != oldMouseOver )
            {
                this.NewGraphicalState();
            }
        }

        /// <summary>
        /// Called whenever the status of the button is changed from enabled to disabled with vice versa.
        /// </summary>
        private void ImageButton_EnabledChanged( object sender, EventArgs e )
        {
            // if disabled button, pretend the mouse didn't stay down when formerly enabled
            if( !this.Enabled )
            {
                m_mouseButtonReleased = true;
            }

            this.NewGraphicalState();
        }

        /// <summary>
        /// Called when the button is clicked; logs the click and redraws the button.
        /// </summary>
        private void ImageButton_Click( object sender, EventArgs e )
        {
            StringBuilder sb = new StringBuilder( "button click: " );

            if( this.SecureLogging )
            {
                sb.Append( "SECURE " );
            }
            else
            {
                sb.Append( this.Name );
            }

            sb.Append( " - " );
            sb.Append( this.DatabaseKey );
            _log.LogInfo( sb.ToString() );
            SetMouseButtonReleased( true );	// resizes and paints
        }

        /// <summary>
        /// Lets the button know to redraw its background the next time it needs to draw.
        /// </summary>
        private void imageProvider_ImageChanged( object sender, EventArgs e )
        {
            this.RefreshBackground();
        }

        #region Auto Click Support

        /// <summary>
        /// Called when auto-click timer "ticks" (every AutoClickInterval ms).
        /// </summary>
        /// <param name="sender">Count-down timer.</param>
        /// <param name="e">Event arguments, not actually used here.</param>
        private void _autoClickTimer_Tick( object sender, EventArgs e )
        {
            _autoClicking = true;
            StopAutoClickTimer();

            // if anyone's listening
            if( AutoClick != null && this.Enabled )
            {
                _log.LogInfo( "button auto-click: " + Name + " - " + DatabaseKey );
                AutoClick( this, null );
            }

            // restart if button is still depressed
            if( Enabled && _continueAutoClicking )
            {
                StartAutoClickTimer( AutoClickInterval );
            }
        }


        /// <summary>
        /// Called when mouse pointer leaves the button.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ImageButton_Leave( object sender, EventArgs e )
        {
            _continueAutoClicking = false;
            StopAutoClickTimer();
            SetMouseButtonReleased(true);
        }


        /// <summary>
        /// Called to start Auto-Click counting down.
        /// </summary>
        /// <param name="interval">Milliseconds to wait before AutoClick.</param>
        private void StartAutoClickTimer( int interval )
        {
            if ( _autoClickTimer == null ) return;
            _autoClickTimer.Tick += new EventHandler(this._autoClickTimer_Tick);
            _autoClickTimer.Interval = interval;

            _autoClickTimer.Enabled = true;
        }


        /// <summary>
        /// Called to stop the Auto-Click counter.
        /// </summary>
        private void StopAutoClickTimer()
        {
            if ( _autoClickTimer == null ) return;
            _autoClickTimer.Tick -= new EventHandler(this._autoClickTimer_Tick);
            _autoClickTimer.Enabled = false;
            _autoClickTimer.Interval = 99000;
        }

        public event EventHandler AutoClick;
        #endregion Auto Click Support

        /// <summary>
        /// Gets notified when the control moves.
        /// </summary>
        private void ImageButton_LocationChanged( object sender, System.EventArgs e )
        {
            this.DisposeImage( ref m_background );
            this.Invalidate();
        }

        /// <summary>
        /// Gets notified when the control resizes.
        /// </summary>
        private void  ImageButton_SizeChanged( object sender, System.EventArgs e )
        {
            this.DisposeImage( ref m_background );
            this.DisposeImage( ref m_buffer );
            this.Invalidate();

        }

        /// <summary>
        /// Replaces static content ID based on input.
        /// </summary>
        /// <param name="newButtonID">New value for static content ID.</param>
        private void SetButtonIDValue( string newButtonID )
        {
            base.Text = newButtonID;
        }
        #endregion Event Handlers
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// Removes event handlers and other registrations.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // remove all registrations
                if ( _autoClickTimer != null )
                {
                    StopAutoClickTimer();
                    _autoClickTimer.Dispose();
                    _autoClickTimer = null;
                }

                Click -= new EventHandler(this.ImageButton_Click);
                EnabledChanged -= new EventHandler(this.ImageButton_EnabledChanged);
                SizeChanged -= new EventHandler( this.ImageButton_SizeChanged );
                LocationChanged -= new EventHandler(this.ImageButton_LocationChanged);
                Leave -= new EventHandler(this.ImageButton_Leave);

                MouseMove -= new MouseEventHandler(this.ImageButton_MouseMove);
                MouseLeave -= new EventHandler(this.ImageButton_Leave);
                MouseDown -= new MouseEventHandler(this.ImageButton_MouseDown);

                this.DisposeImage( ref m_background );
                this.DisposeImage( ref m_buffer );
                if( this._stretchGraphics )
                {
                    this.DisposeImage( ref m_UpImage );
                    this.DisposeImage( ref m_DownImage );
                    this.DisposeImage( ref m_DisabledImage );
                    this.DisposeImage( ref m_HilightedImage );
                }

                if( _textFont != null )
                {
                    _textFont.Dispose();
                }
                _textFont = null;
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Click += new System.EventHandler(this.ImageButton_Click);
            this.EnabledChanged += new System.EventHandler(this.ImageButton_EnabledChanged);
            this.SizeChanged += new System.EventHandler(this.ImageButton_SizeChanged);
            this.LocationChanged += new System.EventHandler(this.ImageButton_LocationChanged);
            this.Leave += new System.EventHandler(this.ImageButton_Leave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ImageButton_MouseMove);
            this.MouseLeave += new System.EventHandler(this.ImageButton_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ImageButton_MouseDown);
        }
        #endregion
    }
}
