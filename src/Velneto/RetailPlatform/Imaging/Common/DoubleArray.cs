/*
 * Holds a list of doubles as an edit parameter that round-trips through text. ToString writes "{1,
 * 2.5}" in invariant culture, and the string constructor, which Parse also uses, reads that form
 * back. An empty array and a null or empty string map to each other through "".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Velneto.RetailPlatform.Imaging.Common
{
	[Serializable]
	public class DoubleArray : IEditParameter
	{
		private double[] mDoubles;

		public DoubleArray()
		{
			mDoubles = new double[0];
		}

		/// <summary>
		/// The input is copied, so later changes to the caller's array do not affect this instance.
		/// </summary>
		public DoubleArray(double[] vals)
		{
			if (vals == null || vals.Length == 0)
			{
				mDoubles = new double[0];
				return;
			}

			// Make a deep copy of the doubles array
			mDoubles = new double[vals.Length];
			if (vals.Length > 0)
			{
				Array.Copy(vals, mDoubles, vals.Length);
			}
		}

		public DoubleArray(string doubles)
		{
			if (doubles == null || doubles.Length == 0)
			{
				mDoubles = new double[0];
				return;
			}

			// "{1,2.5}" splits into "{1" and "2.5}". One brace is stripped from the first piece
			// and one from the last, giving 1 and 2.5; for "[3]" both strips apply to the same
			// piece.
			string[] substring = doubles.Split(',');
			mDoubles = new double[substring.Length];
			int last = substring.Length - 1;
			for (int i = 0; i < substring.Length; i++)
			{
				if (i == 0)
				{
					// Strip off any leading brace
					char firstchar = substring[i][0];
					if (firstchar == '{' || firstchar == '[' || firstchar == '(')
					{
						substring[i] = substring[i].Substring(1);
					}
				}
				if (i == last && substring[i].Length > 0)
				{
					// Strip off any trailing brace
					char lastchar = substring[i][substring[i].Length - 1];
					if (lastchar == '}' || lastchar == ']' || lastchar == ')')
					{
						substring[i] = substring[i].Substring(0, substring[i].Length - 1);
					}
				}
				mDoubles[i] = double.Parse(substring[i], CultureInfo.InvariantCulture);
			}
		}

		public double[] Doubles
		{
			// Returns the internal array itself, so writes through it change this instance.
			get { return mDoubles; }
		}

		public override string ToString()
		{
			if (mDoubles.Length == 0)
			{
				return "";
			}

			// The capacity estimate allows about 25 characters per value plus the two braces.
			StringBuilder sb = new StringBuilder(1 + (mDoubles.Length * 25) + 1);

			sb.Append("{");
			for (int i = 0; i < mDoubles.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				sb.Append(mDoubles[i].ToString(CultureInfo.InvariantCulture));
			}
			sb.Append("}");

			return sb.ToString();
		}

		#region IEditParameter Members

		public Type DataType
		{
			get { return typeof(DoubleArray); }
		}


		public string DataTypeDesc
		{
			get { return "DoubleArray"; }
		}


		public string Format
		{
			get { return "{val1, val2, ...}"; }
		}

		public IEditParameter Parse(string text)
		{
			return new DoubleArray(text);
		}

		#endregion
	}
}
