/*
 * Orders product items or compound product inputs by the original image date and time of their
 * ISource2 source, or by the first character of the original file name. The constructor string
 * picks the mode. In "date" mode the switch only finds the two sources, and the date comparison
 * after the switch produces the result. In "name" mode the result is returned from inside the
 * switch. Any other string makes every pair compare equal.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiPanel;


namespace Velneto.PM.MIKEObjects
{
	public class CompareObjects : IComparer<object>
	{
		public enum TypeOfNameSort
		{
			Basic,
			Event
		}
		private string _whatToSortBy = "date";

		public CompareObjects(string whatToSortBy)
		{
			_whatToSortBy = whatToSortBy;
		}

		public int Compare(object aObject, object bObject)
		{
			ISource2 aSource = null;
			ISource2 bSource = null;

			// The mode is matched as an exact, case-sensitive string.
			switch (_whatToSortBy)
			{
				case "date":
					// Only aObject's type is tested here, so bObject is expected to be the same
					// kind of object.
					if (aObject is IProductItem)
					{
						IProductItem aProductItem = (IProductItem)aObject;
						aSource = aProductItem.InputSource.Source as ISource2;
						IProductItem bProductItem = (IProductItem)bObject;
						bSource = bProductItem.InputSource.Source as ISource2;
					}
					else if (aObject is IProductCompoundInput)
					{
						IProductCompoundInput aProductCompoundInput = (IProductCompoundInput)aObject;
						// A compound input reaches its ISource2 through its ProductEdits image,
						// then Source.Source.
						ProductEdits aProductEdits = aProductCompoundInput.ProductInputImage as ProductEdits;
						aSource = aProductEdits.Source.Source as ISource2;

						IProductCompoundInput bProductCompoundInput = (IProductCompoundInput)bObject;
						ProductEdits bProductEdits = bProductCompoundInput.ProductInputImage as ProductEdits;
						bSource = bProductEdits.Source.Source as ISource2;
					}
					break;

				case "name":
					string aName = "";
					string bName = "";
					string aNameF = "";
					string bNameF = "";
					if (aObject is IProductItem && bObject is IProductItem)
					{
						IProductItem aProductItem = (IProductItem)aObject;
						aSource = aProductItem.InputSource.Source as ISource2;
						IProductItem bProductItem = (IProductItem)bObject;
						bSource = bProductItem.InputSource.Source as ISource2;
					}
					else
					{
						if (aObject is IProductCompoundInput && bObject is IProductCompoundInput)
						{
							IProductCompoundInput aProductCompoundInput = (IProductCompoundInput)aObject;
							ProductEdits aProductEdits = aProductCompoundInput.ProductInputImage as ProductEdits;
							aSource = aProductEdits.Source.Source as ISource2;

							IProductCompoundInput bProductCompoundInput = (IProductCompoundInput)bObject;
							ProductEdits bProductEdits = bProductCompoundInput.ProductInputImage as ProductEdits;
							bSource = bProductEdits.Source.Source as ISource2;

						}
					}
					// If either side has no ISource2, the pair compares equal.
					if (aSource != null && bSource != null)
					{
						aSource.GetStringInfo(SourceInfoEnum.OriginalFilename, ref aName);
						bSource.GetStringInfo(SourceInfoEnum.OriginalFilename, ref bName);

						// Only the first character of each file name is compared, using char
						// ordering. For example, "C:\img\beach.jpg" against "C:\img\apple.jpg"
						// gives 'b' > 'a', so the result is 1, and "Zoo" sorts before "apple".
						ProcessFileName(TypeOfNameSort.Basic, aName, bName, ref aNameF, ref bNameF);

						if (aNameF[0] > bNameF[0])
							return 1;
						if (aNameF[0] < bNameF[0])
							return -1;
						else
							return 0;
					}
					else
						return (0);
				default:
					return (0);
			}
			// Only "date" mode reaches this point.
			if (aSource != null && bSource != null)
			{
				//compare this image with the image in the product
				DateTime aDate = DateTime.Now;
				DateTime bDate = DateTime.Now;
				aSource.GetDateTimeInfo(SourceInfoEnum.OriginalImageDateTime, ref aDate);
				bSource.GetDateTimeInfo(SourceInfoEnum.OriginalImageDateTime, ref bDate);
				if (aDate > bDate)
					return 1;
				if (aDate < bDate)
					return -1;
				else
					return 0;
			}
			return 0;
		}

		public void ProcessFileName(TypeOfNameSort type, string aName, string bName, ref string aNameFinal, ref string bNameFinal)
		{
			// The names are split on backslash so the last part is the bare file name. A name with
			// no backslash stays a single part, the whole string.
			string[] aNameParts = aName.Split(new char[] { '\\' });
			string[] bNameParts = bName.Split(new char[] { '\\' });
			switch (type)
			{
				case TypeOfNameSort.Basic:
					// PadRight(1) turns an empty name into " ", so indexing [0] still returns a
					// character.
					aNameFinal = aNameParts[aNameParts.Length - 1].PadRight(1)[0] + "";
					bNameFinal = bNameParts[bNameParts.Length - 1].PadRight(1)[0] + "";
					break;
				// Compare only ever requests Basic, so this branch is reached only by outside
				// callers.
				case TypeOfNameSort.Event:
					aNameFinal = aNameParts[aNameParts.Length - 1][0] + "";
					bNameFinal = bNameParts[bNameParts.Length - 1][0] + "";
					break;
				default:
					break;
			}
			return;
		}
	}
}
