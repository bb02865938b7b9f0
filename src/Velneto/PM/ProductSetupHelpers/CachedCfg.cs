/*
 * Memoizes configuration reads in static dictionaries for the life of the process: value names and
 * subkey names per key, and string values per combined key and value name. The first request for a
 * key goes to Cfg, and later requests return the stored result without rereading, even when that
 * result is null.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ProductSetupHelpers
{
    public class CachedCfg
    {
        private static Dictionary<string, string[]> _valueNamesByKey = new Dictionary<string,string[]>();
        private static Dictionary<string, string[]> _subkeyNamesByKey = new Dictionary<string, string[]>();
        private static Dictionary<string, string> _values = new Dictionary<string, string>();

        public static string[] GetValueNames(string key)
        {
            // ContainsKey is used rather than a null test, so a null returned by Cfg is cached
            // too.
            if (!_valueNamesByKey.ContainsKey(key))
                _valueNamesByKey[key] = Cfg.GetValueNames(key);
            return _valueNamesByKey[key];
        }

        public static string[] GetSubKeyNames(string key)
        {
            if (!_subkeyNamesByKey.ContainsKey(key))
                _subkeyNamesByKey[key] = Cfg.GetSubKeyNames(key);
            return _subkeyNamesByKey[key];
        }

        public static string GetString(string key, string valName)
        {
            // Path.Combine joins with the directory separator, so key A and name B become A\B on
            // Windows as the cache key.
            string combo = Path.Combine(key, valName);
            if (!_values.ContainsKey(combo))
                _values[combo] = Cfg.GetString(key, valName);
            return _values[combo];
        }
    }
}
