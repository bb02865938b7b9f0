/*
 * Holds one border size setting, which starts as Any, and gives value equality on that size and a
 * Clone that copies it. LayoutStyle compares and copies its BorderStyle through these members.
 */
using System;


namespace Velneto.RetailPlatform.Styles
{
    public class BorderStyle : IBorderStyle
    {

        #region Constructor
        public BorderStyle()
        {
            BorderSize = BorderSizeType.Any;
        }

        #endregion

        #region Implementation: IBorderStyle

        /// <summary>
        /// Hashes only BorderSize, matching Equals, so equal styles share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return BorderSize.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((BorderStyle)obj);
        }

        public bool Equals(BorderStyle style)
        {
            if (style == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(style, this))
            {
                return true;
            }

            return BorderSize == style.BorderSize;
        }

        /// <summary>
        /// Goes through the object overload, so this is true only when the argument's runtime type
        /// is exactly BorderStyle and its BorderSize matches.
        /// </summary>
        public bool Equals(ILayoutStyle style)
        {
            return Equals((Object)style);
        }

        public IBorderStyle Clone()
        {
            IBorderStyle clonedStyle = (IBorderStyle)new BorderStyle()
            {
                BorderSize = this.BorderSize
            };

            return clonedStyle;
        }

        #region Public Properties
        public BorderSizeType BorderSize { get; set; } 
        #endregion

        #endregion
    }
}
