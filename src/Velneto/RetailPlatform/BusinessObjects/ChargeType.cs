/*
 * Lists charge kinds with fixed integer values, Undefined being zero and the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("A0319FFA-3D39-40a9-AB9A-1EB5F58BA172")]
	public enum ChargeType
	{
		Undefined = 0,
		Promotion = 1,
		Service = 2,
		Tax = 3,
		ReorderSurcharge = 4,
		DeliverySurcharge = 5,
	}
}
