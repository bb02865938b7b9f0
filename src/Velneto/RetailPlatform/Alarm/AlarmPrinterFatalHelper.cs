/*
 * Keeps a comma-separated list of destinations in the config store, under the
 * "bad-destination-list" value of the AlarmPrinterFatalValues/Cache key, and mirrors it in memory.
 * Load reads the stored list. Add, Remove and Clear change the in-memory list and write it back
 * through Save. Update turns an enable flag into Remove or Add, so the list holds the disabled
 * destinations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Alarm
{
    public class AlarmPrinterFatalHelper
    {
        List<string> _destinationList;

        public AlarmPrinterFatalHelper()
        {
            _destinationList = new List<string>();
        }

        public List<string> Load()
        {
            string keySource = Path.Combine( "AlarmPrinterFatalValues", "Cache" );

            // If the key or value is missing, the in-memory list is returned unchanged, which is
            // empty on a new instance.
            if ( Cfg.KeyExists( keySource ) == true && Cfg.ValueExists( keySource, "bad-destination-list" ) == true )
            {
                string destinationListString = Cfg.GetString( keySource, "bad-destination-list" );
                if ( !string.IsNullOrEmpty( destinationListString ) == true )
                {
                    // No trimming: "A, B" gives "A" and " B".
                    _destinationList = destinationListString.Split( ',' ).ToList<string>();
                }
            }

            return _destinationList;
        }

        public void Clear()
        {
            _destinationList = new List<string>();
            Save();
        }

        public void Update( string dest, bool enable )
        {
            if ( enable == true )
            {
                Remove( dest );
            }
            else
            {
                Add( dest );
            }
        }

        public void Add( string dest )
        {
            // Duplicates are ignored, and Save runs only when the list actually changes.
            if ( _destinationList.Contains( dest ) == false )
            {
                _destinationList.Add( dest );
                Save();
            }
        }

        public void Remove( string dest )
        {
            if ( _destinationList.Contains(dest ) == true )
            {
                _destinationList.Remove( dest );
                Save();
            }
        }

        private void Save()
        {
            // An empty list joins to an empty string, which Load then skips.
            string destinationListString = String.Join( ",", _destinationList );
            string keySource = Path.Combine( "AlarmPrinterFatalValues", "Cache" );

            // Without the key, changes stay in memory only.
            if ( Cfg.KeyExists( keySource ) == true )
            {
                Cfg.SetString( keySource, "bad-destination-list", destinationListString );
            }
        }
    }
}
