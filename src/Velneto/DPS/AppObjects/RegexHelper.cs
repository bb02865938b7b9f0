/*
 * Turns a raw printer alarm string into "errorcode - ocpmsg" text, using regexes kept in
 * configuration. Each enabled subkey under PrinterAlarmRegex supplies a printer-name pattern. The
 * first one that matches the printer name provides the alarm pattern, which fills the named groups
 * errorcode and ocpmsg. The result is empty when no pattern is found or when the alarm does not
 * match.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Text.RegularExpressions;

namespace Velneto.DPS.AppObjects
{
	public class RegexHelper
	{
		private const string pathPrinterRegex			= "PrinterAlarmRegex";
		private const string valueEnableRegex			= "EnableRegex";
		private const string valueAlarmRegex			= "AlarmRegex";
		private const string valuePrinterNameRegex		= "PrinterNameRegex";


		private static LoggingHelper _logger;

		/// <summary>
		/// Created lazily on first use.
		/// </summary>
		private static LoggingHelper Logger
		{
			get
			{
				if(_logger == null)
				{
					_logger = new LoggingHelper("RegexHelper");
				}

				return _logger;
			}
		}


		public RegexHelper()
		{}

		public static string GetFormattedString(string ppName, string alarmString)
		{
			string formattedString = "";

			string regex = GetRegex(ppName);

			Match match = null;

			if(regex != null && regex != String.Empty)
			{
				match = ApplyRegex(alarmString, regex);
			}
			else
			{
				Logger.LogWarn("An enabled Regex for {0} could not be found.", ppName);

			}

			if(match != null && match.Success)
			{
				// A group the pattern lacks yields empty text; for example, a pattern with only
				// errorcode matching "E42" gives "E42 - ".
				formattedString = match.Groups["errorcode"].ToString() + " - " + match.Groups["ocpmsg"].ToString();
			}

			return formattedString;
		}
	
		private static string GetRegex(string ppName)
		{
			string regex = null;

			string[] subkeys = Cfg.GetSubKeyNames(pathPrinterRegex);

			// Subkey order decides which entry wins when several enabled printer patterns match.
			foreach(string key in subkeys)
			{
				if(Cfg.GetBool(pathPrinterRegex + "\\" + key, valueEnableRegex))
				{
					string printerRegex = Cfg.GetString(pathPrinterRegex + "\\" + key, valuePrinterNameRegex, null);

					if(printerRegex != null && printerRegex != "")
					{
						Match match = ApplyRegex(ppName, printerRegex);
						
						if(match.Success)
						{
							// Null when the matching entry has no AlarmRegex, which the caller
							// then logs as no regex found.
							regex = Cfg.GetString(pathPrinterRegex + "\\" + key, valueAlarmRegex, null);
							break;
						}
					}
					else
					{
						Logger.LogErr("Value PrinterRegex does not exist for key {0} or a Regex is not defined.", key);
					}
				}
			}
			return regex;
		}

		private static Match ApplyRegex(string str, string regex)
		{
			// A new Regex is built on every call. An invalid pattern throws ArgumentException out
			// to the caller.
			Regex reg = new Regex(regex);
			Match match = reg.Match(str);
			return match;
		}
	}
}
