/*
 * Supplies slide data to the slideshow interface for a show where each slide is one image with a
 * fade transition. Setting CurrentSlideShow splits a comma-separated string into the slide
 * sequence, and setting CurrentSlide picks the current slide by name. The next-slide lookup, the
 * duration and the image loading all work from that name and that sequence. Text, hot spots, audio
 * and caching are reported as empty or off. CurrentSlideShow must be set before the first-slide,
 * next-slide or duration getters are read, because the sequence field starts as null.
 */
#region Using dierctives

using System;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
#endregion
namespace Velneto.PM.Views.MainScreen
{
    public class ZALSALIOAppSlideshowController : ISlideShowController
    {
        string[] SlideShowSequence;
        string CurrentlyShowingSlide;
        public int SlideShowRate;

        public ZALSALIOAppSlideshowController()
        {
        }

        public int CurrentSlideNumberOfTexts
        {
            get { return 0; }
        }

        public float CurrentSlideFadeIncrement
        {
            get { return 0.3f; }
        }

        public string CurrentSlideShow
        {
            set
            {
                // A null show becomes one empty-string entry, so the sequence always has at least
                // one element after this setter has run. For example, "a,b,c" gives three slides.
                if( value != null )
                    SlideShowSequence = value.Split(',');
                else
                    SlideShowSequence = new string[]{""};
            }
        }

        public string CurrentSlideAudioFileName
        {
            get { return null; }
        }

        public string CurrentSlideTransition
        {
            get { return "fade"; }
        }

        public string CurrentSlide
        {
            set
            {
                CurrentlyShowingSlide = value;
            }
        }

        public string CurrentSlideShowFirstSlide
        {
            get
            {
                if( SlideShowSequence.Length >= 0 )
                    return SlideShowSequence[0];
                return null;
            }
        }

        public string CurrentSlideNextSlide
        {
            get
            {
                // If the current name is not in the sequence, the index stays 0 and the second
                // entry is returned. If a name appears twice, the last match wins.
                int currIndex = 0;
                for( int i = 0; i < SlideShowSequence.Length; i++ )
                {
                    if( CurrentlyShowingSlide == SlideShowSequence[i] )
                        currIndex = i;
                }
                // With the sequence a,b,c and current slide "b", the index is 1 and "c" is
                // returned. With current slide "c", 2+1 >= 3, so "LOOP" is returned instead.
                if( currIndex + 1 >= SlideShowSequence.Length )
                    return "LOOP";
                return SlideShowSequence[currIndex + 1];
            }
        }

        public bool CurrentSlideStartsAudio
        {
            get { return false; }
        }

        public void LogMessage( string message )
        {
        }

        public bool CurrentSlideIsCachePoint
        {
            get { return false; }
        }

        public Image GetCurrentSlideImage( int index )
        {
            // The index is ignored, which matches CurrentSlideNumberOfImages being 1. The bitmap
            // is looked up by the current slide's name.
            return MediaSupport.Instance.GetBitmap( CurrentlyShowingSlide );
        }

        public Font GetCurrentSlideTextFont( int index )
        {
            return null;
        }

        public bool CurrentSlideWaitsForAudio
        {
            get { return false; }
        }

        public void DoneWithTextFont( Font font )
        {
        }

        public RectangleF GetCurrentSlideTextRect( int index )
        {
            return new RectangleF();
        }

        public string GetCurrentSlideText( int index )
        {
            return null;
        }

        public int CurrentSlideNumberOfHotSpots
        {
            get { return 0; }
        }

        public System.Drawing.Color GetCurrentSlideTextColor( int index )
        {
            return new Color();
        }

        public int CurrentSlideNumberOfImages
        {
            get { return 1; }
        }

        public string GetCurrentSlideHotSpotName( int index )
        {
            return null;
        }

        public void DoneWithSlideImage( Image img )
        {
        }

        public int CurrentSlideDuration
        {
            get
            {
                // A one-slide show never advances. Otherwise SlideShowRate is used, and it stays 0
                // unless a caller assigns the public field.
                if( SlideShowSequence.Length == 1 )
                    return int.MaxValue;
                return SlideShowRate;
            }
        }

        public RectangleF GetCurrentSlideHotSpotRect( int index )
        {
            return new RectangleF();
        }

        public ContentAlignment GetCurrentSlideTextAlign( int index )
        {
            return new ContentAlignment();
        }

        public RectangleF GetCurrentSlideImageRect( int index )
        {
            return new RectangleF( 0,0,1,1 );
        }

        public bool CurrentSlideFromCachePoint
        {
            get { return false; }
        }

        public int GetCurrentSlideTextOpacity( int index )
        {
            return 0;
        }
    }
}
