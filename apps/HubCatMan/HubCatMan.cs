/*
 * Command-line entry point that maps a switch in the first argument to one HubCatalogManager call
 * and turns its HcmErrorCode result into the process exit code. The second argument is a folder
 * for the folder-based switches and a report choice for /info. An exception from the chosen
 * operation is logged and leaves the exit code at FAILURE, as does an unrecognised switch.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.HubCatalogManagement;

namespace HubCatManTool
{
	public class HubCatMan
	{
		static LoggingHelper m_log;

		private static void Main(string[] args)
		{
			m_log = new LoggingHelper("HubCatMan");

			// Stays FAILURE unless a branch assigns it, so unknown switches and thrown exceptions
			// both exit with this value.
			HcmErrorCode exitCode = HcmErrorCode.FAILURE;				

			// With no arguments the process exits with 1 at once, skipping the exit-code logging
			// at the end.
			if (args.Length == 0)
			{
				ShowOptions();
				System.Environment.Exit(1);
			}

			// Also read by /seqnum; /purge ignores it.
			string outputFolder = args.Length > 1 ? args[1] : HubCatalogManager.DEFAULT_OUTPUT_FOLDER;
			string outputText;
			DateTime parsedDateTime;
			try
			{
				// Lower-casing makes switches case-insensitive, so /EXPORT matches /export.
				switch (args[0].ToLower())
				{
					case "/export":
						m_log.LogInfo("Export to folder {0}", outputFolder);
						exitCode = HubCatalogManager.ExportData(outputFolder);
						break;
					case "/import":
						m_log.LogInfo("Import from folder {0}", outputFolder);
						exitCode = HubCatalogManager.ImportData(outputFolder);
						break;
					case "/purge":
						m_log.LogInfo("Purge data");
						exitCode = HubCatalogManager.PurgeData();
						break;
					case "/seqnum":
						m_log.LogInfo("Get version sequence number from catalog manifest");
						outputText = "??";
						exitCode = HubCatalogManager.VersionSequenceNumber(outputFolder, out outputText);
						if (exitCode == HcmErrorCode.SUCCESS)
						{
							Console.WriteLine(outputText);

							// Also as parsed datetime, if we're able...
							try
							{
								// A null provider means the current culture; a parse failure is
								// swallowed, so the raw value printed above stands and the exit
								// code stays SUCCESS.
								parsedDateTime = DateTime.ParseExact(outputText, CatalogManifest.MANIFEST_VERSION_SEQNO_FORMAT, null);
								Console.WriteLine(parsedDateTime.ToString());
							}
							catch (Exception)
							{
							}
						}
						break;

					case "/info":
						bool auditOnly = false; // option to do a comparison rather than just spit out the loaded info.. see switch below
						// Only "2" selects audit mode; a missing second argument becomes "1", and
						// any other value also gives the plain dump.
						string infoOpts = (args.Length > 1) ? args[1] : "1";
						string reportOption = infoOpts;
						switch (reportOption)
						{
							case "2":
								auditOnly = true;
								break;
						}
						HubCatalogManager.DumpProductInfo(auditOnly);
						// Reported as success whenever DumpProductInfo returns without throwing.
						exitCode = HcmErrorCode.SUCCESS;
						break;

					default:
						ShowOptions();
						break;
				}
			}
			catch (Exception e)
			{
				m_log.LogErr("HubCatMan: {0}", e.Message);
			}

			// Argument order puts the numeric value before the enum name.
			string msg = String.Format("Exit code:{1} {0}", exitCode, (int)exitCode);
			m_log.LogInfo(msg);
			Console.WriteLine(msg);
			System.Environment.Exit((int)exitCode);
		}

		public static void ShowOptions()
		{
			Console.WriteLine("============================================== ");
			Console.WriteLine("== HUB and Spoke Catalog Management Utility == ");
			Console.WriteLine("============================================== ");

			Console.WriteLine("USAGE: HubCatMan { /export | /import | /purge } [folder]");
			Console.WriteLine("\t/export -- Save data to folder");
			Console.WriteLine("\t/import -- Load data from folder");
			Console.WriteLine("\t/purge  -- Eradicate HUB data");
			Console.WriteLine("\t/seqnum -- Get version seq num from catalog manifest");
			Console.WriteLine("\t/info [1|2] -- Get product info 1=supported 2=audit against loaded catalog.");
			Console.WriteLine("\tBy default folder = {0}", HubCatalogManager.DEFAULT_OUTPUT_FOLDER);
		}
	}
}
