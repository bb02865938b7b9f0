using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class will retain the scope of the application component to
    /// once call the external UserModeSetting call to get the flag from the object, and return previous settings from a cache afterwards.
    /// 
    /// This class was introduced to optimize component initializations.
    /// </summary>
    public class CachedUserModeSettings
    {
        private static Dictionary<string, bool> _modes = new Dictionary<string, bool>();

        private static Dictionary<string, bool> _hidden = new Dictionary<string, bool>();

        public static bool IsEnabled(string setting)
        {
            if (!_modes.ContainsKey(setting))
            {
                _modes[setting] = Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled(setting);
            }

            return _modes[setting];
        }

        public static bool IsHidden(string setting)
        {
            if (!_hidden.ContainsKey(setting))
            {
                _hidden[setting] = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting(setting).Hidden;
            }

            return _hidden[setting];
        }

        /// <summary>
        /// Clear all user mode settings
        /// </summary>
        public static void Clear()
        {
            _modes.Clear();
            _hidden.Clear();
        }

        /// <summary>
        /// Clear a specific user mode setting
        /// </summary>
        /// <param name="um"></param>
        public static void Clear(string um)
        {
            _modes.Remove(um);
            _hidden.Remove(um);
        }
    }
}
