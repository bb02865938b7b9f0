/*
 * Reads command-line options into one shared static ConfigItems and then loads settings from a
 * directory through SaveLoadSettingsMgr. When an input file is given, it first builds a payload
 * from that file with CreatePayload and loads from the payload directory instead. Main must call
 * ParseCMDLine before Load, because Load reads only what parsing stored in cfgItem. A non-null
 * XmlDocument returned by the load holds the errors, and it is saved as the result file in the
 * output directory or the current directory.
 */
using System;
using Velneto.PM.SaveLoadSettings;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;


namespace LoadSettings

{


	/// <summary>
	/// Static entry point whose methods all share cfgItem.
	/// </summary>
	class LoadSettings
	{
		
		/// <summary>
		/// ParseCMDLine fills this and Load reads it, so the values set during parsing are the only
		/// input Load sees.
		/// </summary>
		internal static ConfigItems cfgItem = new ConfigItems();

		//implicit constructor

		const string RESULT_FILE_NAME = "LoadSettingsResult.xml";


		/// <summary>
		/// Called by Main whenever ParseCMDLine returns a non-zero value.
		/// </summary>
		public static void ShowUsage()
		{
			Console.WriteLine("\n************************************************************************\n");
			Console.Write("LoadSettings -inputdir/inputfile  SettingsDirectory/ExcelFile [option] [option value] \n\n");
			Console.WriteLine(" If succesful this program will generate \"{0}\"\n in the  curent working directory if output directory is not defined.", RESULT_FILE_NAME);
			Console.WriteLine(" -inputdir\t\t  The path to the settings directory.\n\t\t\t\t ");
			Console.WriteLine(" -inputFile\t\t  The path to an excel file save in xml format.\n\t\t\t\tA payload will be generated from the file\n\t\t\t\tthen loaded.");
			Console.WriteLine(" -inputColumn\t\t Specifies the column to use in the input file\n\t\t\t\tMust be specified when -inputFile is specified.\n\t\t\t\tNo default value.");
			Console.WriteLine(" -inputSpecNumberColumn\t Specifies the column to use to determine Spec #\n\t\t\t\tUsed when -inputFile is specified.\n\t\t\t\tDefault value is \"a\".");
			Console.WriteLine(" -onlyGeneratePayload\t(optional)  true or false, if true and -inputFile \n\t\t\t\twas specified the payload will be \n\t\t\t\tgenerated and not loaded. \n\t\t\t\tDefault is false.");
			Console.WriteLine(" -outputdir\t\t(optional)  The name and the path of the result.\n\t\t\t\tIf not specified the result will be place \n\t\t\t\tin the current working directory. ");
			Console.WriteLine(" -personalitySettingsOnly (optional)  true or false, if true only loads\n\t\t\t\tpersonality settings only. Default is false. ");
			Console.WriteLine(" -nonDisplayableGroups\t (optional)  true or false, if true loads\n\t\t\t\tall settings groups, even if they are not \n\t\t\t\tdisplayed to the user and hidden.\n\t\t\t\tDefault is false. ");
			Console.WriteLine("\n************************************************************************\n");
		}

