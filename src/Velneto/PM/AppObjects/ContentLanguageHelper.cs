using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// A helper to decide the current language to determine the difference whether 
    /// the primary language or English_US should be returned for content languages. 
    /// </summary>
    public class ContentLanguageHelper
    {
        private const string ENGLISH_US = "English - US";

        /// <summary>
        /// Determines the different languages for current time period. 
        /// </summary>
        public static string Language
        {
            get
            {
                if (UserModeSettings.IsEnabled("UM_ALWAYS_SHOW_ENGLISH_CONTENT"))
                {
                    return ENGLISH_US;
                }
                return Languages.Current;
            }   
        }
    }
}
