/*
 * Adds a year, a month and a calendar grid cell index to a hole descriptor and carries them into
 * and out of the ROX order form. Default crop is on from construction. Conversion builds the base
 * descriptor first and then stamps the three values on it. Loading takes each value only when the
 * ROX object marks it as specified, and then hands the rest to the base.
 */
using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Summary description for CalendarGridCellHoleDescriptor.
	/// </summary>
	[Serializable]
	public class CalendarGridCellHoleDescriptor : HoleDescriptor, ICalendarGridCellHoleDescriptor
	{
		public int Year { get; private set; }
		public int Month { get; private set; }
		public int CellIndex { get; private set; }

		public CalendarGridCellHoleDescriptor(HoleTypeEnum holeType, Roi inputNonNormalizedRoi, int year, int month, int cellIndex) : 
			base(holeType, inputNonNormalizedRoi)
		{
			// Set after the base constructor has run, so this value holds whatever the base set
			// up.
			this.EnableDefaultCrop = true;
			this.Year = year;
			this.Month = month;
			this.CellIndex = cellIndex;
		}

		public override object  ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// The "as" cast gives null when the base result is not a ROX.HoleDescriptor, and this
			// method then returns null with no calendar fields set.
			ROX.HoleDescriptor desc = base.ConvertToROXObject(order, relatedObj, sessionData, check, out err) as ROX.HoleDescriptor;

			if (desc != null)
			{
				// Each value is paired with its Specified flag set to true, so LoadFromROXObject
				// below reads all three back.
				desc.Year = this.Year;
				desc.YearSpecified = true;
				desc.Month = this.Month;
				desc.MonthSpecified = true;
				desc.CellIndex = this.CellIndex;
				desc.CellIndexSpecified = true;
			}

			return desc;
		}

		public override void  LoadFromROXObject(ROX.HoleDescriptor obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			// An unspecified field keeps its current value, which is the one from the constructor,
			// instead of falling back to zero.
			if (obj.YearSpecified)
			{
				this.Year = obj.Year;
			}

			if (obj.MonthSpecified)
			{
				this.Month = obj.Month;
			}

			if (obj.CellIndexSpecified)
			{
				this.CellIndex = obj.CellIndex;
			}

			// The calendar fields are read before the base load runs.
			base.LoadFromROXObject(obj, order, sessionData, tracker);
		}
	}
}
