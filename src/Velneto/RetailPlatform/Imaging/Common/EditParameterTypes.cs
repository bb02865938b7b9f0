using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;

namespace Velneto.RetailPlatform.Imaging.Common
{
    [Serializable]
    public class StringArray : IEditParameter
    {
        private string[] mStrings;

        public StringArray()
        {
            mStrings = new string[0];
        }

        public StringArray(string[] strings)
        {
            if (strings == null || strings.Length == 0)
            {
                mStrings = new string[0];
                return;
            }

            mStrings = new string[strings.Length];
            if (strings.Length > 0)
            {
                Array.Copy(strings, mStrings, strings.Length);
            }
        }

        public string[] Strings { get { return mStrings; } }

        public override string ToString()
        {
            int len = 2;
            for (int i = 0; i < mStrings.Length; ++i)
            {
                if (mStrings[i] == null)
                    len += 4;
                else
                    len = 12 + mStrings.Length;
            }

            var sb = new System.Text.StringBuilder(len);
            sb.Append("{");
            for (int i = 0; i < mStrings.Length; ++i)
            {
                if (i != 0)
                    sb.Append(", ");

                if (mStrings[i] == null)
                    sb.Append("-1,");
                else
                {
                    sb.Append(mStrings[i].Length.ToString());
                    sb.Append(",");
                    sb.Append(mStrings[i]);
                }
            }
            sb.Append("}");
            return sb.ToString();
        }


        #region IEditParameter Members

        public Type DataType { get { return typeof(StringArray); } }

        public string DataTypeDesc { get { return "StringArray"; } }

        public string Format { get { return "{len0,str0,len1,str1,...,lenN,strN}"; } }

        public IEditParameter Parse(string text)
        {
            if (text == null || text.Length < 4)
                return new StringArray();

            var list = new System.Collections.Generic.List<string>();
            int index1 = 1;
            while (text[index1] != '}')
            {
                int index2 = text.IndexOf(',', index1);
                if (index2 < 0)
                    throw new Exception("Error parsing StringArray from: " + text);

                int len = int.Parse(text.Substring(index1, index2 - index1));
                if (len < 0)
                {
                    list.Add(null);
                    index1 = index2 + 1;
                    if (text[index1] == ',')
                        index1++;
                }
                else if (len == 0)
                {
                    list.Add("");
                    index1 = index2 + 1;
                    if (text[index1] == ',')
                        index1++;
                }
                else
                {
                    list.Add(text.Substring(index2 + 1, len));
                    index1 = index2 + 1 + len + 1;
                }
            }

            return new StringArray(list.ToArray());
        }

        #endregion
    }

    [Serializable]
    public class FaceRoi : Roi, IFaceRoi
    {
        public FaceRoi()
        {
        }
    }

    [Serializable]
    public class ColorArray : IEditParameter
    {
        private Color[] mColors;

        public ColorArray()
        {
            mColors = new Color[0];
        }

        public ColorArray(Color[] colors)
        {
            if (colors == null || colors.Length == 0)
            {
                mColors = new Color[0];
                return;
            }

            mColors = new Color[colors.Length];
            if (colors.Length > 0)
            {
                Array.Copy(colors, mColors, colors.Length);
            }
        }

