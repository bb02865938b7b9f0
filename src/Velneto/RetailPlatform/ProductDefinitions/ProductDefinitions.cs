using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.ProductDefinitions
{
    /// <summary>
    /// The definitions of the products the kiosk makes, read from the ProductInfo business objects (one row per
    /// product identifier: its name, factory, family, CTS specification file and page and hole sizes in inches),
    /// the product's ProductProperty, ProductDestination(Property) and ProductBundle rows, and its CTS file (canvas,
    /// image holes, text holes, calendar grids and QR code holes).
    /// </summary>
    public class ProductDefinitions
    {
        private static readonly Dictionary<string, ProductDefinition> mDefinitions = new Dictionary<string, ProductDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The definition of <paramref name="productIdentifier"/>; null when there is no such product.</summary>
        public static ProductDefinition GetDefinition(string productIdentifier)
        {
            return GetDefinition(productIdentifier, 0u);
        }

        /// <summary>The definition of <paramref name="productIdentifier"/> as the kiosk in slot <paramref name="slotNum"/> makes it (0: this kiosk).</summary>
        public static ProductDefinition GetDefinition(string productIdentifier, uint slotNum)
        {
            if (string.IsNullOrEmpty(productIdentifier))
                return null;
            lock (mDefinitions)
            {
                ProductDefinition definition;
                if (!mDefinitions.TryGetValue(productIdentifier, out definition))
                {
                    IRow row = FindProductInfo(productIdentifier);
                    definition = row == null ? null : new ProductDefinition(row);
                    mDefinitions[productIdentifier] = definition;
                }
                return definition;
            }
        }

        /// <summary>The definition of <paramref name="productIdentifier"/> with the CTS file <paramref name="specFileName"/> in place of its own.</summary>
        public static ProductDefinition GetDefinition(string productIdentifier, uint slotNum, string specFileName)
        {
            ProductDefinition definition = GetDefinition(productIdentifier, slotNum);
            return definition == null || string.IsNullOrEmpty(specFileName) ? definition : new ProductDefinition(definition, specFileName);
        }

        private static IRow FindProductInfo(string productIdentifier)
        {
            IRow[] found = FindRows("ProductInfoCollection", "ProductIdentifier='" + Quote(productIdentifier) + "'", null);
            return found.Length == 0 ? null : found[0];
        }

        private static IRow[] FindRows(string collection, string filter, string sortOrder)
        {
            IRowCollection rows = (IRowCollection)new BOFactory().GetBO(collection, true);
            IRow[] found = sortOrder == null ? rows.GetRows(true, filter) : rows.GetRows(true, filter, sortOrder);
            return found ?? new IRow[0];
        }

        private static string Quote(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>What a product's CTS file says about one of its QR codes (texts as written there; null: the default).</summary>
        public interface IQRCodeInfo
        {
            string EncodeMode { get; }
            string ErrorCorrection { get; }
            string Scale { get; }
            string Version { get; }
        }

        /// <summary>The definition of one product.</summary>
        [Serializable]
        public class ProductDefinition
        {
            /// <summary>A definition of <paramref name="productIdentifier"/> made from its CTS file alone.</summary>
            public ProductDefinition(string productIdentifier, string ctsFileName)
            {
                ProductIdentifier = productIdentifier;
                CtsFileName = ctsFileName;
            }

            /// <summary>A copy of <paramref name="orig"/>.</summary>
            public ProductDefinition(ProductDefinition orig) : this(orig, orig.CtsFileName)
            {
            }

            /// <summary>A copy of <paramref name="orig"/> with the CTS file <paramref name="ctsFileName"/>.</summary>
            public ProductDefinition(ProductDefinition orig, string ctsFileName)
            {
                ProductIdentifier = orig.ProductIdentifier;
                UIName = orig.UIName;
                FactoryID = orig.FactoryID;
                ProductFamily = orig.ProductFamily;
                PageWidth = orig.PageWidth;
                PageHeight = orig.PageHeight;
                MainHoleWidth = orig.MainHoleWidth;
                MainHoleHeight = orig.MainHoleHeight;
                ImageHoleCount = orig.ImageHoleCount;
                TextHoleCount = orig.TextHoleCount;
                Resolution = orig.mResolution;
                mIsAPackage = orig.mIsAPackage;
                mIsServicePrint = orig.mIsServicePrint;
                mIsBorderable = orig.mIsBorderable;
                CtsFileName = ctsFileName;
            }

            internal ProductDefinition(IRow row)
            {
                ProductIdentifier = Text(row, "ProductIdentifier");
                UIName = Text(row, "UIName");
                FactoryID = Text(row, "BOFactoryID");
                int family;
                ProductFamily = int.TryParse(Text(row, "ProductFamily"), NumberStyles.Integer, CultureInfo.InvariantCulture, out family) ? family : 0;
                Resolution = (int)Number(row, "Resolution");
                mIsAPackage = Flag(row, "IsPackage") ?? false;
                mIsServicePrint = Flag(row, "IsServicePrint");
                mIsBorderable = Flag(row, "IsBorderable");
                CtsFileName = Text(row, "SpecFileName");
                PageWidth = Number(row, "PageWidth");
                PageHeight = Number(row, "PageHeight");
                // a product without a hole of its own (a print) is all hole
                MainHoleWidth = Number(row, "MainHoleWidth") > 0 ? Number(row, "MainHoleWidth") : PageWidth;
                MainHoleHeight = Number(row, "MainHoleHeight") > 0 ? Number(row, "MainHoleHeight") : PageHeight;
                ImageHoleCount = (int)Number(row, "ImageHoleCount");
                TextHoleCount = (int)Number(row, "TextHoleCount");
            }

            public string ProductIdentifier { get; private set; }
            public string UIName { get; private set; }
            /// <summary>The business object factory that makes the product in an order.</summary>
            public string FactoryID { get; private set; }
            /// <summary>The product's family number (0 where the row names none).</summary>
            public int ProductFamily { get; private set; }
            /// <summary>The product's CTS specification file.</summary>
            public string CtsFileName { get; private set; }
            public double PageWidth { get; private set; }
            public double PageHeight { get; private set; }
            public double MainHoleWidth { get; private set; }
            public double MainHoleHeight { get; private set; }
            /// <summary>How many image holes the product has.</summary>
            public int ImageHoleCount { get; private set; }
            /// <summary>How many text holes the customer fills.</summary>
            public int TextHoleCount { get; private set; }

            /// <summary>The product's resolution in pixels per inch (0: the CTS canvas says it).</summary>
            public int Resolution
            {
                get { return mResolution > 0 ? mResolution : (int)Parse(Canvas == null ? null : Canvas.PixelsPerUnit, 300.0); }
                private set { mResolution = value; }
            }

            public bool IsAPackage { get { return mIsAPackage; } }

            /// <summary>A bundle: the ProductBundle rows name this product as a bundle of others.</summary>
            public bool IsABundle
            {
                get { return ProductIdentifier != null && FindRows("ProductBundleCollection", "BundleName='" + Quote(ProductIdentifier) + "'", null).Length > 0; }
            }

            public bool IsServicePrint { get { return mIsServicePrint ?? PropertyFlag("IsServicePrint", false); } }
            public bool IsBorderable { get { return mIsBorderable ?? PropertyFlag("IsBorderable", false); } }
            public bool IsWrapped { get { return PropertyFlag("IsWrapped", false); } }
            public bool ProductRotateAllowed { get { return PropertyFlag("ProductRotateAllowed", true); } }
            public bool ProductPreviewWithHoleAllowed { get { return PropertyFlag("ProductPreviewWithHoleAllowed", false); } }
            public bool HoleDimensionsReversed { get { return PropertyFlag("HoleDimensionsReversed", false); } }
            public bool AllowDuplicateInputs { get { return PropertyFlag("AllowDuplicateInputs", false); } }
            public bool UseTransparentConstantOpWhenInputIsNull { get { return PropertyFlag("UseTransparentConstantOpWhenInputIsNull", false); } }

            /// <summary>The CTS file of the product's preview (ProductProperty PreviewSpecFileName); null: none.</summary>
            public string PreviewCtsFileName { get { return Property("PreviewSpecFileName"); } }

            /// <summary>The inserters (ProductProperty, names separated by ',' or ';') run before and after the product.</summary>
            public List<string> PreProductInserters { get { return PropertyList("PreProductInserters"); } }
            public List<string> PostProductInserters { get { return PropertyList("PostProductInserters"); } }

            /// <summary>The first enabled destination of the product's ProductDestination rows (by SortValue); null: none.</summary>
            public string DefaultDestination
            {
                get
                {
                    foreach (IRow row in FindRows("ProductDestinationCollection", "ProductId='" + Quote(ProductIdentifier) + "'", "SortValue"))
                    {
                        bool? enabled = Flag(row, "IsEnabled");
                        if (enabled != false)
                            return Text(row, "Destination");
                    }
                    return null;
                }
            }

            /// <summary>The resolution the destination asks for (ProductDestinationProperty Resolution), else the product's.</summary>
            public int ResolutionForDestination(string destinationTag)
            {
                string key = destinationTag ?? "";
                lock (mResolutionsByDestination)
                {
                    int resolution;
                    if (!mResolutionsByDestination.TryGetValue(key, out resolution))
                    {
                        resolution = Resolution;
                        IRow[] rows = FindRows("ProductDestinationPropertyCollection", "ProductIdentifier='" + Quote(ProductIdentifier)
                            + "' AND Destination='" + Quote(key) + "' AND PropertyName='Resolution'", null);
                        if (rows.Length > 0)
                            resolution = (int)Parse(Text(rows[0], "PropertyValue"), resolution);
                        mResolutionsByDestination[key] = resolution;
                    }
                    return resolution;
                }
            }

            public void ClearStoredResolutionsByDestinationForTDD()
            {
                lock (mResolutionsByDestination)
                    mResolutionsByDestination.Clear();
            }

            #region From the CTS file

            /// <summary>The CTS file could be read and has image holes.</summary>
            public bool HasImageHoleInformation { get { return ImageHoles.Count > 0; } }

            /// <summary>How many images the product takes: its CTS image holes, else the holes of its row.</summary>
            public int InputCount { get { return HasImageHoleInformation ? ImageHoles.Count : ImageHoleCount; } }

            public double CanvasWidth { get { return Parse(Canvas == null ? null : Canvas.Width, PageWidth); } }
            public double CanvasHeight { get { return Parse(Canvas == null ? null : Canvas.Height, PageHeight); } }

            public double GetImageHoleCompositionWidth(int holeIndex) { return Bounds(ImageHoles, holeIndex)[2]; }
            public double GetImageHoleCompositionHeight(int holeIndex) { return Bounds(ImageHoles, holeIndex)[3]; }
            public double GetImageHoleXLocation(int holeIndex) { return Bounds(ImageHoles, holeIndex)[0]; }
            public double GetImageHoleYLocation(int holeIndex) { return Bounds(ImageHoles, holeIndex)[1]; }

            /// <summary>The angle of the first rotation in the hole's transform list (degrees).</summary>
            public double GetImageHoleRotation(int holeIndex)
            {
                Rotate rotate = FirstRotate(ImageHoles[holeIndex]);
                return rotate == null ? 0.0 : Parse(rotate.angle, 0.0);
            }

            /// <summary>The size rule of the first rotation in the hole's transform list (SAME_SIZE, OUTER_SIZE, INNER_SIZE); null: none.</summary>
            public string GetImageHoleNewSize(int holeIndex)
            {
                Rotate rotate = FirstRotate(ImageHoles[holeIndex]);
                return rotate == null ? null : rotate.newSize.ToString();
            }

            /// <summary>The index of the image hole with the largest area; -1 when there is none.</summary>
            public int IndexOfLargestImageHole
            {
                get
                {
                    int largest = -1;
                    double largestArea = -1.0;
                    for (int i = 0; i < ImageHoles.Count; i++)
                    {
                        double[] b = Bounds(ImageHoles, i);
                        if (b[2] * b[3] > largestArea)
                        {
                            largestArea = b[2] * b[3];
                            largest = i;
                        }
                    }
                    return largest;
                }
            }

            /// <summary>The image hole that holds the point (canvas units), else the one whose centre is nearest; -1 when there is none.</summary>
            public int GetImageHoleClosestToLocation(double XLocation, double YLocation)
            {
                int closest = -1;
                double closestDistance = double.MaxValue;
                for (int i = 0; i < ImageHoles.Count; i++)
                {
                    double[] b = Bounds(ImageHoles, i);
                    if (XLocation >= b[0] && XLocation <= b[0] + b[2] && YLocation >= b[1] && YLocation <= b[1] + b[3])
                        return i;
                    double dx = b[0] + b[2] / 2 - XLocation, dy = b[1] + b[3] / 2 - YLocation;
                    if (dx * dx + dy * dy < closestDistance)
                    {
                        closestDistance = dx * dx + dy * dy;
                        closest = i;
                    }
                }
                return closest;
            }

            public double GetTextHoleCompositionWidth(int holeIndex) { return Bounds(TextHoles, holeIndex)[2]; }
            public double GetTextHoleCompositionHeight(int holeIndex) { return Bounds(TextHoles, holeIndex)[3]; }
            public double GetTextHoleXLocation(int holeIndex) { return Bounds(TextHoles, holeIndex)[0]; }
            public double GetTextHoleYLocation(int holeIndex) { return Bounds(TextHoles, holeIndex)[1]; }
            public double GetTextHoleRotation(int holeIndex) { return Parse(TextOf(holeIndex).Rotation, 0.0); }

            /// <summary>The name a text hole is filled by: its text's label, else its layer's.</summary>
            public string GetTextHoleName(int holeIndex)
            {
                return TextOf(holeIndex).Label ?? TextHoles[holeIndex].Label;
            }

            public MetaDatum[] GetTextHoleMetatData(int holeIndex)
            {
                return holeIndex < 0 || holeIndex >= TextHoles.Count ? null : TextOf(holeIndex).MetaDatum;
            }

            /// <summary>The datum of the text hole's meta datum <paramref name="key"/>; null when there is none.</summary>
            public string GetTextHoleMetatDatumValue(int holeIndex, string key)
            {
                MetaDatum datum = CTSExtensions.FindMetaDatum(GetTextHoleMetatData(holeIndex), key);
                return datum == null ? null : datum.Datum;
            }

            /// <summary>How many calendar grids (months) the CTS canvases hold.</summary>
            public int NumberOfCalendarMonths
            {
                get
                {
                    int months = 0;
                    foreach (Canvas canvas in Canvases)
                        months += canvas.NumberOfCalendarGrids();
                    return months;
                }
            }

            /// <summary>The day-of-week format of each calendar grid, in order (null entries: the default).</summary>
            public string[] CalendarDayNamesFormatByMonth
            {
                get
                {
                    List<string> formats = new List<string>();
                    foreach (Canvas canvas in Canvases)
                        foreach (Layer layer in canvas.Layer ?? new Layer[0])
                        {
                            bool isCalendarGrid;
                            string format = canvas.GetDaysOfWeekFormat(layer == null ? null : layer.Mask, out isCalendarGrid);
                            if (isCalendarGrid)
                                formats.Add(format);
                        }
                    return formats.ToArray();
                }
            }

            /// <summary>How many QR code holes the layout has: image layers whose source carries a QRCode meta datum.</summary>
            public int NumberOfQRCodes { get { return QRCodeHoles.Count; } }

            /// <summary>The QR code settings of QR code hole <paramref name="index"/> (its QRCode... meta data).</summary>
            public IQRCodeInfo GetQRCodeInfo(int index)
            {
                return new QRCodeInfo(QRCodeHoles[index]);
            }

            [Serializable]
            private class QRCodeInfo : IQRCodeInfo
            {
                public QRCodeInfo(MetaDatum[] data)
                {
                    EncodeMode = Datum(data, "QRCodeEncodeMode");
                    ErrorCorrection = Datum(data, "QRCodeErrorCorrection");
                    Scale = Datum(data, "QRCodeScale");
                    Version = Datum(data, "QRCodeVersion");
                }

                private static string Datum(MetaDatum[] data, string tag)
                {
                    MetaDatum datum = CTSExtensions.FindMetaDatum(data, tag);
                    return datum == null ? null : datum.Datum;
                }

                public string EncodeMode { get; private set; }
                public string ErrorCorrection { get; private set; }
                public string Scale { get; private set; }
                public string Version { get; private set; }
            }

            [NonSerialized]
            private CTSFile mCts;
            [NonSerialized]
            private bool mCtsRead;
            [NonSerialized]
            private List<Layer> mImageHoles;
            [NonSerialized]
            private List<Layer> mTextHoles;
            [NonSerialized]
            private List<MetaDatum[]> mQRCodeHoles;

            /// <summary>The product's CTS file (a name is qualified by the system base); null when there is none or it can't be read.</summary>
            private CTSFile Cts
            {
                get
                {
                    if (!mCtsRead)
                    {
                        try
                        {
                            string path = string.IsNullOrEmpty(CtsFileName) ? null : PathAccessor.Qualify(CtsFileName);
                            mCts = path != null && File.Exists(path) ? CTSFile.ReadFile(path) : null;
                        }
                        catch (Exception)
                        {
                            mCts = null;
                        }
                        mCtsRead = true;
                    }
                    return mCts;
                }
            }

            private Canvas[] Canvases { get { return Cts == null || Cts.Canvas == null ? new Canvas[0] : Cts.Canvas; } }

            private Canvas Canvas { get { return Canvases.Length == 0 ? null : Canvases[0]; } }

            private List<Layer> ImageHoles { get { ReadHoles(); return mImageHoles; } }
            private List<Layer> TextHoles { get { ReadHoles(); return mTextHoles; } }
            private List<MetaDatum[]> QRCodeHoles { get { ReadHoles(); return mQRCodeHoles; } }

            private void ReadHoles()
            {
                if (mImageHoles != null)
                    return;
                List<Layer> imageHoles = new List<Layer>(), textHoles = new List<Layer>();
                List<MetaDatum[]> qrCodeHoles = new List<MetaDatum[]>();
                if (Canvas != null && Canvas.Layer != null)
                    foreach (Layer layer in Canvas.Layer)
                    {
                        if (layer == null)
                            continue;
                        Image image = layer.Item as Image;
                        if (layer.Item is Text)
                            textHoles.Add(layer);
                        else if (image != null && image.ImageSource != null && CTSExtensions.FindMetaDatum(image.ImageSource.MetaDatum, "QRCode") != null)
                            qrCodeHoles.Add(image.ImageSource.MetaDatum);
                        else if (Cts.IsImageHole(layer))
                            imageHoles.Add(layer);
                    }
                mTextHoles = textHoles;
                mQRCodeHoles = qrCodeHoles;
                mImageHoles = imageHoles;
            }

            private Text TextOf(int holeIndex)
            {
                return (Text)TextHoles[holeIndex].Item;
            }

            private static Rotate FirstRotate(Layer layer)
            {
                Image image = layer.Item as Image;
                if (image == null || image.Xformlist == null)
                    return null;
                foreach (Xformlist list in image.Xformlist)
                    if (list != null && list.Rotate != null && list.Rotate.Length > 0)
                        return list.Rotate[0];
                return null;
            }

            /// <summary>X, Y, width and height of a hole in canvas units (a normalized layer is scaled by the canvas).</summary>
            private double[] Bounds(List<Layer> holes, int holeIndex)
            {
                Layer layer = holes[holeIndex];
                double scaleX = layer.Units == LayerUnits.N ? CanvasWidth : 1.0;
                double scaleY = layer.Units == LayerUnits.N ? CanvasHeight : 1.0;
                return new double[] { Parse(layer.XOffset, 0.0) * scaleX, Parse(layer.YOffset, 0.0) * scaleY,
                    Parse(layer.Width, CanvasWidth / scaleX) * scaleX, Parse(layer.Height, CanvasHeight / scaleY) * scaleY };
            }

            private static double Parse(string text, double defaultValue)
            {
                double value;
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
            }

            #endregion

            #region From the ProductProperty rows

            private string Property(string name)
            {
                IRow[] rows = FindRows("ProductPropertyCollection", "ProductIdentifier='" + Quote(ProductIdentifier) + "' AND PropertyName='" + Quote(name) + "'", null);
                return rows.Length == 0 ? null : Text(rows[0], "PropertyValue");
            }

            private bool PropertyFlag(string name, bool defaultValue)
            {
                string value = Property(name);
                bool flag;
                if (value == null)
                    return defaultValue;
                if (bool.TryParse(value.Trim(), out flag))
                    return flag;
                return value.Trim() == "1";
            }

            private List<string> PropertyList(string name)
            {
                List<string> list = new List<string>();
                string value = Property(name);
                if (value != null)
                    foreach (string item in value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                        if (item.Trim().Length > 0)
                            list.Add(item.Trim());
                return list;
            }

            #endregion

            private int mResolution;
            private bool mIsAPackage;
            private bool? mIsServicePrint;
            private bool? mIsBorderable;
            private readonly Dictionary<string, int> mResolutionsByDestination = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            private static bool? Flag(IRow row, string field)
            {
                object value = row.ContainsField(field) ? row[field] : null;
                return value == null || value is DBNull ? (bool?)null : Convert.ToBoolean(value);
            }

            private static string Text(IRow row, string field)
            {
                object value = row.ContainsField(field) ? row[field] : null;
                return value == null || value is DBNull ? null : value.ToString();
            }

            private static double Number(IRow row, string field)
            {
                object value = row.ContainsField(field) ? row[field] : null;
                return value == null || value is DBNull ? 0.0 : Convert.ToDouble(value);
            }
        }
    }
}
