#region Summary
/// <summary>
///     file name: ValidateFolders.cs
///     The ValidateFolders class reports whether a comma separated list of folders all exist.
/// </summary>
#endregion Summary

#region Using Directives
using Velneto.RetailPlatform.Logging;
using System;
using System.IO;
#endregion Using Directives

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Reports whether every folder named in a comma separated string exists, to answer the
    /// INetWorkHCCommunication checks. Both ping and TestConnection pass their value straight to
    /// PathsOK, which returns false at the first missing folder.
    /// </summary>
    internal class ValidateFolders : INetWorkHCCommunication
    {
        private static LoggingHelper _logger;
        internal static LoggingHelper Logger
        {
            get {
                // The logger is created on first access and then shared by every instance.
                if (_logger == null) {
                    _logger = new LoggingHelper("ValidateFolders");
                }
                return _logger;
            }
        }

        public ValidateFolders()
        {
        }

        #region INetWorkHCCommunication Members

        public bool ping(string value)
        {
            return this.PathsOK(value);
        }
        
        public bool TestConnection(string value)
        {
            return this.PathsOK(value);
        }

        #endregion

        private bool PathsOK(string pathstrings)
        {
            // Entries are not trimmed, so "C:\a, C:\b" tests " C:\b" with its leading space; an
            // empty string gives one empty entry, which Directory.Exists reports as missing.
            string[] pathlist = pathstrings.Split(',');
            if (pathlist.Length > 0)
            {
                foreach (string path in pathlist)
                {
                    if (!Directory.Exists(path))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ShouldShowOnNHC()
        {
            return true;
        }
    }
}
