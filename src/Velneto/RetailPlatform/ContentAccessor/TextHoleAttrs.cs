/*
 * Builds the editable attributes of one text hole from a canvas and a text layer. The layer is
 * localized first, then its position and size are turned into fractions of the canvas size. The
 * text item's font, size limits, color, justification, style flags and alignments are copied into
 * properties that only the constructor sets. Per-language metadata supplies the suggested text and
 * the read-only flags. Newline tokens in the suggested text are replaced as set under the
 * ContentAccessor configuration, with "\n" as the default replacement.
 */
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using System;
using System.Globalization;

namespace Velneto.RetailPlatform.ContentAccessor
{
    class TextHoleAttrs : ITextHoleAttrs
    {
        public TextHoleAttrs(Canvas canvas, Layer textHole, string languageCultureExtension)
        {
            // Localization comes before any value is read, so every copied value is the one for
            // languageCultureExtension.
            TextLayerLocalizer.Localize(textHole, languageCultureExtension, true);
            // Invariant-culture parsing reads "12.5" as twelve and a half whatever the machine's
            // locale.
            var w = double.Parse(canvas.Width, CultureInfo.InvariantCulture);
            var h = double.Parse(canvas.Height, CultureInfo.InvariantCulture);
            var x = double.Parse(textHole.XOffset, CultureInfo.InvariantCulture);
            var y = double.Parse(textHole.YOffset, CultureInfo.InvariantCulture);
            var wRoi = double.Parse(textHole.Width, CultureInfo.InvariantCulture);
            var hRoi = double.Parse(textHole.Height, CultureInfo.InvariantCulture);
            // For example, a canvas of 1000 by 500 with a hole at 100,50 sized 400 by 100 gives
            // Roi(0.1, 0.1, 0.4, 0.2). A zero canvas size yields infinity or NaN, not an
            // exception.
            mRoi = new Roi(x / w, y / h, wRoi / w, hRoi / h);

            // If the layer's item is not Text, the style properties keep their defaults: a null
            // font, zero sizes, color 0,0,0 and false flags. The metadata lookups below still run
            // with a null text.
            var text = textHole.Item as Text;
            if (text != null)
            {
                Font = text.Font;
                FontSize = double.Parse(text.FontSize, CultureInfo.InvariantCulture);
                MaxFontSize = double.Parse(text.MaxFontSize, CultureInfo.InvariantCulture);
                MinFontSize = double.Parse(text.MinFontSize, CultureInfo.InvariantCulture);
                // Expects at least three comma-separated numbers. For example, "255,128,0" gives
                // 255, 128 and 0. Fewer parts throw, and parts beyond the third are ignored.
                var textFillColor = text.TextFillColor.Split(',');
                mFontColor[0] = double.Parse(textFillColor[0], CultureInfo.InvariantCulture);
                mFontColor[1] = double.Parse(textFillColor[1], CultureInfo.InvariantCulture);
                mFontColor[2] = double.Parse(textFillColor[2], CultureInfo.InvariantCulture);
                // An unknown justification falls back to the default TextJustification instead of
                // throwing, unlike the two alignment switches below.
                switch (text.Justification)
                {
                    case Imaging.Common.CTS.TextJustification.LEFT:
                        Justification = new Imaging.Common.TextJustification(Imaging.Common.TextJustification.Left);
                        break;

                    case Imaging.Common.CTS.TextJustification.CENTER:
                        Justification = new Imaging.Common.TextJustification(Imaging.Common.TextJustification.Center);
                        break;

                    case Imaging.Common.CTS.TextJustification.RIGHT:
                        Justification = new Imaging.Common.TextJustification(Imaging.Common.TextJustification.Right);
                        break;

                    default:
                        Justification = new Imaging.Common.TextJustification();
                        break;
                }
                Bold = text.Bold == TextBold.Yes;
                Italic = text.Italic == TextItalic.Yes;
                Underscore = text.Underscore == TextUnderscore.Yes;
                StrikeThrough = text.StrikeThrough == TextStrikeThrough.Yes;
                WordWrap = text.WordWrap == TextWordWrap.Yes;

                // An unknown horizontal value throws, which aborts construction of the whole
                // object.
                switch (text.HorzAlignment)
                {
                    case TextHorzAlignment.LEFT:
                        HorzAlignment = TextBoxTextHorizontalAlignment.Left;
                        break;
                    case TextHorzAlignment.MIDDLE:
                        HorzAlignment = TextBoxTextHorizontalAlignment.Center;
                        break;
                    case TextHorzAlignment.RIGHT:
                        HorzAlignment = TextBoxTextHorizontalAlignment.Right;
                        break;
                    case TextHorzAlignment.NONE:
                        HorzAlignment = TextBoxTextHorizontalAlignment.None;
                        break;
                    default:
                        throw new Exception("Unrecognized text horizontal alignment enum " + text.HorzAlignment.ToString());
                }

                // ABOVE maps to Top and BELOW maps to Bottom.
                switch (text.VertAlignment)
                {
                    case TextVertAlignment.MIDDLE:
                        VertAlignment = TextBoxTextVerticalAlignment.Center;
                        break;
                    case TextVertAlignment.BELOW:
                        VertAlignment = TextBoxTextVerticalAlignment.Bottom;
                        break;
                    case TextVertAlignment.ABOVE:
                        VertAlignment = TextBoxTextVerticalAlignment.Top;
                        break;
                    case TextVertAlignment.NONE:
                        VertAlignment = TextBoxTextVerticalAlignment.None;
                        break;
                    default:
                        throw new Exception("Unrecognized text verical alignment enum " + text.VertAlignment.ToString());
                }
            }

            // Missing suggested text becomes an empty string, and ReplaceNewLineTokens returns at
            // once for it.
            string str = CTSExtensions.GetStringMetaDatum(text, "SuggestedText", languageCultureExtension, "");
            ReplaceNewLineTokens(ref str);
            SuggestedText = str;

            // When no metadata is present, the text is treated as sample-only, and every read-only
            // and appendable flag is false.
            SuggestedTextIsSampleTextOnly = CTSExtensions.GetBoolMetaDatum(text, "IsSampleTextField", languageCultureExtension, true);
            SuggestedTextIsAppendable = CTSExtensions.GetBoolMetaDatum(text, "IsAppendableTextField", languageCultureExtension, false);
            SuggestedTextReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextEntryReadOnly", languageCultureExtension, false);
            FontReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextFontReadOnly", languageCultureExtension, false);
            FontSizeReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextSizeReadOnly", languageCultureExtension, false);
            FontColorReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextColorReadOnly", languageCultureExtension, false);
            JustificationReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextJustReadOnly", languageCultureExtension, false);
            PositionReadonly = CTSExtensions.GetBoolMetaDatum(text, "IsTextPositionReadOnly", languageCultureExtension, false);
        }

