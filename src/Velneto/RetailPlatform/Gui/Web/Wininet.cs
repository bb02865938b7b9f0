/*
 * Managed copy of the native cache entry information structure, pinned to an 80-byte explicit
 * layout so each field sits at a fixed byte offset, with the structure size first at offset 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.Gui.Web
{
	/// <summary>
	/// A structure that contains cache entry information.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 80)]
	internal struct INTERNET_CACHE_ENTRY_INFOA
	{
		[FieldOffset(0)]
		public UInt32 dwStructSize; // DWORD
		[FieldOffset(4)]
		public IntPtr lpszSourceUrlName; // LPSTR
		[FieldOffset(8)]
		public IntPtr lpszLocalFileName; // LPSTR
		[FieldOffset(12)]
		public UInt32 CacheEntryType; // DWORD
		[FieldOffset(16)]
		public UInt32 dwUseCount; // DWORD
		[FieldOffset(20)]
		public UInt32 dwHitRate; // DWORD
		/// <summary>
		/// The entry size is split across two 32-bit fields: total = dwSizeHigh * 2^32 + dwSizeLow,
		/// so high 1 with low 0 gives 4294967296 bytes.
		/// </summary>
		[FieldOffset(24)]
		public UInt32 dwSizeLow; // DWORD
		[FieldOffset(28)]
		public UInt32 dwSizeHigh; // DWORD
		/// <summary>
		/// Each FILETIME takes 8 bytes, so the four timestamps fill offsets 32 through 63.
		/// </summary>
		[FieldOffset(32)]
		public System.Runtime.InteropServices.ComTypes.FILETIME LastModifiedTime; // FILETIME
		[FieldOffset(40)]
		public System.Runtime.InteropServices.ComTypes.FILETIME ExpireTime; // FILETIME
		[FieldOffset(48)]
		public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime; // FILETIME
		[FieldOffset(56)]
		public System.Runtime.InteropServices.ComTypes.FILETIME LastSyncTime; // FILETIME
		[FieldOffset(64)]
		public IntPtr lpHeaderInfo; // LPSTR
		[FieldOffset(68)]
		public UInt32 dwHeaderInfoSize; // DWORD
		[FieldOffset(72)]
		public IntPtr lpszFileExtension; // LPTSTR
		[FieldOffset(76)]
		public UInt32 dwReserved;
		/// <summary>
		/// Shares offset 76 with dwReserved, forming a union: both names read the same four bytes.
		/// </summary>
		[FieldOffset(76)]
		public UInt32 dwExemptDelta; // DWORD
	}
}
