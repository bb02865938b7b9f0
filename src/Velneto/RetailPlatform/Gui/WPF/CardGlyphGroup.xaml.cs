/*
 * Renders a set of image files as one group of card faces and saves it as a PNG.
 * MakeContentGroupGlyph builds one CardFace per file and adds each to a fresh CardGlyphGroup.
 * Assigning a face's Filename loads its image, picks portrait or landscape and sizes its content
 * and border rectangles. The control is then arranged to the requested size, rendered to a 96 dpi
 * bitmap and encoded to the output file. Afterwards each face drops its image and the items are
 * cleared. PropertyChanged is raised only from the Filename setter, so the other face values are
 * set before the item is added.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interaction logic for CardGlyphGroup.xaml
    /// </summary>
    /// <remarks>Since this control is intended for one-time use,
    /// various things not best practice are done in this class
    /// (like holding an image stream open instead of closing it).</remarks>
    public partial class CardGlyphGroup : ItemsControl
    {
        /// <summary>
        /// Item data for one card: the decoded image, its orientation and the rectangles around its
        /// content. PropertyChanged is raised only when Filename is assigned.
        /// </summary>
        public class CardFace : INotifyPropertyChanged, IDisposable
        {
            public CardFace()
            {
                // Default blur, which MakeContentGroupGlyph replaces with 5% of the output width.
                ItemBlurRadius = 20d;
            }
            
            /// <summary>
            /// Write-only: assigning a path loads the image, recomputes everything derived from it,
            /// then notifies for each derived property. CardType reads IsFlat, which raises no
            /// notification of its own, so IsFlat should be set first.
            /// </summary>
            public string Filename
            {
                set
                {
                    using (var stream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        Source = new BitmapImage();
                        Source.BeginInit();
                        Source.StreamSource = stream;
                        // OnLoad decodes the whole image during EndInit, so the bitmap stays
                        // usable after the using block closes the file.
                        Source.CacheOption = BitmapCacheOption.OnLoad;
                        Source.EndInit();
                    }
                    // Only a strictly taller image is portrait, so a square image counts as
                    // landscape.
                    IsPortrait = (Source.Height > Source.Width);
                    CalculateRectangles(Source.Width, Source.Height);
                    RaisePropertyChanged("IsPortrait");
                    RaisePropertyChanged("Source");
                    RaisePropertyChanged("CardType");
                    RaisePropertyChanged("BorderRectangle");
                    RaisePropertyChanged("ContentRectangle");
                }
            }
            /// <summary>
            /// The content rectangle comes from DefaultRoiCalculator, given a 130 by 130 size and
            /// the image's aspect ratio. The border is that rectangle grown 5 units on every side,
            /// e.g. 100x60 at (15,35) becomes 110x70 at (10,30).
            /// </summary>
            private void CalculateRectangles(double srcWidth, double srcHeight)
            {
                double aspectRatio = srcWidth / srcHeight;
                double x, y, width, height;
                DefaultRoiCalculator.CalculateDefaultRoi(
                    130, 130, aspectRatio,
                    out x, out y, out width, out height,
                    false, 0.5, 0.5);
                ContentRectangle = new Rect(x, y, width, height);
                var border = new Rect(x, y, width, height);
                border.Inflate(5, 5);
                BorderRectangle = border;
            }
            
            /// <summary>
            /// Joins orientation and flatness into one of four strings: Portrait, Landscape,
            /// PortraitFlat or LandscapeFlat.
            /// </summary>
            public string CardType
            {
                get
                {
                    var cardType = IsPortrait ? "Portrait" : "Landscape";
                    var flat = IsFlat ? "Flat" : "";
                    var card = String.Format("{0}{1}", cardType, flat);
                    return card;
                }
            }

            public double AdditionalTilt { get; set; }
            public double ItemBlurRadius { get; set; }
            public bool IsPortrait
            {
                get;
                private set;
            }
            public BitmapImage Source
            {
                get;
                private set;
            }
            public bool IsFlat
            {
                get;
                set;
            }
            public Rect BorderRectangle
            {
                get;
                set;
            }
            public Rect ContentRectangle
            {
                get;
                set;
            }
            public event PropertyChangedEventHandler PropertyChanged;
            private void RaisePropertyChanged(string propName)
            {
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
            }

            /// <summary>
            /// Only releases the reference to the bitmap; the file stream was already closed once
            /// the image loaded.
            /// </summary>
            public void Dispose()
            {
                Source = null;
            }
        }
        public CardGlyphGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shorthand that renders the cards as not flat.
        /// </summary>
        public static void MakeContentGroupGlyph(string outFilename,
            int width, int height, params string[] contentFileNames)
        {
            MakeContentGroupGlyph(outFilename, width, height,
                false, contentFileNames);
        }
        public static void MakeContentGroupGlyph(string outFilename,
            int width, int height, bool cardsAreFlat, params string[] contentFileNames)
        {
            var imageControl = new CardGlyphGroup();
            // The first half of the files, rounded up, tilts one way and the rest the other way.
            // With 5 files haflCeilingFileCount is 3, so files 0 to 2 get -6 and files 3 and 4 get
            // 6.
            int halfFileCount = contentFileNames.Length / 2;
            int haflCeilingFileCount = contentFileNames.Length - halfFileCount;
            int whichFile = 0;
            foreach (var fileName in contentFileNames)
            {
                var newItem = new CardFace();
                // IsFlat is set before Filename so the CardType notification raised by that setter
                // already sees it.
                newItem.IsFlat = cardsAreFlat;
                newItem.Filename = fileName;
                if (whichFile < haflCeilingFileCount)
                {
                    newItem.AdditionalTilt = 0 - 6;
                }
                else
                {
                    newItem.AdditionalTilt = 6;
                }
                // Blur scales with the output width: 400 pixels gives 20, the same as the
                // constructor default.
                newItem.ItemBlurRadius = width * 0.05;
                imageControl.Items.Add(newItem);
                whichFile++;
            }

            // Lays the control out at the requested size so that ActualWidth and ActualHeight,
            // read next, hold that size.
            imageControl.Arrange(new Rect(0, 0, width, height));

            CardFace cardFace;

            // At 96 dpi one device-independent unit is one pixel, so the PNG is width by height
            // pixels. Pbgra32 keeps transparency.
            var bitmap = new RenderTargetBitmap((int)imageControl.ActualWidth, (int)imageControl.ActualHeight,
                96, 96, PixelFormats.Pbgra32);
            bitmap.Render(imageControl);
            
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var file = File.Create(outFilename))
            {
                encoder.Save(file);
            }
            
            // Runs only after the PNG is written: each face releases its bitmap, then the items
            // are cleared.
            foreach(var item in imageControl.Items)
            {
                cardFace = item as CardFace;
                if (null != cardFace)
                {
                    cardFace.Dispose();
                }
            }
            imageControl.Items.Clear();
        }
    }
}
