using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.EnablerManagement
{
	class EnablerUninstaller
	{
		static XmlDocument errorDoc = new XmlDocument();

		private static void DisplayUsage()
		{
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("Usage:  EnablerUninstaller [-l | -u EnablerName]");
			Console.WriteLine();
			Console.WriteLine("This program will parse the registry under");
			Console.WriteLine("HKEY_LOCAL_MACHINE\\SOFTWARE\\velneto\\Kiosk\\Enablers for enablers");
			Console.WriteLine("that have been set to uninstall via the Enabled value.");
			Console.WriteLine("If the value is set to 0 (false), this program will call upon the");
			Console.WriteLine("EnablerManager to run an uninstaller on that particular enabler");
			Console.WriteLine();
			Console.WriteLine("Optional parameters");
			Console.WriteLine("\t-l: List all the enablers that are candidates to be checked");
			Console.WriteLine(" -u: Uninstalls this particular enabler, regardless of registry setting");
		}

		private static void DisplayList(ArrayList list)
		{
			if (list == null || list.Count == 0)
				return;

			list.Sort();
			for (int i=0; i<list.Count; i++)
				Console.WriteLine("\t" + list[i].ToString());
		}

		[STAThread]
		static void Main(string[] args)
		{
			ArrayList arUninstallCandidates = getCandidates();

			//if asking for the usage or help, just display it and exit
			if ((args.Length == 1 && args[0] == "/?") ||
				(args.Length == 1 && args[0] == "?") ||
				(args.Length == 1 && args[0] == "/help"))
			{
				DisplayUsage();
				return;
			}

			//if asking for a list, display it and return
			if (args.Length == 1 && args[0] == "-l")
			{
				DisplayList(arUninstallCandidates);
				return;
			}

			//if specifying a particular enabler to call upon, just do it and exit
			if (args.Length == 2 && args[0] == "-u")
			{
				//see if this enabler is within the list or not
				if (arUninstallCandidates.Contains(args[1]) == false)
				{
					Console.WriteLine("This enabler is not a candidate that can be uninstalled");
					return;
				}

				if (EnablerManager.Uninstall(args[1], ref errorDoc) == false)
					WriteOutResultsDoc();

				return;
			}


			//default behaviour:  if any enablers are to be uninstalled, do it.
			//first check to see if there are any to be uninstalled
			if (Cfg.ValueExists(EnablerConstants.enablerRegistryCS, "UninstallStatus") == false ||
				Cfg.GetBool(EnablerConstants.enablerRegistryCS, "UninstallStatus", false) == false)
				//nothing to do
				return;

			//found some to uninstall on a global level
			//go through the candidate list for any to uninstall
			for (int i=0; i<arUninstallCandidates.Count; i++)
			{
				//if this candidate is to be uninstalled, call the EnablerManager to do so
				if (WillThisEnablerBeUninstalled(arUninstallCandidates[i].ToString()) == true)
					EnablerManager.Uninstall(arUninstallCandidates[i].ToString(), ref errorDoc);
			}

			//clear the uninstall flag for the next time around
			Cfg.SetBool(EnablerConstants.enablerRegistryCS, "UninstallStatus", false);
			
			//write out the doc to a text file
			WriteOutResultsDoc();
		}

		private static ArrayList getCandidates()
		{
			//get the candidates from the config file
			string sCandidatesRaw = Cfg.GetString(EnablerConstants.enablerManagerCS, "ListOfUninstallCandidates", "");
			string[] sCands;

			sCands = sCandidatesRaw.Split(new Char[] {','});

			return new ArrayList(sCands);
		}


		/// <summary>
		/// This method determines if the given enabler has its value set to be uninstalled or not
		/// </summary>
		private static bool WillThisEnablerBeUninstalled(string enablerName)
		{
			string sKeyStored = Path.Combine(EnablerConstants.enablerRegistryCS, EnablerManager.GetRegistryNameByEnabler(enablerName));

			if (Cfg.KeyExists(sKeyStored) == true &&
				Cfg.GetBool(sKeyStored, "Enabled", true) == false)
				return true;
			
			return false;
		}


		private static void WriteOutResultsDoc()
		{
			string sPath = Cfg.GetString("EnablerManager", "UninstallFileLocation");

			sPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(sPath);

			if (File.Exists(sPath) == true)
				File.Delete(sPath);
			else if (Directory.Exists(Path.GetDirectoryName(sPath)) == false)
				Directory.CreateDirectory(Path.GetDirectoryName(sPath));

			StreamWriter sw = File.CreateText(sPath);
		
			//write out the results from the static xmldoc
			if (errorDoc == null || errorDoc.DocumentElement == null || !errorDoc.DocumentElement.HasChildNodes)
				sw.WriteLine("No errors occurred during the last uninstalling of Enablers");
			else
			{
				foreach (XmlNode nd in errorDoc.DocumentElement.ChildNodes)
				{
					sw.WriteLine("Error while uninstalling...  " + nd.Name);
					sw.WriteLine("\tErrorMsg: " + nd.InnerText);
				}
			}

			sw.Flush();
			sw.Close();
		}

	}
}
