using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.CatalogSupport
{
	/// <summary>
	/// The media of a photo-gifting catalog (a catalog CD, or a gift catalog module's content folder): it holds the
	/// catalog file that the kiosk reads its gifts from (the file name of the PathAccessor path PhotoGiftingCatalog).
	/// </summary>
	public class CatalogCD
	{
		/// <summary>The name of the catalog file on the media.</summary>
		public static string CatalogFileName
		{
			get { return Path.GetFileName(PathAccessor.Qualify("{PhotoGiftingCatalog}")); }
		}

		/// <summary>True where the folder holds a catalog to install.</summary>
		public bool CatalogFilesExists(string path)
		{
			return !string.IsNullOrEmpty(path) && File.Exists(Path.Combine(path, CatalogFileName));
		}

		/// <summary>True where a drive of the machine holds a catalog CD: the catalog file in its root.</summary>
		public bool IsValidCatalogCD()
		{
			foreach (string drive in Directory.GetLogicalDrives())
			{
				if (CatalogFilesExists(drive))
					return true;
			}
			return false;
		}
	}
}
