using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ConfigMonitor
{
	public delegate void OnConfigChangedDelegate();

	public delegate void ConfigChangedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Tells the parts of the kiosk that cache configuration (destinations, product catalogs...) that the
	/// system configuration has changed. A setup screen calls NotifyConfigurationChanged after saving;
	/// every listening monitor then raises OnConfigChanged and ConfigurationChanged.
	/// </summary>
	public class SystemConfigurationMonitor
	{
		private static readonly List<SystemConfigurationMonitor> mListeners = new List<SystemConfigurationMonitor>();
		private static readonly LoggingHelper mLog = new LoggingHelper("SystemConfigurationMonitor", EventSeverity.Warning);

		public event OnConfigChangedDelegate OnConfigChanged;
		public event ConfigChangedEventHandler ConfigurationChanged;

		public SystemConfigurationMonitor()
			: this(true)
		{
		}

		/// <param name="listen">true to be told of changes, false for a monitor that only notifies</param>
		public SystemConfigurationMonitor(bool listen)
		{
			if (listen)
			{
				lock (mListeners)
				{
					mListeners.Add(this);
				}
			}
		}

		/// <summary>
		/// Tells every listening monitor that the configuration changed.
		/// </summary>
		/// <param name="source">who changed it (for the log)</param>
		public void NotifyConfigurationChanged(string source)
		{
			mLog.LogInfo("Configuration changed by {0}", source);
			SystemConfigurationMonitor[] listeners;
			lock (mListeners)
			{
				listeners = mListeners.ToArray();
			}
			foreach (SystemConfigurationMonitor listener in listeners)
			{
				listener.RaiseChanged();
			}
		}

		private void RaiseChanged()
		{
			try
			{
				OnConfigChangedDelegate onConfigChanged = OnConfigChanged;
				if (onConfigChanged != null)
				{
					onConfigChanged();
				}
				ConfigChangedEventHandler configurationChanged = ConfigurationChanged;
				if (configurationChanged != null)
				{
					configurationChanged(this, EventArgs.Empty);
				}
			}
			catch (Exception e1)
			{
				mLog.LogErr("A configuration change handler failed: {0}", e1.ToString());
			}
		}
	}
}
