using Velneto.RetailPlatform.BusinessObjects;
using System;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
	/// <summary>
	/// Specifies the margin configured for a device
	/// </summary>
	[Serializable]
	public class DestinationDeviceMargin
	{
		#region Properties
		/// <summary>
		/// Top
		/// </summary>
		public double Top { get; internal set; }
		/// <summary>
		/// Left
		/// </summary>
		public double Left { get; internal set; }
		/// <summary>
		/// Bottom
		/// </summary>
		public double Bottom { get; internal set; }
		/// <summary>
		/// Specifies the right margin for the page
		/// </summary>
		public double Right { get; internal set; }
		#endregion Properties

		/// <summary>
		/// Constructor
		/// </summary>
		public DestinationDeviceMargin()
			: base()
		{
			Top = Bottom = Left = Right = 0;
		}

		/// <summary>
		/// This function will load the margin information based on the App Style and OutputDevice
		/// </summary>
		/// <param name="productIdentifier">product Identifier</param>
		/// <param name="destination">destination</param>
		/// <param name="boFactory">This is the BOFactory object from the CustomerOrder</param>
		/// <returns>The margins found for the product and destination</returns>
		public static DestinationDeviceMargin Load(string productIdentifier, string destination, IBOFactory boFactory)
		{
			DestinationDeviceMargin destDevMargin = new DestinationDeviceMargin();
			IRowCollectionBase pPropCollection = boFactory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
			IRow[] pMarginRows = pPropCollection.GetRows(false,
													String.Format(@"ProductIdentifier = '{0}' AND Destination = '{1}' "
																+ @"AND PropertyName LIKE 'DestinationDeviceMargin%'",
											 EscapeFilterValue(productIdentifier),
											 EscapeFilterValue(destination)));
			foreach (IRow marginRow in pMarginRows)
			{
				double value = 0;
				double.TryParse((string)marginRow["PropertyValue"], out value);
				switch ((string)marginRow["PropertyName"])
				{
					case "DestinationDeviceMarginLeft":
						destDevMargin.Left = value;
						break;

					case "DestinationDeviceMarginRight":
						destDevMargin.Right = value;
						break;

					case "DestinationDeviceMarginTop":
						destDevMargin.Top = value;
						break;

					case "DestinationDeviceMarginBottom":
						destDevMargin.Bottom = value;
						break;
				}
			}
			return destDevMargin;
		}

		private static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region operator overloading
		/// <summary>
		/// Specifies the == operator overloading
		/// </summary>
		/// <param name="rhs">rhs</param>
		/// <param name="lhs">lhs</param>
		/// <returns>True if the margins are same</returns>
		public static bool operator ==(DestinationDeviceMargin rhs, DestinationDeviceMargin lhs)
		{
			if ((object)rhs == null && (object)lhs == null)
			{
				return true;
			}

			if ((object)rhs == null || (object)lhs == null)
			{
				return false;
			}

			if ((rhs.Left == lhs.Left) &&
				(rhs.Right == lhs.Right) &&
				(rhs.Top == lhs.Top) &&
				(rhs.Bottom == lhs.Bottom))
				return true;

			return false;
		}

		/// <summary>
		/// Specifies the != operator overloading
		/// </summary>
		/// <param name="PrinterMargin1"></param>
		/// <param name="PrinterMargin2"></param>
		/// <returns>True if the margins are different</returns>
		public static bool operator !=(DestinationDeviceMargin PrinterMargin1, DestinationDeviceMargin PrinterMargin2)
		{
			return !(PrinterMargin1 == PrinterMargin2);
		}

		/// <summary>
		/// Overidden to satisfy FXCop
		/// </summary>
		/// <param name="obj">obj</param>
		/// <returns>True if the margins are same</returns>
		public override bool Equals(object obj)
		{
			return this == (obj as DestinationDeviceMargin);
		}

		/// <summary>
		/// Overidden to satisfy FXCop
		/// </summary>
		/// <returns>The base hash code</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion operator overloading
	}
}
