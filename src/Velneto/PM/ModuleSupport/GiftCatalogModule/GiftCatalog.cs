/*
 * Lazily creates one shared helper instance whose check reports whether a folder holds the catalog
 * install files. It logs a found result and any exception; an exception never propagates, and the
 * check then returns false.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.PM.CatalogSupport;
namespace Velneto.PM.ModuleSupport.GiftCatalogModule
{
	public class GiftCatalogModuleHelper
	{
		#region Data

		private LoggingHelper _log;
		private static GiftCatalogModuleHelper _me = null;

		#endregion Data

		#region Construction
		private GiftCatalogModuleHelper()
		{
			_log = new LoggingHelper("GiftCatalogModuleHelper");
		}

		public static GiftCatalogModuleHelper Helper
		{
			get
			{
				if (_me == null)
				{
					_me = new GiftCatalogModuleHelper();
				}

				return _me;
			}
		}

		#endregion Construction 

		#region methods
		public bool ValidGiftingMedia(string path)
		{
			bool bFound = false;

			try
			{
				CatalogCD _cd = new CatalogCD();
				bFound = _cd.CatalogFilesExists(path);

				if (bFound)
				{
					_log.LogInfo("FoundGiftingMedia : Found install media for gifting at " + path);
				}

				return bFound;
			}
			catch (Exception exc)
			{
				_log.LogInfo("FoundGiftingMedia : Exception " + exc.ToString());
				// bFound keeps its last value here, so a throw from the file check itself gives
				// false.
				return bFound;
			}
		}
		#endregion methods
	}
}
