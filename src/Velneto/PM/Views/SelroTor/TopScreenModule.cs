/*
 * Drives a slide show from the JPG files in one folder. Setting CurrentSlideShow lists the files
 * and rewinds to slide 0, and CurrentSlide picks an index. The image, duration and next-slide
 * getters then read from that list, cycling back to the start. Each slide has one image, no texts
 * and a cut transition. The hot-spot name, rectangle, image, text and colour are held in settable
 * properties shared by every slide.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Gui.WinForm;
using ObjImage = System.Drawing.Image;
using Win = System.Windows.Forms;
using M = Velneto.RetailPlatform.Media.MediaSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.SelroTor
{
	public class TopScreenSlideShowController : ISlideShowController3, ISlideShowController2, ISlideShowController
	{
		private int _numHotSpots;
		/// <summary>
		/// Starts as the unit rectangle, so hot-spot rect calls return 0,0,1,1 until
		/// CurrentSlideHotSpotRect is set.
		/// </summary>
		private RectangleF _rectForApplicationBtn = new RectangleF(0, 0, 1, 1);
		private RectangleF _rectForAppText;
		private bool _drawHotSpotRect;
		private Color _launchTextColor = Color.Black;
		private Image _hotSpotImage;
		private string _hotSpotText;
		private int currentSlideIndex;
		private string[] files;

		#region ISlideShowController Members

		public string CurrentSlide
		{
			set
			{
				// should be an integer
				try
				{
					// Non-numeric, empty or null input falls back to slide 0. No range check is
					// made here, so an index past the list is handled later by
					// GetCurrentSlideImage.
					currentSlideIndex = Int32.Parse(value);
				}
				catch
				{
					currentSlideIndex = 0;
				}
			}
		}

		public string CurrentSlideAudioFileName
		{
			get { throw new NotImplementedException(); }
		}

		public int CurrentSlideDuration
		{
			get 
			{
				// Reads files directly, so CurrentSlideShow must be set first. With zero or one
				// image the slide stays for 600000 ms (ten minutes); otherwise each slide shows
				// for 3 seconds.
				if(files.Length < 2)
					return 1000 * 60 * 10;
				else
					return 3000; 
			}
		}

		public float CurrentSlideFadeIncrement
		{
			get { return 0.6f; }
		}

		public bool CurrentSlideFromCachePoint
		{
			get { return false; }
		}

		public bool CurrentSlideIsCachePoint
		{
			get { return false; }
		}

		public string CurrentSlideNextSlide
		{
			get 
			{
				// Wraps to the start: with three files at index 2, next is 3, which exceeds 2, so
				// "0" is returned. With one file at index 0, the result is "0" again.
				int nextSlideIndex = currentSlideIndex + 1 ;
				if(nextSlideIndex > files.Length - 1)
					nextSlideIndex = 0 ;

				return nextSlideIndex.ToString() ; 
			}
		}

		public int CurrentSlideNumberOfHotSpots
		{
			get { return _numHotSpots; }
			set { _numHotSpots = value; }
		}

		/// <summary>
		/// This is a second name for the same _numHotSpots value as CurrentSlideNumberOfHotSpots,
		/// so setting either changes both.
		/// </summary>
		public int GetSetCurrentSlideNumberOfHotSpots
		{
			get 
			{ 
				return _numHotSpots; 
			}
			set 
			{ 
				_numHotSpots = value; 
			}
		}

		public int CurrentSlideNumberOfImages
		{
			get { return 1; }
		}

		public int CurrentSlideNumberOfTexts
		{
			get { return 0; }
		}

		public string CurrentSlideShow
		{
			set
			{
				// Replaces the list and rewinds to the first slide. If GetFiles throws for a
				// missing folder, the earlier list and index stay.
				files = Directory.GetFiles(value, "*.JPG");
				currentSlideIndex = 0;
			}
		}

		public string CurrentSlideShowFirstSlide
		{
			get { return "0"; }
		}

		public bool CurrentSlideStartsAudio
		{
			get { return false; }
		}

		public string CurrentSlideTransition
		{
			get { return "cut"; }
		}

		public bool CurrentSlideWaitsForAudio
		{
			get { return false; }
		}

		/// <summary>
		/// Disposes a handed-back image, such as one from GetCurrentSlideImage, and ignores any
		/// error, including a null argument.
		/// </summary>
		public void DoneWithSlideImage(ObjImage img)
		{
			try
			{
				img.Dispose();
			}
			catch
			{}
		}

		public void DoneWithTextFont(Font font)
		{
			try
			{
				font.Dispose();
			}
			catch
			{}
		}

		public string GetCurrentSlideHotSpotName(int index)
		{
			return "ApplicationButton";
		}

		/// <summary>
		/// Ignores index and returns the shared CurrentSlideHotSpotRect.
		/// </summary>
		public RectangleF GetCurrentSlideHotSpotRect(int index)
		{
			if (this == null)
			{
				return (new RectangleF(0, 0, 1, 1));
			}
			return (CurrentSlideHotSpotRect);
		}

		public ObjImage GetCurrentSlideImage(int index)
		{
			ObjImage img = null;
			try
			{
				// Guards against a missing list or an index past its end. Unreadable files or a
				// negative index throw inside the try and leave img null.
				if (files != null && files.Length > currentSlideIndex)
				{
					img = ObjImage.FromFile(files[currentSlideIndex]);
				}
			}
			catch
			{
			}

			// did we succeed?
			if (img == null)
			{
				// Falls back to a blank 300 by 300 bitmap, so callers get an image even when
				// loading fails.
				img = new Bitmap(300, 300);
			}

			// return new image
			return img;
		}

        public RectangleF GetCurrentSlideImageRect(int index)
		{
			return new RectangleF(0, 0, 1, 1);
		}

		public string GetCurrentSlideText(int index)
		{
			throw new NotImplementedException();
		}

		public ContentAlignment GetCurrentSlideTextAlign(int index)
		{
			throw new NotImplementedException();
		}

		public Color GetCurrentSlideTextColor(int index)
		{
			throw new NotImplementedException();
		}

		public Font GetCurrentSlideTextFont(int index)
		{
			throw new NotImplementedException();
		}

		public int GetCurrentSlideTextOpacity(int index)
		{
			throw new NotImplementedException();
		}

		public RectangleF GetCurrentSlideTextRect(int index)
		{
			throw new NotImplementedException();
		}

		public void LogMessage(string message)
		{
			// A new helper is created for each message under the TopScreenSlideShow name.
			LoggingHelper log = new LoggingHelper("TopScreenSlideShow");
			log.LogInfo(message);
		}

		#endregion

		#region ISlideShowController3 Members

		public RectangleF GetCurrentSlideImageSourceRect(int index)
		{
			return new RectangleF(0, 0, 1, 1);
		}

		#endregion

		#region ISlideShowController2 Members

		public int NumberOfCurrentSlides
		{
			get 
			{
				// Stays zero until CurrentSlideShow has been set.
				if(files == null)
					return 0;
				return files.Length;
			}
		}

		#endregion

		public Image CurrentHotSpotImage
		{
			get { return _hotSpotImage; }
			set { _hotSpotImage = value; }
		}

		public string CurrentHotSpotText
		{
			get { return _hotSpotText; }
			set { _hotSpotText = value; }
		}

		public RectangleF CurrentSlideHotSpotTextRect
		{
			get { return _rectForAppText; }
			set { _rectForAppText = value; }
		}

		public bool DrawHotSpotRect
		{
			get { return _drawHotSpotRect; }
			set { _drawHotSpotRect = value; }
		}

		public RectangleF CurrentSlideHotSpotRect
		{
			get { return _rectForApplicationBtn; }
			set { _rectForApplicationBtn = value; }
		}

		public Color LaunchTextColor
		{
			get { return _launchTextColor; }
			set { _launchTextColor = value; }
		}
	}
}
