/*
 * Holds a file path and counts of files searched and of images, videos and documents found.
 */
using System;

namespace Velneto.RetailPlatform.Input.Grouping
{
	public class FindTetheredSourceEventArgs : EventArgs
	{
		public string _filePath;
		public int _filesSearched;
		public int _imagesFound;
		public int _videosFound;
		public int _documentsFound;

		public FindTetheredSourceEventArgs()
		{
		}
	}
}
