using System;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// The text edit of a picture (EditNames.TextName): the pieces of text written on it, kept as the text container
    /// edit keeps them, each inside its region of interest less the margins the composition screens set (fractions of
    /// the picture). It previews a caption on a bitmap and predicts where the caption goes.
    /// </summary>
    [Serializable]
    [CLSCompliantAttribute(false)]
    public class TextHelper : TextContainerHelper, IInitFromCTSTextHole
    {
        /// <summary>Writing true keeps only the last piece of text (the one the screen edits) and drops the others.</summary>
        public static readonly string parmKeepLastPOT = "KeepLastPOT";

        // The add text screen's caption size (TextConfig's Text Sizes): its index and the last one; the caption is drawn
        // at that size, a fraction of the picture's longer side. The first size, font and colour are index 0.
        private int mSizeIndex;
        private int mMaxSizeIndex;
        private TextCharacteristicData mSizes = new TextCharacteristicData();

        public TextHelper()
            : base(EditNames.TextName)
        {
            mSizeIndex = mSizes.DefaultSizeIndex;
            mMaxSizeIndex = mSizes.NumberOfSizes - 1;
        }

        protected override double TextSize
        {
            get { return mSizes.TextSize(mSizeIndex); }
        }

        public double MarginSizeLeft { get; set; }
        public double MarginSizeTop { get; set; }
        public double MarginSizeRight { get; set; }
        public double MarginSizeBottom { get; set; }

        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == ParameterNames.CurrentSizeIndex)
                return mSizeIndex;
            if (parmName == ParameterNames.MinSizeIndex || parmName == ParameterNames.MinFontIndex || parmName == ParameterNames.MinColorIndex)
                return 0;
            if (parmName == ParameterNames.MaxSizeIndex)
                return mMaxSizeIndex;
            return base.ReadNamedIntParameter(parmName);
        }

        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (parmName == ParameterNames.CurrentSizeIndex)
                mSizeIndex = Math.Max(0, Math.Min(mMaxSizeIndex, parmValue));
            else
                base.WriteNamedIntParameter(parmName, parmValue);
        }

        public override void IncrementParameter(string parmName)
        {
            if (parmName == ParameterNames.CurrentSizeIndex)
                WriteNamedIntParameter(parmName, mSizeIndex + 1);
            else
                base.IncrementParameter(parmName);
        }

        public override void DecrementParameter(string parmName)
        {
            if (parmName == ParameterNames.CurrentSizeIndex)
                WriteNamedIntParameter(parmName, mSizeIndex - 1);
            else
                base.DecrementParameter(parmName);
        }

        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == parmKeepLastPOT)
                return false;
            return base.ReadNamedBoolParameter(parmName);
        }

        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            if (parmName == ParameterNames.UseLastOp)
            {
                // the add text screen's start: false begins a new piece of text, true goes on with the last one
                if (!parmValue || Count == 0)
                    AddPOT();
                else
                    CurrPOTIndex = Count - 1;
                return;
            }
            if (parmName == parmKeepLastPOT)
            {
                if (parmValue)
                {
                    while (Count > 1)
                    {
                        CurrPOTIndex = 0;
                        RemovePOT();
                    }
                }
                return;
            }
            base.WriteNamedBoolParameter(parmName, parmValue);
        }

        /// <summary>
        /// The current piece of text takes the place of text hole <paramref name="index"/> of the CTS file
        /// <paramref name="filename"/> (its region, as fractions of the canvas).
        /// </summary>
        public void SetCtsTextHoleReference(string filename, int index)
        {
            var definition = new ProductDefinitions.ProductDefinitions.ProductDefinition("", filename);
            double width = definition.CanvasWidth, height = definition.CanvasHeight;
            if (width <= 0 || height <= 0)
                throw new ArgumentException("TextHelper.SetCtsTextHoleReference: \"" + filename + "\" has no canvas", "filename");
            if (Count == 0)
                AddPOT();
            RegionOfInterest = new Roi(definition.GetTextHoleXLocation(index) / width, definition.GetTextHoleYLocation(index) / height,
                definition.GetTextHoleCompositionWidth(index) / width, definition.GetTextHoleCompositionHeight(index) / height);
        }

        /// <summary>
        /// Draws <paramref name="text"/> on <paramref name="bitmap"/> as the current piece of text would show it: its font,
        /// color and size, placed by its justification in the region inside the margins.
        /// </summary>
        public void PreviewString(string text, Bitmap bitmap)
        {
            if (string.IsNullOrEmpty(text) || bitmap == null)
                return;
            double xLoc, yLoc, minX, minY, maxX, maxY;
            using (Font font = FitFont(text, bitmap.Width, bitmap.Height, out xLoc, out yLoc, out minX, out minY, out maxX, out maxY))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(TextColor))
            using (StringFormat format = Format())
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                SizeF size = g.MeasureString(text, font, PointF.Empty, format);
                g.DrawString(text, font, brush, new RectangleF((float)xLoc, (float)yLoc, size.Width, size.Height), format);
            }
        }

        /// <summary>
        /// Where <paramref name="caption"/> goes on a picture of <paramref name="width"/> by <paramref name="height"/> pixels: the
        /// top left corner of its box (<paramref name="xLoc"/>, <paramref name="yLoc"/>) and the range that corner may move in
        /// without the box leaving the region inside the margins.
        /// </summary>
        public void PredictCoordinates(string caption, double width, double height, out double xLoc, out double yLoc,
            out double minX, out double minY, out double maxX, out double maxY)
        {
            using (FitFont(caption ?? "", width, height, out xLoc, out yLoc, out minX, out minY, out maxX, out maxY))
            {
            }
        }

        private StringFormat Format()
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = Justification == TextJustification.Right ? StringAlignment.Far
                : Justification == TextJustification.Center ? StringAlignment.Center : StringAlignment.Near;
            return format;
        }

        /// <summary>The font of the current piece of text at its size on a picture of <paramref name="width"/> by <paramref name="height"/>.</summary>
        private Font FitFont(string text, double width, double height, out double xLoc, out double yLoc,
            out double minX, out double minY, out double maxX, out double maxY)
        {
            Roi roi = RegionOfInterest;
            double left = (roi.XLoc + MarginSizeLeft * roi.Width) * width;
            double top = (roi.YLoc + MarginSizeTop * roi.Height) * height;
            double right = (roi.XLoc + (1.0 - MarginSizeRight) * roi.Width) * width;
            double bottom = (roi.YLoc + (1.0 - MarginSizeBottom) * roi.Height) * height;

            Font font;
            SizeF size;
            using (Bitmap probe = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(probe))
            using (StringFormat format = Format())
            {
                font = NewFont((float)Math.Max(1.0, TextSize * Math.Max(width, height)));
                size = g.MeasureString(text.Length == 0 ? " " : text, font, PointF.Empty, format);
            }

            minX = left;
            minY = top;
            maxX = Math.Max(left, right - size.Width);
            maxY = Math.Max(top, bottom - size.Height);
            xLoc = Justification == TextJustification.Right ? maxX
                : Justification == TextJustification.Center ? left + (maxX - left) / 2 : left;
            yLoc = top + (maxY - top) / 2;
            return font;
        }

        private Font NewFont(float pixels)
        {
            try
            {
                return new Font(FontName ?? FontFamily.GenericSansSerif.Name, pixels, GraphicsUnit.Pixel);
            }
            catch (ArgumentException)
            {
                return new Font(FontFamily.GenericSansSerif, pixels, GraphicsUnit.Pixel);
            }
        }

        /// <summary>An image of the current piece of text, <paramref name="bitmapWidth"/> pixels wide.</summary>
        public Bitmap GenerateImageOfText(int bitmapWidth)
        {
            return GenerateImageOfText(CurrPOTIndex, bitmapWidth);
        }

        /// <summary>
        /// An image of the current piece of text, <paramref name="bitmapWidth"/> pixels wide; with
        /// <paramref name="excludeLastPieceOfText"/> the piece added last is left out (no image when it is the only one).
        /// </summary>
        public Bitmap GenerateImageOfText(int bitmapWidth, bool excludeLastPieceOfText)
        {
            int index = CurrPOTIndex;
            if (excludeLastPieceOfText && index == Count - 1)
                index--;
            return (index < 0 || index >= Count) ? null : GenerateImageOfText(index, bitmapWidth);
        }

        /// <summary>
        /// The color of a parameter value "r,g,b" (0-255 each, optionally bracketed).
        /// </summary>
        public static Color ColorFromString(string val)
        {
            try
            {
                string[] rgb = val.Trim().TrimStart('(', '[', '{').TrimEnd(')', ']', '}').Split(',');
                if (rgb.Length != 3)
                    throw new Exception("TextHelper.ColorFromString -- Number of comma-separated values does not equal 3");
                return Color.FromArgb(int.Parse(rgb[0].Trim()), int.Parse(rgb[1].Trim()), int.Parse(rgb[2].Trim()));
            }
            catch (Exception e)
            {
                throw new Exception("TextHelper.ColorFromString could not parse \"" + val + "\" into a Color", e);
            }
        }
    }
}