        public ColorArray(string colors)
        {
            if (colors == null || colors.Length == 0)
            {
                mColors = new Color[0];
                return;
            }

            var str_colors = colors.Split(';');
            mColors = new Color[str_colors.Length];
            for (int i = 0; i < mColors.Length; ++i)
            {
                if (str_colors[i] == null || str_colors.Length == 0)
                    mColors[i] = Color.FromArgb(0, 0, 0);
                else
                {
                    string[] rgb = str_colors[i].Split(',');
                    int red = 0, grn = 0, blu = 0;
                    if (rgb.Length > 0)
                    {
                        if (rgb[0] != null && rgb[0].Length > 0)
                        {
                            if (!Char.IsDigit(rgb[0][0]))
                            {
                                if (rgb[0].Length > 1)
                                {
                                    rgb[0] = rgb[0].Substring(1);
                                    red = int.Parse(rgb[0]);
                                }
                            }
                            else
                            {
                                red = int.Parse(rgb[0]);
                            }
                        }
                    }
                    if (rgb.Length > 1 && rgb[1] != null && rgb[1].Length > 0)
                        grn = int.Parse(rgb[1]);
                    if (rgb.Length > 2 && rgb[2] != null && rgb[2].Length > 0)
                    {
                        if (!Char.IsDigit(rgb[2][rgb[2].Length - 1]))
                        {
                            if (rgb[2].Length > 1)
                            {
                                rgb[2] = rgb[2].Substring(0, rgb[2].Length - 1);
                                blu = int.Parse(rgb[2]);
                            }
                        }
                        else
                        {
                            blu = int.Parse(rgb[2]);
                        }
                    }
                    mColors[i] = Color.FromArgb(red, grn, blu);
                }
            }
        }

        public Color[] Colors { get { return mColors; } }

        public override string ToString()
        {
            if (mColors.Length == 0)
                return "";

            // worst case: {255,255,255;...;255,255,255}: 1 bracket + 13 characters * len + 1 bracket
            var sb = new System.Text.StringBuilder(2 + mColors.Length * 13);
            sb.Append("{");
            for (int i = 0; i < mColors.Length; ++i)
            {
                if (i > 0)
                    sb.Append("; ");
                sb.Append(mColors[i].R.ToString());
                sb.Append(",");
                sb.Append(mColors[i].G.ToString());
                sb.Append(",");
                sb.Append(mColors[i].B.ToString());
            }
            sb.Append("}");
            return sb.ToString();
        }

        #region IEditParameter Members

        public Type DataType { get { return typeof(ColorArray); } }

        public string DataTypeDesc { get { return "ColorArray"; } }

        public string Format { get { return "{R0,G0,B0;R1,G1,B1;...}"; } }

        public IEditParameter Parse(string text)
        {
            return new ColorArray(text);
        }

        #endregion
    }

    [Serializable]
    public class NormalizedXYCoord : IEditParameter
    {
        private double mXCoord, mYCoord;

        public double XCoord { get { return mXCoord; } set { mXCoord = value; } }
        public double YCoord { get { return mYCoord; } set { mYCoord = value; } }

        public NormalizedXYCoord()
        {
            mXCoord = 0.0;
            mYCoord = 0.0;
        }

        public NormalizedXYCoord(double x, double y)
        {
            mXCoord = x;
            mYCoord = y;
        }

        #region IEditParameter Members

        public Type DataType { get { return (typeof(NormalizedXYCoord)); } }

        public string DataTypeDesc { get { return "NormalizedXYCoord"; } }

        public string Format { get { return "x,y"; } }

        private static char[] comma = { ',' };
        public IEditParameter Parse(string text)
        {
            var words = text.Split(comma);
            if (words.Length != 2)
                throw new ArgumentException("The text passed to NormalizedXYCoord.Parse is incorrectly formatted.", text);

            var x = double.Parse(words[0], System.Globalization.CultureInfo.InvariantCulture);
            var y = double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            return new NormalizedXYCoord(x, y);
        }
        #endregion

        public override string ToString()
        {
            string rstr = mXCoord.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + mYCoord.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return (rstr);
        }

        public override bool Equals(object obj)
        {
            bool equal = false;
            NormalizedXYCoord nrm = obj as NormalizedXYCoord;
            if (nrm != null)
            {
                equal = mXCoord == nrm.mXCoord && mYCoord == nrm.mYCoord;
            }
            return (equal);

        }

        #region overrides
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// This structure wraps a reference type (Roi) in a value type.  The idea
    /// is to create something that can be passed through the
    /// IColorFlowInterface2.GetParam/SetParam methods and will maintain a single
    /// Roi instance through the Get and Set calls.  It is expected that the
    /// caller will always call the SetRoi method, never instantiate the struct
    /// itself.
    ///
    /// Note that this structure only wraps a Roi reference.  It doesn't protect
    /// the memory pointed to by Roi from being changed by the caller.  Specifically,
    /// this means that if the caller obtains one of these structures then uses the
    /// Roi object to manipulate the Roi parameters then the caller can then just
    /// pass the changed structure back to the client, rather than using
    /// IColorFlowInterface2.SetParam.
    /// </summary>
    [Serializable]
    public struct RoiStruct
    {
        public Roi Roi;

