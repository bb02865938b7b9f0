/*
 * Collects composition elements in the order they are added, then builds a CTS document from them
 * each time the CTSFile property is read. That build first moves the chosen background element to
 * the bottom. It then asks each element for its layers, passing a 1-based index and a table that
 * lets a later image point at an earlier image's source. Write serializes that document with a
 * DOCTYPE whose DTD path is resolved against the target file's folders. Image elements draw a
 * border and shadow either as metadata on their source or as extra layers, depending on a
 * configuration switch. An element can also be appended to an already loaded CTS document through
 * AddToCTSFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Builds a CTS composition (one canvas in inches, one layer per image, text and, without the metadata form,
    /// border and shadow) from simple elements and writes it as a CTS file.
    /// The defaults for borders, shadows and the fill color come from the "SimpleCTSWriter" settings.
    /// </summary>
    public class SimpleCTSWriter
    {
        /// <summary>
        /// The settings section for this writer and its Image element. The Image default properties
        /// query it on every access rather than caching the values.
        /// </summary>
        private const string CfgKey = "SimpleCTSWriter";

        /// <summary>The value of <see cref="BackgroundElement"/> when the canvas fill color is the background.</summary>
        public const int kSolidColor = -1;

        /// <summary>
        /// Position in this list is what BackgroundElement indexes. It also sets the layer order:
        /// an element's layers come after those of the elements before it.
        /// </summary>
        private readonly List<ICompositionElement> mElements = new List<ICompositionElement>();

        /// <summary>
        /// Width and height are in the canvas's unit, inches unless UnitOfMeasure is changed. The
        /// fill color is read from configuration once, here, and each channel defaults to 1.0.
        /// </summary>
        public SimpleCTSWriter(double width, double height)
        {
            Width = width;
            Height = height;
            FillColor0 = Cfg.GetDouble(CfgKey, "DefaultFillColor0", 1.0);
            FillColor1 = Cfg.GetDouble(CfgKey, "DefaultFillColor1", 1.0);
            FillColor2 = Cfg.GetDouble(CfgKey, "DefaultFillColor2", 1.0);
            BackgroundElement = kSolidColor;
            DocLabel = "File1";
            DocTitle = "Title1";
            // A relative-looking default; DTDPathFor resolves it through the "CTS" folder in the
            // written file's path.
            DTDPath = @"\CTS\DTD\CTS.DTD";
            // Three hundred pixels for each canvas unit, with channel values on a 0..255 scale.
            PixelsPerUnit = 300.0;
            PixelValueUnit = 255;
            UnitOfMeasure = CanvasUnitOfMeasure.I;
        }

        #region Properties

        /// <summary>
        /// Fixed at construction; the canvas size cannot change afterwards.
        /// </summary>
        public double Width { get; private set; }
        public double Height { get; private set; }

        /// <summary>The canvas fill color (0..1 a channel).</summary>
        public double FillColor0 { get; set; }
        public double FillColor1 { get; set; }
        public double FillColor2 { get; set; }

        /// <summary>The index of the added element that is the page's background (it goes under all others), or <see cref="kSolidColor"/>.</summary>
        public int BackgroundElement { get; set; }

        public string DocCopyright { get; set; }
        public string DocLabel { get; set; }
        public string DocTitle { get; set; }

        /// <summary>The DTD the written file names (see <see cref="WriteCTSFile(CTSFile, string, string)"/>).</summary>
        public string DTDPath { get; set; }

        public double PixelsPerUnit { get; set; }
        public int PixelValueUnit { get; set; }
        public CanvasUnitOfMeasure UnitOfMeasure { get; set; }

        /// <summary>The composition built from the elements added so far.</summary>
        public CTSFile CTSFile
        {
            // Each read builds a new document and calls every element's MakeContentLayers again,
            // so edits to a returned CTSFile are not kept by the writer.
            get
            {
                CTSFile ctsfile = new CTSFile();
                ctsfile.Label = DocLabel;
                ctsfile.Title = DocTitle;
                ctsfile.Copyright = DocCopyright;

                Canvas canvas = new Canvas();
                canvas.Label = "Canvas1";
                // The invariant culture keeps a decimal point whatever the thread's culture, so
                // 8.5 is always written as "8.5".
                canvas.Width = Width.ToString(System.Globalization.CultureInfo.InvariantCulture);
                canvas.Height = Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
                canvas.UnitOfMeasure = UnitOfMeasure;
                canvas.FillColor = ColorString(FillColor0, FillColor1, FillColor2);
                canvas.PixelsPerUnit = PixelsPerUnit.ToString();
                canvas.PixelValueUnit = PixelValueUnit.ToString();
                ctsfile.Canvas = new Canvas[] { canvas };

                // A copy, so that moving the background leaves mElements and the indexes callers
                // hold unchanged.
                List<ICompositionElement> ordered = new List<ICompositionElement>(mElements);
                // An index outside the list, including kSolidColor (-1), keeps the added order.
                // For example, with elements A, B, C and BackgroundElement 2, the order becomes C,
                // A, B, so C gets index 1 and the label Image1.
                if (BackgroundElement >= 0 && BackgroundElement < ordered.Count)
                {
                    ICompositionElement background = ordered[BackgroundElement];
                    ordered.RemoveAt(BackgroundElement);
                    ordered.Insert(0, background);
                }

                List<Layer> layers = new List<Layer>();
                // Keyed by element instance. An Image records its source label only after making
                // its layers, so a SameImageAs reference resolves only when the referenced image
                // comes earlier in this order. Moving the background first can change what counts
                // as earlier.
                Hashtable sourceLabels = new Hashtable();
                for (int i = 0; i < ordered.Count; i++)
                {
                    // Indexes start at 1 and follow the element's position, so the element in
                    // third place yields labels such as Image3, Border3 and Shadow3.
                    layers.AddRange(ordered[i].MakeContentLayers(i + 1, sourceLabels, this));
                }
                canvas.Layer = layers.ToArray();
                return ctsfile;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null is rejected. The same instance added twice gives two sets of layers, and its entry
        /// in sourceLabels then holds the later source label.
        /// </summary>
        public void Add(ICompositionElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            mElements.Add(element);
        }

        /// <summary>
        /// Reads CTSFile, which rebuilds the whole document, then writes it with this writer's
        /// DTDPath.
        /// </summary>
        public void Write(string pathname)
        {
            WriteCTSFile(CTSFile, pathname, DTDPath);
        }

        /// <summary>
        /// Writes <paramref name="ctsfile"/> to <paramref name="pathname"/> (UTF-8), naming the DTD <paramref name="dtdPath"/>.
        /// A DTD path that starts with a folder which is also in <paramref name="pathname"/> (e.g. "\CTS\DTD\CTS.DTD" for a
        /// file under a CTS folder) is named from that folder of the file's path.
        /// </summary>
        public static void WriteCTSFile(CTSFile ctsfile, string pathname, string dtdPath)
        {
            // UTF-8 is the default; the four-argument overload takes any encoding.
            WriteCTSFile(ctsfile, pathname, dtdPath, Encoding.UTF8);
        }

        public static void WriteCTSFile(CTSFile ctsfile, string pathname, string dtdPath, Encoding encoding)
        {
            if (ctsfile == null)
                throw new ArgumentNullException("ctsfile");

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = encoding;
            settings.Indent = true;
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from declaring
            // the xsi and xsd namespaces on the root element.
            namespaces.Add(string.Empty, string.Empty);

            using (XmlWriter writer = XmlWriter.Create(pathname, settings))
            {
                // XmlWriter needs this order: the XML declaration, then the DOCTYPE, then the root
                // element. A DOCTYPE after the root element would fail.
                writer.WriteStartDocument();
                // A null or empty DTD path writes the document with no DOCTYPE at all.
                if (!string.IsNullOrEmpty(dtdPath))
                {
                    // The DOCTYPE names CTSFile as the root element and the resolved path as its
                    // system identifier, with no public identifier.
                    writer.WriteDocType("CTSFile", null, DTDPathFor(pathname, dtdPath), null);
                }
                new XmlSerializer(typeof(CTSFile)).Serialize(writer, ctsfile, namespaces);
            }
        }

        /// <summary>
        /// Splits the DTD path on both slash kinds, dropping empty parts, so "\CTS\DTD\CTS.DTD"
        /// becomes CTS, DTD, CTS.DTD. It then looks for the first part among the file's folders,
        /// starting at the innermost. For C:\data\CTS\jobs\a.xml, the search starts at "jobs" and
        /// matches "CTS" at position 2, giving C:\data\CTS\DTD\CTS.DTD. When no folder matches, the
        /// DTD path is returned unchanged.
        /// </summary>
        private static string DTDPathFor(string pathname, string dtdPath)
        {
            char[] separators = new char[] { '\\', '/' };
            string[] dtdParts = dtdPath.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // && binds tighter than ||. The path is returned as given when it is rooted and the
            // file exists, or when it has fewer than two parts, since a single part has no folder
            // to match.
            if (Path.IsPathRooted(dtdPath) && File.Exists(dtdPath) || dtdParts.Length < 2)
                return dtdPath;

            // The search starts at Length - 2 so that the file name itself is never matched.
            string[] fileParts = Path.GetFullPath(pathname).Split(separators);
            for (int i = fileParts.Length - 2; i >= 0; i--)
            {
                if (string.Compare(fileParts[i], dtdParts[0], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Joins the parts before the matched folder. When the match is at position 0,
                    // the root is empty and the result starts with a separator.
                    string root = string.Join(Path.DirectorySeparatorChar.ToString(), fileParts, 0, i);
                    return root + Path.DirectorySeparatorChar + string.Join(Path.DirectorySeparatorChar.ToString(), dtdParts);
                }
            }
            return dtdPath;
        }

        /// <summary>A file in the imaging scratch folder holding one image hole over a <paramref name="width"/> x <paramref name="height"/> canvas.</summary>
        public static string CreateSimpleCTSFile(double width, double height)
        {
            return CreateSimpleCTSFile(width, height, null);
        }

        /// <summary>
        /// A file in the imaging scratch folder holding one image hole over a <paramref name="width"/> x <paramref name="height"/>
        /// canvas (made once a size), naming <paramref name="dtdPath"/> as its DTD (the writer's default when null).
        /// </summary>
        public static string CreateSimpleCTSFile(double width, double height, string dtdPath)
        {
            // The folder the "{imaging-scratch}" key resolves to. A null or empty result stops
            // here, before any file is touched.
            string scratch = PathAccessor.Qualify("{imaging-scratch}", true);
            if (string.IsNullOrEmpty(scratch))
                throw new InvalidOperationException("SimpleCTSWriter.CreateSimpleCTSFile: no path for {imaging-scratch}");
            // Creates the folder if it does not exist; an existing folder is left as it is.
            Directory.CreateDirectory(scratch);

            // One file per canvas size, for example "cts-single-image-4x6.xml" for 4 by 6. The
            // numbers are formatted with the thread's culture.
            string path = Path.Combine(scratch, "cts-single-image-" + width.ToString() + "x" + height.ToString() + ".xml");
            // An existing file is returned as it is. A later call for the same size with another
            // dtdPath, or after the border defaults change, does not rewrite it.
            if (!File.Exists(path))
            {
                SimpleCTSWriter writer = new SimpleCTSWriter(width, height);
                if (dtdPath != null)
                    writer.DTDPath = dtdPath;
                // No border, no shadow, and none of a file, a solid color or a reference: a single
                // image hole covering the whole canvas.
                writer.Add(new Image(0.0, 0.0, width, height, false, false));
                writer.Write(path);
            }
            return path;
        }

        /// <summary>
        /// Uses the invariant culture so that a decimal comma cannot clash with the comma between
        /// channels. For example, 1, 0.5, 0 gives "1,0.5,0".
        /// </summary>
        private static string ColorString(double c0, double c1, double c2)
        {
            return c0.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + c1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + c2.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The label joins owner and tag, so "Image3" and "BorderWidth" give "Image3.BorderWidth".
        /// The value is written with ToString(), and a null value throws.
        /// </summary>
        private static MetaDatum Datum(string owner, string tag, object value)
        {
            MetaDatum datum = new MetaDatum();
            datum.Label = owner + "." + tag;
            datum.Tag = tag;
            datum.Datum = value.ToString();
            return datum;
        }

        /// <summary>
        /// Copies the rectangle's offsets and size into the layer's strings using the invariant
        /// culture.
        /// </summary>
        private static Layer NewLayer(string label, Roi roi)
        {
            Layer layer = new Layer();
            layer.Label = label;
            layer.XOffset = roi.XLoc.ToString(System.Globalization.CultureInfo.InvariantCulture);
            layer.YOffset = roi.YLoc.ToString(System.Globalization.CultureInfo.InvariantCulture);
            layer.Width = roi.Width.ToString(System.Globalization.CultureInfo.InvariantCulture);
            layer.Height = roi.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return layer;
        }

        /// <summary>
        /// A layer whose image source holds no picture, only a SolidColor metadatum. For the label
        /// "Border3", the item is "Border3Item", the source "Border3Source" and the datum
        /// "Border3.SolidColor".
        /// </summary>
        private static Layer SolidLayer(string label, Roi roi, string color, double opacity)
        {
            Layer layer = NewLayer(label, roi);
            layer.Opacity = opacity.ToString();
            CTS.Image item = new CTS.Image();
            item.Label = label + "Item";
            item.ImageSource = new ImageSource();
            item.ImageSource.Label = label + "Source";
            item.ImageSource.MetaDatum = new MetaDatum[] { Datum(label, "SolidColor", color) };
            layer.Item = item;
            return layer;
        }

        /// <summary>Adds the element's layers on top of canvas 0 of <paramref name="ctsfile"/>, with labels the file does not hold yet.</summary>
        private static void AddToCTSFile(ICompositionElement element, CTSFile ctsfile)
        {
            // Only canvas 0 is used; a missing document, canvas array or first canvas is rejected.
            if (ctsfile == null || ctsfile.Canvas == null || ctsfile.Canvas.Length == 0 || ctsfile.Canvas[0] == null)
                throw new ArgumentException("The CTS file has no canvas", "ctsfile");

            Canvas canvas = ctsfile.Canvas[0];
            // A canvas with no layer array is treated as having none, so the first index tried is
            // 1.
            List<Layer> layers = new List<Layer>(canvas.Layer ?? new Layer[0]);
            HashSet<string> labels = new HashSet<string>();
            layers.ForEach(l => { if (l != null && l.Label != null) labels.Add(l.Label); });
            // Starts after the existing layer count and moves up past any index already used by
            // one of the four label prefixes. For example, with three layers labelled Image1,
            // Image2 and Image4, the index tried is 4; Image4 is taken, so 5 is used.
            int index = layers.Count + 1;
            while (labels.Contains("Image" + index) || labels.Contains("Text" + index) || labels.Contains("Border" + index) || labels.Contains("Shadow" + index))
            {
                index++;
            }
            // A fresh table and no writer mean no earlier image is known here. An Image with
            // SameImageAs therefore gets no reference item when added this way.
            layers.AddRange(element.MakeContentLayers(index, new Hashtable(), null));
            canvas.Layer = layers.ToArray();
        }

        #endregion

        #region Elements

        /// <summary>A part of a composition: it makes its layers for the canvas.</summary>
        public interface ICompositionElement
        {
            /// <summary>
            /// The element's layers, bottom first, labelled with <paramref name="index"/>; <paramref name="sourceLabels"/> maps the
            /// elements made so far to their image source labels; <paramref name="writer"/> is the composition (null outside one).
            /// </summary>
            Layer[] MakeContentLayers(int index, Hashtable sourceLabels, SimpleCTSWriter writer);

            /// <summary>
            /// Both element types send this to the static SimpleCTSWriter.AddToCTSFile, which picks
            /// a free index.
            /// </summary>
            void AddToCTSFile(CTSFile ctsfile);
        }

        /// <summary>
        /// An image layer: an image hole (filled with the customer's picture), an image file, a solid color, or the same
        /// picture as an earlier element. With a border and a shadow: in the metadata form they are written as metadata of the
        /// image source, else as a shadow layer and a border layer under the image.
        /// The position given is the image with its border (inner border style) or the image alone (outer border style),
        /// and, when <see cref="ShadowOutsideROI"/> is false, the image with its border and shadow.
        /// </summary>
        public class Image : ICompositionElement
        {
            /// <summary>
            /// Takes whether to draw a border and a shadow from the configuration defaults.
            /// </summary>
            public Image(double x, double y, double width, double height)
                : this(x, y, width, height, DefaultBorderSetting, DefaultShadowSetting)
            {
            }

            /// <summary>
            /// Every other border and shadow setting is copied from configuration now, so later
            /// configuration changes do not affect this instance. Solid color channels,
            /// RotationAngle and AutoRotate keep their zero or false values.
            /// </summary>
            public Image(double x, double y, double width, double height, bool border, bool shadow)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
                Border = border;
                Shadow = shadow;
                BorderWidth = DefaultBorderWidth;
                BorderColor0 = DefaultBorderColor0;
                BorderColor1 = DefaultBorderColor1;
                BorderColor2 = DefaultBorderColor2;
                BorderStyleIsOuter = DefaultBorderStyleIsOuter;
                ShadowWidth = DefaultShadowWidth;
                ShadowColor0 = DefaultShadowColor0;
                ShadowColor1 = DefaultShadowColor1;
                ShadowColor2 = DefaultShadowColor2;
                ShadowDirection = DefaultShadowDirection;
                ShadowOffset = DefaultShadowOffset;
                ShadowBlurRadius = DefaultShadowBlurRadius;
                ShadowDensity = DefaultShadowDensity;
                ShadowOutsideROI = true;
                CropToFill = true;
                Opacity = 1.0;
            }

            /// <summary>A solid color layer when <paramref name="solidColor"/> (see <see cref="SolidColor0"/>), else an image hole.</summary>
            public Image(double x, double y, double width, double height, bool border, bool shadow, bool solidColor)
                : this(x, y, width, height, border, shadow)
            {
                // The color comes from SolidColor0..2, which stay 0 unless set.
                IsSolidColor = solidColor;
            }

            /// <summary>An image file layer.</summary>
            public Image(string fileName, double x, double y, double width, double height, bool border, bool shadow)
                : this(x, y, width, height, border, shadow)
            {
                // A null FileName means the element is not a file layer.
                FileName = fileName;
            }

            /// <summary>A layer that shows the same picture as <paramref name="sameImageAs"/> (added to the writer before it).</summary>
            public Image(double x, double y, double width, double height, Image sameImageAs)
                : this(x, y, width, height)
            {
                // Border and shadow come from the configuration defaults.
                SameImageAs = sameImageAs;
            }

            #region Defaults

            /// <summary>
            /// Chooses between the two forms. When true (the default), border, shadow and rotation
            /// are written as source metadata; when false, they become extra layers. It is read
            /// from configuration on each access.
            /// </summary>
            public static bool SupportMetaDataForRotationAngleBorderAndShadow
            {
                get { return Cfg.GetBool(CfgKey, "SupportMetaDataForRotationAngleBorderAndShadow", true); }
            }

            /// <summary>
            /// The widths, offsets and blur below are in canvas units, since Grow adds them
            /// directly to the element's rectangle.
            /// </summary>
            public static bool DefaultBorderSetting { get { return Cfg.GetBool(CfgKey, "DefaultBorderSetting", true); } }
            public static double DefaultBorderWidth { get { return Cfg.GetDouble(CfgKey, "DefaultBorderWidth", 0.05); } }
            public static double DefaultBorderColor0 { get { return Cfg.GetDouble(CfgKey, "DefaultBorderColor0", 1.0); } }
            public static double DefaultBorderColor1 { get { return Cfg.GetDouble(CfgKey, "DefaultBorderColor1", 1.0); } }
            public static double DefaultBorderColor2 { get { return Cfg.GetDouble(CfgKey, "DefaultBorderColor2", 1.0); } }
            public static bool DefaultBorderStyleIsOuter { get { return Cfg.GetBool(CfgKey, "DefaultBorderStyleIsOuter", false); } }

            public static bool DefaultShadowSetting { get { return Cfg.GetBool(CfgKey, "DefaultShadowSetting", true); } }
            public static double DefaultShadowWidth { get { return Cfg.GetDouble(CfgKey, "DefaultShadowWidth", 0.05); } }
            public static double DefaultShadowColor0 { get { return Cfg.GetDouble(CfgKey, "DefaultShadowColor0", 0.0); } }
            public static double DefaultShadowColor1 { get { return Cfg.GetDouble(CfgKey, "DefaultShadowColor1", 0.0); } }
            public static double DefaultShadowColor2 { get { return Cfg.GetDouble(CfgKey, "DefaultShadowColor2", 0.0); } }
            /// <summary>Degrees, clockwise from the right: 45 throws the shadow down and to the right.</summary>
            public static int DefaultShadowDirection { get { return Cfg.GetInt(CfgKey, "DefaultShadowDirection", 45); } }
            public static double DefaultShadowOffset { get { return Cfg.GetDouble(CfgKey, "DefaultShadowOffset", 0.05); } }
            public static double DefaultShadowBlurRadius { get { return Cfg.GetDouble(CfgKey, "DefaultShadowBlurRadius", 0.03); } }
            public static double DefaultShadowDensity { get { return Cfg.GetDouble(CfgKey, "DefaultShadowDensity", 0.5); } }

            /// <summary>How far a default shadow shows right of the image with its border.</summary>
            public static double VisibleDefaultShadowSizeRight
            {
                // Index 2 of the extents is the right-hand side.
                get { return DefaultShadowExtents()[2]; }
            }

            /// <summary>How far a default shadow shows below the image with its border.</summary>
            public static double VisibleDefaultShadowSizeBottom
            {
                get { return DefaultShadowExtents()[3]; }
            }

            /// <summary>
            /// In the layer form, the shadow is a copy of the bordered image shifted right and down
            /// by the width, so it shows only on those two sides.
            /// </summary>
            private static double[] DefaultShadowExtents()
            {
                if (!SupportMetaDataForRotationAngleBorderAndShadow)
                    return new double[] { 0.0, 0.0, DefaultShadowWidth, DefaultShadowWidth };
                // With the defaults 45, 0.05 and 0.03, each axis gets 0.05 × 0.7071 + 0.03 ≈
                // 0.0654. Because 45 is neither left nor up, the result is {0, 0, 0.0654, 0.0654}.
                return ShadowExtents(DefaultShadowDirection, DefaultShadowOffset, DefaultShadowBlurRadius);
            }

            /// <summary>The shadow's reach past the image (left, top, right, bottom) for a direction, offset and blur.</summary>
            private static double[] ShadowExtents(int direction, double offset, double blurRadius)
            {
                // Cos and sin are periodic, so converting before the direction is normalized gives
                // the same magnitudes. The blur is added to both axes.
                double radians = direction * Math.PI / 180.0;
                double horizontal = offset * Math.Abs(Math.Cos(radians)) + blurRadius;
                double vertical = offset * Math.Abs(Math.Sin(radians)) + blurRadius;
                direction %= 360;
                if (direction < 0)
                    direction += 360;
                // From 90 up to 270, the horizontal reach goes on the left; from 180 up to 360,
                // the vertical reach goes on top. So 135 gives {h, 0, 0, v}, and -90 normalizes to
                // 270, giving {0, v, h, 0}, where h is just the blur.
                bool left = direction >= 90 && direction < 270;
                bool up = direction >= 180;
                return new double[] { left ? horizontal : 0.0, up ? vertical : 0.0, left ? 0.0 : horizontal, up ? 0.0 : vertical };
            }

            #endregion

            #region Properties

            /// <summary>
            /// In canvas units. Whether this rectangle includes the border and shadow depends on
            /// BorderStyleIsOuter and ShadowOutsideROI.
            /// </summary>
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }

            /// <summary>
            /// The constructor chosen sets these. If more than one applies, MakeContentLayers
            /// prefers a solid color, then a file, then a reference.
            /// </summary>
            public string FileName { get; private set; }
            public Image SameImageAs { get; private set; }
            public bool IsSolidColor { get; private set; }
            public double SolidColor0 { get; set; }
            public double SolidColor1 { get; set; }
            public double SolidColor2 { get; set; }

            public bool Border { get; set; }
            public double BorderWidth { get; set; }
            public double BorderColor0 { get; set; }
            public double BorderColor1 { get; set; }
            public double BorderColor2 { get; set; }
            /// <summary>True: the border is drawn around the position given; false: inside it.</summary>
            public bool BorderStyleIsOuter { get; set; }

            public bool Shadow { get; set; }
            /// <summary>The shadow's offset to the right and down in the layer form.</summary>
            public double ShadowWidth { get; set; }
            public double ShadowColor0 { get; set; }
            public double ShadowColor1 { get; set; }
            public double ShadowColor2 { get; set; }
            /// <summary>
            /// Degrees, used both by ShadowExtents and as the ShadowDirection metadatum.
            /// </summary>
            public int ShadowDirection { get; set; }
            public double ShadowOffset { get; set; }
            public double ShadowBlurRadius { get; set; }
            /// <summary>
            /// In the layer form, this becomes the shadow layer's opacity; in the metadata form, it
            /// is written as a datum.
            /// </summary>
            public double ShadowDensity { get; set; }
            /// <summary>True: the shadow reaches past the position given; false: the position given holds it.</summary>
            public bool ShadowOutsideROI { get; set; }

            /// <summary>Degrees; written in the metadata form only.</summary>
            public double RotationAngle { get; set; }
            /// <summary>The picture is turned to the hole's orientation.</summary>
            public bool AutoRotate { get; set; }
            /// <summary>True: the picture is cropped to fill the hole; false: it is fit inside it.</summary>
            public bool CropToFill { get; set; }
            public double Opacity { get; set; }

            /// <summary>The picture itself.</summary>
            public Roi ImageRoi
            {
                // With the inner style, the picture is BaseRoi shrunk by the border on every side.
                // For X=1, Y=1, W=4, H=6 and a 0.05 border, it is (1.05, 1.05, 3.9, 5.9).
                get { return BorderStyleIsOuter ? BaseRoi : Grow(BaseRoi, -BorderSize, -BorderSize, -BorderSize, -BorderSize); }
            }

            /// <summary>The picture with its border.</summary>
            public Roi ImageWithBorderRoi
            {
                // With the outer style, the border is added around BaseRoi. With the inner style,
                // BaseRoi already contains the border.
                get { return BorderStyleIsOuter ? Grow(BaseRoi, BorderSize, BorderSize, BorderSize, BorderSize) : BaseRoi; }
            }

            /// <summary>The picture with its border and shadow.</summary>
            public Roi ImageWithShadowRoi
            {
                get
                {
                    double[] e = CurrentShadowExtents;
                    // Adds the current shadow's reach to each side of the bordered rectangle.
                    return Grow(ImageWithBorderRoi, e[0], e[1], e[2], e[3]);
                }
            }

            private double BorderSize
            {
                // Zero when there is no border, which makes the Grow calls that use it leave the
                // rectangle unchanged.
                get { return Border ? BorderWidth : 0.0; }
            }

            private double[] CurrentShadowExtents
            {
                get
                {
                    // No shadow means no reach on any side, whatever the shadow settings.
                    if (!Shadow)
                        return new double[4];
                    if (!SupportMetaDataForRotationAngleBorderAndShadow)
                        return new double[] { 0.0, 0.0, ShadowWidth, ShadowWidth };
                    return ShadowExtents(ShadowDirection, ShadowOffset, ShadowBlurRadius);
                }
            }

            /// <summary>The picture with its border (inner style) or the picture (outer style), the shadow taken off when the position holds it.</summary>
            private Roi BaseRoi
            {
                get
                {
                    Roi roi = new Roi(X, Y, Width, Height);
                    // In the default case, the given rectangle is used as it is.
                    if (ShadowOutsideROI)
                        return roi;
                    double[] e = CurrentShadowExtents;
                    // When the given rectangle must also hold the shadow, its reach is removed
                    // first. With the outer style, the border is removed too, so that
                    // ImageWithBorderRoi grows back to fit. For X=0, Y=0, W=4, H=6 in the layer
                    // form with a 0.05 shadow width and inner border, the result is (0, 0, 3.95,
                    // 5.95).
                    roi = Grow(roi, -e[0], -e[1], -e[2], -e[3]);
                    return BorderStyleIsOuter ? Grow(roi, -BorderSize, -BorderSize, -BorderSize, -BorderSize) : roi;
                }
            }

            private static Roi Grow(Roi roi, double left, double top, double right, double bottom)
            {
                // Positive amounts enlarge each side and negative ones shrink it. Nothing clamps,
                // so shrinking by more than the size gives a negative width or height.
                return new Roi(roi.XLoc - left, roi.YLoc - top, roi.Width + left + right, roi.Height + top + bottom);
            }

            #endregion

            #region ICompositionElement

            public Layer[] MakeContentLayers(int index, Hashtable sourceLabels, SimpleCTSWriter writer)
            {
                string label = "Image" + index;
                // Read once, so every choice in this call uses the same form. Layers are added
                // bottom first: shadow, then border, then image.
                bool metaData = SupportMetaDataForRotationAngleBorderAndShadow;
                List<Layer> layers = new List<Layer>();

                if (!metaData && Shadow)
                {
                    // ImageWithBorderRoi builds a new rectangle on every read, so shifting this
                    // one moves no other layer. A bordered rectangle at (1, 1, 4, 6) with
                    // ShadowWidth 0.05 gives a shadow at (1.05, 1.05, 4, 6).
                    Roi shadowRoi = ImageWithBorderRoi;
                    shadowRoi.XLoc += ShadowWidth;
                    shadowRoi.YLoc += ShadowWidth;
                    Layer shadow = SolidLayer("Shadow" + index, shadowRoi, ColorString(ShadowColor0, ShadowColor1, ShadowColor2), ShadowDensity);
                    // The shadow layer gets a mask whose source carries a Shadow datum, labelled
                    // for example "Shadow3Mask.Shadow".
                    shadow.Mask = new Mask();
                    shadow.Mask.Label = "Shadow" + index + "Mask";
                    shadow.Mask.ImageSource = new ImageSource();
                    shadow.Mask.ImageSource.Label = "Shadow" + index + "MaskSource";
                    shadow.Mask.ImageSource.MetaDatum = new MetaDatum[] { Datum("Shadow" + index + "Mask", "Shadow", "true") };
                    layers.Add(shadow);
                }
                if (!metaData && Border)
                {
                    // A fully opaque rectangle in the border color covering the image and its
                    // border. The image layer above covers only ImageRoi, leaving the border ring
                    // showing.
                    layers.Add(SolidLayer("Border" + index, ImageWithBorderRoi, ColorString(BorderColor0, BorderColor1, BorderColor2), 1.0));
                }

                // In the metadata form, the layer covers BaseRoi and the border style goes into
                // the metadata. In the layer form, it covers ImageRoi so that the border layer
                // stays visible around it.
                Layer layer = NewLayer(label, metaData ? BaseRoi : ImageRoi);
                layer.Opacity = Opacity.ToString();
                // CropToFill selects C, otherwise F.
                layer.AutoCropValue = CropToFill ? LayerAutoCropValue.C : LayerAutoCropValue.F;

                CTS.Image item = new CTS.Image();
                item.Label = "Img" + index;
                item.ImageSource = new ImageSource();
                // This source label, for example "Source3", is what sourceLabels records and what
                // later references name.
                item.ImageSource.Label = "Source" + index;
                List<MetaDatum> data = new List<MetaDatum>();

                // When none of these branches applies, the source has no item; that empty source
                // is the image hole.
                if (IsSolidColor)
                {
                    data.Add(Datum(label, "SolidColor", ColorString(SolidColor0, SolidColor1, SolidColor2)));
                }
                else if (FileName != null)
                {
                    ImageFile file = new ImageFile();
                    file.Label = "File" + index;
                    file.Pathname = FileName;
                    item.ImageSource.Item = file;
                }
                else if (SameImageAs != null && sourceLabels != null && sourceLabels.ContainsKey(SameImageAs))
                {
                    ReferenceTag reference = new ReferenceTag();
                    reference.Label = "Reference" + index;
                    reference.ReferenceImage = (string)sourceLabels[SameImageAs];
                    item.ImageSource.Item = reference;
                }

                // Border, shadow and rotation data are labelled after the layer, for example
                // "Image3.ShadowOffset". In the layer form, none of them is written here.
                if (metaData)
                {
                    if (Border)
                    {
                        data.Add(Datum(label, "BorderWidth", BorderWidth));
                        data.Add(Datum(label, "BorderColor", ColorString(BorderColor0, BorderColor1, BorderColor2)));
                        data.Add(Datum(label, "BorderStyle", BorderStyleIsOuter ? "OUTER_BORDER" : "INNER_BORDER"));
                    }
                    if (Shadow)
                    {
                        data.Add(Datum(label, "ShadowDirection", ShadowDirection));
                        data.Add(Datum(label, "ShadowOffset", ShadowOffset));
                        data.Add(Datum(label, "ShadowBlurRadius", ShadowBlurRadius));
                        data.Add(Datum(label, "ShadowDensity", ShadowDensity));
                        data.Add(Datum(label, "ShadowColor", ColorString(ShadowColor0, ShadowColor1, ShadowColor2)));
                    }
                    // Zero rotation is left out. In the layer form, the rotation is not written at
                    // all.
                    if (RotationAngle != 0.0)
                    {
                        data.Add(Datum(label, "RotationAngle", RotationAngle));
                    }
                }
                // With no data, MetaDatum stays null, so the serializer writes no datum elements
                // for this source.
                if (data.Count > 0)
                {
                    item.ImageSource.MetaDatum = data.ToArray();
                }

                // A transform list holding a single AutoReorientAgg, both labelled after the
                // layer.
                if (AutoRotate)
                {
                    Xformlist xforms = new Xformlist();
                    xforms.Label = label + "Xforms";
                    AutoReorientAgg reorient = new AutoReorientAgg();
                    reorient.Label = label + "AutoReorient";
                    xforms.AutoReorientAgg = new AutoReorientAgg[] { reorient };
                    item.Xformlist = new Xformlist[] { xforms };
                }

                layer.Item = item;
                layers.Add(layer);
                // Recorded only after the layer is made, so just images later in the order can
                // reference this one.
                if (sourceLabels != null)
                {
                    sourceLabels[this] = item.ImageSource.Label;
                }
                return layers.ToArray();
            }

            public void AddToCTSFile(CTSFile ctsfile)
            {
                SimpleCTSWriter.AddToCTSFile(this, ctsfile);
            }

            #endregion
        }

        /// <summary>A text layer.</summary>
        public class Text : ICompositionElement
        {
            /// <summary>Windows character sets of the text's font.</summary>
            public enum CharSet
            {
                ANSI_CHARSET,
                DEFAULT_CHARSET,
                SYMBOL_CHARSET,
                SHIFTJIS_CHARSET,
                HANGUL_CHARSET,
                GB2312_CHARSET,
                CHINESEBIG5_CHARSET,
                GREEK_CHARSET,
                TURKISH_CHARSET,
                HEBREW_CHARSET,
                ARABIC_CHARSET,
                BALTIC_CHARSET,
                RUSSIAN_CHARSET,
                THAI_CHARSET,
                EASTEUROPE_CHARSET,
                VIETNAMESE_CHARSET
            }

            /// <summary>Language groups of the text.</summary>
            public enum Language
            {
                Western,
                CentralEurope,
                Baltic,
                Greek,
                Cyrillic,
                Turkish,
                Japanese,
                Korean,
                TraditionalChinese,
                SimplifiedChinese,
                Thai,
                Hebrew,
                Arabic,
                Vietnamese
            }

            /// <summary>Writing systems of the text.</summary>
            public enum Script
            {
                Latin,
                Greek,
                Cyrillic,
                Hebrew,
                Arabic,
                Thai,
                Han,
                Kana,
                Hangul
            }

            /// <summary>
            /// Black fill and stroke at full opacity, left justified with LEFT and ABOVE alignment.
            /// The minimum and maximum font sizes, the style flags, the rotation and the three
            /// enums keep their zero values.
            /// </summary>
            public Text(string text, double x, double y, double width, double height, string faceName, double fontSize)
            {
                TheText = text;
                X = x;
                Y = y;
                Width = width;
                Height = height;
                FaceName = faceName;
                FontSize = fontSize;
                FillColor = new double[] { 0.0, 0.0, 0.0 };
                StrokeColor = new double[] { 0.0, 0.0, 0.0 };
                FillOpacity = 1.0;
                HAlignment = TextHorzAlignment.LEFT;
                VAlignment = TextVertAlignment.ABOVE;
                Justification = CTS.TextJustification.LEFT;
            }

            #region Properties

            public string TheText { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public string FaceName { get; set; }
            public double FontSize { get; set; }
            public double MinFontSize { get; set; }
            public double MaxFontSize { get; set; }
            public bool Bold { get; set; }
            public bool Italic { get; set; }
            public bool StrikeThrough { get; set; }
            public bool Underscore { get; set; }
            public bool WordWrap { get; set; }
            /// <summary>Red, green, blue (0..1).</summary>
            public double[] FillColor { get; set; }
            /// <summary>
            /// Like FillColor, it needs at least three entries; MakeContentLayers reads indexes
            /// 0..2.
            /// </summary>
            public double[] StrokeColor { get; set; }
            public double FillOpacity { get; set; }
            public TextHorzAlignment HAlignment { get; set; }
            public TextVertAlignment VAlignment { get; set; }
            public CTS.TextJustification Justification { get; set; }
            /// <summary>Degrees.</summary>
            public double RotationAngle { get; set; }
            public CharSet TextCharSet { get; set; }
            public Language TextLanguage { get; set; }
            public Script TextScript { get; set; }

            #endregion

            #region ICompositionElement

            /// <summary>One layer, its text labelled as user supplied text (see CTSExtensions.IsUserSuppliedText).</summary>
            public Layer[] MakeContentLayers(int index, Hashtable sourceLabels, SimpleCTSWriter writer)
            {
                // The rectangle is used exactly as given, with no border or shadow adjustment.
                Layer layer = NewLayer("Text" + index, new Roi(X, Y, Width, Height));
                CTS.Text text = new CTS.Text();
                // The user-supplied prefix is put before the label, for example before "Text2".
                text.Label = CTSExtensions.TEXTLABEL_USERSUPPLIED + "Text" + index;
                text.TheText = TheText;
                text.Font = FaceName;
                text.FontSize = FontSize.ToString();
                text.MinFontSize = MinFontSize.ToString();
                text.MaxFontSize = MaxFontSize.ToString();
                text.Bold = Bold ? TextBold.Yes : TextBold.No;
                text.Italic = Italic ? TextItalic.Yes : TextItalic.No;
                text.StrikeThrough = StrikeThrough ? TextStrikeThrough.Yes : TextStrikeThrough.No;
                text.Underscore = Underscore ? TextUnderscore.Yes : TextUnderscore.No;
                text.WordWrap = WordWrap ? TextWordWrap.Yes : TextWordWrap.No;
                text.TextFillColor = ColorString(FillColor[0], FillColor[1], FillColor[2]);
                text.TextStrokeColor = ColorString(StrokeColor[0], StrokeColor[1], StrokeColor[2]);
                text.TextFillColorOpacity = FillOpacity.ToString();
                text.HorzAlignment = HAlignment;
                text.VertAlignment = VAlignment;
                text.Justification = Justification;
                text.Rotation = RotationAngle.ToString();
                // The enums are written by name; unset ones give their first member, such as
                // "ANSI_CHARSET", "Western" and "Latin".
                text.CharSet = TextCharSet.ToString();
                text.Language = TextLanguage.ToString();
                text.Script = TextScript.ToString();
                layer.Item = text;
                // Text never enters sourceLabels, so no image can reference it.
                return new Layer[] { layer };
            }

            public void AddToCTSFile(CTSFile ctsfile)
            {
                // The static helper picks an index not yet used by a label and appends this text's
                // single layer.
                SimpleCTSWriter.AddToCTSFile(this, ctsfile);
            }

            #endregion
        }

        #endregion
    }
}
