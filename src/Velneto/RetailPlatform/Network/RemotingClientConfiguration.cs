/*
 * Keeps a .NET Remoting client configuration file in step with a remote object's type, its tcp URL
 * (server, port, endpoint), a channel name and a timeout. Constructors store any explicit values
 * first; LoadConfigFile then fills only fields that are still empty from an existing file, so
 * explicit values win. Reading FileName calls UpdateRemotingConfigFile before returning the path.
 * That method rewrites the wellknown and channel entries when they differ from the fields, or
 * builds a new file when none exists or the existing one fails to process. The ChannelName and
 * TimeoutMilliseconds getters store a new GUID and 3000 ms when empty, and these defaults are what
 * get written.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Xml;
using System.Text.RegularExpressions;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
	/// <summary>
	/// Summary description for RemotingClientConfiguration.
	/// </summary>
	public class RemotingClientConfiguration
	{
		#region Data Memebers
		/// <summary>
		/// Kept as a string because all settings are held as the text read from or written to XML;
		/// the numeric properties parse on read.
		/// </summary>
		private const string _DEFAULT_TIMEOUT_MILLISECONDS = "3000";
		private string _fileName = string.Empty;
		private string _remoteObjectType = string.Empty;
		private string _remoteServerName = string.Empty;
		private string _remoteServerPort = string.Empty;
		private string _remoteServerEndpoint = string.Empty;
		private string _timeoutMilliseconds = string.Empty;
		private string _channelName = string.Empty;
		#endregion Data Members

		/// <summary>
		/// Every value comes from the file; if it does not exist, all fields stay empty and
		/// RemoteServerPort will throw when int.Parse receives the empty string.
		/// </summary>
		public RemotingClientConfiguration(string fileName)
		{
			_fileName = fileName;
			LoadConfigFile();
		}

		/// <summary>
		/// Explicit values are stored before loading, so the file supplies only what is still
		/// empty, typically the channel name and timeout. remoteObjectType must be non-null because
		/// its setter dereferences it.
		/// </summary>
		public RemotingClientConfiguration(string fileName, Type remoteObjectType, string remoteServerName, int remoteServerPort, string remoteServerEndpoint)
		{
			_fileName = fileName;
			RemoteObjectType = remoteObjectType;
			_remoteServerName = remoteServerName;
			_remoteServerPort = remoteServerPort.ToString();
			_remoteServerEndpoint = remoteServerEndpoint;
			LoadConfigFile();
		}

		//****************************************************************
		#region File Loading/Saving
		//****************************************************************

		// Retrieves settings from an existing remoting configuration file
		// NOTE: Only missing remoting configuration settings will be loaded from the file
		//		 (existing values previously set will not be overwritten)
		private void LoadConfigFile()
		{
			// A missing file leaves all fields as they are.
			if (File.Exists(_fileName))
			{
				XmlDocument remotingConfigDocument = new XmlDocument();
				// A null resolver stops Load from fetching external resources the document refers
				// to.
				remotingConfigDocument.XmlResolver = null;
				remotingConfigDocument.Load(_fileName);

				XmlAttribute xmlAttribute = (XmlAttribute)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/client/wellknown/@url");
				if (xmlAttribute != null)
				{
					Regex regexPort = new Regex(":[0-9]*/(?!/)");
					if (regexPort.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerPort))
					{
						_remoteServerPort = regexPort.Match(xmlAttribute.Value).Value.Trim(':','/');
					}

					Regex regexName = new Regex(@"//[a-zA-Z0-9$-_.+!*'(),]*:");
					if (regexName.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerName))
					{
						_remoteServerName = regexName.Match(xmlAttribute.Value).Value.Trim('/',':');
					}

					// Matches the last slash-delimited segment up to the end, e.g. /Svc, trimmed
					// to Svc.
					Regex regexEndpoint = new Regex("/[a-zA-Z0-9_$-.+!*'(),]+$");
					if (regexEndpoint.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerEndpoint))
					{
						_remoteServerEndpoint = regexEndpoint.Match(xmlAttribute.Value).Value.Trim('/');
					}
				}

				// The //@type step takes the first type attribute on wellknown or any element
				// below it.
				xmlAttribute = (XmlAttribute)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/client/wellknown//@type");
				if (xmlAttribute != null && string.IsNullOrEmpty(_remoteObjectType))
				{
					_remoteObjectType = xmlAttribute.Value;
				}

				// Only the first channel's name and timeout are read.
				xmlAttribute = (XmlAttribute)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/channels/channel//@name");
				if (xmlAttribute != null && string.IsNullOrEmpty(_channelName))
				{
					_channelName = xmlAttribute.Value;
				}

				xmlAttribute = (XmlAttribute)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/channels/channel//@timeout");
				if (xmlAttribute != null && string.IsNullOrEmpty(_timeoutMilliseconds))
				{
					_timeoutMilliseconds = xmlAttribute.Value;
				}

			}
		}

		// Modifies or saves the remoting configuration file to the settings provided
		private void UpdateRemotingConfigFile()
		{
			if (File.Exists(_fileName))
			{
				try
				{
					XmlDocument remotingConfigDocument = new XmlDocument();
					remotingConfigDocument.XmlResolver = null;
					remotingConfigDocument.Load(_fileName);

					XmlAttribute xmlAttribute = (XmlAttribute)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/client/wellknown/@url");
					if (xmlAttribute != null)
					{
						// Each local stays empty unless its field is empty, in which case it takes
						// the part parsed from the current URL; the comparison below uses these
						// locals.
						string remoteServerPort = "";
						string remoteServerName = "";
						string remoteServerEndpoint = "";

						Regex regexPort = new Regex(":[0-9]*/(?!/)");
						if (regexPort.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerPort))
						{
							remoteServerPort = regexPort.Match(xmlAttribute.Value).Value.Trim(':','/');
						}

						Regex regexName = new Regex(@"//[a-zA-Z0-9$-_.+!*'(),]*:");
						if (regexName.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerName))
						{
							remoteServerName = regexName.Match(xmlAttribute.Value).Value.Trim('/',':');
						}

						Regex regexEndpoint = new Regex("/[a-zA-Z0-9_$-.+!*'(),]+$");
						if (regexEndpoint.IsMatch(xmlAttribute.Value) && string.IsNullOrEmpty(_remoteServerEndpoint))
						{
							remoteServerEndpoint = regexEndpoint.Match(xmlAttribute.Value).Value.Trim('/');
						}

						XmlElement wellknownElement = xmlAttribute.OwnerElement;
						// The type attribute is written back unconditionally, and settingsChanged
						// records whether it differed.
						bool settingsChanged = !wellknownElement.GetAttribute("type").Equals(_remoteObjectType);
						wellknownElement.SetAttribute("type", _remoteObjectType);

						XmlElement channelElement = (XmlElement)remotingConfigDocument.DocumentElement.SelectSingleNode(@"/configuration/system.runtime.remoting/application/channels/channel");
						if (channelElement != null)
						{
							// ChannelName may generate a GUID here, which then counts as a change
							// and gets saved.
							settingsChanged |= !channelElement.GetAttribute("name").Equals(ChannelName) ||
								!channelElement.GetAttribute("timeout").Equals(TimeoutMilliseconds.ToString());
							channelElement.SetAttribute("name", ChannelName);
							channelElement.SetAttribute("timeout", TimeoutMilliseconds.ToString());
						}

						// Saving is skipped only when every local equals its field and no
						// attribute changed.
						if (!remoteServerPort.Equals(_remoteServerPort) ||
							!remoteServerName.Equals(_remoteServerName) ||
							!remoteServerEndpoint.Equals(_remoteServerEndpoint) ||
							settingsChanged)
						{
							// The URL is always rebuilt with the tcp scheme from the current
							// fields, whatever scheme the file used.
							xmlAttribute.Value = string.Format("tcp://{0}:{1}/{2}",_remoteServerName,_remoteServerPort,_remoteServerEndpoint);

							// Output is UTF-8 with tab indentation, newlines in text become
							// character entities, and the underlying stream is closed after
							// writing.
							XmlWriterSettings settings = new XmlWriterSettings();
							settings.CloseOutput = true;
							settings.Indent = true;
							settings.ConformanceLevel = ConformanceLevel.Document;
							settings.Encoding = System.Text.Encoding.UTF8;
							settings.IndentChars = "\t";
							settings.NewLineHandling = NewLineHandling.Entitize;

							// Messages from ConfigUtil.SaveToFile are forwarded to the
							// XmlDocConfigSet event logger in the ControlFlow category.
							ILogEvent eventLogger = GlobalEventLogger.GlobalLogger.GetEventLogger("XmlDocConfigSet",EventSeverity.Informational);

							Action<EventSeverity, string> logAction = (sev, msg) => {
								eventLogger.LogEvent(sev, EventCategory.ControlFlow, msg);
							};

							ConfigUtil.SaveToFile(remotingConfigDocument, _fileName, settings, logAction);
						}
					}
				}
				catch (Exception)
				{
					// Any failure while reading or updating deletes the file, so the block below
					// regenerates it from the fields.
					File.Delete(_fileName);
				}
			}

			// Runs both for a file that never existed and for one just deleted above.
			if (!File.Exists(_fileName))
			{
				XmlDocument remotingConfigDocument = new XmlDocument();

				remotingConfigDocument.AppendChild(remotingConfigDocument.CreateXmlDeclaration("1.0","utf-8",null));

				XmlElement configurationElement = remotingConfigDocument.CreateElement("configuration");
				remotingConfigDocument.AppendChild(configurationElement);

				XmlElement runtimeRemotingElement = remotingConfigDocument.CreateElement("system.runtime.remoting");
				configurationElement.AppendChild(runtimeRemotingElement);

				XmlElement applicationElement = remotingConfigDocument.CreateElement("application");
				runtimeRemotingElement.AppendChild(applicationElement);

				XmlElement clientElement = remotingConfigDocument.CreateElement("client");
				applicationElement.AppendChild(clientElement);

				XmlElement wellknownElement = remotingConfigDocument.CreateElement("wellknown");
				wellknownElement.SetAttribute("type", _remoteObjectType);
				wellknownElement.SetAttribute("url", string.Format("tcp://{0}:{1}/{2}", _remoteServerName, _remoteServerPort, _remoteServerEndpoint));
				clientElement.AppendChild(wellknownElement);

				XmlElement channelsElement = remotingConfigDocument.CreateElement("channels");
				applicationElement.AppendChild(channelsElement);

				XmlElement channelElement = remotingConfigDocument.CreateElement("channel");
				channelElement.SetAttribute("name",ChannelName);
				// New files always get a tcp channel with a binary client formatter.
				channelElement.SetAttribute("ref", "tcp");
				channelElement.SetAttribute("timeout", TimeoutMilliseconds.ToString());
				channelsElement.AppendChild(channelElement);

				XmlElement clientProvidersElement = remotingConfigDocument.CreateElement("clientProviders");
				channelElement.AppendChild(clientProvidersElement);

				XmlElement formatterElement = remotingConfigDocument.CreateElement("formatter");
				formatterElement.SetAttribute("ref", "binary");
				clientProvidersElement.AppendChild(formatterElement);

				// Written with XmlDocument.Save directly, without the writer settings or event
				// logging used for updates.
				remotingConfigDocument.Save(_fileName);
			}
		}
		
		#endregion File Loading/Saving

		//****************************************************************
		#region Accessor Methods
		//****************************************************************
		public string FileName 
		{
			// Reading this property writes the file as a side effect, so callers get a path whose
			// contents reflect the current settings.
			get 
			{
				UpdateRemotingConfigFile();
				return _fileName;
			}
		}

		public Type RemoteObjectType
		{
			get 
			{
				// Type.GetType returns null when the stored name cannot be resolved.
				return System.Type.GetType(_remoteObjectType);
			}
			set 
			{
				// Stored as "FullName, AssemblyName", without version or public key.
				_remoteObjectType = value.FullName + ", " + value.Assembly.GetName().Name;
			}
		}
		
		public string RemoteServerName
		{
			get 
			{
				return _remoteServerName;
			}
			set 
			{
				_remoteServerName = value;
			}
		}

		public int RemoteServerPort
		{
			get 
			{
				// Throws FormatException when the port is empty or not numeric.
				return int.Parse(_remoteServerPort);
			}
			set 
			{
				_remoteServerPort = value.ToString();
			}
		}

		public string RemoteServerEndpoint
		{
			get 
			{
				return _remoteServerEndpoint;
			}
			set 
			{
				_remoteServerEndpoint = value;
			}
		}

		public int TimeoutMilliseconds
		{
			get 
			{
				// The default is stored, so later reads and file writes use the same value.
				if (string.IsNullOrEmpty(_timeoutMilliseconds))
				{
					_timeoutMilliseconds = _DEFAULT_TIMEOUT_MILLISECONDS;
				}
				return int.Parse(_timeoutMilliseconds);
			}
			set 
			{
				_timeoutMilliseconds = value.ToString();
			}
		}

		public string ChannelName
		{
			get 
			{
				if (string.IsNullOrEmpty(_channelName))
				{
					// Generated once per instance and kept, so repeated updates write the same
					// name.
					_channelName = Guid.NewGuid().ToString();
				}
				return _channelName;
			}
			set 
			{
				_channelName = value;
			}
		}
		#endregion Accessor Methods
	}
}
