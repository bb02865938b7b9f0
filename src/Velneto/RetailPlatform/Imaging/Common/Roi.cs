/*
 * Holds a mutable rectangle in image-relative coordinates and converts it to and from other forms.
 * Instances come from pixel values via CreateNormalizedRoi, from copies, from RectangleF, from the
 * space-separated text ToString writes (Parse) and from the comma-separated text ToCSVString
 * writes (ParseCSV). Rotate changes the instance in place, while ReorientRoi and ToNormalizedRoi
 * return new instances. Equals and GetHashCode compare the four values exactly, whereas IsEqual
 * allows a small tolerance.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// For representing a rectangular region of interest in normalized coordinates.
    /// X values are 0..1 where 0 is the left edge of the image and 1 is the right
    /// edge, i.e. image width. Y values are 0..1 where 0 is the top of the image
    /// and 1 is the bottom. The Width and Height fields are just like X and Y in that
    /// a value of 1 represents the image width and height, respectively.
    /// </summary>
    [Serializable]
    public class Roi : IRoi
    {
        //
        // member variables
        //

        private double mXLoc;
        private double mYLoc;
        private double mWidth;
        private double mHeight;

        //
        // properties
        //

        public double XLoc
        {
            get { return mXLoc; }
            set { mXLoc = value; }
        }
        public double YLoc
        {
            get { return mYLoc; }
            set { mYLoc = value; }
        }
        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }
        public double Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        //
        // public constructors
        //

        public Roi()
        {
            // Defaults to the whole image.
            mXLoc = 0;
            mYLoc = 0;
            mWidth = 1;
            mHeight = 1;
        }
        public Roi(double xLoc, double yLoc, double width, double height)
        {
            mXLoc = xLoc;
            mYLoc = yLoc;
            mWidth = width;
            mHeight = height;
        }
        public Roi(Roi originalRoi)
        {
            mXLoc = originalRoi.XLoc;
            mYLoc = originalRoi.YLoc;
            mWidth = originalRoi.Width;
            mHeight = originalRoi.Height;
        }
        /// <summary>
        /// rect's float members bind to the float overload below, so these values are also rounded
        /// to 6 decimals.
        /// </summary>
        public Roi(RectangleF rect)
            : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
        }
        /// <summary>
        /// Widening a float to double carries binary noise, so 0.1f becomes 0.10000000149011612;
        /// rounding to 6 decimals removes it, down to the same millionth IsEqual allows.
        /// </summary>
        public Roi(float xLoc, float yLoc, float width, float height)
            : this(Math.Round(xLoc, 6), Math.Round(yLoc, 6), Math.Round(width, 6), Math.Round(height, 6))
        {
        }
        public static Roi CreateNormalizedRoi(double xLoc, double yLoc, double width, double height, double containerWidth, double containerHeight)
        {
            double x = xLoc / containerWidth;
            double y = yLoc / containerHeight;
            double w = width / containerWidth;
            double h = height / containerHeight;
            // Width and height are trimmed so the region ends at the right or bottom edge: x 800
            // and width 400 in a 1000-wide container give x 0.8 and width 0.2. The origin itself
            // is not clamped.
            if (x + w > 1)
                w = 1 - x;
            if (y + h > 1)
                h = 1 - y;
            return new Roi(x, y, w, h);
        }
        override public bool Equals(object obj)
        {
            if (obj == null)
                return (this == null);

            if (this == null)
                return false;

            // Only another Roi can be equal, and the comparison is exact on all four doubles, so
            // values that differ by rounding are unequal here but may still pass IsEqual.
            Roi objAsRoi = obj as Roi;
            if (objAsRoi == null)
                return false;

            return (objAsRoi.XLoc == this.XLoc &&
                    objAsRoi.YLoc == this.YLoc &&
                    objAsRoi.Width == this.Width &&
                    objAsRoi.Height == this.Height);
        }
        /// <summary>
        /// Whether <paramref name="other"/> covers the same region, allowing for rounding (a millionth of a unit a value).
        /// </summary>
        public bool IsEqual(Roi other)
        {
            const double tolerance = 0.000001;
            return other != null &&
                   Math.Abs(other.XLoc - this.XLoc) < tolerance &&
                   Math.Abs(other.YLoc - this.YLoc) < tolerance &&
                   Math.Abs(other.Width - this.Width) < tolerance &&
                   Math.Abs(other.Height - this.Height) < tolerance;
        }
        /// <summary>
        /// Combines the four field hashes as hash*31 plus the next, wrapping on overflow because of
        /// unchecked; it follows the exact comparison in Equals, so instances that are only IsEqual
        /// can hash differently.
        /// </summary>
        override public int GetHashCode()
        {
            unchecked
            {
                int hash = mXLoc.GetHashCode();
                hash = hash * 31 + mYLoc.GetHashCode();
                hash = hash * 31 + mWidth.GetHashCode();
                hash = hash * 31 + mHeight.GetHashCode();
                return hash;
            }
        }
        /// <summary>
        /// Rotates the region in place along with the image it describes; only 90, 180 and 270 are
        /// handled, and any other value leaves it unchanged.
        /// </summary>
        public void Rotate(int degreesCounterclockwise)
        {
            switch (degreesCounterclockwise)
            {
                case 90:
                    // A 90-degree counterclockwise turn maps (x, y) to (y, 1 - x), so the old
                    // right edge becomes the new top and the sides swap: (0.1, 0.2) 0.3 x 0.4
                    // becomes (0.2, 0.6) 0.4 x 0.3.
                    double tempXLoc = mXLoc;
                    mXLoc = mYLoc;
                    mYLoc = 1 - (tempXLoc + mWidth);
                    double tempWidth = mWidth;
                    mWidth = mHeight;
                    mHeight = tempWidth;
                    break;
                case 180:
                    // Mirrors both axes; the size is unchanged.
                    mXLoc = 1 - (mXLoc + mWidth);
                    mYLoc = 1 - (mYLoc + mHeight);
                    break;
                case 270:
                    // Reuses the locals declared in the 90 case, which share the switch block's
                    // scope; a 270 turn maps (x, y) to (1 - y, x).
                    tempXLoc = mXLoc;
                    mXLoc = 1 - (mYLoc + mHeight);
                    mYLoc = tempXLoc;
                    tempWidth = mWidth;
                    mWidth = mHeight;
                    mHeight = tempWidth;
                    break;
 
            }
        }
        override public string ToString()
        {
            // Produces "(x, y) w x h" with current-culture number formatting, the form Parse reads
            // back.
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append(mXLoc.ToString());
            sb.Append(", ");
            sb.Append(mYLoc.ToString());
            sb.Append(") ");
            sb.Append(mWidth.ToString());
            sb.Append(" x ");
            sb.Append(mHeight.ToString());
            return sb.ToString();
        }
        public static Roi Parse(string s)
        {
            // Splitting on single spaces requires exactly four spaces, since extra spaces produce
            // empty words and fail the count check; a null s throws NullReferenceException here,
            // outside the try.
            string[] words = s.Split(' ');
            if (words.Length != 5)
                throw (new Exception("String \"" + s + "\" passed to Roi.Parse is not in the format \"(x, y) w x h\""));
            try
            {
                // Checks the punctuation of the first two words; the fourth word only has to be
                // one character long.
                if (words[0].Length < 3) // "(0,"
                    throw (new Exception());
                if (words[0][0] != '(')
                    throw (new Exception());
                if (words[0][words[0].Length - 1] != ',')
                    throw (new Exception());
                if (words[1].Length < 2) // "1)"
                    throw (new Exception());
                if (words[1][words[1].Length - 1] != ')')
                    throw (new Exception());
                if (words[3].Length != 1) // "x"
                    throw (new Exception());
                // double.Parse uses the current culture, matching ToString, so text written under
                // one culture may not parse under another.
                double xLoc = double.Parse(words[0].Substring(1, words[0].Length - 2));
                double yLoc = double.Parse(words[1].Substring(0, words[1].Length - 1));
                double width = double.Parse(words[2]);
                double height = double.Parse(words[4]);
                return (new Roi(xLoc, yLoc, width, height));
            }
            catch
            {
                // Any failure inside the try, including the bare exceptions above and format
                // errors from double.Parse, surfaces as this one message.
                throw (new Exception("Roi.Parse - Error parsing string \"" + s + "\" -- is it in the format \"(x, y) w x h\"?"));
            }
        }
        /// <summary>
        /// Returns null on any failure, including a null string.
        /// </summary>
        public static Roi TryParse(string s)
        {
            try
            {
                return (Parse(s));
            }
            catch
            {
                return (null);
            }
        }
        public string ToCSVString()
        {
            // The invariant culture keeps the decimal separator a period, so commas can only be
            // field separators.
            return (string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
                mXLoc,
                mYLoc,
                mWidth,
                mHeight));
        }
        public static Roi ParseCSV(string s)
        {
            try
            {
                string[] words = s.Split(',');
                // Every piece is parsed before the count is checked, so a bad number and a wrong
                // count both end in the catch below with the same message.
                double[] values = Array.ConvertAll<string, double>(words, str => double.Parse(str, CultureInfo.InvariantCulture));
                if (values.Length != 4)
                    throw (new Exception("String \"" + s + "\" passed to Roi.ParseCSV is not in the format \"x,y,w,h\""));
                return (new Roi(values[0], values[1], values[2], values[3]));
            }
            catch
            {
                throw (new Exception("Roi.ParseCSV - Error parsing string \"" + s + "\" -- is it in the format \"x,y,w,h\"?"));
            }
        }
        public static Roi TryParseCSV(string s)
        {
            try
            {
                return (ParseCSV(s));
            }
            catch
            {
                return (null);
            }
        }
        /// <summary>
        /// Casting to float loses precision; passing the result back to the RectangleF constructor
        /// rounds it to 6 decimals.
        /// </summary>
        public RectangleF ToRectangleF()
        {
            return (new RectangleF((float)mXLoc, (float)mYLoc, (float)mWidth, (float)Height));
        }
        /// <summary>
        /// Treats the current values as container units; the result is a new, trimmed Roi, and this
        /// one is not changed.
        /// </summary>
        public Roi ToNormalizedRoi(double containerWidth, double containerHeight)
        {
            return (CreateNormalizedRoi(XLoc, YLoc, Width, Height, containerWidth, containerHeight));
        }
        /// <summary>
        /// Returns a new Roi for the given orientation; this instance is never changed.
        /// </summary>
        public Roi ReorientRoi(Orientation orientation)
        {
            Roi reorientedRegion = null;
            // No rotation...current Roi values are correct
            if (orientation == Orientation.R0)
            {
                reorientedRegion = new Roi(this);
            }
            // flip, just reverse effect of rotation
            else if (orientation == Orientation.R180)
            {
                // Moves the origin by the region's size and keeps width and height.
                reorientedRegion = new Roi(this.XLoc + this.Width, this.YLoc + this.Height, this.Width, this.Height);
            }
            else
            {
                // Every orientation other than R0 and R180 swaps width and height about the
                // region's center: (0.2, 0.3) 0.4 x 0.2 has center (0.4, 0.4) and becomes (0.3,
                // 0.2) 0.2 x 0.4.
                double halfWidth = this.Width / 2.0;
                double halfHeight = this.Height / 2.0;

                double centerX = this.XLoc + halfWidth;
                double centerY = this.YLoc + halfHeight;

                reorientedRegion = new Roi(centerX - halfHeight, centerY - halfWidth, this.Height, this.Width);
                // counter-clockwise
                if (orientation == Orientation.Rccw)
                {
                    // For Rccw the origin is then replaced by the original far corner, (0.6, 0.5)
                    // in the example above, keeping the swapped size.
                    reorientedRegion.XLoc = this.XLoc + this.Width;
                    reorientedRegion.YLoc = this.YLoc + this.Height;
                }
            }
            return reorientedRegion;
        }
        /// <summary>
        /// One instance shared by all users, with all four values 0; Equals compares by value, so a
        /// new Roi(0, 0, 0, 0) also equals it.
        /// </summary>
        public static Roi Zero = new Roi(0, 0, 0 , 0);
    }
}
