// Stand-in for the maker's auto page layout control (Velneto.RetailPlatform.AutoPageLayout.PageLayout), which lays the
// pictures of an automatic collage out on a page: the images go in rows, each image keeping its aspect ratio and the
// rows filling the page's width; the row count that covers most of the page wins, the layout is centred on the page and
// each image shrinks by the scale factor inside its place. The methods answer 0 on success, as the control does.
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.AutoPageLayout
{
    public class PageLayout
    {
        private int[] _widths = new int[0];
        private int[] _heights = new int[0];
        private int[][] _locations = new int[0][];
        private float _scaleFactor = 1f;
        private int _pageWidth;
        private int _pageHeight;

        /// <summary>Starts a layout of that many images.</summary>
        public int Initialize(int numImages)
        {
            if (numImages <= 0)
                return -1;
            _widths = new int[numImages];
            _heights = new int[numImages];
            _locations = new int[numImages][];
            return 0;
        }

        /// <summary>The share (0..1] of its place that each image takes, the rest being space around it.</summary>
        public int SetImageScaleFactor(float factor)
        {
            if (factor <= 0f || factor > 1f)
                return -1;
            _scaleFactor = factor;
            return 0;
        }

        public int SetPageDimension(int width, int height)
        {
            if (width <= 0 || height <= 0)
                return -1;
            _pageWidth = width;
            _pageHeight = height;
            return 0;
        }

        /// <summary>The size of image i (only its aspect ratio counts).</summary>
        public int SetImageDimension(int index, int width, int height)
        {
            if (index < 0 || index >= _widths.Length || width <= 0 || height <= 0)
                return -1;
            _widths[index] = width;
            _heights[index] = height;
            return 0;
        }

        public int CalculateImageLayout()
        {
            int count = _widths.Length;
            if (count == 0 || _pageWidth <= 0 || _pageHeight <= 0)
                return -1;
            for (int i = 0; i < count; i++)
            {
                if (_widths[i] <= 0)
                    return -1;
            }

            double bestCovered = -1;
            for (int rows = 1; rows <= count; rows++)
            {
                // the images in order, as evenly over the rows as they go; a row is as high as fills the page's width
                double[] rowHeights = new double[rows];
                int[] rowOf = new int[count];
                double totalHeight = 0;
                int next = 0;
                for (int r = 0; r < rows; r++)
                {
                    int inRow = (count - next) / (rows - r);
                    double aspects = 0;
                    for (int i = next; i < next + inRow; i++)
                    {
                        aspects += (double)_widths[i] / _heights[i];
                        rowOf[i] = r;
                    }
                    rowHeights[r] = _pageWidth / aspects;
                    totalHeight += rowHeights[r];
                    next += inRow;
                }

                double scale = Math.Min(1.0, _pageHeight / totalHeight);
                double covered = 0;
                for (int i = 0; i < count; i++)
                {
                    double h = rowHeights[rowOf[i]] * scale;
                    covered += h * h * _widths[i] / _heights[i];
                }
                if (covered <= bestCovered)
                    continue;
                bestCovered = covered;

                double y = (_pageHeight - totalHeight * scale) / 2;
                int first = 0;
                for (int r = 0; r < rows; r++)
                {
                    double h = rowHeights[r] * scale;
                    double rowWidth = 0;
                    int last = first;
                    while (last < count && rowOf[last] == r)
                    {
                        rowWidth += h * _widths[last] / _heights[last];
                        last++;
                    }
                    double x = (_pageWidth - rowWidth) / 2;
                    for (int i = first; i < last; i++)
                    {
                        double w = h * _widths[i] / _heights[i];
                        double shrunkWidth = w * _scaleFactor;
                        double shrunkHeight = h * _scaleFactor;
                        _locations[i] = new int[]
                        {
                            (int)Math.Round(x + (w - shrunkWidth) / 2), (int)Math.Round(y + (h - shrunkHeight) / 2),
                            (int)Math.Round(shrunkWidth), (int)Math.Round(shrunkHeight)
                        };
                        x += w;
                    }
                    y += h;
                    first = last;
                }
            }
            return 0;
        }

        /// <summary>Where image i goes once calculated: "x y width height" in the page's units ("" before).</summary>
        public string GetImageLocation(int index)
        {
            if (index < 0 || index >= _locations.Length || _locations[index] == null)
                return "";
            int[] l = _locations[index];
            return l[0] + " " + l[1] + " " + l[2] + " " + l[3];
        }
    }
}
