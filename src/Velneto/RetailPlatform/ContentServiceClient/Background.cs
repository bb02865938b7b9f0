/*
 * Represents a page background defined either by an image path or by a solid color, plus an
 * optional XML metadata file describing text styling and a layout region. The metadata file is
 * read lazily, once, on the first GetTextBox or GetLayoutRegion call. That read keeps a shared
 * "default" Background element and the element whose id matches Id. GetTextBox layers text
 * attributes from those two elements, general then language-specific, converts the merged strings
 * into a TextBoxRP and caches it per language. ConvertToROXObject and LoadFromROXObject map the
 * same fields to and from a ROX.ContentBackground, remembering a label so a session gets the full
 * object only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


using System.Xml.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// After deserialization, the fields marked NonSerialized hold their default values, so
    /// metadata is reloaded on the next request; the text box cache is serialized and kept.
    /// </summary>
    [Serializable]
    public class Background : IBackground, IConvertToROXObject, ILoadFromROXObject<ROX.ContentBackground>
    {
        /// <summary>
        /// Label assigned during ROX conversion; while it is non-null, later conversions emit only
        /// a reference to it.
        /// </summary>
        [NonSerializedAttribute]
        string mROXLabel = null;
        private string ROXLabel
        {
            get
            { return mROXLabel; }
            set
            { mROXLabel = value; }
        }

        /// <summary>
        /// Set before Load runs, so a missing or unreadable file is tried only once per instance;
        /// later calls work with whatever elements were found.
        /// </summary>
        [NonSerializedAttribute]
        bool mMetadataInitialized = false;
        private bool MetadataInitialized
        {
            get
            { return mMetadataInitialized; }
            set
            { mMetadataInitialized = value; }
        }

        /// <summary>
        /// The metadata element whose id attribute is "default"; its text attributes and layout
        /// region are the base that BackgroundMetadata overrides.
        /// </summary>
        [NonSerializedAttribute]
        XElement mDefaultMetadata = null;
        private XElement DefaultMetadata
        {
            get
            { return mDefaultMetadata; }
            set
            { mDefaultMetadata = value; }
        }

        /// <summary>
        /// Metadata element whose id attribute equals Id; null when the file has none.
        /// </summary>
        [NonSerializedAttribute]
        XElement mBackgroundMetadata = null;
        private XElement BackgroundMetadata
        {
            get
            { return mBackgroundMetadata; }
            set
            { mBackgroundMetadata = value; }
        }

        /// <summary>
        /// Converted text boxes keyed by requested language, or "default" when none was requested;
        /// each entry is built once and the same instance is returned afterwards.
        /// </summary>
        private Dictionary<string, TextBoxRP> mTextBoxes = new Dictionary<string, TextBoxRP>();
        private Dictionary<string, TextBoxRP> TextBoxes
        {
            get
            { return mTextBoxes; }
        }

        [NonSerializedAttribute]
        ILoggingHelper mLog;
        private ILoggingHelper Log
        { 
            get
            {
                // Created on first use, which also covers the null left in this NonSerialized
                // field after deserialization.
                if (mLog == null) mLog = new LoggingHelper("Theme");
                return mLog;
            }
        }


        /// <summary>
        /// Leaves every property null until it is assigned, for example by LoadFromROXObject.
        /// </summary>
        public Background()
        {
        }

        /// <summary>
        /// technique for explicitly initializing fields at construction time
        /// </summary>
        /// <param name="language"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="backgroundImagePath"></param>
        /// <param name="backgroundMetadataPath"></param>
        public Background(string language, string id, string name, string backgroundImagePath, string backgroundMetadataPath = null)
        {
            this.Language = language;
            this.Id = id;
            this.Name = name;
            this.BackgroundImagePath = backgroundImagePath;
            this.BackgroundMetadataPath = backgroundMetadataPath;
            // With this constructor the image path is set and the color left null; the color
            // constructor does the reverse.
            this.BackgroundColor = null;
        }


        public Background(string language, string id, string name, System.Drawing.Color backgroundColor, string backgroundMetadataPath = null)
        {
            this.Language = language;
            this.Id = id;
            this.Name = name;
            this.BackgroundImagePath = null;
            this.BackgroundMetadataPath = backgroundMetadataPath;
            this.BackgroundColor = backgroundColor;
        }


        /// <summary>
        /// Raw string values taken from metadata, kept unparsed; null means no metadata element
        /// supplied that attribute.
        /// </summary>
        class TextAttributes
        {
            public string CharSet { get; set; }
            public string FontName { get; set; }
            public string FontSize { get; set; }
            public string Justification { get; set; }
            public string LanguageGroup { get; set; }
            public string Script { get; set; }
            public string TextBGFillColor { get; set; }
            public string TextBGFillColorOpacity { get; set; }
            public string TextFillColor { get; set; }
            public string TextFillColorOpacity { get; set; }

            public TextAttributes()
            {
                this.CharSet = null;
                this.FontName = null;
                this.FontSize = null;
                this.Justification = null;
                this.LanguageGroup = null;
                this.Script = null;
                this.TextBGFillColor = null;
                this.TextBGFillColorOpacity = null;
                this.TextFillColor = null;
                this.TextFillColorOpacity = null;
            }
        }

        /// <summary>
        /// Scans every descendant of languageElement, not just direct children, and copies the text
        /// of each recognized name into targetAttrs, overwriting any earlier value; unknown names
        /// are ignored. If a name appears twice, the later one in document order wins.
        /// </summary>
        private void ApplyTextAttributes(TextAttributes targetAttrs, XElement languageElement)
        {
            IEnumerable<XElement> attrsElements =
                from attr in languageElement.Descendants()
                select attr;

            foreach (var attrElem in attrsElements)
            {
                switch (attrElem.Name.ToString())
                {
                    case "CharSet":
                        targetAttrs.CharSet = attrElem.Value;
                        break;
                    case "FontName":
                        targetAttrs.FontName = attrElem.Value;
                        break;
                    case "FontSize":
                        targetAttrs.FontSize = attrElem.Value;
                        break;
                    case "Justification":
                        targetAttrs.Justification = attrElem.Value;
                        break;
                    case "LanguageGroup":
                        targetAttrs.LanguageGroup = attrElem.Value;
                        break;
                    case "Script":
                        targetAttrs.Script = attrElem.Value;
                        break;
                    case "TextBGFillColor":
                        targetAttrs.TextBGFillColor = attrElem.Value;
                        break;
                    case "TextBGFillColorOpacity":
                        targetAttrs.TextBGFillColorOpacity = attrElem.Value;
                        break;
                    case "TextFillColor":
                        targetAttrs.TextFillColor = attrElem.Value;
                        break;
                    case "TextFillColorOpacity":
                        targetAttrs.TextFillColorOpacity = attrElem.Value;
                        break;
                    default:
                        break;
                }
            }
        }


        private void CheckForTextMetadata(TextAttributes targetAttrs, string language)
        {
            // Four sources are applied in order, each overriding the one before: the default
            // element's general block, then its language block, then this background's own general
            // block, then its own language block. For example, FontSize 12 in the default general
            // block and 14 in the own language block ends as 14.
            if (DefaultMetadata != null)
            {
                var textAttrs = DefaultMetadata.Element("TextAttributes");
                if (textAttrs != null)
                {
                    var defaultTxtAttrElement = textAttrs.Element("default");
                    if (defaultTxtAttrElement != null)
                    {
                        ApplyTextAttributes(targetAttrs, (XElement)defaultTxtAttrElement);
                    }

                    if (!String.IsNullOrEmpty(language))
                    {
                        var langTxtAttrElement = textAttrs.Element(language); // nl or de
                        if (langTxtAttrElement != null)
                        {
                            ApplyTextAttributes(targetAttrs, (XElement)langTxtAttrElement);
                        }
                    }
                } // if textAttrs != null
            }

            if (BackgroundMetadata != null)
            {
                var textAttrs = BackgroundMetadata.Element("TextAttributes");
                if (textAttrs != null)
                {
                    var defaultTxtAttrElement = textAttrs.Element("default");
                    if (defaultTxtAttrElement != null)
                    {
                        ApplyTextAttributes(targetAttrs, (XElement)defaultTxtAttrElement);
                    }

                    if (!String.IsNullOrEmpty(language))
                    {
                        var langTxtAttrElement = textAttrs.Element(language); // nl or de
                        if (langTxtAttrElement != null)
                        {
                            ApplyTextAttributes(targetAttrs, (XElement)langTxtAttrElement);
                        }
                    }
                } // if textAttrs != null
            }
        }

        // expect rgbColorStr to be in the form: "R,G,B" or "A,R,G,B"
        // where each element is 0-255, as in {"255","50","175","225"}
        private Nullable<System.Drawing.Color> ConvertColorStr(string rgbColorStr)
        {
            if (String.IsNullOrEmpty(rgbColorStr))
            {
                Log.LogErr("Empty or null color string in ConvertColorStr()");
                return null;
            }

            char[] separator = new char[] { ',' };
            // RemoveEmptyEntries drops blank parts, so "10,,20,30" counts as three values and is
            // read as R,G,B.
            var colors = rgbColorStr.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if ((colors.Count() != 3) && (colors.Count() != 4))
            {
                Log.LogErr("Invalid number of colors in ConvertColorStr({0})", rgbColorStr);
                return null;
            }

            // Alpha starts at 255 so a three-part string gives an opaque color: "10,20,30" becomes
            // A=255, R=10, G=20, B=30, while "128,10,20,30" sets alpha to 128.
            int[] iColorValues = new int[4] { 255, 0, 0, 0 };
            try
            {
                if (colors.Count() == 3)
                {
                    iColorValues[1] = Convert.ToInt32(colors[0]);
                    iColorValues[2] = Convert.ToInt32(colors[1]);
                    iColorValues[3] = Convert.ToInt32(colors[2]);
                }
                else
                {
                    iColorValues[0] = Convert.ToInt32(colors[0]);
                    iColorValues[1] = Convert.ToInt32(colors[1]);
                    iColorValues[2] = Convert.ToInt32(colors[2]);
                    iColorValues[3] = Convert.ToInt32(colors[3]);
                }
            }
            catch (Exception)
            {
                // Non-numeric parts make Convert.ToInt32 throw; the color is then treated as
                // absent instead of failing the caller.
                Log.LogErr("Exception in ConvertColorStr({0})", rgbColorStr);
                return null;
            }

            // The range check runs after parsing, so "300,0,0" parses but is rejected here,
            // returning null before Color.FromArgb is reached.
            for (int i = 0; i < 4; ++i)
            {
                if ((iColorValues[i] < 0) || (iColorValues[i] > 255))
                {
                    Log.LogErr("Out-of-bounds value in ConvertColorStr({0})", rgbColorStr);
                    return null;
                }
            }

            return System.Drawing.Color.FromArgb(iColorValues[0], iColorValues[1], iColorValues[2], iColorValues[3]);
        }

        private Nullable<TextBoxTextJustification> ConvertJustificationStr(string justification)
        {

            try
            {
                // Enum.Parse matches names case-sensitively; a null, empty or unmatched string
                // throws and becomes null, leaving justification unset.
                return (TextBoxTextJustification)Enum.Parse(typeof(TextBoxTextJustification), justification);
            }
            catch (Exception)
            {
                Log.LogErr("Exception in ConvertJustificationStr({0})", justification);
                return null;
            }
        }

        private TextBoxRP ConvertTextAttributes(TextAttributes txtAttributes)
        {
            // Each conversion is guarded separately, so one malformed value nulls only its own
            // property while the remaining attributes still convert.
            var result = new TextBoxRP();

            result.CharSet = txtAttributes.CharSet;
            result.FontName = txtAttributes.FontName;
            try
            {
                // Invariant culture means "10.5" is read with a dot as the decimal separator
                // regardless of machine locale.
                result.FontPointSize = (String.IsNullOrEmpty(txtAttributes.FontSize)) ? null : new float?(float.Parse(txtAttributes.FontSize, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                Log.LogErr("Exception doing FontSize conversion in ConvertTextAttributes() with value = {0}", txtAttributes.FontSize);
                result.FontPointSize = null;
            }
            result.Justification = ConvertJustificationStr(txtAttributes.Justification);
            result.LanguageGroup = txtAttributes.LanguageGroup; // no transformation needed - same type
            result.Script = txtAttributes.Script;  // no transformation needed - same type
            // An absent TextFillColor gives a null TextColor, with ConvertColorStr logging the
            // empty string.
            result.TextColor = ConvertColorStr(txtAttributes.TextFillColor);
            try
            {
                result.TextOpacity = (String.IsNullOrEmpty(txtAttributes.TextFillColorOpacity)) ? null : new double?(Convert.ToDouble(txtAttributes.TextFillColorOpacity, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                Log.LogErr("Exception doing TextFillColorOpacity conversion in ConvertTextAttributes() with value = {0}", txtAttributes.TextFillColorOpacity);
                result.TextOpacity = null;
            }

            result.Background = new TextBoxBackground();
            // The fill setters return a background that is assigned back to result.Background, so
            // each call must keep its assignment.
            result.Background = result.Background.SetTextBoxFillColor(ConvertColorStr(txtAttributes.TextBGFillColor));
            try
            {
                result.Background = result.Background.SetTextBoxFillOpacity((String.IsNullOrEmpty(txtAttributes.TextBGFillColorOpacity)) ? null : new double?(Convert.ToDouble(txtAttributes.TextBGFillColorOpacity, CultureInfo.InvariantCulture)));
            }
            catch (Exception)
            {
                Log.LogErr("Exception doing TextBGFillColorOpacity conversion in ConvertTextAttributes() with value = {0}", txtAttributes.TextBGFillColorOpacity);
                result.Background = result.Background.SetTextBoxFillOpacity(null);
            }

            return result;
        }


        private void Load(string metadataPath)
        {
            try
            {
                if (System.IO.File.Exists(metadataPath))
                {
                    // Every Background element anywhere in the document is examined, and when
                    // several share an id the last one wins. One element may become both
                    // DefaultMetadata and BackgroundMetadata when Id is "default".
                    XDocument doc = XDocument.Load(metadataPath);
                    IEnumerable<XElement> backgrounds =
                        from background in doc.Descendants("Background")
                        select background;

                    foreach (XElement backElem in backgrounds)
                    {
                        // An element without an id attribute throws here, and the catch below ends
                        // the scan, so elements after it are not examined.
                        if (backElem.Attribute("id").Value == "default")
                        {
                            DefaultMetadata = backElem;
                        }

                        if (backElem.Attribute("id").Value == this.Id)
                        {
                            BackgroundMetadata = backElem;
                        }
                    }
                }
                else
                    Log.LogErr("Problem in Load({0}) - file could not be located", metadataPath);
            }
            catch (Exception e)
            {
                Log.LogErr("Problems loading metadata from: {0} - error: {1}", metadataPath, e.Message);
            }
        }


        #region IBackground
        //
        //  IBackground
        //
        public string Id { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
        public string BackgroundImagePath { get; set; }
        public string BackgroundMetadataPath { get; set; }
        public Nullable<System.Drawing.Color> BackgroundColor { get; set; }

        public ITextBox GetTextBox(string requestedLanguage = null)
        {
            // Without a metadata path nothing is loaded or cached and null is returned.
            if (String.IsNullOrEmpty(BackgroundMetadataPath))
            {
                return null;
            }

            TextBoxRP result = null;
            // Null and empty language share the key "default", as does an explicit "default"
            // request; whichever arrives first sets the cached object's Language.
            string key = (String.IsNullOrEmpty(requestedLanguage)) ? "default" : requestedLanguage;

            try
            {
                if (TextBoxes.ContainsKey(key))
                {
                    result = TextBoxes[key];
                }
                else
                {
                    // Loads the file only on the first cache miss; later misses for other
                    // languages reuse the loaded elements.
                    if (MetadataInitialized == false)
                    {
                        MetadataInitialized = true;
                        if (!String.IsNullOrEmpty(BackgroundMetadataPath))
                        {
                            Load(BackgroundMetadataPath);
                        }
                    }

                    TextAttributes txtAttributes = new TextAttributes();
                    // Passes the original language rather than key, so a null or empty request
                    // applies only the general blocks.
                    CheckForTextMetadata(txtAttributes, requestedLanguage);
                    result = ConvertTextAttributes(txtAttributes);
                    result.Language = requestedLanguage;
                    TextBoxes.Add(key, result);
                }
            }
            catch (System.Exception e)
            {
                // On failure the method returns whatever result held when the exception occurred,
                // and nothing is cached for the key, so the next call builds it again.
                Log.LogErr("Exception in GetTextBox({0}): {1}", requestedLanguage, e.Message);
            }


            return result;
        }

        /// <summary>
        /// The LayoutRegion element of the background's metadata (its own, else the default's): X, Y, Width, Height
        /// in a page of PageWidth x PageHeight; the region normalized to that page, null when none is given.
        /// </summary>
        public Velneto.RetailPlatform.Imaging.Common.Roi GetLayoutRegion(out double width, out double height)
        {
            // Outputs start at zero, so callers see 0 when there is no metadata path or no region.
            width = 0;
            height = 0;
            if (String.IsNullOrEmpty(BackgroundMetadataPath))
            {
                return null;
            }
            // Shares the one-time load with GetTextBox; whichever runs first reads the file.
            if (MetadataInitialized == false)
            {
                MetadataInitialized = true;
                Load(BackgroundMetadataPath);
            }

            XElement region = null;
            if (BackgroundMetadata != null)
                region = BackgroundMetadata.Element("LayoutRegion");
            // The own element's LayoutRegion is taken whole; the default one is used only when the
            // own element has none, with no attribute-by-attribute merging.
            if (region == null && DefaultMetadata != null)
                region = DefaultMetadata.Element("LayoutRegion");
            if (region == null)
            {
                return null;
            }

            try
            {
                // XAttribute's explicit double conversion throws on a missing attribute or
                // unparsable text, handled by the catch below; width and height keep whatever was
                // read before that.
                width = (double)region.Attribute("PageWidth");
                height = (double)region.Attribute("PageHeight");
                // A non-positive page size returns null but leaves those sizes in the out
                // parameters.
                if (width <= 0 || height <= 0)
                {
                    return null;
                }
                // Each coordinate is divided by its page dimension: PageWidth 1000, PageHeight
                // 800, X 100, Y 200, Width 500, Height 400 gives a region of 0.1, 0.25, 0.5, 0.5.
                return new Velneto.RetailPlatform.Imaging.Common.Roi((double)region.Attribute("X") / width, (double)region.Attribute("Y") / height,
                    (double)region.Attribute("Width") / width, (double)region.Attribute("Height") / height);
            }
            catch (Exception e)
            {
                Log.LogErr("Problems reading the layout region of {0}: {1}", Id, e.Message);
                return null;
            }
        }
        #endregion IBackground



        #region IConvertToROXObject
        //
        //  IConvertToROXObject
        //
        public object ConvertToROXObject(ROX.Order order,
            object relatedObj, ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            // Delegates to DoConvertToROXObject and passes the result and err through unchanged
            // whatever err holds.
            object res = DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            if (ConversionErrorType.NONE == err)
                return res;
            return res;
        }

        internal object DoConvertToROXObject(ROX.Order order,
            object relatedObj, ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NONE;
            // Guards run in order: missing session data or checker is a major error, and only then
            // is a cancelled conversion reported as CANCELLED with a null result.
            if (null == sessionData)
            {
                Log.LogErr("Background.ConvertToROXObject received null ROX.SessionData");
                err = ConversionErrorType.OTHER_MAJOR;
                return null;
            }
            if (null == check)
            {
                Log.LogErr("Background.ConvertToROXObject received null ICheckConversionCancellation checker");
                err = ConversionErrorType.OTHER_MAJOR;
                return null;
            }
            if (check.ConversionCancelled)
            {
                err = ConversionErrorType.CANCELLED;
                return null;
            }
            // Once converted, the background is emitted only as a reference to its label, so a
            // session holds one full ContentBackground per instance until DumpROXLabels clears it.
            if (null != this.ROXLabel)
            {
                return new ROX.ContentBackground()
                {
                    Reference = this.ROXLabel
                };
            }
            try
            {
                ROX.ContentBackground obj = new ROX.ContentBackground();
                // public members:
                obj.Identifier = this.Id;
                obj.Name = this.Name;
                obj.Language = this.Language;
                obj.FilePath = this.BackgroundImagePath;
                obj.MetadataPath = this.BackgroundMetadataPath;
                // Color is written as "A,R,G,B", e.g. "255,10,20,30", the four-part form
                // ConvertColorStr reads back in LoadFromROXObject.
                obj.Color = (this.BackgroundColor != null) ? String.Format("{0},{1},{2},{3}", this.BackgroundColor.Value.A, this.BackgroundColor.Value.R, this.BackgroundColor.Value.G, this.BackgroundColor.Value.B) : null;

                // internal members:
                obj.Label = sessionData.ContentBackgrounds.GenerateLabel();
                ROXLabel = obj.Label;
                sessionData.ContentBackgrounds.Add(obj);
                sessionData.Session.Add(obj);
                return obj;

            }
            catch (Exception exc)
            {
                Log.LogErr("Unexpected exception in ContentBackground.ConvertToROXObject: {0}", exc.ToString());
            }
            // Reached only when the try block threw; the exception is logged and reported as a
            // major error with no object.
            err = ConversionErrorType.OTHER_MAJOR;
            return null;
        }
        public void DumpROXLabels()
        {
            // With the label cleared, the next ConvertToROXObject builds and registers a full
            // object with a new label.
            ROXLabel = null;
        }
        #endregion IConvertToROXObject



        #region ILoadFromROXObject
        //
        //  ILoadFromROXObject
        //
        public void LoadFromROXObject(ROX.ContentBackground obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // Clears any label from earlier conversions so the loaded state is converted afresh
            // rather than as a reference.
            this.DumpROXLabels();
            // public members:
            this.Id = obj.Identifier;
            this.Name = obj.Name;
            this.Language = obj.Language;
            this.BackgroundImagePath = obj.FilePath;
            this.BackgroundMetadataPath = obj.MetadataPath;
            // A malformed color string yields null through ConvertColorStr's logging path instead
            // of an exception.
            this.BackgroundColor = (obj.Color != null) ? ConvertColorStr(obj.Color) : null;

            // internal members
            obj.RetailObject = this;
        }
        #endregion ILoadFromROXObject

    }
}
