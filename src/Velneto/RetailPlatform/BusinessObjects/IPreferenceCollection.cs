using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("D99215E7-F033-4d9b-A6B1-2822E0A32AEE"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	
	public interface IPreferenceCollection : IRowCollection
	{
		IRow	AddPreference(string preferenceId);
		IRow	FindPreference(string preferenceId);
		IRow	TryToFindPreference(string preferenceId);
	}
}