		/// <summary>
		/// Returns 0 on success and 1 when the directory is missing, the group list is null or the
		/// load reports errors. A positive code from MakePayload is returned unchanged.
		/// </summary>
		public static int Load()
		{
			int returnValue = 0;

			// File mode: the spec column defaults to "a", the payload is built, and InputDir is
			// then pointed at the payload directory so the directory load below reads the
			// generated payload.
			if (!IsEmpty(cfgItem.InputFile))
			{
				if (IsEmpty( cfgItem.InputFileSpecNumberColumnLetter))
				{
					cfgItem.InputFileSpecNumberColumnLetter = "a";
				}
				returnValue = CreatePayload.MakePayload(cfgItem);
				if (returnValue > 0)
				{
					Console.WriteLine("Error generating Settings Payload");
					return returnValue;
				}

				// Payload folder location to InputFIle
				// because that is where the settings live
				cfgItem.InputDir = CreatePayload.PayloadDirectory();
			}

			// this was successfull
			if (cfgItem.OnlyGeneratePayload)
				return returnValue;
			
			//Make sure the directory exists
			if (!Directory.Exists(cfgItem.InputDir))
			{
				// Only a missing directory fails here; an empty directory still goes on to the
				// group lookup.
				Console.WriteLine(" Source Directory Not found: {0} ", cfgItem.InputDir);
				returnValue = 1;
				return returnValue;
			}
			Console.WriteLine(" Loading settings from: {0}", cfgItem.InputDir);

			// get the list of goups that are loadable
			string[] loadGroups = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(cfgItem.InputDir, cfgItem.IncludeNonDisplayableGroups);
			// Only a null list is treated as failure; the groups found are passed on to
			// LoadSettings together with the personality, upgrade-mode and KARS options.
			if (loadGroups != null )
			{
				// do the load 
				XmlDocument result = SaveLoadSettingsMgr.Instance.LoadSettings(cfgItem.InputDir, loadGroups, cfgItem.bPersonalitySettingsOnly, SaveLoadSettingsMgr.ModeUpgrade, true, cfgItem.KARSOverride);

				// The load signals success with a null document, so any returned document means
				// errors, and its contents become the result file.
				if (result != null)
				{
					Console.WriteLine(" There where errors  loading settings");
					returnValue = 1;
					string sOutputDir = "";
					if (!IsEmpty(cfgItem.OutputDir))
					{
						//Create the directory if it does not exist
						if (!Directory.Exists(cfgItem.OutputDir))
						{
							Directory.CreateDirectory(cfgItem.OutputDir);
						}
						// A path ending in a separator is joined by plain concatenation, so "out\"
						// gives "out\LoadSettingsResult.xml"; any other path is joined by
						// Path.Combine, which inserts the separator.
						if (cfgItem.OutputDir.EndsWith("\\") || cfgItem.OutputDir.EndsWith("/"))
						{
							sOutputDir = cfgItem.OutputDir + RESULT_FILE_NAME;
						}
						else
						{
							sOutputDir = Path.Combine(cfgItem.OutputDir, RESULT_FILE_NAME);;
						}
					}
					else
					{
						Console.WriteLine("Using directory: {0}", Directory.GetCurrentDirectory());
						sOutputDir = Path.Combine(Directory.GetCurrentDirectory(), RESULT_FILE_NAME);
					}

					// A failure to save is only logged, and the method still returns 1 for the
					// load errors.
					try
					{
						Console.WriteLine(" Loaded settings now writing : {0}", sOutputDir);
						result.Save(sOutputDir);
					}
					catch(Exception ex)
					{
						Console.WriteLine("Error saving result xml: {0} : {1}", sOutputDir, ex.ToString());
					}
				}
				else
				{
					Console.WriteLine(" Successfully  loaded settings");
					returnValue = 0;
				}
			}
			else
			{
				Console.WriteLine("SaveLoadSettingsMgr:GetAvailableSettingsGroupsToLoad returned a null list of loadable settings");
				returnValue = 1;
			}
			return returnValue;
		}



