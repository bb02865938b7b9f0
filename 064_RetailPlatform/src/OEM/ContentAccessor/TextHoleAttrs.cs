using Velneto.RetailPlatform.Imaging.Common;
using Crt = Velneto.RetailPlatform.Imaging.Common.CoordinateResolutionTranslator;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using System;

namespace Velneto.RetailPlatform.ContentAccessor
{
    class TextHoleAttrs : ITextHoleAttrs
    {
        public TextHoleAttrs(Canvas canvas, Layer textHole, string languageCultureExtension)
        {
            TextLayerLocalizer.Localize(textHole, languageCultureExtension, true);
            var w = double.Parse(canvas.Width);
            var h = double.Parse(canvas.Height);
            var x = double.Parse(textHole.XOffset);
            var y = double.Parse(textHole.YOffset);
            var wRoi = double.Parse(textHole.Width);
            var hRoi = double.Parse(textHole.Height);
            mRoi = new Roi(x / w, y / h, wRoi / w, hRoi / h);

            var text = textHole.Item as Text;
            if (text != null)
            {
                Font = text.Font;
                FontSize = double.Parse(text.FontSize);
                MaxFontSize = double.Parse(text.MaxFontSize);
                MinFontSize = double.Parse(text.MinFontSize);
                var textFillColor = text.TextFillColor.Split(',');
                mFontColor[0] = double.Parse(textFillColor[0]);
                mFontColor[1] = double.Parse(textFillColor[1]);
                mFontColor[2] = double.Parse(textFillColor[2]);
                switch (text.Justification)
                {
                    case Imaging.Common.CTS.TextJustification.Left:
                        Justification = Imaging.Common.TextJustification.Left;
                        break;

                    case Imaging.Common.CTS.TextJustification.Center:
                        Justification = Imaging.Common.TextJustification.Center;
                        break;

                    case Imaging.Common.CTS.TextJustification.FitFull:
                        Justification = Imaging.Common.TextJustification.FitFull;
                        break;

                    default:
                        Justification = Imaging.Common.TextJustification.FitAllPixels;
                        break;
                }
                Bold = text.Bold == TextBold.True;
                Italic = text.Italic == TextItalic.True;
                Underscore = text.Underscore == TextUnderscore.True;
                StrikeThrough = text.StrikeThrough == TextStrikeThrough.True;
                WordWrap = text.WordWrap == TextWordWrap.True;

                switch (text.HorzAlignment)
                {
                    case TextHorzAlignment.Left:
                        HorzAlignment = TextBoxTextHorizontalAlignment.eSide1;
                        break;
                    case TextHorzAlignment.Center:
                        HorzAlignment = TextBoxTextHorizontalAlignment.eMiddle;
                        break;
                    case TextHorzAlignment.Right:
                        HorzAlignment = TextBoxTextHorizontalAlignment.eSide2;
                        break;
                    case TextHorzAlignment.Full:
                        HorzAlignment = TextBoxTextHorizontalAlignment.eBody;
                        break;
                    default:
                        throw new Exception("Unrecognized text horizontal alignment enum " + text.HorzAlignment.ToString());
                }

                switch (text.VertAlignment)
                {
                    case TextVertAlignment.Middle:
                        VertAlignment = TextBoxTextVerticalAlignment.eMiddle;
                        break;
                    case TextVertAlignment.Bottom:
                        VertAlignment = TextBoxTextVerticalAlignment.eSide2;
                        break;
                    case TextVertAlignment.Top:
                        VertAlignment = TextBoxTextVerticalAlignment.eSide1;
                        break;
                    case TextVertAlignment.Full:
                        VertAlignment = TextBoxTextVerticalAlignment.eBody;
                        break;
                    default:
                        throw new Exception("Unrecognized text verical alignment enum " + text.VertAlignment.ToString());
                }
            }

            string str = text.GetStringMetaDatum("SuggestedText", languageCultureExtension, "");
            ReplaceNewLineTokens(ref str);
            SuggestedText = str;

            SuggestedTextIsSampleTextOnly = text.GetBoolMetaDatum("IsSampleTextField", languageCultureExtension, true);
            SuggestedTextIsAppendable = text.GetBoolMetaDatum("IsAppendableTextField", languageCultureExtension, false);
            SuggestedTextReadonly = text.GetBoolMetaDatum("IsTextEntryReadOnly", languageCultureExtension, false);
            FontReadonly = text.GetBoolMetaDatum("IsTextFontReadOnly", languageCultureExtension, false);
            FontSizeReadonly = text.GetBoolMetaDatum("IsTextSizeReadOnly", languageCultureExtension, false);
            FontColorReadonly = text.GetBoolMetaDatum("IsTextColorReadOnly", languageCultureExtension, false);
            JustificationReadonly = text.GetBoolMetaDatum("IsTextJustReadOnly", languageCultureExtension, false);
            PositionReadonly = text.GetBoolMetaDatum("IsTextPositionReadOnly", languageCultureExtension, false);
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

   public Roi RegionOfInterest { get { return new Roi(mRoi); } private set {mRoi = new Roi(value); } }
        public double[] FontColor { get { return mFontColor == null ? null : new double[] { mFontColor[0], mFontColor[1], mFontColor[2] }; } }

        private Roi mRoi;
        private double[] mFontColor = new double[3];

        static private char[] semicolon = new char[ ] { ';' };

        static internal bool ReplaceNewLineTokens(ref string str)
        {
            if (str == null || str.Length == 0)
                return false;

            var tokens = NewLineTokens;
            if (tokens == null || tokens.Length == 0)
                return false;

            var replacement = NewLineTokenReplacement;
            bool modified = false;
            foreach (var token in tokens)
            {
                if (-1 < str.IndexOf(token))
                {
                    str = str.Replace(token, replacement);
                    modified = true;
                }
            }
            return modified;
        }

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
