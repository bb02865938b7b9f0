/*
 * Holds song catalogue data: a category owns a Hashtable of songs keyed by ID, and each song
 * points at an audio file. A song's validity is checked by comparing a caller-supplied checksum
 * with one computed from the file's name, size and, for Valid, its last-write date. Checksums are
 * MD5 over UTF-16 text and are recomputed from the file system on every read.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    [Serializable()]
    public class CategoryType
    {
        public CategoryType(string Name)
        {
            _name = Name;
        }

        public string Name { get { return _name; } }
        public int SortOrder { get { return _sortorder; } set { _sortorder = value; } }
        public string UIName { get { return _uiname; } set { _uiname = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        /// <summary>
        /// Song IDs are the keys of this Hashtable, so replacing it through the setter also changes
        /// what SongIDs and Valid see.
        /// </summary>
        public Hashtable Songs { get { return _songs; } set { _songs = value; } }
        public System.Collections.ICollection SongIDs { get { return _songs.Keys; } }

        public bool Valid
        {
            get
            {
                // Valid only once SortOrder is set to zero or more (it starts at -1), both names
                // are set and at least one song is present; Enabled is not considered.
                if (_name == null || _sortorder < 0 || _uiname == null || _songs == null || _songs.Count == 0)
                    return false;
                return true;
            }
        }

        private string _name;
        private string _uiname;
        private int _sortorder = -1;
        private bool _enabled = true;
        private Hashtable _songs = new Hashtable();
    }

    [Serializable()]
    public class SongType
    {
        /// <summary>
        /// This constructor leaves AudioID at zero.
        /// </summary>
        public SongType(string VendorID)
        {
            Logger = new LoggingHelper("SongType");
            _id = VendorID;
        }

        public SongType(int AudioID, string VendorID)
        {
            Logger = new LoggingHelper("SongType");
            _audioID = AudioID;
            _id = VendorID;
        }

        public int AudioID { get { return _audioID; } }
        public string VendorID { get { return _id; } }
        public string SortOrder { get { return _sortorder; } set { _sortorder = value; } }
        public string UIName { get { return _uiname; } set { _uiname = value; } }
        public string FilePath { get { return _filepath; } set { _filepath = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }

        public bool Valid(string checksum)
        {
            // Short-circuit order means the file is read for the checksum only after the cheap
            // null and empty checks pass; the comparison is exact and case-sensitive.
            if (_uiname == null || _filepath == null || checksum == null || checksum == "" || !CheckSum.Equals(checksum))
                return false;
            return true;
        }

        /// <summary>
        /// Differs from Valid only in using CheckSum2, which ignores the file's last-write date.
        /// </summary>
        public bool Valid2(string checksum)
        {
            if (_uiname == null || _filepath == null || checksum == null || checksum == "" || !CheckSum2.Equals(checksum))
                return false;
            return true;
        }

        public string CheckSum
        {
            get
            {
                if (_filepath == null) return null;
                // FileInfo.Length throws FileNotFoundException when the file is missing, so this
                // getter and Valid throw in that case instead of returning false.
                string fileSize = new FileInfo(_filepath).Length.ToString();
                DateTime fileChanged = File.GetLastWriteTime(_filepath);
                // Date parts come from the local last-write time and are joined unpadded in month,
                // day, year order; e.g. month 3 and day 5 give "35" followed by the year digits.
                string fileData = fileChanged.Month.ToString() + fileChanged.Day.ToString() + fileChanged.Year.ToString();
                // E.g. a 1024-byte file named a.wav gives "a.wav1024" followed by the date digits.
                string data = Path.GetFileName(_filepath) + fileSize + fileData;
                Logger.LogInfo("String to Encode=" + data);

                byte[] bytesForData = ConvertStringToByteArray(data);
                MD5 md5Hasher = new MD5CryptoServiceProvider();
                byte[] result = md5Hasher.ComputeHash(bytesForData);
                // BitConverter renders the 16 hash bytes as uppercase hex pairs joined by hyphens,
                // 47 characters in all, which is the form callers must pass to Valid.
                string sum = BitConverter.ToString(result);
                return sum;
            }
        }

        public string CheckSum2
        {
            get
            {
                if (_filepath == null) return null;
                string fileSize = new FileInfo(_filepath).Length.ToString();
                string data = Path.GetFileName(_filepath) + fileSize;
                Logger.LogInfo("String to Encode=" + data);

                byte[] bytesForData = ConvertStringToByteArray(data);
                MD5 md5Hasher = new MD5CryptoServiceProvider();
                byte[] result = md5Hasher.ComputeHash(bytesForData);
                string sum = BitConverter.ToString(result);
                return sum;
            }
        }

        protected static Byte[] ConvertStringToByteArray(string s)
        {
            // UnicodeEncoding defaults to UTF-16 little-endian, and GetBytes adds no byte order
            // mark, so each character contributes two bytes to the hash input.
            System.Text.UnicodeEncoding UE = new System.Text.UnicodeEncoding();
            return UE.GetBytes(s);
        }

        private LoggingHelper Logger;
        private int _audioID;
        private string _id;
        private string _sortorder;
        private string _uiname;
        private string _filepath;
        private bool _enabled = true;
    }
}
