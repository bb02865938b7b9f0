/*
 * Forwards configuration set, key, value and key attribute operations to a remote config manager
 * service through one shared static channel. Every public method wraps its single service call in
 * a delegate passed to ServiceCall, which stores the result in a captured local that the method
 * then returns. ServiceCall retries communication failures up to a configured count. After each
 * failure it discards the shared channel, so the next attempt builds a fresh one. Building a
 * channel may first start a local service host process, as named and timed by app settings. Typed
 * service faults are rethrown at once, wrapped, without a retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ConfigMgrSrvcRef.Types;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Configuration;

namespace Velneto.RetailPlatform.ConfigMgrSrvcClient
{
    /// <summary>
    /// Instances hold no state of their own. The channel, lock and retry bound are static, so all
    /// instances share one connection, and a failure seen through any instance drops that
    /// connection for all of them.
    /// </summary>
    public class ConfigMgrClient : IConfigManager, IConfigSet, IConfigSetReader, IConfigSetWriter, IConfigSetKeyAttributeReader
    {
        public void ReloadConfigSet(string cfgSetName)
        {
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                service.ReloadConfigSet(cfgSetName); 
            });
        }

        public void ChangeConfigSetLocation(string cfgSetName, string newLocation)
        {
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                service.ChangeConfigSetLocation(cfgSetName, newLocation);
            });
        }

        public string GetCfgSetLocation(string cfgSetName)
        {
            // The delegate runs synchronously inside ServiceCall, so this local is assigned before
            // it is returned. If every attempt fails, ServiceCall throws and the return is never
            // reached.
            string location = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                location = service.GetCfgSetLocation(cfgSetName);
            });

            return location;
        }

        public string GetCfgSetSafeCopyLocation(string cfgSetName)
        {
            string safeCopyLocation = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                safeCopyLocation = service.GetCfgSetSafeCopyLocation(cfgSetName);
            });

            return safeCopyLocation;
        }
        public string GetCfgSetType(string cfgSetName)
        {
            string ctype = null;

            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                ctype = service.GetCfgSetType(cfgSetName);
            });

            return ctype;
        }

        public string GetCfgSetAccess(string cfgSetName)
        {
            string caccess = null;

            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                caccess = service.GetCfgSetAccess(cfgSetName);
            });

            return caccess;
        }

        public void SendConfigSetCommand(string cfgSetName, ConfigSetCommand command)
        {
            // Stays null when the command has no arguments, so the service gets a null array
            // rather than an empty one.
            CommandArgument[] args = null;
            if (command.Args != null && command.Args.Count > 0)
            {
                args = new CommandArgument[command.Args.Count];
                int argsIndex = 0;
                foreach (KeyValuePair<string, object> kvp in command.Args)
                {
                    // A null value has no runtime type to serialize, so it is sent with a null
                    // DataType and null XmlData.
                    if (kvp.Value == null)
                    {
                        args[argsIndex++] = new CommandArgument() { Name = kvp.Key, DataType = null, XmlData = null };
                    }
                    else
                    {
                        using (StringWriter writer = new StringWriter())
                        {
                            // The serializer is built from the value's runtime type. A type
                            // XmlSerializer cannot handle throws here, before any service call is
                            // made.
                            XmlSerializer ser = new XmlSerializer(kvp.Value.GetType());
                            ser.Serialize(writer, kvp.Value);

                            // Records the runtime type's assembly-qualified name next to its XML,
                            // so the name and the text together describe the value.
                            args[argsIndex++] = new CommandArgument() { Name = kvp.Key, DataType = kvp.Value.GetType().AssemblyQualifiedName, XmlData = writer.ToString() };
                        }
                    }
                }
            }

            string failureMessage = null;
            int resultCode = 1;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                // failureMessage is passed by ref, so whatever the call leaves in it is copied
                // onto the command below.
                resultCode = service.SendConfigSetCommandFlattened(ref failureMessage, cfgSetName, command.CommandID, args);
            });

            command.FailureMessage = failureMessage;
            // The integer code is cast straight to the enum, so the service's codes must line up
            // with ConfigSetCommandResult's values.
            command.Result = (ConfigSetCommandResult)resultCode;
        }

        public string[] GetSubKeyNames(string keypath)
        {
            string[] subKeyName = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                subKeyName = service.GetSubKeyNames(keypath);
            });

            return subKeyName;
        }

        /// <summary>
        /// The default is handed to the service rather than applied here.
        /// </summary>
        public string GetValue(string keypath, string valuename, string defaultdata)
        {
            string value = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                value = service.GetValueWithDefault(keypath, valuename, defaultdata);
            });

            return value;
        }
        public string GetValue(string keypath, string valuename)
        {
            string value = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                value = service.GetValue(keypath, valuename);
            });

            return value;
        }

        public string[] GetValueNames(string keypath)
        {
            string[] valueName = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                valueName = service.GetValueNames(keypath);
            });

            return valueName;
        }

        public bool KeyExists(string keypath)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.KeyExists(keypath);
            });

            return result;
        }

        public bool ValueExists(string keypath, string valuename)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.ValueExists(keypath, valuename);
            });

            return result;
        }

        public bool CreateSubKey(string keypath, string subkeyname)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.CreateSubKey(keypath, subkeyname);
            });

            return result;
        }

        public bool DeleteKey(string keypath)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.DeleteKey(keypath);
            });

            return result;
        }

        public bool DeleteValue(string keypath, string valuename)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.DeleteValue(keypath, valuename);
            });

            return result;
        }
        public bool SetValue(string keypath, string valuename, string data)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.SetValue(keypath, valuename, data);
            });

            return result;
        }

        public bool GetKeyAttributeValue(string keypath, string attributeName, out string attributeValue)
        {
            bool result = false;
            string val = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                // Anonymous methods cannot use an out parameter of the enclosing method, so the
                // value goes through the local val and is copied out afterwards.
                result = service.GetKeyAttributeValue(out val, keypath, attributeName);
            });

            attributeValue = val;
            return result;
        }

        public Dictionary<string, string> GetKeyAttributes(string keypath)
        {
            Dictionary<string, string> result = null;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.GetKeyAttributes(keypath);
            });

            return result;
        }

        public bool KeyAttributeExists(string keypath, string attributeName)
        {
            bool result = false;
            ServiceCall(delegate(IConfigMgrSrvc service)
            {
                result = service.KeyAttributeExists(keypath, attributeName);
            });

            return result;
        }


        /// <summary>
        /// Thrown when a channel cannot be created. The cause is kept as the inner exception.
        /// </summary>
        public class ConfigMgrClientException : Exception
        {
            public ConfigMgrClientException(string message, Exception innerException) : base(message, innerException) { }
        }

        /// <summary>
        /// Carries the message from a typed service fault. The original FaultException is kept as
        /// the inner exception.
        /// </summary>
        public class ConfigMgrSrvcException : Exception
        {
            public ConfigMgrSrvcException(string message, Exception innerException) : base(message, innerException) { }
        } 

        // ---------------------------------------------------------------
        // Private interface
        // ---------------------------------------------------------------

        // Perform a service call with failover. 
        // If there is a communication-level failure, pause for a bit for a service host to start up, then 
        // retry the operation.
        private void ServiceCall(Action<IConfigMgrSrvc> action)
        {
            // The bound is reread on every pass. The channel getter on the first pass may replace
            // the static value of 3 with the configured one. Example: with configMgrClientMaxtries
            // set to 5, the loop starts with a bound of 3, channel creation raises it to 5, and up
            // to five attempts are made.
            for (int tries = 1; tries <= _maxTries; tries++)
            {
                // Runs outside the try, so a ConfigMgrClientException from channel creation
                // propagates at once and is not retried.
                IConfigMgrSrvc channel = ConfigMgrSrvc;

                try
                {
                    action(channel);
                }
                catch (System.ServiceModel.FaultException<ConfigMgrSrvcFault> fe)
                {
                    // A typed fault means the service was reached and answered, so the channel is
                    // kept and the call is not repeated.
                    throw new ConfigMgrSrvcException(fe.Detail.Message, fe);
                }
                catch (Exception e)
                {
                    // something failed - if we have a host, we should refresh the channel.
                    RefreshChannel(channel);

                    // throw exception if we are on the last attempt.
                    if (tries == _maxTries)
                    {
                        throw e;
                    }
                    // Retries with no delay. Because the failed channel was cleared, the next pass
                    // builds a new one, which may start the host and wait for it.
                    continue;
                }

                // if no exception we are done.
                break;
            } // for tries
        }

        // Get a service channel
        private IConfigMgrSrvc ConfigMgrSrvc
        {
            get
            {
                try
                {
                    // Double-checked creation: the shared field is read once without locking, and
                    // the lock is taken only when it is null.
                    IConfigMgrSrvc channel = _channel;
                    if (channel == null)
                    {
                        lock (_lock)
                        {
                            // Checked again under the lock, because another thread may have
                            // created the channel while this one waited.
                            if (_channel == null)
                            {
                                // Runs under the lock, so other threads needing a channel block
                                // here, including through the host startup wait of up to 30
                                // seconds.
                                LaunchServiceHost();
                                _channel = new ConfigMgrSrvcClient();
                                _maxTries = MaxTries;
                            }
                            channel = _channel;
                        }
                    }
                    return channel;
                }
                catch (Exception e)
                {
                    throw new ConfigMgrClientException("Failed to create channel", e);
                }
            }
        }

        // refresh the channel
        private void RefreshChannel(IConfigMgrSrvc channel)
        {
            // Only ConfigMgrSrvcClient instances are reset and aborted. A channel of any other
            // type is left as it is.
            if (channel is ConfigMgrSrvcClient)
            {
                lock (_lock)
                {
                    // Clears the shared field only if it still holds the failed channel. Another
                    // thread may already have replaced it, and clearing then would throw away the
                    // new, working channel.
                    if (object.ReferenceEquals(channel, _channel))
                    {
                        _channel = null;
                    }
                }

                // Aborts outside the lock and ignores any error, since this channel is being
                // discarded anyway.
                try
                {
                    ((ConfigMgrSrvcClient)channel).Abort();
                }
                catch
                {
                }
            } // if ConfigMgrSrvcClient
        }

        // ---------------------------------------------------------------
        // Helper methods
        // ---------------------------------------------------------------

        // attempt to launch the ConfigMgrSrvcHost.exe
        private void LaunchServiceHost()
        {
            string serviceHostName = ServiceHostName;
            // Without a configured host name, no process check or launch happens, and the channel
            // is created directly.
            if (string.IsNullOrEmpty(serviceHostName))
            {
                return;
            }

            // GetProcessesByName matches the process name without its extension. If any matching
            // process exists, nothing is started, and the returned handles are disposed.
            Process[] pcs = System.Diagnostics.Process.GetProcessesByName(serviceHostName);
            if (pcs != null && pcs.Length > 0)
            {
                foreach (Process p in pcs)
                {
                    p.Dispose();
                }
                return;
            }

            string filename = ServiceHostFilename;
            // The executable must be named explicitly in configuration. Without it, nothing is
            // started even when no host is running.
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            Process pc = System.Diagnostics.Process.Start(filename);
            if (pc != null)
            {
                pc.Dispose();
            }

            double waittime = ServiceStartupSeconds;
            // For example, a setting of 2.5 sleeps 2500 ms, and 90 is capped to 30 s. Values under
            // 0.001, including negatives, skip the sleep entirely.
            if (waittime >= 0.001)
            {
                Thread.Sleep((int)(waittime * 1000));
            }
        }

        // need ConfigMgrSrvcHostName to determine if ConfigMgrSrvcHost is running
        private string ServiceHostName
        {
            get
            {
                string result = null;
                try
                {
                    // The indexer yields null for a missing key. Configuration errors are
                    // swallowed, so they also give null, which disables the process check.
                    result = ConfigurationManager.AppSettings["configMgrSrvcHostName"];
                }
                catch
                { }
                return result;
            }
        }

        // If the client determines that the service has terminated, it can try to start the service up. This
        // specifies the Filename that we start up. This item has to be explicitly set
        private string ServiceHostFilename
        {
            get
            {
                string result = null;
                try
                {
                    result = ConfigurationManager.AppSettings["configMgrSrvcHostFilename"];
                }
                catch
                { }
                return result;
            }
        }

        // after starting ConfigMgrSrvcHost, how long to wait
        private double ServiceStartupSeconds
        {
            get
            {
                double waitTime = 1.0; // default wait time
                try
                {
                    // A missing key makes double.Parse throw on null. That error, like any text
                    // that does not parse, is caught and leaves the 1 second default. Parsing uses
                    // the current culture.
                    waitTime = Math.Min(30, double.Parse(ConfigurationManager.AppSettings["configMgrSrvcHostStartupSeconds"]));
                }
                catch { }
                return waitTime;
            }
        }

        private int MaxTries
        {
            get
            {
                int maxTries = 3;
                try
                {
                    // For example, "0" or "-2" becomes 1, and a missing or non-numeric setting
                    // keeps 3.
                    maxTries = Math.Max(1, int.Parse(ConfigurationManager.AppSettings["configMgrClientMaxtries"]));
                }
                catch { }
                return maxTries;
            }
        }
        /// <summary>
        /// Static, so one lock guards the shared channel across all instances.
        /// </summary>
        private static object _lock = new object();
        private static IConfigMgrSrvc _channel = null;
        /// <summary>
        /// Bound used before any channel exists. It is replaced with the configured value each time
        /// a channel is created.
        /// </summary>
        private static int _maxTries = 3;
    }
}