		/// <summary>
		/// Returns 0 only when exactly one of the two modes is fully and validly specified. Options
		/// are matched without regard to case. Each option consumes the next argument as its value,
		/// so an option given last without a value throws IndexOutOfRangeException, which is caught
		/// and gives 1. Unknown options are printed and skipped, and they do not cause failure on
		/// their own.
		/// </summary>
		public static int ParseCMDLine(string[] argv)
		{
			int returnValue = 1;

			try
			{
				for (int i = 0; i < argv.Length; i++)
				{
					switch (argv[i].ToLower())
					{
						// take the input file
						case "-inputdir":
							cfgItem.InputDir = argv[++i];
							break;
						case "-inputfile":
							cfgItem.InputFile = argv[++i];
							break;
						case "-inputcolumn":
							cfgItem.InputFileColumnLetter = argv[++i];
							break;
						case "-inputspecnumbercolumn":
							cfgItem.InputFileSpecNumberColumnLetter = argv[++i];
							break;
						case "-onlygeneratepayload":
							// The flag becomes true only for the value "true" in any case; "yes"
							// or "1" gives false.
							cfgItem.OnlyGeneratePayload = (argv[++i].ToLower().Equals("true")) ? true : false;
							break;
						//Output folders:
						case "-outputdir":
							cfgItem.OutputDir =  argv[++i];
							break;
						//Personality Settings:
						case "-personalitysettingsonly":
							cfgItem.bPersonalitySettingsOnly = (argv[++i].ToLower().Equals("true")) ? true : false;
							break;
						case "-nondisplayablegroups":
							cfgItem.IncludeNonDisplayableGroups = (argv[++i].ToLower().Equals("true")) ?true : false;
							break;
						//Whether or not to override KARS settings
						case "-karsoverride":
							cfgItem.KARSOverride = (argv[++i].ToLower().Equals("true")) ? true : false;
							break;
						default:
							Console.WriteLine(" Don't Know what {0} is ", argv[i]);
							break;
					}
				}

				// Directory mode: "-inputdir C:\s" alone passes, but adding "-inputcolumn c" makes
				// it fail. File mode needs a column of letters only, so "-inputfile a.xml
				// -inputcolumn c" passes and "-inputcolumn 3" fails.
				if (!IsEmpty(cfgItem.InputDir) && IsEmpty(cfgItem.InputFile) && IsEmpty(cfgItem.InputFileColumnLetter))
				{
					returnValue = 0;
				}
				else if (IsEmpty(cfgItem.InputDir) && !IsEmpty(cfgItem.InputFile) && !IsEmpty(cfgItem.InputFileColumnLetter) && Regex.IsMatch(cfgItem.InputFileColumnLetter, "^[a-zA-Z]+$"))
				{
					// Because && binds before ||, this accepts a spec column that is either
					// absent, which Load later defaults to "a", or made of letters only.
					if (IsEmpty(cfgItem.InputFileSpecNumberColumnLetter) || !IsEmpty(cfgItem.InputFileSpecNumberColumnLetter) && 
						Regex.IsMatch(cfgItem.InputFileSpecNumberColumnLetter, "^[a-zA-Z]+$"))
					{
						returnValue = 0;
					}
				}
			}
			catch(Exception ex)
			{
				returnValue = 1;
				Console.WriteLine(" Error parsing command line:{0}", ex.ToString());
			}

			return returnValue;
		}

		/// <summary>
		/// Null and "" count as empty, which covers both the null defaults and the "" defaults in
		/// ConfigItems.
		/// </summary>
		static bool IsEmpty(string myStr)
		{
			if (myStr == "" || myStr == null)
				return true;
			else
				return false;
		}
      
		/// <summary>
		/// The return value becomes the process exit code.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			int returnStatus = 0;

			// no arguments return something
			if (LoadSettings.ParseCMDLine(args) > 0)
			{
				// When parsing fails, the usage text is printed and the exit code stays 0; only
				// Load can produce a non-zero code.
				returnStatus = 0;
				LoadSettings.ShowUsage();
			}
			else
			{
				returnStatus = LoadSettings.Load();
			}
			return returnStatus;
		}
   }

	/// <summary>
	/// Holds the parsed options. InputDir and OutputDir start as "", the other strings start as
	/// null, and every flag starts as false, so IsEmpty is used to test the strings.
	/// </summary>
	public class ConfigItems
	{

		public string InputDir
		{
			get{return _inputDir;}
			set{_inputDir = value;}

		}
		public string OutputDir
		{
			get{return _outputDir;}
			set{_outputDir = value;}
		}
		public bool bPersonalitySettingsOnly
		{
			get{return _bPersonalitySettingsOnly;}
			set{_bPersonalitySettingsOnly = value;}
		}

		public bool IncludeNonDisplayableGroups
		{
			get{return _includeNonDisplayableGroups;}
			set{_includeNonDisplayableGroups = value;}
		}
		public bool KARSOverride
		{
			get{return _KARSOverride;}
			set{_KARSOverride = value;}
		}
		public string InputFile
		{
			get{return _inputFile;}
			set{_inputFile = value;}
		}
		public bool OnlyGeneratePayload
		{
			get{return _onlyGeneratePayload;}
			set{_onlyGeneratePayload = value;}
		}
		public string InputFileColumnLetter
		{
			get{return _inputFileColumnLetter;}
			set{_inputFileColumnLetter = value;}
		}
		public string InputFileSpecNumberColumnLetter
		{
			get{return _inputFileSpecNumberColumnLetter;}
			set{_inputFileSpecNumberColumnLetter = value;}
		}

		private bool _bPersonalitySettingsOnly = false;
		private bool _includeNonDisplayableGroups = false;
		private bool _KARSOverride = false;
		private string _outputDir = "";
		private string _inputDir = "";
		private string _inputFile;
		private bool _onlyGeneratePayload;
		private string _inputFileColumnLetter;
		private string _inputFileSpecNumberColumnLetter;
	}
}
