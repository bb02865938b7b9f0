using System;
using System.Collections.Specialized;
using System.IO;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.LifePics
{
   	/// <summary>
	/// This class provides an implementation of the ILifePicsConfiguration
	/// interface via the agent's configuration settings.
	/// </summary>
	public class LifePicsConfigData : ILifePicsConfiguration
	{
		static LifePicsConfigData  s_instance;

        static LifePicsConfigData()
		{
			s_instance = new LifePicsConfigData();
		}

		/**
		 * The singleton instance of the EIA Configuration utility for
		 * the LifePics Agent.
		 */
		public static ILifePicsConfiguration Instance
		{
			get
			{
				return s_instance;
			}
		}

		#region IConfiguration Interface Members

		public string ApplicationName
		{
			get
			{
				throw new Exception("Not implemented!");
			}
			set
			{
				throw new Exception("Not implemented!");
			}
		}

		public string ApplicationVersion
		{
			get
			{
				throw new Exception("Not implemented!");
			}
			set
			{
				throw new Exception("Not implemented!");
			}
		}

		public string DeviceCountryCode
		{
			get
			{
				throw new Exception("Not implemented!");
			}
			set
			{
				throw new Exception("Not implemented!");
			}
		}

		public string DeviceCountry2Code
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}

		public string DeviceHardwareId
		{
			get
			{
				throw new Exception("Not implemented!");
			}
			set
			{
				throw new Exception("Not implemented!");
			}
		}

		public string DeviceLanguage2Code
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}

		public bool DeviceRegistered
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}

		#region Velneto Media URLs
		public void GetOrderExportURLs(out string secureURL, out string unsecureURL)
		{
			secureURL = Cfg.GetString("\\RPLifePicsAgent\\", "SecureOrderExportURL", "");
			unsecureURL = Cfg.GetString("\\RPLifePicsAgent\\", "UnsecureOrderExportURL", "");
		}

		public string InitialContactURL
		{
			get
			{
				throw new Exception("Not implemented!");
			}
			set
			{
				throw new Exception("Not implemented!");
			}
		}

		public string OrderService2RESTServer
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}
		public void SetOrderExportURLs(string secureURL, string unsecureURL)
		{
			Cfg.SetString("\\RPLifePicsAgent\\", "SecureOrderExportURL", secureURL);
			Cfg.SetString("\\RPLifePicsAgent\\", "UnsecureOrderExportURL", unsecureURL);
			LifePicsCommunicationMgr.UpdateURLs();
		}

		public HybridDictionary URLs
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}

		public bool UseOrderService2REST
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}
		#endregion
		#endregion

		# region ILifePicsConfiguration Interface Members
		public IDeviceLocation DeviceLocation
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}

		public string OutletId
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}
		public string OutletDescription
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}
		public string VendorDescription
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}
		public string VendorId
		{
			get
			{
				throw new Exception("Not implemented!");
			}
		}

		#region Velneto Media Retailer Location Info

		public string LocationId
		{
			get
			{
                return Cfg.GetString("\\RPLifePicsAgent\\", "LocationId");			
			}
			set
			{
                Cfg.SetString("\\RPLifePicsAgent\\", "LocationId", value);		
			}
		}
		public string Password
		{
			get
			{
                return Cfg.GetString("\\RPLifePicsAgent\\", "Password");
			}
			set
			{
                Cfg.SetString("\\RPLifePicsAgent\\", "Password", value);
			}
		}
		public LocationInfo RetailerLocationInfo
		{
			get
			{
				LifePicsWebLocationStatus status = new LifePicsWebLocationStatus();
				return status.LocationData;
			}
		}
		#endregion

		#endregion

		#region logging parameters
		internal static EventSeverity APPEventLogLevel
		{
			get
			{
                string s = Cfg.GetString("\\RPLifePicsAgent\\", "APPEventLogLevel");
				// null or "" results in default (Warning)
				if (s == null)
					s =	"";
				else
					s = s.ToLower();
		
				EventSeverity severity = EventSeverity.Warning; // default value
				switch (s)
				{
					case "warning":
					case "info":
						break;
					case "debug":
						severity = EventSeverity.Debug;
						break;
					default:
						severity = EventSeverity.Warning;
						break;
				}
		
				return severity;
			}
		}

		#region Retry Parameters
		/**
		 * Returns the number of seconds to wait before retrying an action where
		 * RETRY behavior is supported and a transient error has been detected.
		 */
		internal static int DelayInSecondsBeforeRetry
		{
			get
			{
                return Cfg.GetInt("\\RPLifePicsAgent\\", "DelayInSecondsBeforeRetry");
			}
		}
		/**
		 * Returns the number of times to retry an action where retry
		 * behavior is supported.
		 */
		internal static int ExportOrderRetryCount
		{
			get
			{
                return Cfg.GetInt("\\RPLifePicsAgent\\", "ExportOrderRetryCount");
			}
		}
		#endregion

		/**
		 * Returns the level of detail that will appear in the LogFile. Use one of the follow:
		 * HIGH, LOW, MARKER, NORMAL, REMARK, TRIVIAL, VERBOSE, WARNING.
		 * If not set, defaults to VERBOSE.
		 */
		internal static MsgPrio LogFileLevel
		{
			get
			{
				string level = Cfg.GetString("\\RPLifePicsAgent\\", "LogFileLevel", "VERBOSE");
		
				MsgPrio prio;
				switch(level)
				{
					case "HIGH":      prio = MsgPrio.HIGH; break;
					case "LOW":       prio = MsgPrio.LOW; break;
					case "MARKER":    prio = MsgPrio.MARKER; break;
					case "NORMAL":    prio = MsgPrio.NORMAL; break;
					case "REMARK":    prio = MsgPrio.REMARK; break;
					case "TRIVIAL":   prio = MsgPrio.TRIVIAL; break;
					case "VERBOSE":   prio = MsgPrio.VERBOSE; break;
					case "WARNING":   prio = MsgPrio.WARNING; break;
					default:          prio = MsgPrio.VERBOSE; break;
				}
		
				return prio;
			}
		}

		#region Log File Parameters
		/**
		 * Returns the folder where the LifePicsAgent.log.txt log file will be
		 * written. The specified folder uses the short name format, for example:
		 * \RPLifePicsAgent\
		 */
		internal static string LogFileLocation
		{
			get
			{
                string s = Cfg.GetString("\\RPLifePicsAgent\\", "LogFileLocation");
				s = PathAccessor.Qualify(s);
				Directory.CreateDirectory(s);
				return s;
			}
		}
		/**
		 * Returns the maximum number of lines to write to the LifePicsAgent log
		 * file, where this number reflects the largest portion of the log
		 * file that should appear in the log viewer.
		 */
		internal static int LogFileMaxLines
		{
			get
			{
                return Cfg.GetInt("\\RPLifePicsAgent\\", "LogFileMaxLines", 2500);
			}
		}
		#endregion

		/**
		 * Returns the partner id, to be used for order export
		 */
		internal static string PartnerId
		{
			get
			{
				return Cfg.GetString("\\RPLifePicsAgent\\", "PartnerId");
			}
		}
		/**
		 * Returns the product update interval, built from the configured
		 * delta hours and minutes.
		 */
		internal static System.TimeSpan ProductUpdateTimeSpan
		{
			get
			{
                int hours = Cfg.GetInt("\\RPLifePicsAgent\\", "ProductUpdateDeltaHours");
                int minutes = Cfg.GetInt("\\RPLifePicsAgent\\", "ProductUpdateDeltaMinutes");
				return new TimeSpan(hours, minutes, 0);
			}

		}
		//--- Support Functions for Executable LifePicsAgent

		internal static int SimulationDelayInSeconds
		{
			get
			{
                return Cfg.GetInt("\\RPLifePicsAgent\\", "SimulationDelayInSeconds", 30);
			}
		}
		internal static bool SimulationMode
		{
			get
			{
                string mode = Cfg.GetString("\\RPLifePicsAgent\\", "SimulationMode");
				return Convert.ToBoolean(mode);
			}
		}
		#endregion

	}
}
