/*
 * Holds the choices offered for styling text: lists of font names, colors and sizes, a default
 * index into each, and a default position, justification, style flags and background fill. Setup
 * builds the three lists from configuration under ConfigPath. When a CtsTextHoleReference reports
 * a found text hole, its values are merged in: a missing font or color goes to the front, a
 * missing size goes into sorted position, and the other defaults come from the reference instead
 * of configuration. The Get*Index methods grow the lists the same way at run time and shift the
 * default index so it keeps naming the same entry. Copies share the list arrays, which are always
 * replaced rather than written in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Imaging.Common
{
    [Serializable]
    public class TextCharacteristicData : ICloneable
    {
        /// <summary>
        /// Font names offered for selection. A CTS font not already present sits at index 0, ahead
        /// of the configured ones.
        /// </summary>
        private string[] mFontList;
        /// <summary>
        /// Colors are matched by red, green and blue only. A color missing from configuration is
        /// placed at index 0.
        /// </summary>
        private Color[] mColorList;
        /// <summary>
        /// Sizes keep the order read from configuration, and new sizes go before the first larger
        /// entry, so the list stays ascending when configuration lists sizes in ascending order.
        /// </summary>
        private double[] mSizeList;
        /// <summary>
        /// Each default index points into its matching list, and every insertion before it is
        /// followed by an increment so it keeps naming the same entry.
        /// </summary>
        private int mDefaultFontIndex;
        private int mDefaultColorIndex;
        private int mDefaultSizeIndex;
        private double mDefaultXLoc = 0.5;
        private double mDefaultYLoc = 0.5;
        private TextJustification mDefaultJustification;
        /// <summary>
        /// Holds a reference built from the one passed in. When it reports a found text hole, its
        /// values override the configured defaults.
        /// </summary>
        private CtsTextHoleReference mCtsTextHoleReference;
        private string mCurrentLanguage;

        public bool IsBoldDefault { get; private set; }
        public bool IsItalicDefault { get; private set; }
        public bool IsUnderlineDefault { get; private set; }
        public Color BgFillColorDefault { get; private set; }
        public double BgFillOpacityDefault { get; private set; }

        /// <summary>
        /// Root configuration key; the per-language font lists, "Default Font List", "Text Colors"
        /// and "Text Sizes" are all read from keys below it.
        /// </summary>
        public static readonly string ConfigPath = "TextConfig\\TextComposeAgg";

        /// <summary>
        /// With no text hole reference, every list and default comes from configuration for
        /// Languages.Current.
        /// </summary>
        public TextCharacteristicData()
        {
            Setup(null, null);
        }
        public TextCharacteristicData(CtsTextHoleReference textHoleReference)
        {
            Setup(null, textHoleReference);
        }
        public TextCharacteristicData(string language)
        {
            Setup(language, null);
        }
        public TextCharacteristicData(TextCharacteristicData orig)
        {
            Copy(orig);
        }
        public TextCharacteristicData(TextCharacteristicData orig, string newLanguage)
        {
            // Only the font list is rebuilt, and only when the language really differs; colors,
            // sizes and their defaults stay as copied.
            Copy(orig);
            SetCurrentLanguage(newLanguage);
        }
        public TextCharacteristicData(TextCharacteristicData orig, CtsTextHoleReference textHoleReference)
        {
            Copy(orig);
            // The setter runs a full Setup with the copied language, so the copied lists and
            // defaults are replaced by freshly built ones.
            TextHoleReference = textHoleReference;
        }

        /////////////////
        // Fonts
        /////////////////
        public int DefaultFontIndex
        {
            get { return mDefaultFontIndex; }
        }
        public int NumberOfFonts
        {
            get { return mFontList.Length; }
        }
        public string FontName(int index)
        {
            // Out-of-range indexes are clamped to the first or last entry. For example, -3 gives
            // mFontList[0], and 10 on a 4-entry list gives mFontList[3]. The list must hold at
            // least one name.
            if (index <= 0)
                return mFontList[0];
            else if (index >= mFontList.Length)
                return mFontList[mFontList.Length - 1];
            return mFontList[index];
        }
        public string DefaultFontName
        {
            get { return FontName(mDefaultFontIndex); }
        }
        public int GetFontIndex(string fontName)
        {
            // Try to find the font name in our list and return its index
            for (int i = 0; i < mFontList.Length; i++)
            {
                // Matching is exact, case-sensitive string equality.
                if (mFontList[i] == fontName)
                    return (i);
            }
            // If we didn't find the font, put it at the start of the list and return that index
            string[] old = mFontList;
            // A new, longer array replaces the old one, so clones still holding the old array keep
            // their own list.
            mFontList = new string[old.Length + 1];
            mFontList[0] = fontName;
            for (int i = 0; i < old.Length; i++)
                mFontList[i + 1] = old[i];
            // Every existing entry moved up by one, so the default index moves with it to keep
            // naming the same font.
            mDefaultFontIndex++; // The default font should be determined by the font name read from the cts
            return 0;
        }
        public StringArray FontNames
        {
            get { return (new StringArray(mFontList)); }
        }

        /////////////////
        // Colors
        /////////////////
        public int DefaultColorIndex
        {
            get { return mDefaultColorIndex; }
        }
        public int NumberOfColors
        {
            get { return mColorList.Length; }
        }
        public Color TextColor(int index)
        {
            // Clamped the same way as FontName.
            if (index <= 0)
                return mColorList[0];
            else if (index >= mColorList.Length)
                return mColorList[mColorList.Length - 1];
            return mColorList[index];
        }
        public Color DefaultTextColor
        {
            get { return TextColor(mDefaultColorIndex); }
        }
        public int GetColorIndex(Color color)
        {
            // Try to find the color in our list and return its index
            for (int i = 0; i < mColorList.Length; i++)
            {
                // Alpha is ignored here, so a half-transparent red matches an opaque red already
                // in the list.
                if (mColorList[i].R == color.R && mColorList[i].G == color.G && mColorList[i].B == color.B)
                    return (i);
            }
            // If we didn't find the color, put it at the start of the list and return that index
            Color[] old = mColorList;
            mColorList = new Color[old.Length + 1];
            mColorList[0] = color;
            for (int i = 0; i < old.Length; i++)
                mColorList[i+ 1] = old[i];
            // Same shift as for fonts: the unknown color took slot 0 and pushed all others up by
            // one.
            mDefaultColorIndex++; // The default color should be determined by the color read from the cts
            return 0;
        }
        public ColorArray Colors
        {
            get { return (new ColorArray(mColorList)); }
        }

        /////////////////
        // Sizes
        /////////////////
        public int DefaultSizeIndex
        {
            get { return mDefaultSizeIndex; }
        }
        public int NumberOfSizes
        {
            get { return mSizeList.Length; }
        }
        public double TextSize(int index)
        {
            if (index <= 0)
                return mSizeList[0];
            else if (index >= mSizeList.Length)
                return mSizeList[mSizeList.Length - 1];
            return mSizeList[index];
        }
        public double DefaultTextSize
        {
            get { return TextSize(mDefaultSizeIndex); }
        }
        public int GetSizeIndex(double size)
        {
            // Note for a 4"x6" print the values may be something like
            // 0.05598492306364472
            // 0.05800815801845975
            // 0.06205462792809
            // 0.06911359277867981
            // 0.07356932268565488
            // 0.075594923063644728
            double epsilon = 0.001;
            // The match tolerance is a tenth of the smallest gap between neighbouring sizes, so
            // two neighbours can never both match. For example, 0.056, 0.058, 0.062 give gaps
            // 0.002 and 0.004 and a tolerance of 0.0002. A one-entry list uses a tenth of that
            // entry.
            if (mSizeList.Length > 0)
            {
                epsilon = mSizeList[mSizeList.Length - 1];
                for (int i = 0; i < (mSizeList.Length - 1); i++)
                {
                    double delta = Math.Abs(mSizeList[i + 1] - mSizeList[i]);
                    if (delta < epsilon)
                        epsilon = delta;
                }
                epsilon /= 10;
            }
            // Try to find the size in our list and return its index
            int slot = mSizeList.Length;
            for (int i = 0; i < mSizeList.Length; i++)
            {
                if (Math.Abs(mSizeList[i] - size) < epsilon)
                    return (i);
                // Records the first entry larger than the requested size as the insertion point.
                // If none is larger, slot stays at the end and the size is appended.
                if (slot == mSizeList.Length && mSizeList[i] > size)
                    slot = i;
            }
            // If we didn't find the size, put it in the right place in the list and return the new index
            double[] old = mSizeList;
            mSizeList = new double[old.Length + 1];
            for (int i = 0; i < slot; i++)
                mSizeList[i] = old[i];
            mSizeList[slot] = size;
            for (int i = slot; i < old.Length; i++)
                mSizeList[i + 1] = old[i];
            // Only a default at or after the insertion point shifts. For example, with [0.056,
            // 0.058, 0.062] and default 2, inserting 0.060 gives slot 2, so the default becomes 3
            // and still names 0.062.
            if (mDefaultSizeIndex >= slot)
                mDefaultSizeIndex++; // The default text size should be determined by the text size read from the cts
            return (slot);
        }
        public DoubleArray Sizes
        {
            get { return (new DoubleArray(mSizeList)); }
        }

        /////////////////
        // X and Y Locs
        /////////////////
        public double DefaultXLoc
        {
            get { return mDefaultXLoc; }
        }
        public double DefaultYLoc
        {
            get { return mDefaultYLoc; }
        }

        /////////////////
        // Justification
        /////////////////
        public TextJustification DefaultJustification
        {
            get { return mDefaultJustification; }
        }

        /////////////////
        // Language
        /////////////////
        public string CurrentLanguage
        {
            get { return mCurrentLanguage; }
        }
        public void SetCurrentLanguage(string newLanguage)
        {
            if (newLanguage == null)
                newLanguage = Languages.Current;

            // If things really changed, redo our tables
            if (newLanguage != mCurrentLanguage)
            {
                mCurrentLanguage = newLanguage;
                // Only the font list depends on language. Any fonts added through GetFontIndex are
                // dropped, and the default font index is re-derived from the text hole reference.
                BuildFontList();
            }
        }

        public CtsTextHoleReference TextHoleReference
        {
            get { return mCtsTextHoleReference; }
            // Assigning runs a full Setup with the current language, rebuilding all three lists
            // and every default, so entries added through the Get*Index methods are lost.
            set { Setup(mCurrentLanguage, value); }
        }

        /////////////////
        // Clone
        /////////////////
        #region Implementation of ICloneable
        public object Clone()
        {
            // Goes through Copy, so the clone shares the list arrays but gets its own text hole
            // reference.
            return (new TextCharacteristicData(this));
	    }
        #endregion

        /////////////////
        // Misc private stuff
        /////////////////
        private void Setup(string language, CtsTextHoleReference textHoleReference)
        {
            // Reset first, so a null argument clears any reference left from an earlier Setup.
            mCtsTextHoleReference = null;
            if (textHoleReference != null)
                mCtsTextHoleReference = new CtsTextHoleReference(textHoleReference);

            mCurrentLanguage = language;
            if (mCurrentLanguage == null)
                mCurrentLanguage = Languages.Current;
            // All three build methods read mCtsTextHoleReference, so it must be assigned above
            // before any of them runs.
            BuildFontList();
            BuildColorList();
            BuildSizeList();

            // The defaults are read after the build routines have computed the default indexes;
            // otherwise mDefaultFontIndex may still be -1, which leaves no text editable.
            if (mCtsTextHoleReference != null && mCtsTextHoleReference.FoundTextHole)
            {
                mDefaultXLoc = mCtsTextHoleReference.XLoc;
                mDefaultYLoc = mCtsTextHoleReference.YLoc;
                mDefaultJustification = mCtsTextHoleReference.Justification;
                IsBoldDefault = mCtsTextHoleReference.IsBold;
                IsItalicDefault = mCtsTextHoleReference.IsItalic;
                IsUnderlineDefault = mCtsTextHoleReference.IsUnderline;
                BgFillColorDefault = mCtsTextHoleReference.BgFillColor;
                BgFillOpacityDefault = mCtsTextHoleReference.BgFillOpacity;
            }
            else
            {
                // Without a found text hole, each default comes from configuration, with the
                // literal in each call as fallback.
                mDefaultXLoc = Cfg.GetDouble(ConfigPath, ParameterNames.DefaultXLoc, 0.0);
                mDefaultYLoc = Cfg.GetDouble(ConfigPath, ParameterNames.DefaultYLoc, 0.0);
                mDefaultJustification = new TextJustification(Cfg.GetInt(ConfigPath, "DefaultTextJustification", 0));
                IsBoldDefault = Cfg.GetBool(ConfigPath, "DefaultIsBold", false);
                IsItalicDefault = Cfg.GetBool(ConfigPath, "DefaultIsItalic", false);
                IsUnderlineDefault = Cfg.GetBool(ConfigPath, "DefaultIsUnderline", false);
                BgFillColorDefault = Color.FromName(Cfg.GetString(ConfigPath, "DefaultBgFillColor", "White"));
                BgFillOpacityDefault = Cfg.GetDouble(ConfigPath, "DefaultBgFillOpacity", 0.0);
            }

            // Clamps each default index into its list. For example, a configured StartingColor of
            // 9 with 5 colors becomes 4.
            MakeSureDefaultIndexesAreLegal();
        }
        private void MakeSureDefaultIndexesAreLegal()
        {
            if (mDefaultFontIndex < 0)
                mDefaultFontIndex = 0;
            if (mDefaultFontIndex > (mFontList.Length - 1))
                mDefaultFontIndex = mFontList.Length - 1;
            if (mDefaultColorIndex < 0)
                mDefaultColorIndex = 0;
            if (mDefaultColorIndex > (mColorList.Length - 1))
                mDefaultColorIndex = mColorList.Length - 1;
            if (mDefaultSizeIndex < 0)
                mDefaultSizeIndex = 0;
            if (mDefaultSizeIndex > (mSizeList.Length - 1))
                mDefaultSizeIndex = mSizeList.Length - 1;
        }
        private void Copy(TextCharacteristicData orig)
        {
            // The arrays are shared rather than duplicated; later growth builds new arrays, so
            // neither object changes the other's list.
            mFontList = orig.mFontList;
            mColorList = orig.mColorList;
            mSizeList = orig.mSizeList;
            mDefaultFontIndex = orig.mDefaultFontIndex;
            mDefaultColorIndex = orig.mDefaultColorIndex;
            mDefaultSizeIndex = orig.mDefaultSizeIndex;
            mDefaultXLoc = orig.mDefaultXLoc;
            mDefaultYLoc = orig.mDefaultYLoc;
            mDefaultJustification = orig.mDefaultJustification;
            mCurrentLanguage = orig.mCurrentLanguage;
            IsBoldDefault = orig.IsBoldDefault;
            IsItalicDefault = orig.IsItalicDefault;
            IsUnderlineDefault = orig.IsUnderlineDefault;
            BgFillColorDefault = orig.BgFillColorDefault;
            BgFillOpacityDefault = orig.BgFillOpacityDefault;

            // The text hole reference is rebuilt rather than shared, so the copy and the original
            // never hold the same reference object.
            mCtsTextHoleReference = null;
            if (orig.mCtsTextHoleReference != null)
                mCtsTextHoleReference = new CtsTextHoleReference(orig.mCtsTextHoleReference);
        }
        private void BuildFontList()
        {
            // Stays 0 when there is no text hole, no font name in it, or the name had to be
            // inserted at the front.
            mDefaultFontIndex = 0;
            // Build the font table
            string fontConfigPath = null;
            if (mCurrentLanguage != null && mCurrentLanguage.Length > 0)
            {
                string testPath = ConfigPath + "\\" + mCurrentLanguage;
                // A language-specific key is used only when it exists; otherwise the shared
                // "Default Font List" key applies.
                if (Cfg.KeyExists(testPath))
                    fontConfigPath = testPath;
            }
            if (fontConfigPath == null)
                fontConfigPath = ConfigPath + "\\" + "Default Font List";

            List<string> list = new List<string>();
            // Only the number of value names is used. Fonts are read from values named "0", "1"
            // and so on, up to one less than that count, whatever the actual names are.
            string[] valueNames = Cfg.GetValueNames(fontConfigPath);
            for (int i = 0; i < valueNames.Length; i++)
            {
                list.Add(Cfg.GetString(fontConfigPath, i.ToString()));
            }

            // If the cts said to use a specific font, try to find that font name in the list
            // and save the list index.  If it isn't found, make the list a little longer
            // and jam it in.
            string fontNameFromCts = null;
            if (mCtsTextHoleReference != null && mCtsTextHoleReference.FoundTextHole)
            {
                fontNameFromCts = mCtsTextHoleReference.FontName;
                if (fontNameFromCts != null)
                {
                    // Is the font in the list?
                    for (int i = 0; i < list.Count; i++)
                    {
                        // On a match, the default takes that position and fontNameFromCts is
                        // cleared so nothing is inserted below.
                        if (fontNameFromCts == list[i])
                        {
                            mDefaultFontIndex = i;
                            fontNameFromCts = null;
                            break; // leave the loop
                        }
                    }
                }
            }
            if (fontNameFromCts != null)
            {
                // Inserting at 0 makes the CTS font the default, since mDefaultFontIndex is still
                // 0 on this path.
                list.Insert(0, fontNameFromCts);
            }

            // Copy the list to mFontList.
            mFontList = list.ToArray();
        }
        private void BuildColorList()
        {
            // Get the colors from the config file
            string configPath = ConfigPath + "\\Text Colors";
            // The number of subkeys sets how many colors are read. Each comes from subkey "0", "1"
            // and so on, with separate red, green and blue bytes.
            string[] colorNames = Cfg.GetSubKeyNames(configPath);
            int count = colorNames.Length;

            if (mCtsTextHoleReference == null || !mCtsTextHoleReference.FoundTextHole)
            {
                mColorList = new Color[count];
                for (int i = 0; i < count; i++)
                {
                    string colorNameKey = configPath + "\\" + i.ToString();
                    byte red   = Cfg.GetByte(colorNameKey, ParameterNames.Red);
                    byte green = Cfg.GetByte(colorNameKey, ParameterNames.Green);
                    byte blue  = Cfg.GetByte(colorNameKey, ParameterNames.Blue);
                    mColorList[i] = Color.FromArgb(red, green, blue);
                }
                // StartingColor is taken as given; Setup later clamps it into range.
                mDefaultColorIndex = Cfg.GetInt(configPath, "StartingColor", 0);
            }
            else
            {
                // If the color from the cts isn't in the list, it is put at [0]
                // and becomes the default color.
                Color textColorFromCts = mCtsTextHoleReference.TextColor;
                byte cr = textColorFromCts.R;
                byte cg = textColorFromCts.G;
                byte cb = textColorFromCts.B;
                bool foundDefaultColor = false;
                List<Color> list = new List<Color>();
                for (int i = 0; i < count; i++)
                {
                    string colorNameKey = configPath + "\\" + i.ToString();
                    byte red   = Cfg.GetByte(colorNameKey, ParameterNames.Red);
                    byte green = Cfg.GetByte(colorNameKey, ParameterNames.Green);
                    byte blue  = Cfg.GetByte(colorNameKey, ParameterNames.Blue);
                    // Only the first configured color with the same RGB becomes the default; later
                    // duplicates are still added to the list.
                    if (!foundDefaultColor &&
                        cr == red && cg == green && cb == blue)
                    {
                        mDefaultColorIndex = i;
                        foundDefaultColor = true;
                    }
                    list.Add(Color.FromArgb(red, green, blue));
                }
                if (!foundDefaultColor)
                {
                    // The CTS color is inserted as read, keeping its own alpha, while configured
                    // colors are built fully opaque from RGB.
                    list.Insert(0, textColorFromCts);
                    mDefaultColorIndex = 0; // The color read from the cts is the default
                }
                mColorList = list.ToArray();
            }
        }
        private void BuildSizeList()
        {
            // Get the sizes from the config file
            string configPath = ConfigPath + "\\Text Sizes";
            string[] sizeNames = Cfg.GetValueNames(configPath);
            // For example, five value names give count 4, so sizes are read from values "0"
            // through "3".
            int count = sizeNames.Length - 1; // Skip one for the "StartingFontSize" value (that's currently a member variable, not in the list, so don't count it)

            // A text hole size of zero or less counts as no size, so the configured list and
            // StartingFontSize are used.
            if (mCtsTextHoleReference == null || !mCtsTextHoleReference.FoundTextHole || mCtsTextHoleReference.TextSize <= 0.0)
            {
                mSizeList = new double[count];
                for (int i = 0; i < count; i++)
                    mSizeList[i] = Cfg.GetDouble(configPath, i.ToString());
                mDefaultSizeIndex = Cfg.GetInt(configPath, "StartingFontSize");
            }
            else
            {
                double textSizeFromCts = mCtsTextHoleReference.TextSize;
                bool foundDefaultSize = false;
                List<double> list = new List<double>();
                for (int i = 0; i < count; i++)
                {
                    double nextSize = Cfg.GetDouble(configPath, i.ToString());
                    if (!foundDefaultSize)
                    {
                        // The CTS size goes just before the first configured size that is not
                        // smaller. For example, config 0.056, 0.058, 0.062 with CTS 0.060 gives
                        // [0.056, 0.058, 0.060, 0.062] and default 2, since nothing was added
                        // before index i.
                        if (nextSize >= textSizeFromCts)
                        {
                            mDefaultSizeIndex = i;
                            // Equality here is exact, unlike the tolerance in GetSizeIndex, so a
                            // CTS size that differs only by rounding is still inserted.
                            if (nextSize != textSizeFromCts)
                                list.Add(textSizeFromCts);
                            foundDefaultSize = true;
                        }
                    }
                    list.Add(nextSize);
                }
                if (!foundDefaultSize)
                {
                    // Every configured size was smaller, so the CTS size is appended and the
                    // default is its index, the old count.
                    mDefaultSizeIndex = list.Count;
                    list.Add(textSizeFromCts);
                }
                mSizeList = list.ToArray();
            }
        }
    }
}