        public string SuggestedText { get; private set; }
        public bool SuggestedTextIsSampleTextOnly { get; private set; }
        public bool SuggestedTextIsAppendable { get; private set; }
        public bool SuggestedTextReadonly { get; private set; }
        public string Font { get; private set; }
        public bool FontReadonly { get; private set; }
        public double FontSize { get; private set; }
        public bool FontSizeReadonly { get; private set; }
        public bool FontColorReadonly { get; private set; }
        public Imaging.Common.TextJustification Justification { get; private set; }
        public bool JustificationReadonly { get; private set; }
        public bool PositionReadonly { get; private set; }
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }
        public bool Underscore { get; private set; }
        public bool StrikeThrough { get; private set; }
        public bool WordWrap { get; private set; }
        public TextBoxTextHorizontalAlignment HorzAlignment { get; private set; }
        public TextBoxTextVerticalAlignment VertAlignment { get; private set; }
        public double MaxFontSize { get; private set; }
        public double MinFontSize { get; private set; }

   /// <summary>
   /// Both accessors go through the Roi constructor, so the getter returns a new Roi object each
   /// time rather than the stored field.
   /// </summary>
   public Roi RegionOfInterest { get { return new Roi(mRoi); } private set {mRoi = new Roi(value); } }
        /// <summary>
        /// Returns a new three-element array on each call, so changes made by a caller never reach
        /// the stored color. The null check never fires, since the field is initialized.
        /// </summary>
        public double[] FontColor { get { return mFontColor == null ? null : new double[] { mFontColor[0], mFontColor[1], mFontColor[2] }; } }

        private Roi mRoi;
        private double[] mFontColor = new double[3];

        /// <summary>
        /// Separator between the tokens in the NewLineTokens configuration value.
        /// </summary>
        static private char[] semicolon = new char[ ] { ';' };

        /// <summary>
        /// Returns true only if at least one token was found. Tokens are applied in configured
        /// order, so text produced by an earlier replacement can be matched by a later token. For
        /// example, tokens "&lt;br&gt;;|" turn "a&lt;br&gt;b|c" into "a", newline, "b", newline,
        /// "c".
        /// </summary>
        static internal bool ReplaceNewLineTokens(ref string str)
        {
            if (str == null || str.Length == 0)
                return false;

            var tokens = NewLineTokens;
            if (tokens == null || tokens.Length == 0)
                return false;

            // Configuration is read again on every call; nothing is cached.
            var replacement = NewLineTokenReplacement;
            bool modified = false;
            foreach (var token in tokens)
            {
                // The lookup only decides whether to set the modified flag; Replace alone would
                // give the same string.
                if (-1 < str.IndexOf(token))
                {
                    str = str.Replace(token, replacement);
                    modified = true;
                }
            }
            return modified;
        }

        /// <summary>
        /// Returns null when the key is absent or empty. A value made only of separators, such as
        /// ";;", gives an empty array because empty entries are removed.
        /// </summary>
        static string[] NewLineTokens
        {
            get
            {
                string[] tokens = null;
                if (Config.Cfg.ValueExists("ContentAccessor", "NewLineTokens"))
                {
                    var tokensCfg = Config.Cfg.GetString("ContentAccessor", "NewLineTokens");
                    if (tokensCfg.Length == 0)
                        return null;

                    tokens = tokensCfg.Split(semicolon, StringSplitOptions.RemoveEmptyEntries);
                }
                return tokens;
            }
        }

        /// <summary>
        /// Falls back to a single "\n" when no replacement is configured.
        /// </summary>
        static string NewLineTokenReplacement
        {
            get
            {
                return Config.Cfg.ValueExists("ContentAccessor", "NewLineTokenReplacement") ?
                    Config.Cfg.GetString("ContentAccessor", "NewLineTokenReplacement") : "\n";
            }
        }
    }
}
