/*
 * Rewrites and reads .NET remoting XML config files and registers them with RemotingConfiguration,
 * keeping the values read from the file in protected fields for the derived helpers.
 * ConfigureRemoting is the entry point: it first rewrites the port and server in the file on disk
 * when asked, then reloads the fields from the saved file, and only then configures remoting from
 * it. The client helper later uses _url, RemotingServerHelper uses _rpEndpoint to publish an
 * existing object, and RemoveChannel unregisters the channel by the name read here. State lives in
 * the instance, so each helper remembers the last file it configured.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Velneto.RetailPlatform.Logging;
using System.Text.RegularExpressions;
using System.Xml;
using Velneto.RetailPlatform.Config;
using System.Text;

namespace Velneto.RetailPlatform.Network
{
    public class RemotingHelperBase
    {
        #region Constants

        private const string _LOGGING_SOURCE = "RemotingHelperBase";

        #endregion

        #region Member Variables

        private ILoggingHelper _log;

        /// <summary>
        /// These fields are set only by ExtractDataFromConfigFile; when a later file lacks an
        /// attribute, the value from an earlier file stays.
        /// </summary>
        protected string _url;
        protected string _channelName;
        protected string _port;
        protected string _rpEndpoint;
        protected string _type;

        protected Guid _uniqueId;
        /// <summary>
        /// Sentinel meaning "keep the port the file already has".
        /// </summary>
        protected int _NO_PORT = -1;

        #endregion

        #region Constructor

        public RemotingHelperBase()
        {
            _uniqueId = Guid.NewGuid();
        }

        #endregion

        #region Properties

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper(_LOGGING_SOURCE);
                }

                return _log;
            }
        }

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Rewrites the first channel port attribute and the port and host inside the first
        /// wellknown client URL, saving only when something changed. A null XmlResolver keeps the
        /// load from fetching external resources.
        /// </summary>
        private void UpdateConfigFile(string configFilePath, string serverMachineName, int port)
        {
            // Detect changes.
            bool hadChanges = false;
            XmlAttribute attribute;

            // Make changes.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(configFilePath);

            // Now that we have the file loaded, we can make some updates.
            if (_NO_PORT != port)
            {
                // On all the ports...
                attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/channels//@port") as XmlAttribute;
                // SelectSingleNode returns only the first port attribute in document order, so
                // only that channel gets the new port.
                if (attribute != null)
                {
                    attribute.Value = port.ToString();
                    hadChanges = true;
                }

                // ...on the url.
                attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/client/wellknown//@url") as XmlAttribute;
                if (attribute != null)
                {
                    // Be sure to match the entire group so we don't erase other settings. This is done by
                    // looking for a number followed by a slash. This way if we match a server machine name, we 
                    // won't erase the port, whereas if we match a port number, we won't erase the url.
                    var p = new Regex(":[0-9]*/(?!/)");

                    if (p.IsMatch(attribute.Value) == false)
                    {
                        throw new ApplicationException("Failed to match the port in the configured URL.");
                    }

                    attribute.Value = p.Replace(attribute.Value, ":" + port.ToString() + "/");
                    hadChanges = true;
                }
            }

            if (string.IsNullOrEmpty(serverMachineName) == false)
            {
                attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/client/wellknown//@url") as XmlAttribute;
                if (attribute != null)
                {
                    // Be sure to match the entire group so we don't erase other settings.
                    var p = new Regex("//[a-zA-Z0-9$-_.+!*'(),]*:");
                    if (p.IsMatch(attribute.Value) == false)
                    {
                        throw new ApplicationException("Failed to match the servername in the configured URL.");
                    }

                    attribute.Value = p.Replace(attribute.Value, "//" + serverMachineName + ":");
                    hadChanges = true;
                }
            }

            // An unchanged file is never written back.
            if (hadChanges)
            {
                var settings = new XmlWriterSettings();
                settings.CloseOutput = true;
                settings.Indent = true;
                settings.ConformanceLevel = ConformanceLevel.Document;
                settings.Encoding = Encoding.UTF8;
                settings.IndentChars = "\t";
                settings.NewLineHandling = NewLineHandling.Entitize;

                // Messages raised while saving go to the global event logger under the
                // "XmlDocConfigSet" source.
                ILogEvent eventLogger = GlobalEventLogger.GlobalLogger.GetEventLogger("XmlDocConfigSet", EventSeverity.Debug);

                Action<EventSeverity, string> loggingDelegate = (sev, msg) =>
                                                           {
                                                               eventLogger.LogEvent(sev, EventCategory.ControlFlow, msg);
                                                           };

                ConfigUtil.SaveToFile(xmlDocument, configFilePath, settings, loggingDelegate);
            }
        }

        /// <summary>
        /// Each XPath takes the first match in document order, and the //wellknown step covers both
        /// client and service entries. The channel name falls back to the ref attribute when no
        /// channel has a name attribute.
        /// </summary>
        private void ExtractDataFromConfigFile(string filePath)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filePath);

            XmlAttribute attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application//wellknown/@url") as XmlAttribute;
            if (attribute != null)
            {
                _url = attribute.Value;
            }

            attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application//wellknown/@type") as XmlAttribute;
            if (attribute != null)
            {
                _type = attribute.Value;
            }

            attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/channels//@name") as XmlAttribute;
            if (attribute == null)
            {
                attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/channels//@ref") as XmlAttribute;
            }

            if (attribute != null)
            {
                _channelName = attribute.Value;
            }

            attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/channels//@port") as XmlAttribute;
            if (attribute != null)
            {
                _port = attribute.Value;
            }

            attribute = xmlDocument.DocumentElement.SelectSingleNode("/configuration/system.runtime.remoting/application/channels//@rpendpoint") as XmlAttribute;
            if (attribute != null)
            {
                _rpEndpoint = attribute.Value;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The order matters: the fields must be read after the rewrite to reflect the new server
        /// and port, and Configure reads the saved file from disk. Because extraction runs before
        /// Configure, the fields are set even when Configure throws. A RemotingException is only
        /// logged at Debug, while XML and file errors reach the caller; the false argument turns
        /// off the security check in Configure.
        /// </summary>
        protected void ConfigureRemoting(string configFilePath, string serverMachineName, int port)
        {
            try
            {
                UpdateConfigFile(configFilePath, serverMachineName, port);
                ExtractDataFromConfigFile(configFilePath);

                RemotingConfiguration.Configure(configFilePath, false);
            }
            catch (RemotingException ex)
            {
                // If you try to reconfigure the same type of server, you'll receive an exception. If
                // your new configuration is the same as the old, you don't have to worry about the 
                // exception. 
                Log.LogDebug("ConfigureRemoting - exception using config file '{0}' If re-registering the same remote type there won't be any problems.{1}{1}{2}", (configFilePath != null) ? configFilePath : "NULL", Environment.NewLine, ex);
            }
        }

        protected void ConfigureRemoting(string configFilePath)
        {
            ConfigureRemoting(configFilePath, null, _NO_PORT);
        }

        /// <summary>
        /// Stops at the first registered channel whose name equals _channelName, whether
        /// unregistering it works or not. A failure is written to the console and returns false, as
        /// does finding no match.
        /// </summary>
        protected bool RemoveChannel()
        {
            bool bRetVal = false;
            
            var currentlyRegisteredChannels = ChannelServices.RegisteredChannels;
            foreach (IChannel channel in currentlyRegisteredChannels)
            {
                if (_channelName == channel.ChannelName)
                {
                    try
                    {
                        ChannelServices.UnregisterChannel(channel);
                        bRetVal = true;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(string.Format("Failed to remove channel {0}. {1}",
                                          string.IsNullOrEmpty(_channelName) ? "NULL" : _channelName,
                                          ex.Message));                        
                    }

                    break;
                }
            }
            return bRetVal;
        }
        #endregion

        #endregion

        #region Public Members

        public string UniqueID
        {
            get
            {
                return _uniqueId.ToString();
            }
        }
        
        #endregion
    }

    /// <summary>
    /// Sets up remoting from a server config file and publishes an existing object under the
    /// endpoint named in that file.
    /// </summary>
    public class RemotingServerHelper : RemotingHelperBase
    {
        public void ConfigureServer(string configFilePath)
        {
            ConfigureServer(configFilePath, _NO_PORT);
        }

        public void ConfigureServer(string configFilePath, int port)
        {
            ConfigureRemoting(configFilePath, null, port);
        }

        public bool ShareServerInstance(MarshalByRefObject server, string configFilePath)
        {
            return ShareServerInstance(server, configFilePath, _NO_PORT);
        }

        /// <summary>
        /// The endpoint comes from the rpendpoint attribute on a channel element and must be a bare
        /// name, not a URL; a missing or malformed endpoint throws, while a failed Marshal is
        /// printed to the console and returns false.
        /// </summary>
        public bool ShareServerInstance(MarshalByRefObject server, string configFilePath, int port)
        {
            bool bRetVal = false;
            ConfigureRemoting(configFilePath, null, port);

            if (_rpEndpoint == null)
            {
                throw new InvalidOperationException(string.Format("No endpoint specified in the config file '{0}'.", configFilePath));
            }

            if (_rpEndpoint.IndexOfAny(new char[] { ':', '/' }) > -1)
            {
                throw new InvalidOperationException(string.Format("Your endpoint '{0}' in file '{1}' contains illegal characters. Don't pass in a full URL (ex. tcp://machine/endpoint), just the endpoint.", _rpEndpoint, configFilePath));
            }

            ObjRef objRef = null;
            try
            {
                objRef = RemotingServices.Marshal(server, _rpEndpoint);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ShareServerInstance -> exception.{0}{1}", Environment.NewLine, ex);
                objRef = null;
            }
            finally
            {
                bRetVal = (null != objRef);
            }

            return bRetVal;
        }
    }
}
