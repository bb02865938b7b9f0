using System;
namespace Velneto.RetailPlatform.Imaging.Common {
	public class CSV {
		#region public API
		/// <param name="csv">String to search in.</param>
		/// <param name="val">Value to search for.</param>
		/// <returns>True when val is contained in the csv string otherwise false</returns>
		public static bool Contains(string csv, string val) {

			if (csv == null || val == null || csv.Length == 0 || val.Length == 0) {
				return false;
			}

			int index = csv.IndexOf(val); // Find the first occurrence
			int lastIndex = csv.Length - val.Length;
			while (index >= 0) {
				bool goodOne = true;
				if (index != 0 && csv[index - 1] != ',') {
					goodOne = false;
				}
				if (goodOne && index != lastIndex && csv[index + val.Length] != ',') {
					goodOne = false;
				}
				if (goodOne) {
					return true;
				}

				index = csv.IndexOf(',', index + val.Length);
				if (index > 0) {
					index = csv.IndexOf(val, index + 1);
				}
			}
			return false;
		}
		#endregion
	}
}
