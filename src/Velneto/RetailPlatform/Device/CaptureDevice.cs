/*
 * Abstract base for capture devices: subclasses supply the source check, source count and lookup,
 * and media state, while the base reads instruction and browse keys from configuration and relays
 * check-for-sources progress. Handlers added through CheckForSourcesEvent accumulate in one
 * private delegate, which subclasses raise through the protected SendCheckForSourcesEvent.
 */
namespace Velneto.RetailPlatform.Device
{
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Input;
    using System;

    public abstract class CaptureDevice : DeviceBase, IDeviceMultimedia, ICaptureDevice2, ICaptureDevice, IDevice
    {
        private const int _DEFAULT_NUMBER_OF_SOURCE_COPY_THREADS = 1;
        /// <summary>
        /// Null until the first handler is added, and null again once the last one is removed.
        /// </summary>
        private CheckForSourcesEventHandler _checkForSources;

        public event CheckForSourcesEventHandler CheckForSourcesEvent
        {
            add
            {
                this._checkForSources += value;
            }
            remove
            {
                this._checkForSources -= value;
            }
        }

        public CaptureDevice()
        {
        }

        public abstract bool CheckForSources();

        // a device that also reads documents overrides this (ScannerClient)
        public virtual bool CheckForSources(bool Docs)
        {
            // Ignores the flag, so unless a subclass overrides this, both overloads run the same
            // check.
            return CheckForSources();
        }

        public string TextInstructionKey
        {
            get
            {
                // Configuration is queried on every read, and a missing value (null) becomes an
                // empty string, so callers never get null. The next four properties repeat this
                // pattern, each with its own name.
                string str = Cfg.GetString(this._configKey, "TextInstructions");
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        public string AudioInstructionKey
        {
            get
            {
                string str = Cfg.GetString(this._configKey, "AudioInstructions");
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        public string VideoInstructionKey
        {
            get
            {
                string str = Cfg.GetString(this._configKey, "VideoInstructions");
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        public string BrowseButtonKey
        {
            get
            {
                string str = Cfg.GetString(this._configKey, "BrowseButton");
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        public string BrowseLabelKey
        {
            get
            {
                string str = Cfg.GetString(this._configKey, "BrowseLabel");
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        public abstract int NumberOfSources { get; }

        public abstract ISource GetSource(int index);
        protected void SendCheckForSourcesEvent(CheckForSourcesEventArgs args)
        {
            // When there are no subscribers, the call does nothing.
            if (this._checkForSources != null)
            {
                // A handler's exception is logged at debug level and swallowed, so it never
                // reaches the device's caller; handlers later in the invocation list are then not
                // called.
                try
                {
                    this._checkForSources(this, args);
                }
                catch (Exception exception)
                {
                    base._eventLogger.LogDebug("CaptureDevice:SendCheckForSourcesEvent - Exception caught sending OnCheckForSourcesEvent: " + exception.ToString());
                }
            }
        }

        public abstract bool IsMediaLoaded { get; }

        public virtual int NumberOfSourceCopyThreads
        {
            get
            {
                // Defaults to one; subclasses may override it.
                return 1;
            }
        }

        public abstract bool ValidateMedia { get; }
    }
}
