using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;


namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Caches GDI fonts currently in use.  So before creating a new font, we check if one
    /// exists already with the same size attributes and add it to the mFonts hash table
    /// if not found.  Otherwise, a handle to the existing font will be returned by
    /// the GetFont method.
    /// </summary>
    class FontCache
    {
        [ExcludeFromCodeCoverage]
        public FontCache()
        {
        }

        public Font this[string fontName]
        {
            get
            {
                var retVal = GetFont(fontName);
                return retVal;
            }
        }

        /// <summary>
        /// Get the handle to the system font that corresponds to the requested font.
        /// If the font has never been used before, set it up in the cache
        /// </summary>
        public Font GetFont(string fontName, bool isBold = false, bool isUnderline = false, bool isItalic = false)
        {
            Font retVal = null;
            lock (mLock)
            {
                // we want to lock a critical section here, to avoid two threads using this font
                // at the same time. so get the font object and place this code after the lock ()
                string key = String.Format("{0}_B{1}_U{2}_I{3}", fontName, isBold ? "T" : "F",
                                            isUnderline ? "T" : "F", isItalic ? "T" : "F");
                retVal = (Font)mFonts[key];
                if (retVal == null)
                {
                    var style = FontStyle.Regular;
                    if (isBold)
                    {
                        style = style | FontStyle.Bold;
                    }
                    if (isUnderline)
                    {
                        style = style | FontStyle.Underline;
                    }
                    if (isItalic)
                    {
                        style = style | FontStyle.Italic;
                    }
                    retVal = new Font(fontName, 1000, style, GraphicsUnit.Pixel);
                    if (retVal != null)
                    {
                        mFonts[key] = retVal;
                    }
                }
            }
            return retVal;
        }
        private object mLock = new object();

        private Hashtable mFonts = new Hashtable();
    }
}
