using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PermanentServices
{
	/// <summary>
	/// Access to the kiosk's permanent services by name.
	/// </summary>
	public interface IPermanentServices
	{
		object GetService(string serviceName);
	}

	/// <summary>
	/// The permanent services of this process, behind the IPermanentServices interface.
	/// </summary>
	public class PermanentServicesProxy : IPermanentServices
	{
		public object GetService(string serviceName)
		{
			return PermanentServices.GetService(serviceName);
		}
	}

	/// <summary>
	/// The kiosk's permanent services: long-lived server objects ("EpxHOPMgr", "EpxOrderStatus",
	/// "Flow Controller", ...) that every part of the kiosk shares. A service is made once, on first
	/// request, from configuration PermanentServices\&lt;service name&gt;: value Type (a .NET type name) or
	/// ProgID (a COM class); null when it is not configured or cannot be made.
	/// </summary>
	public static class PermanentServices
	{
		private const string ServicesKey = "PermanentServices";
		private static readonly Dictionary<string, object> mServices = new Dictionary<string, object>();
		private static readonly LoggingHelper mLog = new LoggingHelper("PermanentServices", EventSeverity.Warning);

		public static object GetService(string serviceName)
		{
			lock (mServices)
			{
				object service;
				if (!mServices.TryGetValue(serviceName, out service) || service == null)
				{
					service = CreateService(serviceName);
					mServices[serviceName] = service;
				}
				return service;
			}
		}

		private static object CreateService(string serviceName)
		{
			string key = ServicesKey + "\\" + serviceName;
			try
			{
				Type type = null;
				string typeName = Cfg.GetString(key, "Type", "");
				if (typeName.Length > 0)
				{
					type = Type.GetType(typeName);
				}
				else
				{
					string progId = Cfg.GetString(key, "ProgID", "");
					if (progId.Length > 0)
					{
						type = Type.GetTypeFromProgID(progId);
					}
				}
				if (type == null)
				{
					mLog.LogWarn("Permanent service {0} is not available", serviceName);
					return null;
				}
				return Activator.CreateInstance(type);
			}
			catch (Exception e1)
			{
				mLog.LogErr("Could not create permanent service {0}: {1}", serviceName, e1.Message);
				return null;
			}
		}
	}
}
