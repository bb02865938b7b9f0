/*
 * Plays a slide show described by an ISlideShowController inside a WinForms control, painting an
 * off-screen bitmap rather than drawing slides directly. StartSlideShow prepares a base image and
 * tells the controller which show and slide to use. ShowSlide then composes the slide's images and
 * text onto a copy of that base or of a cached image, starts any slide audio, and either cuts or
 * fades to the result. When a slide is fully shown, _nextSlideTimer or the end of its audio asks
 * the controller for the next slide, which can be a slide id, "STOP" or "LOOP". Mouse clicks on
 * the controller's fractional hot-spot rectangles raise HotSpotTouched.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Media;
using System.Threading;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// All slide content, layout, timing and transitions come from the controller. Rectangles it
	/// supplies are fractions of the control's Width and Height, not pixels.
	/// </summary>
	public sealed class SlideShowControl : UserControl
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// While this is null, StartSlideShow returns without doing anything. Assigning it through
		/// the property always stops a running show first.
		/// </summary>
		private ISlideShowController _controller = null;

		/// <summary>
		/// Fade progress for the current slide. ShowSlide resets it to 0, and each FadeToNextSlide
		/// step adds _fadeIncrement until it reaches 1.
		/// </summary>
		private float _currentFade;
		/// <summary>
		/// The bitmap OnPaint draws. When it is null, the captured background or the back colour is
		/// painted instead.
		/// </summary>
		private Image _currentImage;
		/// <summary>
		/// The fully drawn next slide. It is blended into _currentImage and then becomes
		/// _currentImage in CutToNextSlide.
		/// </summary>
		private Image _composedNextImage;
		/// <summary>
		/// Copy of the last slide the controller marked as a cache point. Slides flagged "from
		/// cache point" are composed on top of it instead of on the current image.
		/// </summary>
		private Image _cachePoint;
		private bool _audioPlaying;
		private bool _slideWaitingForAudio;

		private bool _useCapturedBackground;
		private Image _backgroundImage;

		private const byte DEFAULT_CHARSET = 1; //for fonts. Needed for some languages (Hrvatski)

		private System.Windows.Forms.Timer _nextSlideTimer = new System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer _fadeTimer = new System.Windows.Forms.Timer();
		private float _fadeIncrement = .3f;

		/// <summary>
		/// Locked around painting and around every replacement of _currentImage and
		/// _composedNextImage.
		/// </summary>
		private string _currentImageLock = "imageLock";

		/// <summary>
		/// Starts true. ShowSlide sets it false, and RaiseStopped sets it true again.
		/// </summary>
		private bool _stopped = true;

		private bool _shrinkTextToFit = true; // If true, text with be shrunk to fit with no word wrapping

		public SlideShowControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing=true)
		{
			if (disposing)
			{
				// Must run before the timers are disposed, because StopSlideShow stops them and
				// removes their handlers.
				StopSlideShow();
				if (_nextSlideTimer != null)
				{
					_nextSlideTimer.Tick -= new EventHandler(_nextSlideTimer_Tick);
					_nextSlideTimer.Stop();
					_nextSlideTimer.Dispose();
					_nextSlideTimer = null;
				}
				if (_fadeTimer != null)
				{
					_fadeTimer.Tick -= new EventHandler(_fadeTimer_Tick);
					_fadeTimer.Stop();
					_fadeTimer.Dispose();
					_fadeTimer = null;
				}
				if (_backgroundImage != null)
				{
					_backgroundImage.Dispose();
					_backgroundImage = null;
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// SlideShowControl
			// 
			this.Name = "SlideShowControl";
			this.Size = new System.Drawing.Size(400, 282);
		}
		#endregion

		/// <summary>
		/// OnPaint calls base.OnPaintBackground itself when there is no image, so the back colour
		/// is painted only in that case.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Prevent base class from filling control with background color
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			lock (_currentImageLock)
			{
				// Drawn unscaled at the origin, because the bitmap is created at the control's
				// size.
				if (_currentImage != null) {
					e.Graphics.DrawImage(_currentImage, 0, 0);

					if (_controller is ISlideShowController3 && ((ISlideShowController3)_controller).DrawHotSpotRect) {
						// Draw a rectangle around the play movie hot spot if required
						RectangleF r = ((ISlideShowController3)_controller).CurrentSlideHotSpotRect;
						RectangleF t = ((ISlideShowController3)_controller).CurrentSlideHotSpotTextRect;
						Image launchImage = ((ISlideShowController3)_controller).CurrentHotSpotImage;
						string scText = ((ISlideShowController3)_controller).CurrentHotSpotText;
						// The hot-spot text is drawn only when an image is present as well.
						// Rectangles are scaled by the control size: r = (0.5, 0.5, 0.25, 0.1) on
						// a 400x282 control gives (200, 141, 100, 28.2).
						if (scText != null && launchImage != null) {
							Brush txtBrush = new SolidBrush(((ISlideShowController3)_controller).LaunchTextColor);
							Font txtFont = new Font(FontFamily.GenericSerif, 10, FontStyle.Bold, GraphicsUnit.Pixel);
							e.Graphics.DrawString(scText, txtFont, txtBrush, new RectangleF(t.X * Width, t.Y * Height, t.Width * Width, t.Height * Height));
							txtBrush.Dispose();
							txtFont.Dispose();
						}
						if (launchImage != null) {
							e.Graphics.DrawImage(launchImage, r.X * Width, r.Y * Height, r.Width * Width, r.Height * Height);
						}
					}
				}
				else
				{
					if (_useCapturedBackground)
					{
						e.Graphics.DrawImage(CapturedBackgroundImage, 0, 0);
					}
					else
					{
						base.OnPaintBackground(e);
					}
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Clicks while stopped, or with no controller, go straight to the base handler.
			if (_stopped || _controller == null)
			{
				base.OnMouseDown(e);
			}
			else
			{
				int numHotSpots = _controller.CurrentSlideNumberOfHotSpots;
				// Hot spots are tested in index order, and the first one containing the point
				// raises HotSpotTouched and swallows the click. For example, (0.1, 0.2, 0.3, 0.4)
				// on a 400x282 control truncates to Rectangle(40, 56, 120, 112).
				for (int hs = 0; hs < numHotSpots; hs++)
				{
					RectangleF hotSpotRect = _controller.GetCurrentSlideHotSpotRect(hs);
					Rectangle hotSpotRectPixels = new Rectangle((int)(hotSpotRect.X * Width), (int)(hotSpotRect.Y * Height),
						(int)(hotSpotRect.Width * Width), (int)(hotSpotRect.Height * Height));
					if (hotSpotRectPixels.Contains(new Point(e.X, e.Y)))
					{
						RaiseHotSpotTouched(_controller.GetCurrentSlideHotSpotName(hs));
						return;
					}
				}
				base.OnMouseDown(e);
			}
		}

		public event SlideShowEventHandler SlideChanged;

		public event SlideShowEventHandler Stopped;

		public event SlideShowEventHandler HotSpotTouched;

		public ISlideShowController SlideShowController
		{
			get
			{
				return _controller;
			}
			set
			{
				// Stopping before the swap means no timer or fade keeps running against the old
				// controller.
				StopSlideShow();
				_controller = value;
			}
		}

		public void StartSlideShow(string slideShowName)
		{
			if (SlideShowController == null)
			{
				return;
			}
			
			if (!_stopped)
			{
				StopSlideShow();
			}
			lock (_currentImageLock)
			{
                // The clone keeps the cached _backgroundImage from being disposed later, when
                // _currentImage is replaced.
                if (_useCapturedBackground)
				{
					if (_currentImage != null)
                        _currentImage.Dispose();
					_currentImage = (Image)CapturedBackgroundImage.Clone();
				}
				else
				{
					// Nuke the background so it will not be seen for fade
					if (_currentImage != null)
						_currentImage.Dispose();
					// Clearing the field first makes GetCurrentImage allocate a new bitmap instead
					// of returning the disposed one.
					_currentImage = null;
					_currentImage = GetCurrentImage();

					// Filling the new bitmap with BackColor makes the first slide's fade start
					// from a plain colour.
					Graphics myGraphics = Graphics.FromImage(_currentImage);
					Brush myBrush = new SolidBrush(this.BackColor);
					myGraphics.FillRectangle(myBrush, 0, 0, this.Width, this.Height);
					myGraphics.Dispose();
					myBrush.Dispose();
				}
			}
            // Get everything ready to run slide show
			SlideShowController.CurrentSlideShow = slideShowName;

			string slide = SlideShowController.CurrentSlideShowFirstSlide;
			SetControllerCurrentSlide(slide);

			// base currentImage is now different so start looking at the slide
			ShowSlide();
		}

        public void StopSlideShow()
        {
            StopSlideShow(false);
        }
		/// <summary>
		/// Does nothing unless a show is playing. The optional fade runs while _currentImage still
		/// holds the last slide, so it blends away from what is on screen.
		/// </summary>
		public void StopSlideShow(bool fadeToBackColor)
		{
			if (!Playing)
			{
				return;
			}

			if (_audioPlaying)
				AudioHelper.ActiveAudiosStopAll();

            if (fadeToBackColor)
                FadeToBackground(this.BackColor);

			lock (_currentImageLock)
			{
				if (_currentImage != null)
                    _currentImage.Dispose();
				_currentImage = null;

                // Both timers are stopped and their handlers removed, so no pending tick can
                // advance a stopped show.
                _fadeTimer.Stop();
                _fadeTimer.Tick -= new EventHandler(_fadeTimer_Tick);

                _nextSlideTimer.Stop();
                _nextSlideTimer.Tick -= new EventHandler(_nextSlideTimer_Tick);
            }
            // RaiseStopped sets _stopped only after the Stopped handlers run, so Playing is still
            // true inside those handlers.
            RaiseStopped();

			this.Invalidate();
		}

		public bool Playing
		{
			get
			{
				return !_stopped;
			}
		}

		public bool UseCapturedBackground
		{
			get
			{
				return _useCapturedBackground;
			}
			set
			{
                _useCapturedBackground = value;
                // Turning the option off discards the captured image, so turning it on again
                // captures a fresh one.
                if (!value && (_backgroundImage != null))
				{
					_backgroundImage.Dispose();
					_backgroundImage = null;
				}
				this.Invalidate();
			}

		}

		/// <summary>
		/// Get/set a value that determines if the text should be shrunk to exactly fit in the bounding rectangle (no word wrapping occurs)
		/// </summary>
		public bool ShrinkTextToFit
		{
			get
			{
				return _shrinkTextToFit;
			}
			set
			{
				_shrinkTextToFit = value;
			}
		}
		#region Private Methods

		/// <summary>
		/// The controller is updated before SlideChanged is raised, so handlers that query it see
		/// the new slide.
		/// </summary>
		private void SetControllerCurrentSlide(string slideID)
		{
			SlideShowController.CurrentSlide = slideID;
			RaiseSlideChanged(slideID);
		}

		/// <summary>
		/// Builds the target image from a clone of the current image, either the captured
		/// background or a fill of fadeColor. It then blends that target in three times at opacity
		/// 0.3, leaving 0.7^3 ≈ 0.34 of the old image. Each step is padded to at least 100 ms with
		/// Thread.Sleep, which blocks the calling thread: a 30 ms step sleeps 70 ms.
		/// </summary>
		private void FadeToBackground(Color fadeColor)
		{
			//Create the background slide
			_composedNextImage = (Image)GetCurrentImage().Clone();
			Graphics myGraphics = Graphics.FromImage(_composedNextImage);
			if (_useCapturedBackground)
			{
				myGraphics.DrawImage(CapturedBackgroundImage, 0, 0);
			}
			else
			{
				Brush myBrush = new SolidBrush(fadeColor);
				myGraphics.FillRectangle(myBrush, 0, 0, this.Width, this.Height);
				myBrush.Dispose();
			}
			myGraphics.Dispose();
			
			// Do it 3 times to intensify the effect
			for (int i = 0; i < 3; i++)
			{
				int start = Environment.TickCount;
				DrawNextSlide(0.3f);
				int time = Environment.TickCount - start;
				const int minimumIterationTime = 100;
				if (time <= minimumIterationTime)
				{
					Thread.Sleep(minimumIterationTime - time);
				}
			}
		}

		private void ShowSlide()
		{
			// Set first so that Playing is true from this point, including for the stop checks in
			// CutToNextSlide and SlideAudioStopped.
			_stopped = false;

			ComposeNextSlide(SlideShowController.CurrentSlideIsCachePoint, SlideShowController.CurrentSlideFromCachePoint);

			StartSlideAudio();
			_slideWaitingForAudio = SlideShowController.CurrentSlideWaitsForAudio;

			// Only "fade" reads a fade increment. Any other value, including "cut", cuts straight
			// to the slide.
			switch (SlideShowController.CurrentSlideTransition)
			{
				case "cut":
					CutToNextSlide();
					break;
				case "fade":
					_currentFade = 0;
					_fadeIncrement = SlideShowController.CurrentSlideFadeIncrement;
					FadeToNextSlide();
					break;
				default:
					CutToNextSlide();
					break;
			}
		}

		private void StartSlideAudio()
		{
			if (!SlideShowController.CurrentSlideStartsAudio)
			{
				return;
			}
			string filename = SlideShowController.CurrentSlideAudioFileName;
			// PlayAudio returns the clip duration. Only a positive value marks audio as playing,
			// and SlideAudioStopped is called back when it ends.
			double dur = MediaSupport.Instance.PlayAudio(filename, AudioCategory.VirtualAmbientMedia, SlideAudioStopped);
			if (dur > 0)
			{
				_audioPlaying = true;
			}
            else
            {
                // No audio is playing, so the slide must not wait for it
                _slideWaitingForAudio = false;
            }
		}

		/// <summary>
		/// This may be called on another thread, so it re-posts itself to the UI thread through
		/// BeginInvoke before touching any state. If the show is running and the slide waits for
		/// audio, it advances at once by calling the timer handler directly.
		/// </summary>
		private void SlideAudioStopped(object sender, EventArgs args)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(SlideAudioStopped), new object[] { sender, args });
				return;
			}

			_audioPlaying = false;
			if (!_stopped)
			{
				if (_slideWaitingForAudio)
				{
					_nextSlideTimer_Tick(this, null);
				}
			}
		}

		/// <summary>
		/// Exceptions from subscribers are logged through the controller instead of propagating, so
		/// a failing handler cannot break slide sequencing. RaiseHotSpotTouched and RaiseStopped
		/// follow the same pattern.
		/// </summary>
		private void RaiseSlideChanged(string newSlideName)
		{
			if (SlideChanged != null)
			{
				try
				{
					SlideChanged(this, newSlideName);
				}
				catch (Exception ex)
				{
					SlideShowController.LogMessage("Client SlideChanged event handler threw an exception: " + ex.ToString());
				}
			}
		}

		private void RaiseHotSpotTouched(string hotSpotName)
		{
			if (HotSpotTouched != null)
			{
				try
				{
					HotSpotTouched(this, hotSpotName);
				}
				catch (Exception ex)
				{
					SlideShowController.LogMessage("Client HotSpotTouched event handler threw an exception: " + ex.ToString());
				}
			}
		}

		private void RaiseStopped()
		{
			if (Stopped != null)
			{
				try
				{
					Stopped(this, null);
				}
				catch (Exception ex)
				{
					SlideShowController.LogMessage("Client Stopped event handler threw an exception: " + ex.ToString());
				}
			}
			_stopped = true;

		}

		private void CutToNextSlide()
		{
			// A full-opacity draw shows the composed slide. The composed bitmap then replaces
			// _currentImage, so the next slide composes on top of it.
			DrawNextSlide(1);
			lock (_currentImageLock)
			{
				if (_currentImage != null)
                    _currentImage.Dispose();
				_currentImage = _composedNextImage;
				_composedNextImage = null;
			}
            if (_stopped) //do nothing if stopped in the drawnextslide event handlers
			{
				return;
			}

			// The timer is armed unless the slide waits for audio that is actually playing. In
			// that case SlideAudioStopped advances the show instead.
			if ((!SlideShowController.CurrentSlideWaitsForAudio || !_audioPlaying))
			{
				int duration = SlideShowController.CurrentSlideDuration;
				// Timer intervals are in milliseconds and must be positive, so a duration of 0 or
				// less becomes 1 ms.
				if (duration < 1)
				{
					duration = 1;
				}
				_nextSlideTimer.Interval = duration;
				// Removing the handler before adding it keeps exactly one subscription, however
				// often this runs.
				_nextSlideTimer.Tick -= new EventHandler(_nextSlideTimer_Tick);
				_nextSlideTimer.Tick += new EventHandler(_nextSlideTimer_Tick);
				_nextSlideTimer.Start();
			}
		}

		private void ComposeNextSlide(bool isCachePoint, bool fromCachePoint)
		{
			lock (_currentImageLock)
			{
				Image sourceImage;
				// The source is the cache point when requested and available. Otherwise it is the
				// current image, or a new blank bitmap if there is none. The source is cloned so
				// it stays unchanged.
				if (fromCachePoint && _cachePoint != null)
				{
					sourceImage = _cachePoint;
				}
				else
				{
					if (_currentImage == null)
					{
						_currentImage = GetCurrentImage();
					}
					sourceImage = _currentImage;
				}
				if (_composedNextImage != null)
				{
					_composedNextImage.Dispose();
				}
				_composedNextImage = (Image)sourceImage.Clone();

				Graphics myGraphics = Graphics.FromImage(_composedNextImage);

				//Draw Images
				for (int i = 0; i < SlideShowController.CurrentSlideNumberOfImages; i++)
				{
					GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
					RectangleF destRectF = SlideShowController.GetCurrentSlideImageRect(i);
					Rectangle destRect = new Rectangle();
					destRect.X = (int)(Width * destRectF.X);
					destRect.Y = (int)(Height * destRectF.Y);
					destRect.Width = (int)(Width * destRectF.Width);
					destRect.Height = (int)(Height * destRectF.Height);
					Image image = SlideShowController.GetCurrentSlideImage(i);

					Rectangle sourceRect = new Rectangle();
					RectangleF sourceRectF;
					// Source rectangles are fractions of the image itself. Controllers without
					// ISlideShowController2 use the whole image. For example, (0.5, 0, 0.5, 1) on
					// an 800x600 image gives (400, 0, 400, 600).
					if (SlideShowController is ISlideShowController2)
					{
						sourceRectF = ((ISlideShowController2)SlideShowController).GetCurrentSlideImageSourceRect(i);
					}
					else
					{
						sourceRectF = new RectangleF(0, 0, 1, 1);
					}
					sourceRect.X = (int)(image.Width * sourceRectF.X);
					sourceRect.Y = (int)(image.Height * sourceRectF.Y);
					sourceRect.Width = (int)(image.Width * sourceRectF.Width);
					sourceRect.Height = (int)(image.Height * sourceRectF.Height);
					myGraphics.DrawImage(image, destRect, sourceRect, graphicsUnit);
					// Each image is handed back to the controller after it is drawn.
					SlideShowController.DoneWithSlideImage(image);
				}

				// Do Text
				for (int i = 0; i < SlideShowController.CurrentSlideNumberOfTexts; i++)
				{
					RectangleF destRectF = SlideShowController.GetCurrentSlideTextRect(i);
					Rectangle destRect = new Rectangle();
					destRect.X = (int)(Width * destRectF.X);
					destRect.Y = (int)(Height * destRectF.Y);
					destRect.Width = (int)(Width * destRectF.Width);
					destRect.Height = (int)(Height * destRectF.Height);
					Font font = SlideShowController.GetCurrentSlideTextFont(i);
					Font odasFont = null;

					string scText = SlideShowController.GetCurrentSlideText(i);
					// Turns the two-character sequence backslash-n in slide text into real line
					// breaks.
					scText = scText.Replace("\\n", Environment.NewLine);

					// Repeatedly measures the text with the current font. The font shrinks by 0.05
					// points while the text is taller than destRect, or while any single word,
					// measured in a 1024x1024 area, is wider than the measured text block. A 12 pt
					// font tries 11.95, then 11.90, and so on.
					if (_shrinkTextToFit)
					{
						bool done = false;
						while (!done)
						{
							// Find the width and height of the font rendering
							SizeF strSize = GuiUtils.MeasureText(myGraphics, scText, 0, destRect, StringTrimming.Word, false, ContentAlignment.TopLeft, "default", this.ForeColor, 255, (odasFont != null) ? odasFont : font, this.Font);
							if (strSize.Height <= destRect.Height)
							{
								done = true;

								// Check for individual words not fitting horizontally
								Rectangle fullSizeSourceRect = new Rectangle(0, 0, 1024, 1024);
								string[] words = scText.Split(new char[] { ' ', '\n' });
								for (int index = 0; index < words.Length && done; index++)
								{
									SizeF wordSize = GuiUtils.MeasureText(myGraphics, words[index], 0, fullSizeSourceRect, StringTrimming.Word, false, ContentAlignment.TopLeft, "default", this.ForeColor, 255, (odasFont != null) ? odasFont : font, this.Font);
									if (wordSize.Width > strSize.Width)
									{
										done = false;
									}
								}
							}
							if (!done)
							{
								Font f = null;
								if (odasFont != null)
								{
									f = odasFont;
								}
								else
								{
									f = font;
								}

								if (f.Size > 0.05)		//Seems to be a valid font size limit
								{
									if (odasFont == null)
									{
										// Shrunk fonts are always new objects, and each earlier
										// one is disposed. The controller's font is never altered
										// and is returned through DoneWithTextFont.
										odasFont = new Font(font.FontFamily, font.Size - 0.05f, font.Style, GraphicsUnit.Point, DEFAULT_CHARSET);
									}
									else
									{
										Font oldOdasFont = odasFont;
										odasFont = new Font(oldOdasFont.FontFamily, oldOdasFont.Size - 0.05f, oldOdasFont.Style, GraphicsUnit.Point, DEFAULT_CHARSET);
										oldOdasFont.Dispose();
									}
								}
								else
								{
									// Below the size limit the loop ends with the text as it
									// stands, so it always terminates.
									done = true;
								}
							}
						}
					}

					// Draw the text to the screen
					GuiUtils.DrawText(myGraphics, scText, 0, destRect, StringTrimming.Word, false, SlideShowController.GetCurrentSlideTextAlign(i), "-control!color-", SlideShowController.GetCurrentSlideTextColor(i), SlideShowController.GetCurrentSlideTextOpacity(i), (odasFont != null) ? odasFont : font, this.Font);
					SlideShowController.DoneWithTextFont(font);
					if (odasFont != null)
					{
						odasFont.Dispose();
					}
				}
				myGraphics.Dispose();
				// Copied after all images and text are drawn, so the cache point holds the
				// finished slide.
				if (isCachePoint)
				{
					if (_cachePoint != null)
					{
						_cachePoint.Dispose();
					}
					_cachePoint = (Image)_composedNextImage.Clone();
				}
			}
		}

		private void DrawNextSlide(float opacity)
		{
			// Update flushes pending paints before the bitmap is changed.
			this.Update();
			lock (_currentImageLock)
			{
				// This reuses the existing bitmap, or makes a blank one if there is none.
				_currentImage = GetCurrentImage();

				Graphics myGraphics = Graphics.FromImage(_currentImage);
				//Draw Images
				float[][] matrixItems = {
                          new float[] {1, 0, 0, 0, 0},
                          new float[] {0, 1, 0, 0, 0},
                          new float[] {0, 0, 1, 0, 0},
                          new float[] {0, 0, 0, opacity, 0}, 
                          new float[] {0, 0, 0, 0, 1}};

				// The matrix scales only alpha. An opacity of 0.3 gives roughly 0.3 of the next
				// slide and 0.7 of the current pixels, for opaque images.
				ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
				using (ImageAttributes imageAtt = new ImageAttributes())
				{
					imageAtt.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
					Rectangle destRect = new Rectangle(0, 0, this.Width, this.Height);
					myGraphics.DrawImage(_composedNextImage, destRect, 0, 0, _composedNextImage.Width, _composedNextImage.Height, graphicsUnit, imageAtt);
				}
				myGraphics.Dispose();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Each step blends at _fadeIncrement itself, not at the accumulated total, so repeated
		/// blends converge on the next slide. With 0.3, steps run at totals 0.3, 0.6 and 0.9, and
		/// 1.2 triggers the final cut.
		/// </summary>
		private void FadeToNextSlide()
		{
			_currentFade += _fadeIncrement;
			if (_currentFade >= 1)
			{
				CutToNextSlide();
			}
			else
			{
				int t = Environment.TickCount;
				DrawNextSlide(_fadeIncrement);
				int d = Environment.TickCount - t;
				const int minimumIterationTime = 100;

				// A step slower than 100 ms goes straight to the next step. Otherwise the timer
				// waits out the rest: 40 ms of work sets a 60 ms interval.
				if (d > minimumIterationTime)
				{
					FadeToNextSlide();
				}
				else
				{
					_fadeTimer.Interval = Math.Max(1, minimumIterationTime - d);
					_fadeTimer.Tick -= new EventHandler(_fadeTimer_Tick);
					_fadeTimer.Tick += new EventHandler(_fadeTimer_Tick);
					_fadeTimer.Start();
				}
			}
		}

		private Image GetCurrentImage()
		{
			if (_currentImage != null)
			{
				return _currentImage;
			}
			else
			{
				// The new bitmap takes the control's current size.
				return new Bitmap(this.Width, this.Height);
			}
		}

		private Image CapturedBackgroundImage
		{
			get
			{
				if (_backgroundImage != null)
				{
					return _backgroundImage;
				}
				else
				{
                    // The background is captured once and reused until UseCapturedBackground is
                    // switched off or the control is disposed.
                    _backgroundImage = GuiUtils.GetBackground(this, true);
                    return _backgroundImage;
                }

			}
		}

		#endregion

		#region Event Handlers

		private void _nextSlideTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped and unhooked first, so each slide advances only once per
			// arming.
			_nextSlideTimer.Stop();
            _nextSlideTimer.Tick -= new EventHandler(_nextSlideTimer_Tick);
            string nextSlide = SlideShowController.CurrentSlideNextSlide;
			// "STOP" and "LOOP" are special values. LOOP restarts at the show's first slide, and
			// any other value is treated as a slide id.
			if (nextSlide.Equals("STOP"))
			{
				StopSlideShow();
			}
			else if (nextSlide.Equals("LOOP"))
			{
				nextSlide = SlideShowController.CurrentSlideShowFirstSlide;
				SetControllerCurrentSlide(nextSlide);
				ShowSlide();
			}
			else
			{
				SetControllerCurrentSlide(nextSlide);
				ShowSlide();
			}
		}

		private void _fadeTimer_Tick(object sender, EventArgs e)
		{
			// Each fade tick fires once and then continues the fade, which re-arms the timer if
			// more steps remain.
			_fadeTimer.Stop();
            _fadeTimer.Tick -= new EventHandler(_fadeTimer_Tick);
            
            FadeToNextSlide();
		}

		#endregion
	}
}
