using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This class is a container class for various enumerators, etc, and
    /// some classes that are specific to greetings turned products.
    /// </summary>
    public static class MGCHelper
    {
        public const string CARD_CLASS_PHOTO = "Photo Greeting Card";
        public const string CARD_CLASS_STATIONARY = "Stationery Greeting Card";
        public const string CARD_CLASS_WRITABLE = "Writeable Greeting Card";
        public const string CARD_CLASS_PHOTO_FLAT = "Photo Greeting Card Flat";
        public const string CARD_CLASS_BANNER = "Banner";

        /// <summary>
        /// An enumerator for the types of nodes in the MGC theme.
        /// </summary>
        public enum NodeType
        {
            Unknown,
            FixedImage,
            FloatingImage,
            Text
        }

        /// <summary>
        /// An enumerator for the possible orientations of greetings card.
        /// </summary>
        public enum Orientation
        {
            Unknown,
            Landscape,
            Portrait
        }

        /// <summary>
        /// An enumerator for the possible usages of a greetings card.
        /// </summary>
        public enum Usage
        {
            Unknown,
            FoldedCard,
            FlatCard,
            FlatDuplexCard,
            // a further usage the screens name
            Gatefold,
            // the screens' other names for the usages above
            OneFold = FoldedCard, gcFoldedNotes = FoldedCard, ProductGridFoldedHorizontal = FoldedCard,
            Flat = FlatCard, SingleSidedNoInsideNoBack = FlatCard, gcPostCard = FlatCard,
            Duplex = FlatDuplexCard, DoubleSidedNoInsideNoBack = FlatDuplexCard
        }

        /// <summary>
        /// An enumerator for the greeting card classes.
        /// </summary>
        public enum CardClass
        {
            Unknown,
            Photo,
            Stationary,
            Writable,
            PhotoFlat,
            // further card classes the screens name
            AnnualGreeting, BambooOrnament, Banner, BorderedPrint, Card, Cube, CustomPanel, Digest, Flat, Folded,
            FoldedCard, FoldedNotecard, GreetingCard, GreetingsOnly, Invitation, Mugs, MultiPhotoCard, OpenFoldPhotoCard,
            Ornament, OrnamentCube, OutOfTheBox, PersonalTemplate, PhotoIdea, PhotoNote, Postcard, SinglePhotoCard,
            SingleTextCard, SnowflakeOrnament, StandardDeluxe, StandardSoftPhoto, StandardSoftPhotoBirthday,
            // the panel composition's (222) do-it-yourself products
            DECOUPAGE, DIYORNAMENT, DIYSNOWFLAKE, DIYCOASTER, DIYSPORTSMUG, DIYKEYRING,
            // the content based XL composition's (222) products, by the content's class
            TravelMug, SnowGlobe, TwoPackMagnet, DeskCube, Coaster, SportsMug, KeyRing, Border, WrappingPaper, Calendar,
            HangingPhotoStrip, MugGreeting, MetallicMultipack, MetallicSingle, PhotoBackground_TwoSided, SingleCalendarPage,
            Collage2Up, Collage3Up, Collage4Up, CollageCub, Bifold,
            // its names of the card classes above
            PhotoGreetingCard = Photo, StationaryGreetingCard = Stationary, WritableGreetingCard = Writable,
            PhotoGreetingCardFlat = PhotoFlat, Mug = Mugs
        }

        /// <summary>
        /// This class describes the text attributes of the provided text nodes.  Not all greetings card nodes
        /// can have all of these attributes - especially the writeable text nodes in the photo layouts.
        /// </summary>
        public class TextAttributes
        {
            public System.Drawing.RectangleF Location;
            public string SuggestedText;
            public bool SuggestedTextIsSampleTextOnly;
            public bool SuggestedTextIsAppendable;
            public bool SuggestedTextReadonly;
            public string Font;
            public bool FontReadonly;
            public double FontSize;
            public bool FontSizeReadonly;
            public double[] FontColor;
            public bool FontColorReadonly;
            public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification;
            public bool JustificationReadonly;
            public bool PositionReadonly;
            public bool Bold;
            public bool Italic;
            public Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxTextHorizontalAlignment HorzAlignment;
            public Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxTextVerticalAlignment VertAlignment;
            public RectangleF OriginalLocation;

            public string UserEnteredText;

            public float RotationAngle;

            public string Name;

            public bool Moved;

            public bool EditMoved;
        }

        /// <summary>
        /// This class describes the image attributes of the provided image nodes.
        /// </summary>
        public class ImageAttributes
        {
            public System.Drawing.RectangleF Location;
            public CreativePictureInfo PictureInfo;
        }

        /// <summary>
        /// This class holds all the node information - either text or images.
        /// </summary>
        public class NodeInfo
        {
            public NodeType nodeType;
            public TextAttributes textAttributes;
            public ImageAttributes imageAttributes;
            /// <summary>
            /// This flag is supposed to indicate whether the user provided the data in
            /// this node.
            /// </summary>
            public bool userFilled;
        }
    }
}
