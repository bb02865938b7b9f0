/*
 * Holds the string identifiers of print sizes, CD, DVD, USB, export and index-print products as
 * public constants, so other code can name a product through a field instead of a literal. The
 * class has no state or methods, and every field is a compile-time string constant.
 */
namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// Const values are copied into each calling assembly at compile time, so changing a value here
    /// only takes effect in code that is rebuilt against it.
    /// </summary>
    public class ProductDefs
    {
        /// <summary>
        /// Bordered variants exist only for 5x5, 6x6 and 8x8, and each differs from its plain size
        /// string by the "Bordered" suffix alone.
        /// </summary>
        public const string product5x5Bordered    = "5x5Bordered";
        public const string product6x6            = "6x6";
        public const string product6x6Bordered    = "6x6Bordered";
        public const string product8x8            = "8x8";
        public const string product8x8Bordered    = "8x8Bordered";
        public const string product12x12          = "12x12";
        public const string product3_5x5          = "3.5x5";
        public const string product4x5            = "4x5";
        public const string product4x6            = "4x6";
        public const string product5x5            = "5x5";
        public const string product5x7            = "5x7";
        public const string product5x7_5          = "5x7.5";
        public const string product6x8            = "6x8";
        public const string product8x10           = "8x10";
        public const string product8x12           = "8x12";
        public const string productA3             = "A3";
        public const string product11x14          = "11x14";
        public const string product12x18          = "12x18";
        public const string product13x19          = "13x19";

        /// <summary>
        /// productShoeboxCD and productPictureCD hold the same value, so a string comparison cannot
        /// tell them apart, and using both as case labels in one switch fails to compile.
        /// </summary>
        public const string productShoeboxCD               = "PictureCD";
        public const string productPictureCD               = "PictureCD";
        public const string productPictureCDArchive        = "PictureCDArchive";
        public const string productRetailerCD              = "RetailerCD";
        public const string productRetailerCDArchive       = "RetailerCDArchive";
        public const string productRetailerCDUpsell        = "RetailerCDUpsell";
        /// <summary>
        /// The productTarget* fields carry "StoreBrand" values, so matching against them tests for
        /// those strings.
        /// </summary>
        public const string productTargetCD                = "StoreBrandCD";
        public const string productTargetCDArchive         = "StoreBrandCDArchive";
        public const string productTargetCDUpsell          = "StoreBrandCDUpsell";

        /// <summary>
        /// Several index-print fields share a value: three are "VirtualIndexPrint-layout" and four
        /// are "VirtualIndexPrintRetailerCD-layout". This one ends in "NotForCD-layout" and differs
        /// from productIndexPrintNotForMedia, which has no "-layout" suffix.
        /// </summary>
        public const string productIndexPrint = "VirtualIndexPrintNotForCD-layout";
        public const string productCDIndexPrint = "VirtualIndexPrint-layout";
        public const string productRetailerCDIndexPrint = "VirtualIndexPrintRetailerCD-layout";
        public const string productShoeboxCDIndexPrint = "VirtualIndexPrint-layout";
        
        public const string productPictureCDArchiveIndexPrint = "VirtualIndexPrint-layout";
        public const string productRetailerCDArchiveIndexPrint = "VirtualIndexPrintRetailerCD-layout";
        public const string productTargetCDIndexPrint = "VirtualIndexPrintRetailerCD-layout";
        public const string productTargetCDArchiveIndexPrint = "VirtualIndexPrintRetailerCD-layout";

        public const string productIndexPrintNotForMedia = "VirtualIndexPrintNotForMedia"; 
        public const string productIndexPrintDVDArhcive = "VirtualIndexPrintArchiveDVD-layout";
        /// <summary>
        /// Each grid index print (4x4, 6x5, 7x6) has a matching "NotForMedia" value.
        /// </summary>
        public const string productIndexPrint4x4 = "IndexPrint4x4";
        public const string productIndexPrint6x5 = "IndexPrint6x5";
        public const string productIndexPrint7x6 = "IndexPrint7x6";
        public const string productIndexPrint4x4NotForMedia = "IndexPrint4x4NotForMedia";
        public const string productIndexPrint6x5NotForMedia = "IndexPrint6x5NotForMedia";
        public const string productIndexPrint7x6NotForMedia = "IndexPrint7x6NotForMedia";

        public const string productDVDMovie          = "PictureDVDMovie";
        /// <summary>
        /// The value ends in "2", so it does not equal the literal "PictureDVDArchive".
        /// </summary>
        public const string productDVDArchive        = "PictureDVDArchive2";
        public const string productDVDUpsell         = "PictureDVDUpsell";
        public const string productDVDCover          = "DVDCoverSheet";
        
        public const string productArchiveUSB        = "ArchiveUSB";

        public const string productFileExport        = "PictureExchange";

        public const string product4R                = "4R";
        public const string product5R                = "5R";

        /// <summary>
        /// These values differ from the similar fields above; for example productFDTargetCD is
        /// "TargetCD", while productTargetCD is "StoreBrandCD".
        /// </summary>
        public const string productFDIndexPrint = "AutoIPLayout";
        public const string productFDTargetCD = "TargetCD";
        public const string productFDPictureCD = "VelnetoCDWithThumbnails";
        public const string productDigitalProject = "DigitalProject";

        /// <summary>
        /// This value does not equal product5x7, even though its text includes "5x7".
        /// </summary>
        public const string productBonusPrint = "MyGreetingFlatDuplex5x7RetailerContent";
    }   // class ProductDefs
}
