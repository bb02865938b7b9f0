/*
 * Tags what kind of book cover attribute a value is, with both values set explicitly.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("875CE0FB-B06E-4C6E-840B-2B052131326A")]
	public enum BookCoverAttributeType
	{
		Unspecified = 0,
		FinishingInstruction = 1,
	}
}
