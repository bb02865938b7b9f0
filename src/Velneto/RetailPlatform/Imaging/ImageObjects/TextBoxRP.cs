/*
 * Models one text box of a product image: its own settings, a fallback to a default text box for
 * each unset one, and text clipping measured with GDI+. Each property getter returns the box's own
 * field when it is set and otherwise asks DefaultTextBoxProperties. The setters of the text and
 * layout values go through Set, which clears the clipped text and clip flags, marks the box dirty
 * and modified, and gives it a new unique ID. Clip uses BreakIntoLines and Measure to break the
 * raw text into lines that fit the width, keeps as many lines as the height or ClipMaxNumLines
 * allows, and stores the result for DisplayableText and RenderableText. The box can be built from
 * or written to a CTS text item, and written to or loaded from ROX session data, where it is added
 * once per session under a label until DumpROXLabels clears that label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A text box of a product: its text and how it is laid out. A property that was not set on the box comes from
	/// its DefaultTextBoxProperties (e.g. what the product's CTS file says); Clip breaks the text into the lines that
	/// fit the box, measured with GDI+, and keeps what fits as the DisplayableText.
	/// </summary>
	[Serializable]
	public class TextBoxRP : ITextBox, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxRP>
	{
		/// <summary>The point size text is measured with when neither the box nor its defaults name one.</summary>
		public const float MeasuringPointSize = 12f;
		/// <summary>The height of a line as a multiple of the font size.</summary>
		private const float LineSpacing = 1.2f;

		/// <summary>
		/// Shared by every instance; Interlocked.Increment in NewUniqueID keeps each new ID
		/// distinct even when boxes are built on several threads at once.
		/// </summary>
		private static int mNextID;

		/// <summary>
		/// The nullable and reference fields hold only what was set on this box. Null means unset,
		/// and the matching property getter then asks DefaultTextBoxProperties. CopyFrom and
		/// ConvertToROXObject work on these fields, not on the resolved values.
		/// </summary>
		private string mText;
		private string mSuggestedText;
		private string mFontName;
		private float? mFontPointSize, mFontPointSizeMin, mFontPointSizeMax;
		private bool? mBold, mItalic, mStrikeThrough, mUnderscore, mWordWrap, mVisible;
		private TextBoxTextHorizontalAlignment? mHorizontalAlignment;
		private TextBoxTextVerticalAlignment? mVerticalAlignment;
		private TextBoxTextJustification? mJustification;
		/// <summary>
		/// Width and height have no default fallback: they stay 0 until set from a layer, a setter,
		/// a copy or a ROX load.
		/// </summary>
		private float mWidthInInches, mHeightInInches;
		private ITextBoxMargin mMargin;
		private TextBoxDockingEdge? mDockingEdge;
		private double? mDockingEdgeGapInInches;
		private TextBoxRelativePlacement mRelativePlacement;
		private TextBoxType? mTypeOfTextBox;
		private int? mClipMaxNumLines;
		private string mLanguage, mLanguageGroup, mScript, mCharSet;
		private Color? mTextColor;
		private double? mTextOpacity;
		private ITextBoxBackground mBackground;
		private ITextBoxPerimeter mPerimeter;
		/// <summary>
		/// Null means the last Clip changed nothing, or no Clip has run since the last change, so
		/// DisplayableText falls back to mText.
		/// </summary>
		private string mClippedText;
		private string mUniqueID;
		/// <summary>
		/// The label under which the box was added to the current ROX session. It is not
		/// serialized, so a deserialized box writes itself anew on its next conversion.
		/// </summary>
		[NonSerialized]
		private string mROXLabel;

		public TextBoxRP()
		{
			// VisibleByDefault is what Visible answers when neither the box nor a default box sets
			// a value.
			Dirty = true;
			VisibleByDefault = true;
			ClipMeasurementBasis = TextBoxClipMeasurementBasis.GDIPlus;
			NewUniqueID();
		}

		/// <summary>A copy of <paramref name="orig"/> (with its own identity).</summary>
		public TextBoxRP(TextBoxRP orig)
		{
			// CopyFrom leaves mUniqueID alone, so this gives the copy an ID distinct from the
			// original's.
			CopyFrom(orig);
			NewUniqueID();
		}

		/// <summary>
		/// The text box a CTS text layer describes: its text and font from the layer's text item, its size from the
		/// layer; <paramref name="bTakeText"/>: whether the box takes the layer's text too (otherwise only its layout).
		/// </summary>
		public TextBoxRP(Layer layer, string language, bool bTakeText)
			: this(layer == null ? null : layer.Item as Text, language, bTakeText)
		{
			// The size goes straight into the fields rather than through the setters, so Changed
			// does not run again and the ID from the parameterless constructor stays. A width or
			// height that cannot be parsed gives 0.
			if (layer != null)
			{
				mWidthInInches = ParseFloat(layer.Width) ?? 0f;
				mHeightInInches = ParseFloat(layer.Height) ?? 0f;
			}
		}

		/// <summary>The text box a CTS text item describes; <paramref name="bTakeText"/> as above.</summary>
		public TextBoxRP(Text text, string language, bool bTakeText)
			: this()
		{
			// The passed language is only a fallback; a non-empty language on the text item
			// replaces it further down. With a null text item only the language is kept.
			mLanguage = language;
			if (text == null)
				return;
			if (bTakeText)
				mText = text.TheText;
			// An empty CTS font name counts as unset, so FontName can fall back to the defaults.
			mFontName = string.IsNullOrEmpty(text.Font) ? null : text.Font;
			// Positive turns "0.0", negative and unparsable sizes into null, e.g. "0.0" gives null
			// and "9.5" gives 9.5.
			mFontPointSize = Positive(text.FontSize);
			mFontPointSizeMin = Positive(text.MinFontSize);
			mFontPointSizeMax = Positive(text.MaxFontSize);
			// Each tri-state CTS flag maps Unspecified to null, Yes to true and anything else to
			// false.
			mBold = text.Bold2 == TextBold.Unspecified ? (bool?)null : text.Bold2 == TextBold.Yes;
			mItalic = text.Italic2 == TextItalic.Unspecified ? (bool?)null : text.Italic2 == TextItalic.Yes;
			mUnderscore = text.Underscore2 == TextUnderscore.Unspecified ? (bool?)null : text.Underscore2 == TextUnderscore.Yes;
			mStrikeThrough = text.StrikeThrough2 == TextStrikeThrough.Unspecified ? (bool?)null : text.StrikeThrough2 == TextStrikeThrough.Yes;
			mWordWrap = text.WordWrap2 == TextWordWrap.Unspecified ? (bool?)null : text.WordWrap2 == TextWordWrap.Yes;
			// CTS alignments other than the three named here leave the field null, so the default
			// box's alignment applies.
			switch (text.HorzAlignment)
			{
				case TextHorzAlignment.LEFT: mHorizontalAlignment = TextBoxTextHorizontalAlignment.Left; break;
				case TextHorzAlignment.MIDDLE: mHorizontalAlignment = TextBoxTextHorizontalAlignment.Center; break;
				case TextHorzAlignment.RIGHT: mHorizontalAlignment = TextBoxTextHorizontalAlignment.Right; break;
			}
			switch (text.VertAlignment)
			{
				case TextVertAlignment.ABOVE: mVerticalAlignment = TextBoxTextVerticalAlignment.Top; break;
				case TextVertAlignment.MIDDLE: mVerticalAlignment = TextBoxTextVerticalAlignment.Center; break;
				case TextVertAlignment.BELOW: mVerticalAlignment = TextBoxTextVerticalAlignment.Bottom; break;
			}
			if (!string.IsNullOrEmpty(text.Language))
				mLanguage = text.Language;
			mScript = text.Script;
			mCharSet = text.CharSet;
		}

		#region state

		/// <summary>
		/// Modified is set only by Changed, so constructing, copying or loading a box leaves it
		/// false while Dirty is true.
		/// </summary>
		public bool Dirty { get; set; }
		public bool Modified { get; set; }
		/// <summary>
		/// The box every unset value falls back to. When it is null, the getters return null,
		/// except Visible, which returns VisibleByDefault.
		/// </summary>
		public ITextBox DefaultTextBoxProperties { get; set; }

		public string UniqueID
		{
			get { return mUniqueID; }
		}

		private void NewUniqueID()
		{
			// IDs run "TextBoxRP1", "TextBoxRP2" and so on; the invariant culture keeps the number
			// free of culture-specific formatting.
			mUniqueID = "TextBoxRP" + Interlocked.Increment(ref mNextID).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>A value of the box changed: it needs redrawing, was modified and gets a new identity.</summary>
		private void Changed()
		{
			Dirty = true;
			Modified = true;
			// Clearing the clipped text returns DisplayableText to the full text until Clip runs
			// again. The clip flags are cleared with it, so they never describe an older text.
			mClippedText = null;
			TextWasClipped = TextWasTruncated = TextWordWasSplit = TextHadNewLineAdded = false;
			NewUniqueID();
		}

		/// <summary>
		/// Changed runs before the field is written, and it runs even when the value equals the
		/// current one. Every assignment through a setter therefore marks the box changed and gives
		/// it a new ID.
		/// </summary>
		private T Set<T>(T value)
		{
			Changed();
			return value;
		}

		#endregion

		#region text

		public string Text
		{
			get { return mText; }
			set { mText = Set(value); }
		}

		public string StrippedText
		{
			// This only reads the text; mText itself is changed by StripEscapeCharacters.
			get { return Strip(mText); }
		}

		/// <summary>The text as the last Clip left it (the whole text when it was not clipped).</summary>
		public string DisplayableText
		{
			get { return mClippedText ?? mText; }
		}

		/// <summary>The text to render: the displayable text, or the suggested text where there is none and it is more than a sample.</summary>
		public string RenderableText
		{
			get
			{
				string text = DisplayableText;
				// With no displayable text, the suggested text is rendered unless
				// SuggestedTextIsSampleTextOnly is true; in that case the null or empty text is
				// returned as is.
				if (string.IsNullOrEmpty(text) && !SuggestedTextIsSampleTextOnly)
					return SuggestedText;
				return text;
			}
		}

		public string SuggestedText
		{
			// The box's own suggested text wins; only null, not an empty string, falls through to
			// the defaults.
			get { return mSuggestedText ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.SuggestedText); }
			set { mSuggestedText = Set(value); }
		}

		/// <summary>
		/// Gives the text box the suggested text of its default text box properties again (drops one set on it).
		/// </summary>
		public void SetDefaultSuggestedText()
		{
			// The defaults' current value is copied into the box's own field, so a later change to
			// the defaults' suggested text no longer shows through unless the copied value was
			// null. The setter also runs Changed.
			SuggestedText = DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.SuggestedText;
		}

		public bool SuggestedTextIsSampleTextOnly { get; set; }
		public bool SuggestedTextIsAppendable { get; set; }
		public bool SuggestedTextReadOnly { get; set; }

		public bool HasAtLeastOneCharToDisplay
		{
			// Whitespace-only text counts as nothing to display, e.g. "   " gives false.
			get { return !string.IsNullOrEmpty(DisplayableText) && DisplayableText.Trim().Length > 0; }
		}

		public void StripEscapeCharacters()
		{
			// The texts are compared before assigning, so a text without these characters keeps
			// its ID and clip state. Only a real change goes through the Text setter and Changed.
			string stripped = Strip(mText);
			if (stripped != mText)
			{
				Text = stripped;
				// Changed does not reset this flag, so it stays true across later edits.
				TextWasStripped = true;
			}
		}

		public bool TextWasStripped { get; private set; }

		/// <summary>The text without tabs, line feeds and carriage returns.</summary>
		private static string Strip(string text)
		{
			if (text == null)
				return null;
			// Example: "a\tb\r\nc" becomes "abc"; removed line breaks leave no space in their
			// place.
			return text.Replace("\t", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty);
		}

		#endregion

		#region font

		public string FontName
		{
			get { return mFontName ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontName); }
			set { mFontName = Set(value); }
		}

		public bool FontNameReadOnly { get; set; }
		public bool FontSizeReadOnly { get; set; }

		public float? FontPointSize
		{
			get { return mFontPointSize ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontPointSize); }
			set { mFontPointSize = Set(value); }
		}

		public float? FontPointSizeMin
		{
			get { return mFontPointSizeMin ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontPointSizeMin); }
			set { mFontPointSizeMin = Set(value); }
		}

		public float? FontPointSizeMax
		{
			get { return mFontPointSizeMax ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontPointSizeMax); }
			set { mFontPointSizeMax = Set(value); }
		}

		/// <summary>
		/// The AsSet properties return the box's own values only, without the default fallback.
		/// </summary>
		public float? FontPointSizeAsSet
		{
			get { return mFontPointSize; }
		}

		public float? FontPointSizeMinAsSet
		{
			get { return mFontPointSizeMin; }
		}

		public float? FontPointSizeMaxAsSet
		{
			get { return mFontPointSizeMax; }
		}

		public float? FontPointSizeAsSetWithDefault
		{
			// The fixed size is preferred, then the minimum, then the maximum, each resolved
			// through the defaults.
			get { return FontPointSize ?? FontPointSizeMinAsSetWithDefault ?? FontPointSizeMaxAsSetWithDefault; }
		}

		public float? FontPointSizeMinAsSetWithDefault
		{
			get { return FontPointSizeMin; }
		}

		public float? FontPointSizeMaxAsSetWithDefault
		{
			// Falls back to the minimum when no maximum is set, so a box with only a minimum reads
			// as fixed at that minimum.
			get { return FontPointSizeMax ?? FontPointSizeMinAsSetWithDefault; }
		}

		public float FontPointSizeMultiplier
		{
			get { return 1f; }
		}

		public float FontPointSizeFixedOrMinMaxAvg
		{
			get
			{
				// Example: with no fixed size, a min of 8 and a max of 16 give 12, a min of 8
				// alone gives 8, and nothing set gives MeasuringPointSize (12).
				if (FontPointSize.HasValue)
					return FontPointSize.Value;
				if (FontPointSizeMin.HasValue && FontPointSizeMax.HasValue)
					return (FontPointSizeMin.Value + FontPointSizeMax.Value) / 2f;
				return FontPointSizeMin ?? FontPointSizeMax ?? MeasuringPointSize;
			}
		}

		public void FontPointSizeToUse(out float? fixedSize, out float? minSize, out float? maxSize)
		{
			// Splits the sizes the way the CTS item takes them. A fixed size wins. A minimum gives
			// a range whose maximum defaults to the minimum, e.g. a min of 10 alone gives 10..10.
			// A maximum alone becomes the fixed size. With nothing set, all three stay null.
			fixedSize = minSize = maxSize = null;
			if (FontPointSize.HasValue)
				fixedSize = FontPointSize;
			else if (FontPointSizeMin.HasValue)
			{
				minSize = FontPointSizeMin;
				maxSize = FontPointSizeMax ?? FontPointSizeMin;
			}
			else if (FontPointSizeMax.HasValue)
				fixedSize = FontPointSizeMax;
		}

		/// <summary>The point size at which the text fills the box's width on one line (at most what the height allows); null without text.</summary>
		public float? FontPointSizeBestFit
		{
			get
			{
				string text = DisplayableText;
				// No text, or an inner width that is not positive because the margins are as wide
				// as the box or wider, gives null.
				if (string.IsNullOrEmpty(text) || InnerWidth <= 0)
					return null;
				float size = FontPointSizeFixedOrMinMaxAvg;
				float width = MeasureWidthInInches(text, size);
				if (width <= 0)
					return null;
				// The width is treated as proportional to the point size. Example: 12pt text
				// measuring 3 in, in a 2 in inner width, gives 8pt; that is then capped at
				// MaxFontSizeForHeight, e.g. 30pt for a 0.5 in inner height.
				return Math.Min(size * InnerWidth / width, MaxFontSizeForHeight);
			}
		}

		/// <summary>The height of one line of text at the smallest size the box may use.</summary>
		public float MinHeightInInches
		{
			// There are 72 points per inch, so a 10pt minimum gives 10 × 1.2 / 72 ≈ 0.167 in.
			get { return (FontPointSizeMin ?? FontPointSizeFixedOrMinMaxAvg) * LineSpacing / 72f; }
		}

		/// <summary>The largest point size with which one line fills the box's height.</summary>
		public float MaxFontSizeForHeight
		{
			// The inverse of a line's height: a 0.5 in inner height gives 0.5 × 72 / 1.2 = 30pt.
			get { return InnerHeight * 72f / LineSpacing; }
		}

		public bool? FontStyleBold
		{
			get { return mBold ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontStyleBold); }
			set { mBold = Set(value); }
		}

		public bool? FontStyleItalic
		{
			get { return mItalic ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontStyleItalic); }
			set { mItalic = Set(value); }
		}

		public bool? FontStyleStrikeThrough
		{
			get { return mStrikeThrough ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontStyleStrikeThrough); }
			set { mStrikeThrough = Set(value); }
		}

		public bool? FontStyleUnderscore
		{
			get { return mUnderscore ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.FontStyleUnderscore); }
			set { mUnderscore = Set(value); }
		}

		public Color? TextColor
		{
			get { return mTextColor ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.TextColor); }
			set { mTextColor = Set(value); }
		}

		public bool TextColorReadOnly { get; set; }

		public double? TextOpacity
		{
			get { return mTextOpacity ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.TextOpacity); }
			set { mTextOpacity = Set(value); }
		}

		public string Language
		{
			get { return mLanguage ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.Language); }
			set { mLanguage = Set(value); }
		}

		public string LanguageGroup
		{
			get { return mLanguageGroup ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.LanguageGroup); }
			set { mLanguageGroup = Set(value); }
		}

		public string Script
		{
			get { return mScript ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.Script); }
			set { mScript = Set(value); }
		}

		public string CharSet
		{
			get { return mCharSet ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.CharSet); }
			set { mCharSet = Set(value); }
		}

		#endregion

		#region layout

		public TextBoxTextHorizontalAlignment? HorizontalAlignment
		{
			get { return mHorizontalAlignment ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.HorizontalAlignment); }
			set { mHorizontalAlignment = Set(value); }
		}

		public TextBoxTextVerticalAlignment? VerticalAlignment
		{
			get { return mVerticalAlignment ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.VerticalAlignment); }
			set { mVerticalAlignment = Set(value); }
		}

		public TextBoxTextJustification? Justification
		{
			get { return mJustification ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.Justification); }
			set { mJustification = Set(value); }
		}

		public bool JustificationReadOnly { get; set; }

		public bool? WordWrap
		{
			get { return mWordWrap ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.WordWrap); }
			set { mWordWrap = Set(value); }
		}

		public float WidthInInches
		{
			get { return mWidthInInches; }
			set { mWidthInInches = Set(value); }
		}

		public float HeightInInches
		{
			get { return mHeightInInches; }
			set { mHeightInInches = Set(value); }
		}

		public ITextBoxMargin TextBoxMargin
		{
			get { return mMargin ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.TextBoxMargin); }
			set { mMargin = Set(value); }
		}

		public ITextBoxBackground Background
		{
			get { return mBackground ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.Background); }
			set { mBackground = Set(value); }
		}

		public ITextBoxPerimeter Perimeter
		{
			get { return mPerimeter ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.Perimeter); }
			set { mPerimeter = Set(value); }
		}

		public TextBoxDockingEdge? DockingEdge
		{
			get { return mDockingEdge ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.DockingEdge); }
			set { mDockingEdge = Set(value); }
		}

		public double? DockingEdgeGapInInches
		{
			// The cast gives the conditional a nullable type; the default box's gap is used only
			// when this box has none.
			get { return mDockingEdgeGapInInches ?? (DefaultTextBoxProperties == null ? (double?)null : DefaultTextBoxProperties.DockingEdgeGapInInches); }
			set { mDockingEdgeGapInInches = Set(value); }
		}

		public double DockingEdgeGapInInchesByDefault { get; set; }

		public TextBoxRelativePlacement RelativePlacement
		{
			get { return mRelativePlacement; }
			set { mRelativePlacement = Set(value); }
		}

		public bool? Visible
		{
			// With no default box this falls back to VisibleByDefault, so Visible is not null
			// then.
			get { return mVisible ?? (DefaultTextBoxProperties == null ? VisibleByDefault : DefaultTextBoxProperties.Visible); }
			set { mVisible = Set(value); }
		}

		public bool VisibleByDefault { get; set; }

		public bool PositionReadOnly { get; set; }

		public TextBoxType? TypeOfTextBox
		{
			get { return mTypeOfTextBox ?? (DefaultTextBoxProperties == null ? null : DefaultTextBoxProperties.TypeOfTextBox); }
			set { mTypeOfTextBox = Set(value); }
		}

		/// <summary>The width text may take: the box less its side margins.</summary>
		private float InnerWidth
		{
			get
			{
				ITextBoxMargin margin = TextBoxMargin;
				// Unset side margins count as 0, and with no margin object the whole width is
				// usable. This uses the box's own width; Clip works out its inner width from the
				// width it is given.
				return mWidthInInches - (margin == null ? 0f : (float)((margin.LeftInInches ?? 0) + (margin.RightInInches ?? 0)));
			}
		}

		/// <summary>The height text may take: the box less its top and bottom margins.</summary>
		private float InnerHeight
		{
			get
			{
				ITextBoxMargin margin = TextBoxMargin;
				return mHeightInInches - (margin == null ? 0f : (float)((margin.TopInInches ?? 0) + (margin.BottomInInches ?? 0)));
			}
		}

		#endregion

		#region clipping

		public bool ClipShouldAddNewLines { get; set; }

		public int? ClipMaxNumLines
		{
			get { return mClipMaxNumLines; }
			// This setter does not go through Set, so changing the line limit neither clears the
			// clipped text nor gives a new ID; Clip has to run again for the limit to take effect.
			set { mClipMaxNumLines = value; }
		}

		public TextBoxClipMeasurementBasis ClipMeasurementBasis { get; set; }

		public bool TextWasClipped { get; private set; }
		public bool TextWasTruncated { get; private set; }
		public bool TextWordWasSplit { get; private set; }
		public bool TextHadNewLineAdded { get; private set; }

		public void Clip()
		{
			// Clips to the box's own size, measured with its own font and no Graphics.
			Clip(mWidthInInches, mHeightInInches);
		}

		public void Clip(float widthInInches, float heightInInches)
		{
			Clip(null, null, widthInInches, heightInInches);
		}

		/// <summary>
		/// Breaks the text into the lines that fit <paramref name="widthInInches"/> (less the margins) and keeps the lines
		/// that fit <paramref name="heightInInches"/> (or ClipMaxNumLines) as the DisplayableText; with
		/// ClipShouldAddNewLines the line breaks are written into it. <paramref name="graphics"/> and <paramref name="font"/>
		/// may be null: the box's own font is measured then.
		/// </summary>
		public void Clip(Graphics graphics, Font font, float widthInInches, float heightInInches)
		{
			// The flags and clipped text are reset first because BreakIntoLines only ever sets
			// TextWordWasSplit to true. Without this reset, a split from an earlier run would
			// carry over.
			TextWasClipped = TextWasTruncated = TextWordWasSplit = TextHadNewLineAdded = false;
			mClippedText = null;
			// With null or empty text nothing is clipped, and DisplayableText returns mText as is.
			if (string.IsNullOrEmpty(mText))
				return;

			ITextBoxMargin margin = TextBoxMargin;
			float width = widthInInches - (margin == null ? 0f : (float)((margin.LeftInInches ?? 0) + (margin.RightInInches ?? 0)));
			float height = heightInInches - (margin == null ? 0f : (float)((margin.TopInInches ?? 0) + (margin.BottomInInches ?? 0)));
			// A passed font decides the size; otherwise the fixed size is used, then the min/max
			// average, then 12pt.
			float pointSize = font != null ? font.SizeInPoints : FontPointSizeFixedOrMinMaxAvg;

			List<string> lines = BreakIntoLines(mText, width, graphics, font, pointSize);
			// An explicit ClipMaxNumLines wins; otherwise the limit is the number of lines that
			// fit the inner height, at least 1. Example: 1 in at 12pt gives 72 / 14.4 = 5. The
			// added 0.0001 stops a quotient that floating point leaves just under 5 from flooring
			// to 4.
			int maxLines = mClipMaxNumLines ?? Math.Max(1, (int)Math.Floor(height * 72f / (pointSize * LineSpacing) + 0.0001f));
			if (lines.Count > maxLines)
			{
				lines.RemoveRange(maxLines, lines.Count - maxLines);
				TextWasTruncated = true;
			}

			// Without ClipShouldAddNewLines the lines are joined by spaces, so the text's own line
			// breaks also become spaces in the clipped text.
			string separator = ClipShouldAddNewLines ? "\n" : " ";
			string clipped = string.Join(separator, lines.ToArray());
			// More lines than the text had paragraphs means Clip made new breaks, e.g. "ab cd"
			// wrapped into 2 lines from 1 paragraph.
			TextHadNewLineAdded = ClipShouldAddNewLines && lines.Count > mText.Split('\n').Length;
			TextWasClipped = TextWasTruncated || TextWordWasSplit || TextHadNewLineAdded;
			// The clipped text is kept only when something changed; otherwise null leaves
			// DisplayableText on the original text with its own line breaks.
			mClippedText = TextWasClipped ? clipped : null;
		}

		/// <summary>
		/// The height the box needs for its text broken at <paramref name="outerWidthInInches"/>, at most
		/// <paramref name="maxNumLines"/> (or ClipMaxNumLines) lines, with its margins and, when asked, its docking gap;
		/// never less than <paramref name="heightInInches"/>.
		/// </summary>
		public double GetOuterHeightInInches(int? maxNumLines, bool bIncludeDockingEdgeInReturnValue, double outerWidthInInches, double heightInInches = 0)
		{
			ITextBoxMargin margin = TextBoxMargin;
			double sideMargins = margin == null ? 0 : (margin.LeftInInches ?? 0) + (margin.RightInInches ?? 0);
			double topBottomMargins = margin == null ? 0 : (margin.TopInInches ?? 0) + (margin.BottomInInches ?? 0);
			float pointSize = FontPointSizeFixedOrMinMaxAvg;
			// Empty text counts as one line, so an empty box still gets the height of one line.
			// The text is measured in the box's own font without a Graphics.
			int lineCount = string.IsNullOrEmpty(mText) ? 1 : BreakIntoLines(mText, (float)(outerWidthInInches - sideMargins), null, null, pointSize).Count;
			int? limit = maxNumLines ?? mClipMaxNumLines;
			if (limit.HasValue)
				lineCount = Math.Min(lineCount, limit.Value);
			// Example: 3 lines at 12pt with 0.1 in top and bottom margins give 3 × 12 × 1.2 / 72 =
			// 0.6, plus 0.2, which is 0.8 in.
			double height = lineCount * pointSize * LineSpacing / 72.0 + topBottomMargins;
			if (bIncludeDockingEdgeInReturnValue)
				height += DockingEdgeGapInInches ?? DockingEdgeGapInInchesByDefault;
			return Math.Max(height, heightInInches);
		}

		/// <summary>The lines <paramref name="text"/> falls into at <paramref name="widthInInches"/>: at its own line breaks, between words, and inside a word too long for a line.</summary>
		private List<string> BreakIntoLines(string text, float widthInInches, Graphics graphics, Font font, float pointSize)
		{
			List<string> lines = new List<string>();
			// Wrapping is on when WordWrap is unset.
			bool wrap = WordWrap ?? true;
			// "\r\n" becomes "\n" before any lone "\r" is replaced, so a CR LF pair gives one
			// break rather than two. An empty paragraph still yields an empty line.
			foreach (string paragraph in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
			{
				// Without wrapping, or with no positive width, each paragraph becomes one line and
				// nothing is measured.
				if (!wrap || widthInInches <= 0)
				{
					lines.Add(paragraph);
					continue;
				}
				StringBuilder line = new StringBuilder();
				// Splitting on single spaces keeps empty words for runs of spaces, so those spaces
				// survive in the joined candidate.
				foreach (string word in paragraph.Split(' '))
				{
					// The candidate is measured as a whole, including the joining space, rather
					// than as a sum of word widths.
					string candidate = line.Length == 0 ? word : line + " " + word;
					if (Measure(candidate, graphics, font, pointSize) <= widthInInches)
					{
						line.Length = 0;
						line.Append(candidate);
						continue;
					}
					// The word does not fit after the current line, so the line is closed and the
					// word starts a new one.
					if (line.Length > 0)
					{
						lines.Add(line.ToString());
						line.Length = 0;
					}
					string rest = word;
					// A word wider than a line is cut into pieces, each the longest prefix that
					// fits, found by dropping one character at a time from the end. Example: if
					// only 4 characters of "abcdefgh" fit, "abcd" becomes a line and "efgh" is
					// tried again.
					while (rest.Length > 1 && Measure(rest, graphics, font, pointSize) > widthInInches)
					{
						int fit = rest.Length - 1;
						// fit stops at 1, so a single character wider than the line still becomes
						// its own line and the loop still ends.
						while (fit > 1 && Measure(rest.Substring(0, fit), graphics, font, pointSize) > widthInInches)
							fit--;
						lines.Add(rest.Substring(0, fit));
						rest = rest.Substring(fit);
						TextWordWasSplit = true;
					}
					// The remaining piece, or the whole word when it fits on its own, starts the
					// new line; later words may join it.
					line.Append(rest);
				}
				// Every paragraph ends by adding its last line, even when that line is empty.
				lines.Add(line.ToString());
			}
			return lines;
		}

		private float Measure(string text, Graphics graphics, Font font, float pointSize)
		{
			// The caller's measurement is used only when both a Graphics and a Font are given;
			// otherwise the box's own font is measured at pointSize. MeasureString gives pixels,
			// and dividing by the horizontal DPI turns them into inches.
			if (graphics != null && font != null)
				return graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width / graphics.DpiX;
			return MeasureWidthInInches(text, pointSize);
		}

		/// <summary>The width of <paramref name="text"/> in the box's font at <paramref name="pointSize"/>.</summary>
		private float MeasureWidthInInches(string text, float pointSize)
		{
			// Only bold and italic change the measured width here; underscore and strike-through
			// are not applied.
			FontStyle style = FontStyle.Regular;
			if (FontStyleBold ?? false) style |= FontStyle.Bold;
			if (FontStyleItalic ?? false) style |= FontStyle.Italic;
			// The 1×1 bitmap only supplies a Graphics to measure with. All three objects are
			// disposed after each call, so every measurement builds them anew. GenericTypographic
			// leaves out the extra padding of the default StringFormat.
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (Font font = new Font(FontName ?? FontFamily.GenericSansSerif.Name, pointSize, style, GraphicsUnit.Point))
			{
				return graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width / graphics.DpiX;
			}
		}

		#endregion

		#region cloning

		public object Clone()
		{
			// The clone gets its own ID; CopyFrom decides what it shares with the original.
			return new TextBoxRP(this);
		}

		private void CopyFrom(TextBoxRP orig)
		{
			// The box's own fields are copied, not the resolved values, so the clone keeps falling
			// back to the same DefaultTextBoxProperties. Margin, background and perimeter are
			// copied as references and so are shared with the original.
			mText = orig.mText;
			mSuggestedText = orig.mSuggestedText;
			mFontName = orig.mFontName;
			mFontPointSize = orig.mFontPointSize;
			mFontPointSizeMin = orig.mFontPointSizeMin;
			mFontPointSizeMax = orig.mFontPointSizeMax;
			mBold = orig.mBold;
			mItalic = orig.mItalic;
			mStrikeThrough = orig.mStrikeThrough;
			mUnderscore = orig.mUnderscore;
			mWordWrap = orig.mWordWrap;
			mVisible = orig.mVisible;
			mHorizontalAlignment = orig.mHorizontalAlignment;
			mVerticalAlignment = orig.mVerticalAlignment;
			mJustification = orig.mJustification;
			mWidthInInches = orig.mWidthInInches;
			mHeightInInches = orig.mHeightInInches;
			mMargin = orig.mMargin;
			mDockingEdge = orig.mDockingEdge;
			mDockingEdgeGapInInches = orig.mDockingEdgeGapInInches;
			mRelativePlacement = orig.mRelativePlacement;
			mTypeOfTextBox = orig.mTypeOfTextBox;
			mClipMaxNumLines = orig.mClipMaxNumLines;
			mLanguage = orig.mLanguage;
			mLanguageGroup = orig.mLanguageGroup;
			mScript = orig.mScript;
			mCharSet = orig.mCharSet;
			mTextColor = orig.mTextColor;
			mTextOpacity = orig.mTextOpacity;
			mBackground = orig.mBackground;
			mPerimeter = orig.mPerimeter;
			DefaultTextBoxProperties = orig.DefaultTextBoxProperties;
			SuggestedTextIsSampleTextOnly = orig.SuggestedTextIsSampleTextOnly;
			SuggestedTextIsAppendable = orig.SuggestedTextIsAppendable;
			SuggestedTextReadOnly = orig.SuggestedTextReadOnly;
			FontNameReadOnly = orig.FontNameReadOnly;
			FontSizeReadOnly = orig.FontSizeReadOnly;
			JustificationReadOnly = orig.JustificationReadOnly;
			TextColorReadOnly = orig.TextColorReadOnly;
			PositionReadOnly = orig.PositionReadOnly;
			VisibleByDefault = orig.VisibleByDefault;
			DockingEdgeGapInInchesByDefault = orig.DockingEdgeGapInInchesByDefault;
			ClipShouldAddNewLines = orig.ClipShouldAddNewLines;
			ClipMeasurementBasis = orig.ClipMeasurementBasis;
			// The clipped text, the clip flags, Modified, TextWasStripped and the ROX label are
			// not copied. The copy therefore shows its whole text until Clip runs and writes
			// itself anew to ROX.
			Dirty = true;
		}

		#endregion

		#region justification conversions

		/// <summary>The edit parameter form of <paramref name="justification"/>.</summary>
		public static Common.TextJustification ConvertToCommonTextJustification(TextBoxTextJustification justification)
		{
			// Anything other than center or right, including an undefined value, maps to left.
			switch (justification)
			{
				case TextBoxTextJustification.Center: return new Common.TextJustification(Common.TextJustification.Center);
				case TextBoxTextJustification.Right: return new Common.TextJustification(Common.TextJustification.Right);
				default: return new Common.TextJustification(Common.TextJustification.Left);
			}
		}

		/// <summary>The text box form of the edit parameter <paramref name="justification"/> (left when it names none).</summary>
		public static TextBoxTextJustification ConvertFromCommonTextJustification(Common.TextJustification justification)
		{
			// A null justification is read as Unknown, which, like any unmatched value, gives
			// Left.
			switch (justification == null ? Common.TextJustification.Unknown : justification.Value)
			{
				case Common.TextJustification.Center: return TextBoxTextJustification.Center;
				case Common.TextJustification.Right: return TextBoxTextJustification.Right;
				default: return TextBoxTextJustification.Left;
			}
		}

		/// <summary>The CTS form of <paramref name="justification"/>.</summary>
		public static TextJustification ConvertToCTSTextJustification(TextBoxTextJustification justification)
		{
			switch (justification)
			{
				case TextBoxTextJustification.Center: return TextJustification.CENTER;
				case TextBoxTextJustification.Right: return TextJustification.RIGHT;
				default: return TextJustification.LEFT;
			}
		}

		/// <summary>The CTS form of <paramref name="alignment"/>.</summary>
		public static TextHorzAlignment ConvertToCTSTextHorizontalAlignment(TextBoxTextHorizontalAlignment alignment)
		{
			switch (alignment)
			{
				case TextBoxTextHorizontalAlignment.Left: return TextHorzAlignment.LEFT;
				case TextBoxTextHorizontalAlignment.Center: return TextHorzAlignment.MIDDLE;
				case TextBoxTextHorizontalAlignment.Right: return TextHorzAlignment.RIGHT;
				// Unlike justification, an unmatched alignment maps to NONE rather than to a side.
				default: return TextHorzAlignment.NONE;
			}
		}

		/// <summary>The CTS form of <paramref name="alignment"/>.</summary>
		public static TextVertAlignment ConvertToCTSTextVerticalAlignment(TextBoxTextVerticalAlignment alignment)
		{
			switch (alignment)
			{
				case TextBoxTextVerticalAlignment.Top: return TextVertAlignment.ABOVE;
				case TextBoxTextVerticalAlignment.Center: return TextVertAlignment.MIDDLE;
				case TextBoxTextVerticalAlignment.Bottom: return TextVertAlignment.BELOW;
				default: return TextVertAlignment.NONE;
			}
		}

		/// <summary>
		/// Writes the box into the CTS text item of its layer: the text as clipped, the font and its sizes, styles,
		/// alignment, color and background; a value the box and its defaults leave unset keeps the item's.
		/// </summary>
		public void CopyToCTSTextItem(ref Text textItem)
		{
			// With a null item nothing is written.
			if (textItem == null)
				return;
			CultureInfo c = CultureInfo.InvariantCulture;
			// RenderableText is written, so the CTS item gets the clipped text, or the suggested
			// text when the box is empty and that text is more than a sample; null becomes an
			// empty string.
			textItem.TheText = RenderableText ?? string.Empty;
			if (!string.IsNullOrEmpty(FontName))
				textItem.Font = FontName;
			float? size, minSize, maxSize;
			// Either a fixed size or a min/max range is written, not both; FontPointSizeToUse
			// decides which.
			FontPointSizeToUse(out size, out minSize, out maxSize);
			if (size.HasValue)
				textItem.FontSize = size.Value.ToString(c);
			if (minSize.HasValue)
				textItem.MinFontSize = minSize.Value.ToString(c);
			if (maxSize.HasValue)
				textItem.MaxFontSize = maxSize.Value.ToString(c);
			if (FontStyleBold.HasValue)
				textItem.Bold = FontStyleBold.Value ? TextBold.Yes : TextBold.No;
			if (FontStyleItalic.HasValue)
				textItem.Italic = FontStyleItalic.Value ? TextItalic.Yes : TextItalic.No;
			if (FontStyleUnderscore.HasValue)
				textItem.Underscore = FontStyleUnderscore.Value ? TextUnderscore.Yes : TextUnderscore.No;
			if (FontStyleStrikeThrough.HasValue)
				textItem.StrikeThrough = FontStyleStrikeThrough.Value ? TextStrikeThrough.Yes : TextStrikeThrough.No;
			if (WordWrap.HasValue)
				textItem.WordWrap = WordWrap.Value ? TextWordWrap.Yes : TextWordWrap.No;
			if (HorizontalAlignment.HasValue)
				textItem.HorzAlignment = ConvertToCTSTextHorizontalAlignment(HorizontalAlignment.Value);
			if (VerticalAlignment.HasValue)
				textItem.VertAlignment = ConvertToCTSTextVerticalAlignment(VerticalAlignment.Value);
			if (Justification.HasValue)
				textItem.Justification = ConvertToCTSTextJustification(Justification.Value);
			if (TextColor.HasValue)
				textItem.TextFillColor = textItem.TextStrokeColor = CTSExtensions.ColorToCTSNormalizedString(TextColor);
			if (TextOpacity.HasValue)
				textItem.TextFillColorOpacity = TextOpacity.Value.ToString(c);
			if (Background != null && Background.TextBoxFillColor.HasValue)
				textItem.TextBGFillColor = CTSExtensions.ColorToCTSNormalizedString(Background.TextBoxFillColor);
			if (Background != null && Background.TextBoxFillOpacity.HasValue)
				textItem.TextBGFillColorOpacity = Background.TextBoxFillOpacity.Value.ToString(c);
			if (!string.IsNullOrEmpty(Language))
				textItem.Language = Language;
			if (!string.IsNullOrEmpty(Script))
				textItem.Script = Script;
			if (!string.IsNullOrEmpty(CharSet))
				textItem.CharSet = CharSet;
		}

		#endregion

		#region ROX conversion

		/// <summary>
		/// Writes the box once per session (with its margin, background and perimeter) and answers a reference to it;
		/// a value that was not set on the box is written as not specified.
		/// </summary>
		public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			err = ConversionErrorType.NoError;
			// Missing session data or a missing cancellation check is fatal, and a cancelled
			// conversion returns before anything is written.
			if (sessionData == null || check == null)
			{
				err = ConversionErrorType.FatalError;
				return null;
			}
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.Cancelled;
				return null;
			}
			// The box is written only once per session; later calls just return a reference to the
			// same label until DumpROXLabels clears it.
			if (mROXLabel == null)
			{
				ROX.TextBoxRP rox = new ROX.TextBoxRP();
				// Only the box's own fields are written, so a value taken from the defaults is not
				// stored. Each nullable value carries a Specified flag, so LoadFromROXObject can
				// restore null.
				rox.Text = mText;
				rox.SuggestedText = mSuggestedText;
				rox.FontName = mFontName;
				rox.FontPointSize = mFontPointSize ?? 0; rox.FontPointSizeSpecified = mFontPointSize.HasValue;
				rox.FontPointSizeMin = mFontPointSizeMin ?? 0; rox.FontPointSizeMinSpecified = mFontPointSizeMin.HasValue;
				rox.FontPointSizeMax = mFontPointSizeMax ?? 0; rox.FontPointSizeMaxSpecified = mFontPointSizeMax.HasValue;
				rox.Bold = mBold ?? false; rox.BoldSpecified = mBold.HasValue;
				rox.Italic = mItalic ?? false; rox.ItalicSpecified = mItalic.HasValue;
				rox.StrikeThrough = mStrikeThrough ?? false; rox.StrikeThroughSpecified = mStrikeThrough.HasValue;
				rox.Underscore = mUnderscore ?? false; rox.UnderscoreSpecified = mUnderscore.HasValue;
				rox.WordWrap = mWordWrap ?? false; rox.WordWrapSpecified = mWordWrap.HasValue;
				rox.Visible = mVisible ?? false; rox.VisibleSpecified = mVisible.HasValue;
				// Enums are stored by name, and Name gives null for an unset value.
				rox.HorizontalAlignment = Name(mHorizontalAlignment);
				rox.VerticalAlignment = Name(mVerticalAlignment);
				rox.Justification = Name(mJustification);
				rox.DockingEdge = Name(mDockingEdge);
				rox.TypeOfTextBox = Name(mTypeOfTextBox);
				rox.RelativePlacement = mRelativePlacement.ToString();
				rox.ClipMeasurementBasis = ClipMeasurementBasis.ToString();
				rox.WidthInInches = mWidthInInches;
				rox.HeightInInches = mHeightInInches;
				rox.DockingEdgeGapInInches = mDockingEdgeGapInInches ?? 0; rox.DockingEdgeGapInInchesSpecified = mDockingEdgeGapInInches.HasValue;
				rox.ClipShouldAddNewLines = ClipShouldAddNewLines;
				rox.ClipMaxNumLines = mClipMaxNumLines ?? 0; rox.ClipMaxNumLinesSpecified = mClipMaxNumLines.HasValue;
				rox.Language = mLanguage;
				rox.LanguageGroup = mLanguageGroup;
				rox.Script = mScript;
				rox.CharSet = mCharSet;
				// Written as "R,G,B" in the invariant culture. The alpha channel is dropped, so
				// ParseColor reads the color back as fully opaque.
				rox.TextColor = mTextColor.HasValue ? string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", mTextColor.Value.R, mTextColor.Value.G, mTextColor.Value.B) : null;
				rox.TextOpacity = mTextOpacity ?? 0; rox.TextOpacitySpecified = mTextOpacity.HasValue;
				// ConvertPart does nothing once err is set, so the first failing part stops the
				// rest. Each part writes itself into the same session.
				rox.TextBoxMargin = (ROX.TextBoxMargin)ConvertPart(mMargin, order, sessionData, check, ref err);
				rox.Background = (ROX.TextBoxBackground)ConvertPart(mBackground, order, sessionData, check, ref err);
				rox.Perimeter = (ROX.TextBoxPerimeter)ConvertPart(mPerimeter, order, sessionData, check, ref err);
				// On error, nothing of the box itself is added and no label is kept, so a later
				// call tries again.
				if (err != ConversionErrorType.NoError)
					return null;
				// The label is generated before the object is added to the session's list.
				rox.Label = sessionData.ListOf<ROX.TextBoxRP>().GenerateLabel();
				sessionData.ListOf<ROX.TextBoxRP>().Add(rox);
				sessionData.Session.Add(rox);
				mROXLabel = rox.Label;
			}
			// Only a reference object is returned, whether the box was written now or on an
			// earlier call.
			return new ROX.TextBoxRP { Reference = mROXLabel };
		}

		private static object ConvertPart(object part, ROX.Order order, ROX.SessionData sessionData, ICheckConversionCancellation check, ref ConversionErrorType err)
		{
			IConvertToROXObject converter = part as IConvertToROXObject;
			// A part that is null or not convertible, or an earlier error, yields null without
			// changing err.
			if (converter == null || err != ConversionErrorType.NoError)
				return null;
			return converter.ConvertToROXObject(order, null, sessionData, check, out err);
		}

		public void DumpROXLabels()
		{
			// Clears this box's label and those of its own margin, background and perimeter, so
			// the next conversion writes all of them anew, e.g. into a new session.
			mROXLabel = null;
			foreach (object part in new object[] { mMargin, mBackground, mPerimeter })
			{
				IConvertToROXObject converter = part as IConvertToROXObject;
				if (converter != null)
					converter.DumpROXLabels();
			}
		}

		public void LoadFromROXObject(ROX.TextBoxRP obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			// Labels are dropped first, so saving after a load writes the box again.
			DumpROXLabels();
			if (obj == null)
				throw new ArgumentNullException("obj");
			mText = obj.Text;
			mSuggestedText = obj.SuggestedText;
			mFontName = obj.FontName;
			// A value whose Specified flag is off becomes null, so it falls back to the defaults
			// again as it did before saving.
			mFontPointSize = obj.FontPointSizeSpecified ? obj.FontPointSize : (float?)null;
			mFontPointSizeMin = obj.FontPointSizeMinSpecified ? obj.FontPointSizeMin : (float?)null;
			mFontPointSizeMax = obj.FontPointSizeMaxSpecified ? obj.FontPointSizeMax : (float?)null;
			mBold = obj.BoldSpecified ? obj.Bold : (bool?)null;
			mItalic = obj.ItalicSpecified ? obj.Italic : (bool?)null;
			mStrikeThrough = obj.StrikeThroughSpecified ? obj.StrikeThrough : (bool?)null;
			mUnderscore = obj.UnderscoreSpecified ? obj.Underscore : (bool?)null;
			mWordWrap = obj.WordWrapSpecified ? obj.WordWrap : (bool?)null;
			mVisible = obj.VisibleSpecified ? obj.Visible : (bool?)null;
			mHorizontalAlignment = Parse<TextBoxTextHorizontalAlignment>(obj.HorizontalAlignment);
			mVerticalAlignment = Parse<TextBoxTextVerticalAlignment>(obj.VerticalAlignment);
			mJustification = Parse<TextBoxTextJustification>(obj.Justification);
			mDockingEdge = Parse<TextBoxDockingEdge>(obj.DockingEdge);
			mTypeOfTextBox = Parse<TextBoxType>(obj.TypeOfTextBox);
			// A missing or unknown name falls back to Inside or GDIPlus for these two non-nullable
			// settings.
			mRelativePlacement = Parse<TextBoxRelativePlacement>(obj.RelativePlacement) ?? TextBoxRelativePlacement.Inside;
			ClipMeasurementBasis = Parse<TextBoxClipMeasurementBasis>(obj.ClipMeasurementBasis) ?? TextBoxClipMeasurementBasis.GDIPlus;
			mWidthInInches = obj.WidthInInches;
			mHeightInInches = obj.HeightInInches;
			mDockingEdgeGapInInches = obj.DockingEdgeGapInInchesSpecified ? obj.DockingEdgeGapInInches : (double?)null;
			ClipShouldAddNewLines = obj.ClipShouldAddNewLines;
			mClipMaxNumLines = obj.ClipMaxNumLinesSpecified ? obj.ClipMaxNumLines : (int?)null;
			mLanguage = obj.Language;
			mLanguageGroup = obj.LanguageGroup;
			mScript = obj.Script;
			mCharSet = obj.CharSet;
			mTextColor = ParseColor(obj.TextColor);
			mTextOpacity = obj.TextOpacitySpecified ? obj.TextOpacity : (double?)null;
			// A part is replaced only when the ROX object has one; when it is missing, the box
			// keeps its current part. Each part reference is resolved through the session before
			// it is loaded.
			if (obj.TextBoxMargin != null)
			{
				TextBoxMargin margin = new TextBoxMargin();
				margin.LoadFromROXObject(obj.TextBoxMargin.Resolve(sessionData), order, sessionData, tracker);
				mMargin = margin;
			}
			if (obj.Background != null)
			{
				TextBoxBackground background = new TextBoxBackground();
				background.LoadFromROXObject(obj.Background.Resolve(sessionData), order, sessionData, tracker);
				mBackground = background;
			}
			if (obj.Perimeter != null)
			{
				TextBoxPerimeter perimeter = new TextBoxPerimeter();
				perimeter.LoadFromROXObject(obj.Perimeter.Resolve(sessionData), order, sessionData, tracker);
				mPerimeter = perimeter;
			}
			// The fields were written directly, so Changed does not run: the ID stays and Modified
			// is not set, but the box is marked for redrawing.
			Dirty = true;
			// Links the ROX object back to the box that loaded it.
			obj.RetailObject = this;
		}

		private static string Name<T>(T? value) where T : struct
		{
			return value.HasValue ? value.Value.ToString() : null;
		}

		private static T? Parse<T>(string text) where T : struct
		{
			T value;
			// An empty or unknown name gives null; this overload of Enum.TryParse matches names
			// case-sensitively.
			return !string.IsNullOrEmpty(text) && Enum.TryParse(text, out value) ? value : (T?)null;
		}

		private static Color? ParseColor(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			// Expects "R,G,B" as ConvertToROXObject writes it, and int.Parse throws on a part that
			// is not an integer. Color.FromArgb with three values gives alpha 255.
			string[] rgb = text.Split(',');
			return Color.FromArgb(int.Parse(rgb[0], CultureInfo.InvariantCulture), int.Parse(rgb[1], CultureInfo.InvariantCulture), int.Parse(rgb[2], CultureInfo.InvariantCulture));
		}

		#endregion

		private static float? ParseFloat(string text)
		{
			float value;
			// NumberStyles.Float in the invariant culture reads "1.5" and "1e2" but not "1,5", and
			// a null string gives null.
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (float?)null;
		}

		/// <summary>A CTS size: null when it is missing or not above 0 (the CTS writes 0.0 for "not set").</summary>
		private static float? Positive(string text)
		{
			float? value = ParseFloat(text);
			// Example: "0.0" gives null, "-2" gives null and "9" gives 9.
			return value.HasValue && value.Value > 0 ? value : null;
		}
	}
}
