/*
 * Applies language-specific overrides to a text layer by reading metadata entries attached to its
 * Text item. Localize walks a fixed list of layer geometry and text attributes. For each one, the
 * LocalizeAttr overloads build a tag from the attribute name plus the culture extension and ask
 * GetStringMetaDatum for a matching entry. When an entry is found, its string either replaces the
 * current value directly or is parsed by name into the attribute's enum type, and a shared flag
 * records that something changed. Attributes with no matching entry keep their existing values.
 */
using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using TextJustification = Velneto.RetailPlatform.Imaging.Common.CTS.TextJustification;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public class TextLayerLocalizer
    {
        /// <summary>
        /// Returns false without touching anything when the layer's item is not a Text. Every
        /// override found sets the flag, even if the new value equals the old one, so true means at
        /// least one tagged entry existed rather than that a value differed. Updates happen in
        /// place and in list order, so if an enum parse throws partway, the earlier attributes are
        /// already changed.
        /// </summary>
        public static bool Localize(Layer layer, string languageCultureExtension, bool isTextHole)
        {
            bool bMadeChange = false;

            Text text = layer.Item as Text;
            if (text == null)
            {
                return bMadeChange;
            }

            // Tags are the attribute name with the extension appended, e.g. extension "_de" looks
            // up "XOffset_de". The four geometry values live on the layer and the rest on the Text
            // item.
            LocalizeAttr(text, languageCultureExtension, "XOffset", ref layer.XOffset, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "YOffset", ref layer.YOffset, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Width", ref layer.Width, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Height", ref layer.Height, ref bMadeChange);

            // Text holes keep their text content; only their geometry and formatting are
            // overridden.
            if (isTextHole == false)
            {
                LocalizeAttr(text, languageCultureExtension, "TheText", ref text.TheText, ref bMadeChange);
            }

            LocalizeAttr(text, languageCultureExtension, "Rotation", ref text.Rotation, ref bMadeChange);
            LocalizeAttr<TextHorzAlignment>(text, languageCultureExtension, "HorzAlignment", ref text.HorzAlignment, ref bMadeChange);
            LocalizeAttr<TextVertAlignment>(text, languageCultureExtension, "VertAlignment", ref text.VertAlignment, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Antialias", ref text.Antialias, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Font", ref text.Font, ref bMadeChange);
            LocalizeAttr<TextNormal>(text, languageCultureExtension, "Normal", ref text.Normal, ref bMadeChange);
            // These members go through the value-returning overload and are assigned from its
            // result, since C# can pass only fields and variables by ref.
            text.Bold = LocalizeAttr<TextBold>(text, languageCultureExtension, "Bold", text.Bold, ref bMadeChange);
            text.Italic = LocalizeAttr<TextItalic>(text, languageCultureExtension, "Italic", text.Italic, ref bMadeChange);
            text.Underscore = LocalizeAttr<TextUnderscore>(text, languageCultureExtension, "Underscore", text.Underscore, ref bMadeChange);
            LocalizeAttr<TextUnderscoreDouble>(text, languageCultureExtension, "UnderscoreDouble", ref text.UnderscoreDouble, ref bMadeChange);
            LocalizeAttr<TextOverscore>(text, languageCultureExtension, "Overscore", ref text.Overscore, ref bMadeChange);
            text.StrikeThrough = LocalizeAttr<TextStrikeThrough>(text, languageCultureExtension, "StrikeThrough", text.StrikeThrough, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "StrokeThickness", ref text.StrokeThickness, ref bMadeChange);
            LocalizeAttr<TextJustification>(text, languageCultureExtension, "Justification", ref text.Justification, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Language", ref text.Language, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Script", ref text.Script, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "CharSet", ref text.CharSet, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "LineSpacing", ref text.LineSpacing, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "FontSize", ref text.FontSize, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "MaxFontSize", ref text.MaxFontSize, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "MinFontSize", ref text.MinFontSize, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "Orientation", ref text.Orientation, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextStrokeColor", ref text.TextStrokeColor, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextFillColor", ref text.TextFillColor, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextBGFillColor", ref text.TextBGFillColor, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextFillColorOpacity", ref text.TextFillColorOpacity, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextBGFillColorOpacity", ref text.TextBGFillColorOpacity, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TexturePath", ref text.TexturePath, ref bMadeChange);
            LocalizeAttr<TextTextureMode>(text, languageCultureExtension, "TextureMode", ref text.TextureMode, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextureWidth", ref text.TextureWidth, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextureHeight", ref text.TextureHeight, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "TextBezierPath", ref text.TextBezierPath, ref bMadeChange);
            text.WordWrap = LocalizeAttr<TextWordWrap>(text, languageCultureExtension, "WordWrap", text.WordWrap, ref bMadeChange);
            LocalizeAttr<TextShadows>(text, languageCultureExtension, "Shadows", ref text.Shadows, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "ShadowXOffset", ref text.ShadowXOffset, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "ShadowYOffset", ref text.ShadowYOffset, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "ShadowBlur", ref text.ShadowBlur, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "ShadowColor", ref text.ShadowColor, ref bMadeChange);
            LocalizeAttr(text, languageCultureExtension, "ShadowStrength", ref text.ShadowStrength, ref bMadeChange);

            return bMadeChange;
        }

        /// <summary>
        /// Writes the enum override through ref. Enum.Parse matches member names case-sensitively
        /// and also accepts numeric strings; an unknown name throws ArgumentException to the
        /// caller.
        /// </summary>
        private static void LocalizeAttr<T>(Text textElem, string languageCultureExtension, string attrName, ref T attrVal, ref bool bMadeChange) where T : struct
        {
            string strAttrVal = GetStringMetaDatum(textElem, attrName + languageCultureExtension, null);

            if (strAttrVal != null)
            {
                attrVal = (T)Enum.Parse(typeof(T), strAttrVal);
                bMadeChange = true;
            }
        }

        /// <summary>
        /// Does the same lookup as the ref enum overload but returns the value, handing back
        /// attrVal unchanged when no tag matches.
        /// </summary>
        private static T LocalizeAttr<T>(Text textElem, string languageCultureExtension, string attrName, T attrVal, ref bool bMadeChange) where T : struct
        {
            string strAttrVal = GetStringMetaDatum(textElem, attrName + languageCultureExtension, null);
            T result = attrVal;

            if (strAttrVal != null)
            {
                result = (T)Enum.Parse(typeof(T), strAttrVal);
                bMadeChange = true;
            }

            return result;
        }

        /// <summary>
        /// String attributes take the metadata text as is, with no parsing. An empty datum still
        /// counts as an override, because only null means absent.
        /// </summary>
        private static void LocalizeAttr(Text textElem, string languageCultureExtension, string attrName, ref string attrVal, ref bool bMadeChange)
        {
            string strAttrVal = GetStringMetaDatum(textElem, attrName + languageCultureExtension, null);

            if (strAttrVal != null)
            {
                attrVal = strAttrVal;
                bMadeChange = true;
            }
        }

        /// <summary>
        /// Scans the list linearly using ordinal, case-sensitive string equality, and the first
        /// entry with the tag wins, so later duplicates are ignored. Returns defaultVal, which is
        /// null for every caller here, when the text, its metadata list or a match is missing.
        /// </summary>
        private static string GetStringMetaDatum(Text text, string tag, string defaultVal)
        {
            if (text != null && text.MetaDatum != null)
                foreach (MetaDatum MetaDatum in text.MetaDatum)
                    if (tag == MetaDatum.Tag)
                        return MetaDatum.Datum;

            return defaultVal;
        }
    }
}
