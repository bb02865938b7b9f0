using System;
using System.IO;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CatalogSupport
{
	/// <summary>
	/// Installs the photo-gifting catalog: the files of the catalog media are copied into the kiosk's catalog folder
	/// (the PathAccessor path PhotoGiftingCatalogPath), which the photo-gifting support reads; the installed catalog can
	/// be removed again. A failed install leaves the text key of its reason in mErrorMessageKey.
	/// </summary>
	public class CatalogManager
	{
		public static string mErrorMessageKey = "FormInstallModules.GIFTING_INSTALL_NOT_SUCCESSFUL";

		private static readonly LoggingHelper _log = new LoggingHelper("CatalogManager");

		private static string CatalogFolder
		{
			get { return PathAccessor.Qualify("{PhotoGiftingCatalogPath}"); }
		}

		/// <summary>
		/// Installs the catalog of a catalog CD at sourcePath (the install modules screen's old-style gift catalog) in
		/// place of the catalog installed before.
		/// </summary>
		public static bool Install(string sourcePath)
		{
			return Install(sourcePath, true, true);
		}

		/// <summary>
		/// Copies the catalog of the media at sourcePath into the kiosk's catalog folder.
		/// </summary>
		/// <param name="sourcePath">The media's folder.</param>
		/// <param name="fromCD">True for a catalog CD, which must hold the catalog file (a module's content was checked when it loaded).</param>
		/// <param name="removeExisting">True: the catalog installed before is removed first.</param>
		public static bool Install(string sourcePath, bool fromCD, bool removeExisting)
		{
			// the callers end the media's folder with a backslash
			sourcePath = sourcePath.Replace('\\', Path.DirectorySeparatorChar);

			if (fromCD && !new CatalogCD().CatalogFilesExists(sourcePath))
			{
				mErrorMessageKey = "FormInstallModules.GIFTING_INSERT_VALID_CD";
				_log.LogErr("Install: no catalog at " + sourcePath);
				return false;
			}

			try
			{
				if (removeExisting && !RemoveExistingCatalog())
				{
					mErrorMessageKey = "FormInstallModules.GIFTING_INSTALL_NOT_SUCCESSFUL";
					return false;
				}

				CopyFolder(new DirectoryInfo(sourcePath), CatalogFolder);
				_log.LogInfo("Install: catalog of " + sourcePath + " installed in " + CatalogFolder);
				return true;
			}
			catch (Exception ex)
			{
				mErrorMessageKey = "FormInstallModules.GIFTING_INSTALL_NOT_SUCCESSFUL";
				_log.LogErr("Install: " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Removes the installed catalog: the files and folders of the kiosk's catalog folder.
		/// </summary>
		public static bool RemoveExistingCatalog()
		{
			try
			{
				DirectoryInfo folder = new DirectoryInfo(CatalogFolder);
				if (folder.Exists)
				{
					foreach (FileInfo file in folder.GetFiles())
						file.Delete();
					foreach (DirectoryInfo sub in folder.GetDirectories())
						sub.Delete(true);
				}
				return true;
			}
			catch (Exception ex)
			{
				_log.LogErr("RemoveExistingCatalog: " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Sends the installed catalog's gifts to the EIA (once the kiosk is registered with it): the products'
		/// ProductDestination rows take the destination EIA.
		/// </summary>
		public static void UpdateEiaGiftingDestination()
		{
			Velneto.PM.PhotoGiftingSupport.PhotoGiftingCatalogType catalog = Velneto.PM.PhotoGiftingSupport.PhotoGiftingSupport.Instance.Catalog;
			if (catalog == null || catalog.Product == null)
				return;

			IRowCollectionBase destinations = (IRowCollectionBase)new BOFactory().GetBO("ProductDestinationCollection", true);
			foreach (Velneto.PM.PhotoGiftingSupport.ProductType product in catalog.Product)
			{
				foreach (IRow row in destinations.GetRows(false, "ProductId='" + product.Name.Replace("'", "''") + "' AND Destination<>'EIA'"))
				{
					row["Destination"] = "EIA";
					row.Update();
				}
			}
			_log.LogInfo("UpdateEiaGiftingDestination: the catalog's gifts go to the EIA");
		}

		private static void CopyFolder(DirectoryInfo source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (FileInfo file in source.GetFiles())
				file.CopyTo(Path.Combine(target, file.Name), true);
			foreach (DirectoryInfo sub in source.GetDirectories())
				CopyFolder(sub, Path.Combine(target, sub.Name));
		}
	}
}
