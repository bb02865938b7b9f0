/*
 * Adds a row whose mandatory fields are supplied as parallel arrays of names and values.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("F0AD94C1-D2CB-436e-A1F2-F634F715223A")]
	public interface IRowCollectionWithMandatoryFields : IRowCollectionBase
	{
		IRow AddRow(string[] paramNames, object[] paramValues);
	}
}