        public RoiStruct(Roi aRoi)
        {
            Roi = aRoi;
        }
    }

    public static class DefaultRoiCalculator
    {
        private const double defaultComparisonTolerance = 0.0000001;

        /// <summary>
        /// Returns roiWidth that either fills the Item (horizontally if the item or roi is wider than tall,
        /// otherwise vertically). The roiX is adjusted to horizontally center the ROI. The roiHeight,
        /// roiWidth, and roiX are adjusted to be horizontally centered if the item or roi is wider than tall,
        /// otherwise they are adjusted to be vertically centered.
        /// </summary>
        /// <param name="itemWidth">Width of the Item to which the Roi will be applied</param>
        /// <param name="itemHeight">Height of the Item to which the Roi will be applied</param>
        /// <param name="defaultAspectRatioOfReturnedRoi">The desired AspectRatio of the Region of Interest that we want returned (width/height).
        /// This value is expected to be non-zero, non-double.NaN</param>
        /// <param name="roiX">Outputs the horizontal offset for the upper left corner of the Roi in the Item</param>
        /// <param name="roiY">Outputs the vertical offset for the upper left corner of the Roi in the Item</param>
        /// <param name="roiWidth">Outputs the horizontal width of the Roi in the Item</param>
        /// <param name="roiHeight">Outputs the vertical height of the Roi in the Item</param>
        /// <param name="canRotateRoi">If the aspect ratio is w:h then setting this to true will use aspect ratio h:w if h
        /// is closer to the item aspect ratio and the item is narrower than it is tall.
        /// Setting this to false means that we will always default to the supplied aspect ratio (the "w:h" in the previous sentence).</param>
        /// <param name="verticalOffsetFactor">Fraction of vertical space that will be above the ROI (if the Roi is wider than the height of
        /// the image (or if the aspect ratio of the desired Roi is > the item aspect ratio) the the ROI will be vertically centeted in the
        /// image and the yOffset will be zero (the space above the ROI will be equal to the space below the ROI). This must have a value in
        /// the range [0,1].</param>
        /// <param name="horizontalOffsetFactor">Fraction of horizontal space that will be to the left of the ROI (if the Roi is taller than the width
        /// of the image (or if the aspect ratio of the desired Roi is < the item aspect ratio) the the ROI will be horizontally centered in the
        /// image and the xOffset will be zero (the space to the left ofthe ROI will be equalt to the space to the right of the ROI). This must have
        /// a value in the range [0,1].</param>
        public static void CalculateDefaultRoi(double itemWidth, double itemHeight,
            double defaultAspectRatioOfReturnedRoi,
            out double roiX, out double roiY, out double roiWidth, out double roiHeight,
            bool canRotateRoi = true, double verticalOffsetFactor = 0.2, double horizontalOffsetFactor = 0.5)
        {
            roiX = roiY = roiWidth = roiHeight = 0.0;
            if (itemWidth > 0.0 && itemHeight > 0.0 && defaultAspectRatioOfReturnedRoi != 0.0 && !Double.IsNaN(defaultAspectRatioOfReturnedRoi))
            {
                double roiAR = Math.Abs(defaultAspectRatioOfReturnedRoi);
                double itemAR = itemWidth/itemHeight;
                if (canRotateRoi)
                {
                    if ((itemAR > 1.0 && roiAR < 1.0) || (itemAR < 1.0 && roiAR > 1.0))
                        roiAR = 1.0/roiAR;
                }
                roiWidth = itemWidth;
                roiHeight = roiWidth/roiAR;
                if (roiHeight > itemHeight)
                {
                    roiHeight = itemHeight;
                    roiWidth = roiHeight*roiAR;
                }
                horizontalOffsetFactor = Math.Min(1.0, Math.Max(0.0, horizontalOffsetFactor));
                verticalOffsetFactor = Math.Min(1.0, Math.Max(0.0, verticalOffsetFactor));
                    
                roiX = (itemWidth - roiWidth) * horizontalOffsetFactor;
                roiY = (itemHeight - roiHeight) * verticalOffsetFactor;
            }
        }

