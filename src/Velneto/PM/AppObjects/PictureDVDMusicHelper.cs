using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.DataAccessLayer;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class stores PictureDVD Music private configurations. 
    /// </summary>
    public class PictureDVDMusicHelper
    {
        private static string privateCS       = "PictureDVDMusicPrivate";
       
        #region Properties
        
        
        /// <summary>
        /// The configured music config file name.
        /// </summary>
		public static string ConfigFileName
		{
			get
            {
                return Cfg.GetString(privateCS, "ConfigFileName");
            }
		}
        
        /// <summary>
        /// The configured Shows database file name.
        /// </summary>
        public static string DatabaseFileName
        {
            get
            {
                return Cfg.GetString(privateCS, "DatabaseFileName");
            }
        }

		/// <summary>
		/// The path and folder name containing MP3 files.
		/// </summary>
		public static string MusicFolderName
		{
			get
            {
                return Cfg.GetString(privateCS, "MusicFolder");
            }
		}
        
		/// <summary>
		/// Maximum space used on the hard disk.
		/// </summary>
		public static int MusicHarddiskMax
		{
			get
			{
				return Cfg.GetInt(privateCS, "DiskSpaceMax");
			}
		}
        #endregion
 
        #region Public Methods
        /// <summary>
        /// Merges the application text database with the database from the given file path.
        /// Also forces a media cache rebuild so the merged text shows up ASAP.
        /// </summary>
        /// <returns>True if database merge is performed; false otherwise</returns>
        /// <param name="dbPath">The path of the database file to merge</param>
        public static bool MergeDB(string dbPath)
        {
            bool merged = false;
            if (File.Exists(dbPath))
            {
                DBaccessor dbAceessor = new DBaccessor();

                string baseDBPath = PathAccessor.GetPath("apptext-database");
                dbAceessor.MergeDB(baseDBPath, dbPath, "Messages", "Message Description");
                Velneto.RetailPlatform.Media.MediaSupport.Instance.ResetCache();
                merged = true;
            }
            return merged;
        }
        #endregion
    }
}
