/*
 * A WinForms button that paints itself from per-state images fetched by key from MediaSupport, and
 * draws its text through GuiUtils. When a state image has transparency, the pixels behind the
 * control are captured so it can be composited over them. OnPaint reloads images when the language
 * has changed, then DrawButton picks an image from the enabled, highlighted, pressed and hover
 * state. ComposeFinalImage then layers background, image and text into a reused buffer bitmap.
 * Mouse handlers track hover and press state and repaint on change, and a mouse down can start a
 * timer that raises AutoClick repeatedly. base.Text carries an identifier taken from
 * IdentifierForControl, Name or DatabaseKey, while the overridden Text holds the text to render.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	[CLSCompliant(false)]
	public class ImageButton : Button, ITransparentControl3, ITransparentControl2, ITransparentControl, ITextProperties, IAutomatedTestingSupport
	{
		/// <summary>
		/// Raised only by the auto-click timer, with null event args, and only while the button is
		/// Enabled.
		/// </summary>
		public event EventHandler AutoClick;

		private static LoggingHelper _log = new LoggingHelper("ImageButton");

		protected System.Drawing.Image m_UpImage;
		protected System.Drawing.Image m_DownImage;
		protected System.Drawing.Image m_DisabledImage;
		protected System.Drawing.Image m_HilightedImage;
		/// <summary>
		/// Cached capture of what lies behind the button; it is filled only for images with
		/// transparency and dropped whenever the button moves or resizes.
		/// </summary>
		private System.Drawing.Image m_background;
		/// <summary>
		/// Offscreen bitmap the size of the button, reused by every paint and dropped on resize
		/// because its size is fixed at creation.
		/// </summary>
		private System.Drawing.Image m_buffer;

		private bool m_mouseOver;
		/// <summary>
		/// False from mouse down until release, click or leave; together with m_mouseOver it
		/// selects the down image.
		/// </summary>
		private bool m_mouseButtonReleased = true;
		protected string m_dbKey = "";
		/// <summary>
		/// Language the current images were loaded for; an empty value makes the next paint reload
		/// them whenever a key is set.
		/// </summary>
		protected string _langLoaded = "";
		private string _audioKey = "AUDIO_GENERALBUTTON";
		private AudioCategory _audioCategory = AudioCategory.gui;
		private SoundMode _clickSoundMode = SoundMode.Async;

		private Timer _autoClickTimer = null;
		private float _autoClicksPerSecond = 1.0F;
		private int _autoClickDelay = 500;
		private bool _autoClicking = false;
		/// <summary>
		/// Lets NewGraphicalState skip invalidation while InitializeComponent and property setters
		/// run during construction.
		/// </summary>
		private bool _constructed = false;

		private bool m_hilighted;

		private bool _textAlignLocked = false;
		private string _textDatabaseKey;
		private string _textLangLoaded;
		private string _textLoaded;
		private Font _textFont;
		private int _textOpacity = 255;
		private TextCategory _textFontCategory = Velneto.RetailPlatform.Media.TextCategory.LeadInButton;
		private StringTrimming _textTrimming = StringTrimming.Word;
		private bool _textUseParentText = false;
		private int _textMargin = 0;
		private string _textColorKey = null;
		private bool _isSecureLogging = false;
		/// <summary>
		/// True makes the identifier in base.Text follow Name; false makes it follow DatabaseKey,
		/// unless IdentifierForControl is set.
		/// </summary>
		protected bool _staticContentButtonType = true;
		protected string _identifierForButton = null;
		/// <summary>
		/// Render text returned by the overridden Text, kept apart from base.Text, which holds the
		/// identifier.
		/// </summary>
		private string _textToRenderForButton = null;

		protected bool _ignoreSecondClick = false;

		private Control[] _overlappedPeers;

		public enum SoundMode
		{
			/// <summary>
			/// Shares the value 0 with Silent, so it compares equal to Silent in OnMouseUp's sound
			/// check.
			/// </summary>
			NoClickSound = Silent,	// FormSetupVolumeXL's name
			Silent = 0,
			Sync = 1,
			Async = 2,
			// plays the click sound even when the mouse is no longer over the button (FormManifestAlert)
			AlwaysPlaySound = 3
		}

		public ImageButton()
			: base()
		{
			// UserPaint with Opaque means the control paints its whole area itself and the
			// background is not erased first.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			// The control handles its own mouse input through the handlers wired in
			// InitializeComponent.
			SetStyle(ControlStyles.UserMouse, true);

			InitializeComponent();
			// Set last so that state changes made during construction do not invalidate.
			_constructed = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Turning auto-click off stops and disposes the timer.
				AutoClickEnabled = false;
				Click -= new EventHandler(ImageButton_Click);
				EnabledChanged -= new EventHandler(ImageButton_EnabledChanged);
				SizeChanged -= new EventHandler(ImageButton_SizeChanged);
				LocationChanged -= new EventHandler(ImageButton_LocationChanged);
				Leave -= new EventHandler(ImageButton_Leave);
				MouseMove -= new MouseEventHandler(ImageButton_MouseMove);
				MouseLeave -= new EventHandler(ImageButton_Leave);
				MouseDown -= new MouseEventHandler(ImageButton_MouseDown);
				// Only the cached composites are disposed here, because the state images may come
				// straight from MediaSupport; ImageButtonEx disposes its own stretched copies.
				DisposeImage(ref m_background);
				DisposeImage(ref m_buffer);
				if (_textFont != null) { _textFont.Dispose(); }
				_textFont = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disposes and nulls an image passed in by reference.
		/// </summary>
		/// <param name="img">The image to be disposed of and null</param>
		protected void DisposeImage(ref Image img)
		{
			// Any exception from Dispose is swallowed and the reference is nulled anyway, so later
			// code sees null and rebuilds lazily.
			if (img != null)
			{
				try
				{
					img.Dispose();
				}
				catch { }
				finally
				{
					img = null;
				}
			}
		}

		#region Component Designer generated code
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

		//Functions for loading content of a button
		public virtual void LoadGraphicsForKey(string key)
		{
			// Slots are nulled, not disposed, because these images come from MediaSupport or the
			// image setters.
			m_UpImage = null;
			m_DownImage = null;
			m_DisabledImage = null;
			m_HilightedImage = null;
			_langLoaded = "";
			// The key argument only decides whether to load; GetButtonImage fetches by m_dbKey.
			if (key == null || key.Length == 0)
				return;
			IMediaSupport ms = MediaSupport.Instance;
			_langLoaded = Languages.Current;
			// Only Up and Down are loaded eagerly; Disabled and Hilighted are fetched the first
			// time they are drawn.
			GetButtonImage(ref m_UpImage, ButtonGraphicType.Up);
			GetButtonImage(ref m_DownImage, ButtonGraphicType.Down);
		}

		public Image UpImage
		{
			set
			{
				// A null value lets GetButtonImage fetch this state again from DatabaseKey on the
				// next draw.
				m_UpImage = value;
				Invalidate();
			}
		}

		public Image DownImage
		{
			set
			{
				m_DownImage = value;
				Invalidate();
			}
		}

		public Image DisabledImage
		{
			set
			{
				m_DisabledImage = value;
				Invalidate();
			}
		}

		public Image HilightedImage
		{
			set
			{
				m_HilightedImage = value;
				Invalidate();
			}
		}

		private Color _borderColor = Color.Red;
		private bool _borderVisible;
		private int _borderWidth = 1;

		/// <summary>Colour of the frame drawn around the button when BorderVisible is set.</summary>
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; Invalidate(); }
		}

		public bool BorderVisible
		{
			get { return _borderVisible; }
			set { _borderVisible = value; Invalidate(); }
		}

		public int BorderWidth
		{
			get { return _borderWidth; }
			set { _borderWidth = value; Invalidate(); }
		}

		/// <summary>
		/// Selects the highlighted image while enabled; a press with the pointer over the button
		/// still shows the down image.
		/// </summary>
		public bool Hilighted
		{
			get
			{
				return m_hilighted;
			}
			set
			{
				m_hilighted = value;
				NewGraphicalState();
			}
		}

		public string DatabaseKey
		{
			get { return m_dbKey; }
			set
			{
				m_dbKey = value;
				// Clearing the loaded language makes the next OnPaint reload all graphics for the
				// new key.
				_langLoaded = "";
				// For dynamic-content buttons the identifier follows the key unless
				// IdentifierForControl is set.
				if (!_staticContentButtonType)
				{
					if (_identifierForButton != null && _identifierForButton.Length > 0)
					{
						SetButtonIDValue(_identifierForButton);
					}
					else
					{
						SetButtonIDValue(value);
					}
				}

				Invalidate();
			}
		}

		[DefaultValue("AUDIO_GENERALBUTTON")]
		public string AudioKey
		{
			get { return _audioKey; }
			set { _audioKey = value; }
		}
		[DefaultValue(SoundMode.Async)]
		public SoundMode ClickSoundMode
		{
			get { return _clickSoundMode; }
			set { _clickSoundMode = value; }
		}
		[DefaultValue(AudioCategory.gui)]
		public AudioCategory AudioCategory
		{
			get { return _audioCategory; }
			set { _audioCategory = value; }
		}

		[DefaultValue(false)]
		public bool AutoClickEnabled
		{
			// Auto-click is on exactly when a timer exists; enabling only creates the timer, and
			// the next mouse down starts it.
			get { return _autoClickTimer != null; }
			set
			{
				if ((_autoClickTimer != null) == value)
					return;

				if (value)
				{
					if (_autoClickTimer == null)
					{
						_autoClickTimer = new System.Windows.Forms.Timer();
					}
				}
				else
				{
					StopAutoClickTimer();
					_autoClickTimer.Dispose();
					_autoClickTimer = null;
				}
			}
		}

		/// <summary>
		/// Milliseconds from mouse down to the first AutoClick.
		/// </summary>
		[DefaultValue(500)]
		public int AutoClickDelay
		{
			get { return _autoClickDelay; }
			set { _autoClickDelay = value; }
		}

		/// <summary>
		/// Repeat rate after the first AutoClick; AutoClickInterval turns it into milliseconds.
		/// </summary>
		[DefaultValue(1.0F)]
		public float AutoClicksPerSecond
		{
			get { return _autoClicksPerSecond; }
			set { _autoClicksPerSecond = value; }
		}

		public bool SecureLogging
		{
			get { return _isSecureLogging; }
			set { _isSecureLogging = value; }
		}

		protected override void OnResize(EventArgs e)
		{
			// Both caches depend on the size, so both are rebuilt on the next paint.
			DisposeImage(ref m_background);
			DisposeImage(ref m_buffer);
			NewGraphicalState();

			base.OnResize(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			// Moving changes what lies behind the button, so only the capture is dropped; the
			// buffer keeps its size.
			DisposeImage(ref m_background);
			NewGraphicalState();

			base.OnLocationChanged(e);
		}

		/// <summary>
		/// Returns the cached slot or fetches once by m_dbKey and stores the result in the slot;
		/// with no key it returns null, and a null fetch leaves the slot empty so the next call
		/// tries again.
		/// </summary>
		protected virtual Image GetButtonImage(ref Image image, ButtonGraphicType type)
		{
			if (image != null) return image;
			if (m_dbKey == null || m_dbKey.Length == 0) return null;
			image = MediaSupport.Instance.GetButtonGraphic(m_dbKey, type);
			return image;
		}


		protected virtual void RenderButtonText(Graphics g)
		{
			GuiUtils.DrawText(g, this);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// For example, after Languages.Current switches, _langLoaded no longer matches, so
			// this paint reloads every image for the key.
			if (!string.IsNullOrEmpty(m_dbKey) && !_langLoaded.Equals(Languages.Current))
			{
				LoadGraphicsForKey(m_dbKey);
			}
			DrawButton(e.Graphics);
		}

		/// <summary>
		/// Internal state selector that GetButtonImage maps to ButtonGraphicType; none falls back
		/// to up.
		/// </summary>
		enum ButtonGraphic { none, up, down, disabled, hilighted };

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A right-button release only stops the timer and clears the press; it plays no sound
			// and skips base.OnMouseUp.
			if (e.Button == MouseButtons.Right)
			{
				// Ignore if it's the right mouse button
				StopAutoClickTimer();
				SetMouseButtonReleased(true);
				return;
			}

			//This is a hack Right now, somewhere a second mouse up is getting muddled in. This is to
			//Ignore the second one.
			if (_ignoreSecondClick)
			{
				return;
			}

			_ignoreSecondClick = true;

			// The sound plays only while the pointer is still over the button, unless the mode is
			// AlwaysPlaySound.
			if ((AudioKey != null) && (ClickSoundMode != SoundMode.Silent) && (m_mouseOver || ClickSoundMode == SoundMode.AlwaysPlaySound))
			{
				MediaSupport.Instance.PlayAudio(AudioKey, _audioCategory);
			}

			SetMouseButtonReleased(true);

			StopAutoClickTimer();

			base.OnMouseUp(e);

			// Cleared after base.OnMouseUp returns, so the next separate release is handled
			// normally.
			_ignoreSecondClick = false;
		}

		protected override void OnClick(EventArgs e)
		{
			// Once a tick has fired, _autoClicking stays true until the next mouse down, so the
			// Click that follows that press is dropped.
			if (_autoClicking) return;	// OnTick will generate its own event
			base.OnClick(e);
		}

		public override string Text
		{
			get
			{
				// never null: Mono's WinForms gives the Text to the window it creates and fails on null
				return _textToRenderForButton ?? "";
			}
			set
			{
				// Only the render text changes here; the identifier in base.Text is written
				// through SetButtonIDValue.
				_textToRenderForButton = value;
				TextPropertyChanged();

			}
		}

		/// <summary>
		/// The new modifier means only callers holding an ImageButton reference reach this setter;
		/// setting Name through a Control reference skips the identifier update.
		/// </summary>
		public new string Name
		{
			get { return base.Name; }
			set
			{
				if (_staticContentButtonType)
				{
					if (_identifierForButton != null && _identifierForButton.Length > 0)
					{
						SetButtonIDValue(_identifierForButton);
					}
					else
					{
						this.SetButtonIDValue(value);
					}
				}
				base.Name = value;
			}
		}


		/// <summary>
		/// Forces a fresh capture of the pixels behind the button on the next paint;
		/// imageProvider_ImageChanged calls it when the underlying image changes.
		/// </summary>
		public void RefreshBackground()
		{
			DisposeImage(ref m_background);
			NewGraphicalState();
		}

		/// <summary>
		/// Captures the background for the current state image ahead of painting, but only when
		/// that image has transparency.
		/// </summary>
		public void RenderIfNecessary()
		{
			Image img = GetDrawButtonImage();
			GetCapturedBackground(img);
		}

		private Image GetButtonImage(ButtonGraphic btnState)
		{
			switch (btnState)
			{
				case ButtonGraphic.up:
					return GetButtonImage(ref m_UpImage, ButtonGraphicType.Up);
				case ButtonGraphic.down:
					return GetButtonImage(ref m_DownImage, ButtonGraphicType.Down);
				case ButtonGraphic.hilighted:
					return GetButtonImage(ref m_HilightedImage, ButtonGraphicType.Hilighted);
				case ButtonGraphic.disabled:
					return GetButtonImage(ref m_DisabledImage, ButtonGraphicType.Disabled);
			}
			return GetButtonImage(ref m_UpImage, ButtonGraphicType.Up);
		}

		private Image GetCapturedBackground(Image buttonImg)
		{
			// Images without transparency need no backdrop, so ComposeFinalImage draws the button
			// image alone.
			if (!GuiUtils.HasTransparency(buttonImg)) return null;
			if (m_background != null) return m_background;
			m_background = GuiUtils.GetBackground(this, true);
			return m_background;
		}

		/// <summary>
		/// Disabled gives disabled, enabled and highlighted gives hilighted, and otherwise up; an
		/// enabled press with the pointer over the button overrides both with down, whereas a press
		/// with the pointer outside keeps hilighted or up.
		/// </summary>
		private Image GetDrawButtonImage()
		{
			ButtonGraphic graphic = ButtonGraphic.none;
			if (Enabled && !Hilighted) graphic = ButtonGraphic.up;
			else if (!Enabled) graphic = ButtonGraphic.disabled;
			else if (Hilighted) graphic = ButtonGraphic.hilighted;

			if (Enabled && !m_mouseButtonReleased && m_mouseOver)
			{
				graphic = ButtonGraphic.down;
			}

			return GetButtonImage(graphic);
		}

		private void DrawButton(Graphics g)
		{
			// With no parent, an empty parent or the button hidden, nothing is drawn.
			if (Parent == null || Parent.Controls == null || Parent.Controls.Count == 0 || !Visible) return;

			Image img = GetDrawButtonImage();
			Rectangle R = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
			if (img != null)
			{
				// img now refers to m_buffer, the shared composite, which must not be disposed
				// here.
				img = ComposeFinalImage(img, R);
				// Source and destination rectangles match, so the bitmap is copied 1:1 at the
				// button's size.
				g.DrawImage(img, R, R, GraphicsUnit.Pixel);
			}
			else
			{
				// Without any image the button is filled turquoise and framed in red.
				System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Turquoise);
				System.Drawing.Brush frameBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
				System.Drawing.Pen target = new System.Drawing.Pen(frameBrush, 2f);
				g.FillRectangle(backBrush, 0, 0, this.Size.Width, this.Size.Height);
				g.DrawRectangle(target, 0, 0, this.Size.Width, this.Size.Height);
				target.Dispose();
				backBrush.Dispose();
				frameBrush.Dispose();
			}
			if (_borderVisible && _borderWidth > 0)
			{
				using (Pen borderPen = new Pen(_borderColor, _borderWidth))
				{
					// Inset keeps wide pens inside the button, and the minus one keeps the right
					// and bottom edges inside the client area.
					borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
					g.DrawRectangle(borderPen, 0, 0, this.Size.Width - 1, this.Size.Height - 1);
				}
			}
			// In the designer the Name is drawn in white over a black copy offset by one pixel.
			if (DesignMode)
			{
				using (Font f = new Font("Arial", 8))
				{
					g.DrawString(Name, f, Brushes.Black, 3, 3);
					g.DrawString(Name, f, Brushes.White, 2, 2);
				}
			}
		}

		private Image ComposeFinalImage(Image button, Rectangle R)
		{
			Image back = GetCapturedBackground(button);

			if (m_buffer == null)
			{
				// Created at first use at the button's size and reused; resize handling disposes
				// it so it is recreated at the new size.
				m_buffer = new Bitmap(R.Width, R.Height);
			}

			Graphics g = Graphics.FromImage(m_buffer);
			if (back != null)
			{
				g.DrawImage(back, R, R, GraphicsUnit.Pixel);
			}
			g.DrawImage(button, R, R, GraphicsUnit.Pixel);
			// Text is drawn last, on top of background and image, through the virtual hook that
			// ImageButtonEx overrides.
			RenderButtonText(g);
			g.Dispose();
			g = null;
			return m_buffer;
		}

		private void NewGraphicalState()
		{
			if (!_constructed) return;
			Invalidate();
		}

		private void SetMouseButtonReleased(bool newState)
		{
			// Repaints only on a real change, avoiding redundant invalidations.
			if (m_mouseButtonReleased == newState) return;
			m_mouseButtonReleased = newState;
			NewGraphicalState();
		}

		/// <summary>
		/// Any mouse button starts the press and the auto-click delay; StartAutoClickTimer does
		/// nothing while auto-click is off.
		/// </summary>
		private void ImageButton_MouseDown(object sender, MouseEventArgs e)
		{
			_autoClicking = false;
			SetMouseButtonReleased(false);
			_continueAutoClicking = true;
			StartAutoClickTimer(AutoClickDelay);
		}

		private void ImageButton_MouseMove(object sender, MouseEventArgs e)
		{
			Rectangle R = this.Bounds;
			// Bounds is in parent coordinates; offsetting by minus Location gives
			// (0,0,Width,Height) in client coordinates, as e.X and e.Y are. For a button at
			// (100,50) sized 80x40, point (85,10) falls outside.
			R.Offset(-Location.X, -Location.Y);
			bool oldState = m_mouseOver;
			m_mouseOver = R.Contains(new Point(e.X, e.Y));
			if (m_mouseOver != oldState)
				NewGraphicalState();
		}

		private void ImageButton_EnabledChanged(object sender, EventArgs e)
		{
			// Disabling clears the press, so re-enabling does not show the down image.
			if (!Enabled)
				m_mouseButtonReleased = true;
			NewGraphicalState();
		}

		private void ImageButton_Click(object sender, EventArgs e)
		{
			LoggingHelper.WritePerfLogEntry("btn", String.IsNullOrEmpty(TextDatabaseKey) ? Name : TextDatabaseKey);

			// With SecureLogging the info log leaves out Name and TextDatabaseKey.
			if (SecureLogging)
			{
				_log.LogInfo("button click: SECURE " + " - " + DatabaseKey);
			}
			else if (TextDatabaseKey == null)
			{
				_log.LogInfo("button click: " + Name + " - " + DatabaseKey);	
			}
			else
			{
				_log.LogInfo("button click: " + Name + " - " + DatabaseKey + Environment.NewLine + "text key = " + TextDatabaseKey);
			}			

			SetMouseButtonReleased(true);
		}

		private void imageProvider_ImageChanged(object sender, EventArgs e)
		{
			RefreshBackground();
		}


		public EventHandler UnderlyingImageChangedHandler
		{
			get
			{
				// A new delegate is returned on each get; delegates on the same method and target
				// compare equal, so removing a freshly fetched one still unsubscribes.
				return new EventHandler(imageProvider_ImageChanged);
			}
		}



		private void _autoClickTimer_Tick(object sender, EventArgs e)
		{
			_autoClicking = true;
			// Stopping first keeps the timer from firing again while AutoClick handlers run. With
			// a delay of 500 and a rate of 1.0, the first AutoClick comes 500 ms after the press
			// and then one every 1000 ms.
			StopAutoClickTimer();
			if ((AutoClick != null) && Enabled)
			{
				_log.LogInfo("button auto-click: " + (SecureLogging ? "SECURE " : Name) + " - " + DatabaseKey);
				AutoClick(this, null);
			}
			// Rescheduling stops once a leave clears _continueAutoClicking or the button is
			// disabled; a mouse up stops the timer directly.
			if (Enabled && _continueAutoClicking)
			{
				StartAutoClickTimer(AutoClickInterval);
			}
		}

		/// <summary>
		/// Set on mouse down and cleared on Leave and MouseLeave.
		/// </summary>
		private bool _continueAutoClicking;



		private void ImageButton_Leave(object sender, EventArgs e)
		{
			_continueAutoClicking = false;
			StopAutoClickTimer();
			SetMouseButtonReleased(true);

		}

		private void StartAutoClickTimer(int interval)
		{
			if (_autoClickTimer == null)
			{
				// ignore click
				return;
			}

			// Removing before adding keeps exactly one Tick subscription, however often the timer
			// is started.
			_autoClickTimer.Tick -= new EventHandler(_autoClickTimer_Tick);
			_autoClickTimer.Tick += new EventHandler(_autoClickTimer_Tick);
			_autoClickTimer.Interval = interval;
			_autoClickTimer.Enabled = true;
		}

		private void StopAutoClickTimer()
		{
			if (_autoClickTimer == null)
			{
				// ignore click
				return;
			}

			_autoClickTimer.Tick -= new EventHandler(_autoClickTimer_Tick);
			_autoClickTimer.Enabled = false;
			_autoClickTimer.Interval = 99 * 1000;
		}

		private int AutoClickInterval
		{
			get
			{
				// The result is 1 / rate seconds in milliseconds, truncated: 2.5 per second gives
				// 400, and 3 per second gives 333.
				return (int)((1.0F / AutoClicksPerSecond) * 1000.0F);
			}
		}

		private void ImageButton_LocationChanged(object sender, System.EventArgs e)
		{
			// Runs alongside OnLocationChanged; both drop the capture.
			DisposeImage(ref m_background);
			Invalidate(); //Forces button to repaint itself.
		}

		private void ImageButton_SizeChanged(object sender, System.EventArgs e)
		{
			DisposeImage(ref m_background);
			DisposeImage(ref m_buffer);
			Invalidate();
		}
		protected void SetButtonIDValue(string newButtonID)
		{
			// Writes base.Text directly, bypassing the overridden Text, so the identifier never
			// becomes the render text.
			base.Text = newButtonID;
		}


		#region Text implementation

		public bool StaticContentControl
		{
			get
			{
				return _staticContentButtonType;
			}
			set
			{
				// On a change the identifier is derived again: IdentifierForControl if set,
				// otherwise Name for static content or DatabaseKey for dynamic content.
				if (value != _staticContentButtonType)
				{
					_staticContentButtonType = value;
					if (_staticContentButtonType)
					{
						if (_identifierForButton != null && _identifierForButton.Length > 0)
						{
							SetButtonIDValue(_identifierForButton);
						}
						else
						{
							SetButtonIDValue(Name);
						}
					}
					else
					{
						if (_identifierForButton != null && _identifierForButton.Length > 0)
						{
							SetButtonIDValue(_identifierForButton);
						}
						else
						{
							this.SetButtonIDValue(this.DatabaseKey);
						}
					}
				}
			}
		}

		public string IdentifierForControl
		{
			get
			{
				return _identifierForButton;
			}
			set
			{
				_identifierForButton = value;
				// A non-empty value overrides the identifier; clearing it falls back to Name or
				// DatabaseKey, depending on StaticContentControl.
				if (value != null && value.Length > 0)
				{
					SetButtonIDValue(value);
				}
				else
				{
					if (_staticContentButtonType)
					{
						SetButtonIDValue(Name);
					}
					else
					{
						SetButtonIDValue(DatabaseKey);
					}
				}
			}
		}

		public string TextDatabaseKey
		{
			get { return _textDatabaseKey; }
			set
			{
				_textDatabaseKey = value;
				// Drops the cached TextLoaded value along with the old key.
				TextLoaded = null;
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control[] OverlappedPeers
		{
			get { return _overlappedPeers; }
			set { _overlappedPeers = value; }
		}

		public TextCategory TextFontCategory
		{
			get
			{
				return _textFontCategory;
			}
			set
			{
				_textFontCategory = value;
				
				// Asks GuiUtils to load the font for the new category before repainting.
				GuiUtils.LoadTextFont(this);
				Invalidate();
			}
		}

		/// <summary>
		/// Alias of TextFontCategory; both read and write the same field.
		/// </summary>
		public TextCategory FontCategory
		{
			get { return TextFontCategory; }
			set { TextFontCategory = value; }
		}

		/// <summary>
		/// Virtual hook that Text and the text style setters call; the base version only repaints.
		/// </summary>
		protected virtual void TextPropertyChanged()
		{
			Invalidate();
		}
		public int TextOpacity
		{
			get { return _textOpacity; }
			set
			{
				_textOpacity = value;
				TextPropertyChanged();
			}
		}

		public StringTrimming TextTrimming
		{
			get { return _textTrimming; }
			set
			{
				_textTrimming = value;
				TextPropertyChanged();
			}
		}

		/// <summary>
		/// Alias of TextTrimming.
		/// </summary>
		public StringTrimming Trimming
		{
			get { return TextTrimming; }
			set { TextTrimming = value; }
		}


		public bool TextUseParentText
		{
			get { return _textUseParentText; }
			set
			{
				_textUseParentText = value;
				TextPropertyChanged();
			}
		}

		public int TextMargin
		{
			get { return _textMargin; }
			set
			{
				_textMargin = value;
				TextPropertyChanged();
			}
		}

		public bool TextAlignLocked
		{
			get { return _textAlignLocked; }
			set
			{
				_textAlignLocked = value;
				TextPropertyChanged();
			}
		}

		public string TextColorKey
		{
			get { return _textColorKey; }
			set
			{
				_textColorKey = value;
				TextPropertyChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLangLoaded
		{
			get { return _textLangLoaded; }
			set { _textLangLoaded = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLoaded
		{
			get { return _textLoaded; }
			set { _textLoaded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font TextFont
		{
			get { return _textFont; }
			// Whatever font is assigned here is disposed by this control's Dispose.
			set { _textFont = value; }
		}

		#endregion
	}
}
