/*
 * Provides an IFileCopyStrategy that copies nothing: every DoCopyOf overload returns null, and
 * both LoadConfig overloads return without doing anything. One shared instance is created by the
 * static constructor and reached through Instance.
 */
namespace Velneto.RetailPlatform.RpCommonCode
{
    public class NullFileCopyStrategy : IFileCopyStrategy
    {
        private static readonly NullFileCopyStrategy mInstance;

        /// <summary>
        /// Private, so Instance is the only way to obtain one.
        /// </summary>
        private NullFileCopyStrategy() { }

        static NullFileCopyStrategy()
        {
            mInstance = new NullFileCopyStrategy();
        }

        public static NullFileCopyStrategy Instance
        {
            get
            {
                return mInstance;
            }
        }
        
        public string DoCopyOf(string originalFileName)
        {
            return DoCopyOf(originalFileName, null);
        }
        
        public string DoCopyOf(string originalFileName, string copiedFileNamePrefix)
        {
            return null;
        }
        
        public string DoCopyOf(string originalFileName, string copiedFileNamePrefix, string associatedFileName, out string copiedAssociatedFileName)
        {
            // The out value is set to null before delegating, so callers get null for the
            // associated copy as well as for the main one.
            copiedAssociatedFileName = null;
            return DoCopyOf(originalFileName, copiedFileNamePrefix);
        }


        public void LoadConfig()
        {
            return; // Stub
        }

        public void LoadConfig( string rootKeyPath )
        {
            return; // Stub
        }
    }
}
