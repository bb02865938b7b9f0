/*
 * Lays out a month calendar inside a rectangle and returns rectangles for single day cells. When
 * metadata is given, every size is derived from the grid's height and width and the metadata's
 * percentages; without it, all sizes stay zero. The per-cell methods turn a cell index into a
 * column and a row. They then add the title and weekday header bands above the rows and shift the
 * result by the grid's own location.
 */
using System;

using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class CalendarGrid
    {
        public Roi GridRoi { get; private set; }

        public double LineThickness { get; private set; }
        public double XSpacing { get; private set; }
        public double YSpacing { get; private set; }

        public double TitleHeight { get; private set; }
        public double TitleTextHeight { get; private set; }
        public double TitleTextWidth { get; private set; }

        public double DaysOfWeekHeaderHeight { get; private set; }
        public double DaysOfWeekHeaderTextHeight { get; private set; }
        public double DaysOfWeekHeaderTextWidth { get; private set; }

        public double DateTextWidth { get; private set; }
        public double DateTextHeight { get; private set; }

        public double DateWidth { get; private set; }
        public double DateHeight { get; private set; }
        public double DateCellWidth { get; private set; }
        public double DateCellHeight { get; private set; }
        public double DateRegionWidth { get; private set; }
        public double DateRegionHeight { get; private set; }

        /// <summary>
        /// A null gridMetadata leaves both Accepts flags false and skips the size calculation.
        /// </summary>
        public CalendarGrid(Roi gridRoi, CalendarGridMetadata gridMetadata)
        {
            GridRoi = gridRoi;
            AcceptsUserImages = false;
            AcceptsUserText = false;
            if (gridMetadata != null)
            {
                AcceptsUserImages = gridMetadata.AcceptsUserImages;
                AcceptsUserText = gridMetadata.AcceptsUserText;
                CalculateOffsets(gridMetadata);
            }
        }

        private void CalculateOffsets(CalendarGridMetadata gmd)
        {
            // Pixels divided by dots per inch, so 30 pixels at 300 dpi gives 0.1; no gridlines or
            // a zero Dpi gives 0 and avoids dividing by zero.
            if (gmd.Gridlines && gmd.Dpi > 0)
            {
                LineThickness = ((double)gmd.GridLineThicknessInPixels / (double)gmd.Dpi);
            }
            else
            {
                LineThickness = 0;
            }

            // One line thickness is removed before splitting, so a 7.1 by 5.1 grid with 0.1 lines
            // leaves 7.0 by 5.0 to divide.
            double hgt = GridRoi.Height - LineThickness;
            double wid = GridRoi.Width - LineThickness;
            TitleHeight = hgt * gmd.TitleHeightPercent;
            DaysOfWeekHeaderHeight = hgt * gmd.DaysOfWeekHeaderHeightPercent;
            YSpacing = hgt * gmd.YSpacingPercent;

            TitleTextHeight = TitleHeight - (2 * YSpacing) - LineThickness;
            DaysOfWeekHeaderTextHeight = DaysOfWeekHeaderHeight - (2 * YSpacing) - LineThickness;

            int totalWeeksInMonth = 5;
            double totalHeaderHeight = hgt - TitleHeight - DaysOfWeekHeaderHeight;
            // The height under the title and header is split into five equal rows; with a 10%
            // title and a 10% header of 5.0, 4.0 remains and each row is 0.8.
            DateHeight = totalHeaderHeight / totalWeeksInMonth;
            DateRegionHeight = DateHeight - LineThickness;
            DateCellHeight = DateHeight - (2 * YSpacing) - LineThickness;
            // Line thickness is subtracted after scaling by the percentage here, but before
            // scaling in DateTextWidth.
            DateTextHeight = ((DateHeight - (2 * YSpacing)) * gmd.DateTextHeightPercent) - LineThickness;

            XSpacing = wid * gmd.XSpacingPercent;
            int totalDaysInWeek = 7;
            // Seven equal columns: 7.0 gives DateWidth 1.0 and DateRegionWidth 0.9.
            DateWidth = wid / totalDaysInWeek;
            DateRegionWidth = DateWidth - LineThickness;
            DateCellWidth = DateWidth - (2 * XSpacing) - LineThickness;
            DateTextWidth = ((DateWidth - (2 * XSpacing) - LineThickness) * gmd.DateTextWidthPercent);

            TitleTextWidth = wid - (2 * XSpacing) - LineThickness;
            DaysOfWeekHeaderTextWidth = DateWidth - (2 * XSpacing) - LineThickness;
        }

        public bool AcceptsUserImages { get; private set; }
        public bool AcceptsUserText { get; private set; }

        /// <summary>
        /// Cell 9 falls in column 2, row 1: x = 2*1.0 + 0.1 = 2.1 and y = 0.5 + 0.5 + 0.8 + 0.1 =
        /// 1.9, before GridRoi's location is added.
        /// </summary>
        public Roi DateRegionForCell(int cellIndex)
        {
            double x = DayInWeek(cellIndex) * DateWidth;
            x += LineThickness;
            double y = TitleHeight + DaysOfWeekHeaderHeight + (WeekRow(cellIndex) * DateHeight);
            y += LineThickness;
            double w = DateRegionWidth;
            double h = DateRegionHeight;
            return new Roi(x + GridRoi.XLoc, y + GridRoi.YLoc, w, h);
        }

        /// <summary>
        /// Inset from the cell's corner by XSpacing and YSpacing past the line.
        /// </summary>
        public Roi DateContentRegionForCell(int cellIndex)
        {
            double x = (DayInWeek(cellIndex) * DateWidth) + XSpacing;
            x += LineThickness;
            double y = TitleHeight + DaysOfWeekHeaderHeight;
            y += (WeekRow(cellIndex) * DateHeight) + YSpacing;
            y += LineThickness;

            return new Roi(x + GridRoi.XLoc, y + GridRoi.YLoc, DateCellWidth, DateCellHeight);
        }

        /// <summary>
        /// Same origin as DateContentRegionForCell; only the size differs.
        /// </summary>
        public Roi DateTextRegionForCell(int cellIndex)
        {
            double x = (DayInWeek(cellIndex) * DateWidth) + XSpacing;
            x += LineThickness;
            double y = TitleHeight + DaysOfWeekHeaderHeight;
            y += (WeekRow(cellIndex) * DateHeight) + YSpacing;
            y += LineThickness;

            return new Roi(x + GridRoi.XLoc, y + GridRoi.YLoc, DateTextWidth, DateTextHeight);
        }

        /// <summary>
        /// Grows the date region by half a line on every side, so its edges sit on the gridline
        /// centres.
        /// </summary>
        public Roi ContentRegionForCell(int cellIndex)
        {
            Roi region = DateRegionForCell(cellIndex);
            region.XLoc -= (LineThickness * 0.5);
            region.YLoc -= (LineThickness * 0.5);
            region.Width += LineThickness;
            region.Height += LineThickness;
            return region;
        }

        /// <summary>
        /// Shrinks the date region by half a line on every side, away from the gridlines.
        /// </summary>
        public Roi TextRegionForCell(int cellIndex)
        {
            Roi region = DateRegionForCell(cellIndex);
            region.XLoc += (LineThickness * 0.5);
            region.YLoc += (LineThickness * 0.5);
            region.Width -= LineThickness;
            region.Height -= LineThickness;
            return region;
        }

        private int DayInWeek(int gridOffset)
        {
            // 0 based day offset for week starting on "SUN", etc
            return gridOffset % 7;
        }

        private int WeekRow(int gridOffset)
        {
            return gridOffset / 7;
        }
    }
}
