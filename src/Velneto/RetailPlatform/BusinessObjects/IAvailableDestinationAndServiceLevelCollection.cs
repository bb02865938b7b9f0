/*
 * A row collection that looks up available destinations and service levels across slots, returning
 * the rows and reporting connect failures through an out array.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("41243572-E074-4536-80AA-38D7AB565DF7")]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IAvailableDestinationAndServiceLevelCollection : IRowCollectionBase
	{
		/// <summary>
		/// The overloads differ in whether they take remote machine names, a local slot and service
		/// level, or both, alongside the remote slot numbers.
		/// </summary>
		IRow[] GetRows(uint[] remoteSlotNumbers, uint localSlotNumber, int localServiceLevel, out uint[] connectFailures);
		IRow[] GetRows(string[] remoteMachineNames, uint[] remoteSlotNumbers, out uint[] connectFailures);
		IRow[] GetRows(string[] remoteMachineNames, uint[] remoteSlotNumbers, uint localSlotNumber, int localServiceLevel, out uint[] connectFailures);
	}
}