        public static bool RoiAtMaxCrop(double roiWidth, double roiHeight, double comparisonTolerance = defaultComparisonTolerance)
        {
            roiWidth = Math.Min(1.0, roiWidth);
            roiHeight = Math.Min(1.0, roiHeight);
            bool retVal = Math.Abs(1 - roiWidth) < comparisonTolerance || Math.Abs(1 - roiHeight) < comparisonTolerance;
            return (retVal);
        }


        /// <summary>
        /// Change an ROI's width and height to have the desired width and height (i.e. change the ROI to have a
        /// different shape (aspect ratio) by expanding or contracting it). The ROI's area (its width multiplied by
        /// its height) is not significantly changed (the new ROI area is the same to within a tolerance of
        /// comparisonTolerance).
        /// Returns false if the initial ROI already satisfies the desired aspect ratio (the value of comparisionTolerance
        /// defines satisfaction) and no change was made to the ROI, returns true if the ROI has been changed.
        /// If the ROI did not have already a correct ROI shape then the center of the ROI will remain at the same item
        /// coordinates before and after the change is made.
        /// The newly returned ROI's specifications may be limited by the size of the item
        /// The new ROI is limited to be confined to the frame of the item. This may be achieved by a combination of
        /// limiting the size of the new ROI and moving it within the item's bounds.
        /// </summary>
        /// <param name="itemWidth">Width of the Item to which the ROI will be applied</param>
        /// <param name="itemHeight">Height of the Item to which the ROI will be applied</param>
        /// <param name="initialRoi">Region of Interest that we want to change.</param>
        /// <param name="desiredRoiAspectRatio">The desired AspectRatio of the Roi.
        /// This value is expected to be non-zero, non-double.NaN</param>
        /// <param name="newRoi">Outputs the new Roi that has the desired shape (aspect ratio)</param>
        /// <param name="preserveMaxCrop">When this value is true and the initial ROI is at max crop, the new ROI is the
        /// default ROI for the desired aspect ratio, so max crop is preserved. Otherwise the area of the initial ROI is kept
        /// as far as the desired ROI can be contained in the item frame.
        /// </param>
        /// <param name="comparisonTolerance">When first determining whether or not we want to change the ROI we
        /// compare the required change to the difference supplied by this tolerance. If the required change is smaller than
        /// the tolerance then we don't bother changing the Roi.</param>
        public static bool ChangeCropAspectRatio(double itemWidth, double itemHeight,
            System.Windows.Rect initialRoi, double desiredRoiAspectRatio, out System.Windows.Rect newRoi,
            bool preserveMaxCrop = false, double comparisonTolerance = defaultComparisonTolerance)
        {
            newRoi = initialRoi;    // default answer
            bool changeMade = false;
            const double horizCenter = 0.5;
            const double vertCenter = 0.5;
            var initialRoiAtMaxCrop = RoiAtMaxCrop(initialRoi.Width, initialRoi.Height, comparisonTolerance);
            var initialRoiWidth = itemWidth*initialRoi.Width;
            var initialRoiHeight = itemHeight*initialRoi.Height;
            var initialRoiAspectRatio = initialRoiWidth/initialRoiHeight;
            if (Math.Abs(desiredRoiAspectRatio - initialRoiAspectRatio) > comparisonTolerance)
            {
                changeMade = true;
                if (preserveMaxCrop && initialRoiAtMaxCrop != false)
                {
                    double roiX, roiY, roiWidth, roiHeight;
                    CalculateDefaultRoi(itemWidth, itemHeight, desiredRoiAspectRatio,
                        out roiX, out roiY, out roiWidth, out roiHeight, canRotateRoi: false);
                    newRoi = new Rect(roiX/itemWidth, roiY/itemHeight, roiWidth/itemWidth,
                        roiHeight/itemHeight);
                }
                else
                {
                    var roiArea = initialRoiWidth*initialRoiHeight;
                    // desiredAspectRatio is defined as width/height so width = sqrt(width*height * width/height) = sqrt(area*AR)
                    // and height = width/AR
                    double limitedWidth = Math.Sqrt(roiArea*desiredRoiAspectRatio);
                    double limitedHeight = limitedWidth/desiredRoiAspectRatio;
                    limitedWidth = Math.Min(limitedWidth, itemWidth);
                    limitedHeight = Math.Min(limitedHeight, itemHeight);
                    
                    // now evaluate the ROI we would have gotten if we had set the new item width/height to the limited values
                    double computedRoiX, computedRoiY, computedRoiWidth, computedRoiHeight;
                    CalculateDefaultRoi(limitedWidth, limitedHeight, desiredRoiAspectRatio,
                        out computedRoiX, out computedRoiY, out computedRoiWidth, out computedRoiHeight, canRotateRoi: false,
                        verticalOffsetFactor: vertCenter, horizontalOffsetFactor: horizCenter);

                    newRoi = new Rect(computedRoiX/itemWidth, computedRoiY/itemHeight, computedRoiWidth/itemWidth,
                        computedRoiHeight/itemHeight);
                    double origCenterX = initialRoi.X + initialRoi.Width/2;
                    double origCenterY = initialRoi.Y + initialRoi.Height/2;
                    newRoi = new Rect(origCenterX - newRoi.Width/2, origCenterY - newRoi.Height/2, computedRoiWidth/itemWidth,
                        computedRoiHeight/itemHeight);
                    // if we stretched the coordinates off the item then move them back on the item
                    if (newRoi.X < 0.0)
                        newRoi = new Rect(0.0, newRoi.Y, newRoi.Width, newRoi.Height);
                    if (newRoi.Y < 0.0)
                        newRoi = new Rect(newRoi.X, 0.0, newRoi.Width, newRoi.Height);
                    if (newRoi.X + newRoi.Width > 1.0)
                        newRoi = new Rect(1.0 - newRoi.Width, newRoi.Y, newRoi.Width, newRoi.Height);
                    if (newRoi.Y + newRoi.Height > 1.0)
                        newRoi = new Rect(newRoi.X, 1.0 - newRoi.Height, newRoi.Width, newRoi.Height);
                }
            }
            return (changeMade);
        }
    }

