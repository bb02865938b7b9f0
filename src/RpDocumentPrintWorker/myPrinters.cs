/*
 * Wraps Windows SetDefaultPrinter; when it returns false, Marshal.GetLastWin32Error gives the
 * cause because SetLastError is set.
 */
using System;
using System.Runtime.InteropServices;

namespace RpDocumentPrintWorker
{
	public static class myPrinters
	{
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool SetDefaultPrinter(String Name);
	}
}
