/*
 * Converts a text box from the imaging objects into the BriveVia message forms: either a TextBlock
 * or a list of named Datum entries on a Layer. Both paths use AlignmentFromTextBoxAlignment, which
 * folds the box's separate horizontal and vertical settings into one combined alignment. Both also
 * use StringFromColor, which turns a Color into text. TextBoxAlignmentFromAlignment splits a
 * combined alignment back into its two parts. The methods are static and keep no state, so they
 * can be called in any order; PopulateTextLayer is the only one that changes an object the caller
 * passes in.
 */
using System;
using System.Drawing;
using TBHA = Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxTextHorizontalAlignment;
using TBVA = Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxTextVerticalAlignment;
using TBJ = Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxTextJustification;
using IT = Velneto.RetailPlatform.Imaging.ImageObjects.ITextBox;
using ITC = Velneto.RetailPlatform.Imaging.ImageObjects.ITextBoxCollection;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace OblaLio
{
    public class TextHelper
    {
        #region Alignment Methods
        /// <summary>
        /// Builds the combined name from the vertical part followed by the horizontal part. A
        /// missing or UseDefault part is first replaced with Center (horizontal) or Top (vertical).
        /// For example, Bottom and Right give "BottomRight", and two nulls give Top and Center, so
        /// "TopCenter". A pair whose joined name is not a member of BriveVia.TextAlignment also
        /// ends as TopCenter.
        /// </summary>
        public static BriveVia.TextAlignment AlignmentFromTextBoxAlignment(TBHA? horzAlign, TBVA? vertAlign)
        {
            if ((horzAlign == null) || (horzAlign == TBHA.UseDefault))
            {
                //fall back to the default.
                horzAlign = TBHA.Center;
            }

            if ((vertAlign == null) || (vertAlign == TBVA.UseDefault))
            {
                //fall back to the default.
                vertAlign = TBVA.Top;
            }

            // Returned before the string work below, so this pair never depends on the joined name
            // being defined in BriveVia.TextAlignment.
            if ((vertAlign.Value == TBVA.Middle) && (horzAlign.Value == TBHA.Center))
            {
                return BriveVia.TextAlignment.MiddleCenter;
            }

            string vStr = vertAlign.Value.ToString();
            string hStr = horzAlign.Value.ToString();
            // Joining gives, for example, "MiddleLeft". Enum.IsDefined checks the exact,
            // case-sensitive name, so the Enum.Parse below cannot throw for it.
            string enumStr = vStr + hStr;
            if (Enum.IsDefined(typeof(BriveVia.TextAlignment), enumStr))
            {
                return (BriveVia.TextAlignment)Enum.Parse(typeof(BriveVia.TextAlignment), enumStr);
            }
            // Reached when the joined name has no member; this is the same result as leaving both
            // parts unset.
            return BriveVia.TextAlignment.TopCenter;
        }

        /// <summary>
        /// Inverse of AlignmentFromTextBoxAlignment for the nine named combinations. Every path
        /// assigns both out values, so callers always get a defined pair.
        /// </summary>
        public static void TextBoxAlignmentFromAlignment(
            BriveVia.TextAlignment alignment,
            out TBHA horzAlign, out TBVA vertAlign)
        {

            BriveVia.TextAlignment v = alignment;
            switch (v)
            {
                case BriveVia.TextAlignment.TopLeft:
                    vertAlign = TBVA.Top; horzAlign = TBHA.Left;
                    break;

                case BriveVia.TextAlignment.TopCenter:
                    vertAlign = TBVA.Top; horzAlign = TBHA.Center;
                    break;

                case BriveVia.TextAlignment.TopRight:
                    vertAlign = TBVA.Top; horzAlign = TBHA.Right;
                    break;

                case BriveVia.TextAlignment.MiddleLeft:
                    vertAlign = TBVA.Middle; horzAlign = TBHA.Left;
                    break;

                case BriveVia.TextAlignment.MiddleCenter:
                    vertAlign = TBVA.Middle; horzAlign = TBHA.Center;
                    break;

                case BriveVia.TextAlignment.MiddleRight:
                    vertAlign = TBVA.Middle; horzAlign = TBHA.Right;
                    break;

                case BriveVia.TextAlignment.BottomLeft:
                    vertAlign = TBVA.Bottom; horzAlign = TBHA.Left;
                    break;

                case BriveVia.TextAlignment.BottomCenter:
                    vertAlign = TBVA.Bottom; horzAlign = TBHA.Center;
                    break;

                case BriveVia.TextAlignment.BottomRight:
                    vertAlign = TBVA.Bottom; horzAlign = TBHA.Right;
                    break;

                // Any other value maps to UseDefault for both parts. Fed back through
                // AlignmentFromTextBoxAlignment, these become Top and Center, so an unknown
                // alignment comes back as TopCenter rather than as itself.
                default:
                    vertAlign = TBVA.UseDefault; horzAlign = TBHA.UseDefault;
                    break;
            }
        }
        #endregion Alignment Methods


        #region TextBlock Methods
        /// <summary>
        /// Only the first box of the collection is converted and the others are ignored. A null or
        /// empty collection yields the same empty TextBlock as a null box.
        /// </summary>
        public static BriveVia.TextBlock PopulateTextBlock(ITC tbc)
        {
            IT tb = null;
            if ((tbc != null) && (tbc.Count > 0))
            {
                tb = tbc[0];
            }

            return PopulateTextBlock(tb);
        }

        /// <summary>
        /// Copies text, language, alignment, justification, color, opacity and font settings from
        /// the box. Each optional field is set only when the box's nullable value is present, so
        /// unset box values leave the TextBlock's own defaults in place.
        /// </summary>
        public static BriveVia.TextBlock PopulateTextBlock(IT tb)
        {
            BriveVia.TextBlock tbMsg = new BriveVia.TextBlock();
            // A null box gives a TextBlock with nothing set rather than null, so callers need no
            // null check on the result.
            if (tb == null)
            {
                return tbMsg;
            }

            tbMsg.Text = tb.Text;
            tbMsg.Language = tb.Language;
            tbMsg.Alignment = AlignmentFromTextBoxAlignment(tb.HorizontalAlignment, tb.VerticalAlignment);

            if (tb.Justification != null)
            {
                // Matched by member name: Enum.Parse throws ArgumentException if the box's
                // justification name has no counterpart in BriveVia.TextJustification.
                tbMsg.Justification = (BriveVia.TextJustification)Enum.Parse(typeof(BriveVia.TextJustification), tb.Justification.ToString());
            }

            if (tb.TextColor != null)
            {
                tbMsg.Color = StringFromColor((Color)tb.TextColor);
            }

            if (tb.TextOpacity != null)
            {
                tbMsg.Opacity = new BriveVia.DoubleVal();
                tbMsg.Opacity.Value = (double)tb.TextOpacity;
            }

            #region Font
            // The font selection is created even when every font value on the box is null, so a
            // TextBlock made from a non-null box always has a Font.
            tbMsg.Font = new BriveVia.FontSelection();

            tbMsg.Font.Name = tb.FontName;

            float? pointSizeToUse, ptMin, ptMax;
            // Only the point size from this call is kept. The min and max it returns are replaced
            // on the next two lines by the box's FontPointSizeMin and FontPointSizeMax properties.
            tb.FontPointSizeToUse(out pointSizeToUse, out ptMin, out ptMax);
            ptMin = tb.FontPointSizeMin;
            ptMax = tb.FontPointSizeMax;

            if (pointSizeToUse != null)
            {
                tbMsg.Font.Size = (float)pointSizeToUse;
            }

            if (ptMin != null)
            {
                tbMsg.Font.SizeMin = (float)ptMin;
            }

            if (ptMax != null)
            {
                tbMsg.Font.SizeMax = (float)ptMax;
            }

            // FontPointSizeBestFit is stored under the name SizeMinMaxUsed; PopulateTextLayer
            // writes the same value as the "FontPointSizeMinMaxUsed" datum.
            if (tb.FontPointSizeBestFit != null)
            {
                tbMsg.Font.SizeMinMaxUsed = (float)tb.FontPointSizeBestFit;
            }

            if (tb.FontStyleBold != null)
            {
                tbMsg.Font.Bold = (bool)tb.FontStyleBold;
            }

            if (tb.FontStyleItalic != null)
            {
                tbMsg.Font.Italic = (bool)tb.FontStyleItalic;
            }

            if (tb.FontStyleStrikeThrough != null)
            {
                tbMsg.Font.Strikethrough = (bool)tb.FontStyleStrikeThrough;
            }

            if (tb.FontStyleUnderscore != null)
            {
                tbMsg.Font.Underline = (bool)tb.FontStyleUnderscore;
            }

            #endregion Font

            return tbMsg;
        }
        #endregion TextBlock Methods

        #region TextLayer
        /// <summary>
        /// Appends one Datum per box setting to layer.Data, each named datumNamePrefix plus a fixed
        /// suffix such as "Visible" or "Text". Existing entries are kept and nothing is
        /// de-duplicated, so calling twice with the same prefix adds a second copy of each name. A
        /// layer passed in as null is created and handed back through ref.
        /// </summary>
        public static void PopulateTextLayer(ITextBox tb,
            string datumNamePrefix, string sampleTextLocalized, bool keepVisible, bool includeFont,
            ref BriveVia.Layer layer)
        {
            // A null box returns before anything else, so a null layer stays null and no Visible
            // datum is added.
            if (tb == null)
            {
                return;
            }

            if (layer == null)
            {
                layer = new BriveVia.Layer();
            }

            if (layer.Data == null)
            {
                layer.Data = new BriveVia.Data();
            }


            // Tracks whether any text-like datum (Text, DefaultText or SampleText) has been
            // written; below, it decides whether the localized sample is needed.
            bool noText = true;
            if (!string.IsNullOrEmpty(tb.Text))
            {
                noText = false;
            }

            #region Visible
            // Written for every non-null box. It holds the keepVisible argument, not anything read
            // from the box.
            BriveVia.Datum layerDatum = new BriveVia.Datum();
            layerDatum.Name = datumNamePrefix + "Visible";
            layerDatum.Type = BriveVia.DatumType.BoolType;
            layerDatum.BoolVal = new BriveVia.BoolVal();
            layerDatum.BoolVal.Value = keepVisible;
            layer.Data.Add(layerDatum);
            #endregion Visible

            #region User or Suggested Text
            if (!noText)
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "Text";
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = tb.Text;
                layer.Data.Add(layerDatum);
            }

            #region DisplayableText, Flags
            // DisplayableText and its two flags are written only together, and only when
            // keepVisible is true and the displayable text differs from Text. Example: Text "Happy
            // Birthday Grandma" with DisplayableText "Happy Birthday" adds all three; equal
            // strings add none.
            if (keepVisible &&
                (tb.DisplayableText != null) &&
                (tb.DisplayableText != tb.Text))
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "DisplayableText";
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = tb.DisplayableText;
                layer.Data.Add(layerDatum);

                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "DisplayableTextWasTruncated";
                layerDatum.Type = BriveVia.DatumType.BoolType;
                layerDatum.BoolVal = new BriveVia.BoolVal();
                layerDatum.BoolVal.Value = tb.TextWasTruncated;
                layer.Data.Add(layerDatum);

                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "DisplayableTextWordWasSplit";
                layerDatum.Type = BriveVia.DatumType.BoolType;
                layerDatum.BoolVal = new BriveVia.BoolVal();
                layerDatum.BoolVal.Value = tb.TextWordWasSplit;
                layer.Data.Add(layerDatum);
            }
            #endregion DisplayableText, Flags

            #endregion User or Suggested Text

            #region SampleText and Appendable Flag
            if (!string.IsNullOrWhiteSpace(tb.SuggestedText))
            {
                //Note "DefaultText" deprecated for backwards compatibility with older e-store HTML/JS
                //Prefer "SampleText" name if SuggestedTextIsSampleTextOnly below. Keep higher for backwards compatibility with new Defaults.
                layerDatum = new BriveVia.Datum();
                // Whitespace-only suggested text is skipped. The datum is named SampleText when
                // the box marks the suggestion as sample-only, otherwise DefaultText. Either name
                // clears noText, so the localized sample below is not added.
                layerDatum.Name = datumNamePrefix + (tb.SuggestedTextIsSampleTextOnly ? "SampleText" : "DefaultText");
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = tb.SuggestedText;
                layer.Data.Add(layerDatum);
                noText = false;
            }

            // Fallback used only when neither Text nor suggested text was written. Example: Text
            // "", SuggestedText "  " and sampleTextLocalized "Your name" give a single SampleText
            // datum holding "Your name".
            if (noText && !string.IsNullOrEmpty(sampleTextLocalized))
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "SampleText";
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = sampleTextLocalized;
                layer.Data.Add(layerDatum);
                noText = false;
            }

            // Written only when the flag is true, so the stored value is always true; a missing
            // entry means not appendable.
            if (tb.SuggestedTextIsAppendable)
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "IsAppendable";
                layerDatum.Type = BriveVia.DatumType.BoolType;
                layerDatum.BoolVal = new BriveVia.BoolVal();
                layerDatum.BoolVal.Value = tb.SuggestedTextIsAppendable;
                layer.Data.Add(layerDatum);
            }
            #endregion SampleText and Appendable Flag

            #region Language and Layout
            // Language is written for every non-null box, even when the box's Language is null.
            layerDatum = new BriveVia.Datum();
            layerDatum.Name = datumNamePrefix + "Language";
            layerDatum.Type = BriveVia.DatumType.StringType;
            layerDatum.StringVal = new BriveVia.StringVal();
            layerDatum.StringVal.Value = tb.Language;
            layer.Data.Add(layerDatum);

            // Stored as the enum member's name, for example "TopCenter", using the same defaults
            // as the TextBlock alignment.
            BriveVia.TextAlignment layout = AlignmentFromTextBoxAlignment(tb.HorizontalAlignment, tb.VerticalAlignment);
            layerDatum = new BriveVia.Datum();
            layerDatum.Name = datumNamePrefix + "Alignment";
            layerDatum.Type = BriveVia.DatumType.StringType;
            layerDatum.StringVal = new BriveVia.StringVal();
            layerDatum.StringVal.Value = layout.ToString();
            layer.Data.Add(layerDatum);

            if (tb.Justification != null)
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "Justification";
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = tb.Justification.Value.ToString();
                layer.Data.Add(layerDatum);
            }
            #endregion Language and Layout

            // With includeFont false, the layer gets no font name, sizes, color, opacity or style
            // entries. Here color and opacity sit inside the font block, whereas PopulateTextBlock
            // copies them regardless of any flag.
            if (includeFont)
            {
                layerDatum = new BriveVia.Datum();
                layerDatum.Name = datumNamePrefix + "Font";
                layerDatum.Type = BriveVia.DatumType.StringType;
                layerDatum.StringVal = new BriveVia.StringVal();
                layerDatum.StringVal.Value = tb.FontName;
                layer.Data.Add(layerDatum);

                #region FontPointSize, MaxMin
                float? ptSize;
                float? ptMin;
                float? ptMax;
                // Unlike in PopulateTextBlock, all three values here come from FontPointSizeToUse.
                // Each is written only when present, as a NumType datum holding a double.
                tb.FontPointSizeToUse(out ptSize, out ptMin, out ptMax);

                if (ptSize != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "FontPointSize";
                    layerDatum.Type = BriveVia.DatumType.NumType;
                    layerDatum.DoubleVal = new BriveVia.DoubleVal();
                    layerDatum.DoubleVal.Value = (double)ptSize;
                    layer.Data.Add(layerDatum);
                }

                if (ptMin != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "FontPointSizeMin";
                    layerDatum.Type = BriveVia.DatumType.NumType;
                    layerDatum.DoubleVal = new BriveVia.DoubleVal();
                    layerDatum.DoubleVal.Value = (double)ptMin;
                    layer.Data.Add(layerDatum);
                }

                if (ptMax != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "FontPointSizeMax";
                    layerDatum.Type = BriveVia.DatumType.NumType;
                    layerDatum.DoubleVal = new BriveVia.DoubleVal();
                    layerDatum.DoubleVal.Value = (double)ptMax;
                    layer.Data.Add(layerDatum);
                }

                if (tb.FontPointSizeBestFit != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "FontPointSizeMinMaxUsed";
                    layerDatum.Type = BriveVia.DatumType.NumType;
                    layerDatum.DoubleVal = new BriveVia.DoubleVal();
                    layerDatum.DoubleVal.Value = (double)tb.FontPointSizeBestFit;
                    layer.Data.Add(layerDatum);
                }
                #endregion FontPointSize, MaxMin


                #region Color, Etc
                if (tb.TextColor != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "Color";
                    layerDatum.Type = BriveVia.DatumType.StringType;
                    layerDatum.StringVal = new BriveVia.StringVal();
                    layerDatum.StringVal.Value = StringFromColor((Color)tb.TextColor);
                    layer.Data.Add(layerDatum);
                }

                if (tb.TextOpacity != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "Opacity";
                    layerDatum.Type = BriveVia.DatumType.NumType;
                    layerDatum.DoubleVal = new BriveVia.DoubleVal();
                    layerDatum.DoubleVal.Value = (double)tb.TextOpacity;
                    layer.Data.Add(layerDatum);
                }

                if (tb.FontStyleBold != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "Bold";
                    layerDatum.Type = BriveVia.DatumType.BoolType;
                    layerDatum.BoolVal = new BriveVia.BoolVal();
                    layerDatum.BoolVal.Value = (bool)tb.FontStyleBold;
                    layer.Data.Add(layerDatum);
                }

                if (tb.FontStyleItalic != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "Italic";
                    layerDatum.Type = BriveVia.DatumType.BoolType;
                    layerDatum.BoolVal = new BriveVia.BoolVal();
                    layerDatum.BoolVal.Value = (bool)tb.FontStyleItalic;
                    layer.Data.Add(layerDatum);
                }

                if (tb.FontStyleStrikeThrough != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "StrikeThrough";
                    layerDatum.Type = BriveVia.DatumType.BoolType;
                    layerDatum.BoolVal = new BriveVia.BoolVal();
                    layerDatum.BoolVal.Value = (bool)tb.FontStyleStrikeThrough;
                    layer.Data.Add(layerDatum);
                }

                if (tb.FontStyleUnderscore != null)
                {
                    layerDatum = new BriveVia.Datum();
                    layerDatum.Name = datumNamePrefix + "Underscore";
                    layerDatum.Type = BriveVia.DatumType.BoolType;
                    layerDatum.BoolVal = new BriveVia.BoolVal();
                    layerDatum.BoolVal.Value = (bool)tb.FontStyleUnderscore;
                    layer.Data.Add(layerDatum);
                }
                #endregion Color, Etc
            }
        }
        #endregion TextLayer

        public static string StringFromColor(Color color)
        {
            // A known color that is not a system color is written by name, for example "Red". Any
            // other color gets "#" before its Name: a color built from ARGB values gives its hex
            // ARGB, such as "#ff336699", and a system color gives something like "#Control".
            return (color.IsKnownColor && !color.IsSystemColor ? "" : "#") + color.Name;
        }
    }
}