    /// <summary>
    /// Supports generic editing of Item Processing parameters.
    /// Client can query the PlugIn for a list of EditParameterDescriptions, then use them in a GUI.
    /// 1.  Label GUI properties with name fields.
    /// 2.  Create the appropriate GUI property for the type field (check, text, integer spinner, double spinner).
    /// 3.  Make the property readonly if the ReadOnly flag is set.
    /// 4.  If CanIncrementAndDecrement flag is set, then add optional +/- spin buttons
    ///     to the GUI.  Use whatever means is most appropriate to indicate that the property
    ///     value may be incremented or decremented.
    /// </summary>
    public class EditParameterDescription
    {
        private string mName;
        private Type mType;
        private bool mReadonly;
        private bool mCanIncrementDecrement;

        public EditParameterDescription(string name, Type dtype)
            : this(name, dtype, false)
        {
        }

        public EditParameterDescription(string name, Type dtype, bool rdonly)
        {
            mName = name;
            mType = dtype;
            mReadonly = rdonly;
            mCanIncrementDecrement = false;
        }

        public EditParameterDescription(string name, Type dtype, bool rdonly, bool incrdecr)
        {
            mName = name;
            mType = dtype;
            mReadonly = rdonly;
            mCanIncrementDecrement = incrdecr;
        }

        public string Name { get { return mName; } }
        public Type DataType { get { return mType; } }
        public bool ReadOnly { get { return mReadonly; } }
        public bool CanIncrementAndDecrement { get { return mCanIncrementDecrement; } }
    }
}
