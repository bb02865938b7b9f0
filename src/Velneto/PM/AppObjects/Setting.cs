namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// This class wraps a config setting (<Group>/<Settings>/<Setting>).
    /// </summary>
    internal class Setting
    {
        public bool _changed; // flag indicating this setting has been altered and needs to be saved
        public string _keyPath; // full key path of setting
        private Dictionary<string, string> _attributeBuffer; // buffer for attribute being modified prior to writing to config

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="keyPath">The key path.</param>
        public Setting(string keyPath)
        {
            _keyPath = keyPath;
        }

        /// <summary>
        /// Gets the attribute buffer.
        /// </summary>
        private Dictionary<string, string> AttributeBuffer
        {
            get
            {
                if (_attributeBuffer == null)
                {
                    _attributeBuffer = new Dictionary<string, string>();
                }
                return _attributeBuffer;
            }
        }

        /// <summary>
        /// Gets or sets an attribute on the settings.
        /// </summary>
        /// <param name="attributeName">Attribute name.</param>
        /// <returns>Attribute value string.</returns>
        public string this[string attributeName]
        {
            get
            {
                if (!Cfg.ValueExists(_keyPath, attributeName))
                {
                    throw new Exception(string.Format("There is no value '{0}' for config key '{1}'.", attributeName, _keyPath));
                }
                else
                {
                    if (!AttributeBuffer.ContainsKey(attributeName))
                    {
                        AttributeBuffer[attributeName] = Cfg.GetString(_keyPath, attributeName);
                    }
                    return (AttributeBuffer[attributeName]);
                }
            }

            set
            {
                _changed = true;
                AttributeBuffer[attributeName] = value;
            }
        }

        /// <summary>
        /// Gets list of attribute names.
        /// </summary>
        public string[] AttributeNames
        {
            get
            {
                return (Cfg.GetValueNames(_keyPath));
            }
        }

        /// <summary>
        /// Saves attribute bufferings into Cfg.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            bool success = true;
            if (_changed)
            {
                // Iterate thru the buffered attributes and save to Cfg
                foreach (string key in AttributeBuffer.Keys)
                {
                    try
                    {
                        Cfg.SetString(_keyPath, key, AttributeBuffer[key]);
                    }
                    catch (Exception ex)
                    {
                        CustomerInfoHelper.Log.LogErr("Setting.Save - exception saving {0} to {1} with value {2}\n{3}.",
                            _keyPath, key, AttributeBuffer[key], ex);

                        success = false;
                    }
                }
            }

            return (success);
        }
    }
}
