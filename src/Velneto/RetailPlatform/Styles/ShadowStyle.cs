/*
 * Holds one shadow size setting, which starts as Any, and gives value equality on that size and a
 * Clone that copies it, in the same way BorderStyle does for borders.
 */
using System;



namespace Velneto.RetailPlatform.Styles
{
    public class ShadowStyle : IShadowStyle
    {

        #region Constructor

        public ShadowStyle()
        {
            ShadowSize = ShadowSizeType.Any;
        }

        #endregion

        #region Implementation: IShadowStyle

        public override int GetHashCode()
        {
            // Hashes only ShadowSize, matching Equals, so equal styles share a hash code.
            return ShadowSize.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((ShadowStyle)obj);
        }

        public bool Equals(ShadowStyle style)
        {
            if (style == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(style, this))
            {
                return true;
            }

            return ShadowSize == style.ShadowSize;
        }

        /// <summary>
        /// Goes through the object overload, so this is true only when the argument's runtime type
        /// is exactly ShadowStyle with the same ShadowSize.
        /// </summary>
        public bool Equals(ILayoutStyle style)
        {
            return Equals((Object)style);
        }

        public IShadowStyle Clone()
        {
            IShadowStyle clonedStyle = (IShadowStyle)new ShadowStyle()
            {
                ShadowSize = this.ShadowSize
            };

            return clonedStyle;
        }

        public ShadowSizeType ShadowSize { get; set; } 


        #endregion


    }
}
