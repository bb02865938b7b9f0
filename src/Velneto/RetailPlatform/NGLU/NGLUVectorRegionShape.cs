using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SharpVectors.Dom.Svg;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// The shape of an NGLU vector region: the SVG element (ellipse, rect, path, circle, polyline, polygon) of an SVG layout
    /// template that gives the region its place, the kind of the shape, and the graphic shapes that go with it.
    /// </summary>
    public partial class NGLUVectorRegion
    {
        [NonSerialized]
        private SvgElement _SvgElement;
        private SvgShapeType _SvgShapeType;
        [NonSerialized]
        private List<SvgElement> _SvgGraphicShapes;

        /// <summary>The SVG element of the region's shape</summary>
        public SvgElement SvgElement
        {
            get { return _SvgElement; }
            set { _SvgElement = value; }
        }

        // shape type = path
        public bool SetSvgScale(SvgPathElement svgPathElement, double scale)
        {
            return RewritePath(svgPathElement, (value, axis) => axis == PathAxis.Flag ? value : value * scale, true);
        }

        // shape type = path
        public bool ShiftSvgElement(SvgPathElement svgPathElement, double xShift, double yShift)
        {
            return RewritePath(svgPathElement, (value, axis) => axis == PathAxis.X ? value + xShift : axis == PathAxis.Y ? value + yShift : value, false);
        }

        private enum PathAxis { X, Y, Length, Flag }

        /// <summary>
        /// Rewrites the numbers of the path's "d" text: an absolute command's coordinates are X/Y, a relative command's
        /// are lengths (a shift leaves them, a scale scales them), an arc's rotation and flags stay.
        /// </summary>
        private static bool RewritePath(SvgPathElement path, Func<double, PathAxis, double> rewrite, bool scaleRelative)
        {
            if (null == path)
            {
                return false;
            }
            StringBuilder result = new StringBuilder();
            char command = 'M';
            int index = 0;
            bool first = true;
            foreach (Match token in Regex.Matches(path.GetAttribute("d") ?? "", @"[A-Za-z]|[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?"))
            {
                if (char.IsLetter(token.Value[0]))
                {
                    command = token.Value[0];
                    index = 0;
                    result.Append(command);
                    continue;
                }
                double value = double.Parse(token.Value, CultureInfo.InvariantCulture);
                bool absolute = char.IsUpper(command) || (first && 'm' == command && index < 2);
                char upper = char.ToUpperInvariant(command);
                PathAxis axis;
                if ('A' == upper)
                {
                    int position = index % 7;
                    axis = position >= 2 && position <= 4 ? PathAxis.Flag : position < 2 ? PathAxis.Length : (position == 5 ? PathAxis.X : PathAxis.Y);
                }
                else if ('H' == upper)
                {
                    axis = PathAxis.X;
                }
                else if ('V' == upper)
                {
                    axis = PathAxis.Y;
                }
                else
                {
                    axis = 0 == index % 2 ? PathAxis.X : PathAxis.Y;
                }
                if (!absolute && axis != PathAxis.Flag)
                {
                    axis = PathAxis.Length;
                }
                double rewritten = (PathAxis.Length == axis && !scaleRelative) ? value : rewrite(value, axis);
                result.Append(' ').Append(rewritten.ToString("R", CultureInfo.InvariantCulture));
                index++;
                first = first && !(index >= 2);
            }
            path.SetAttribute("d", result.ToString());
            return true;
        }
    }
}
