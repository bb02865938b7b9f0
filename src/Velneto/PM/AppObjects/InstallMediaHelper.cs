/*
 * Detects install media on Windows. It lists the logical drives, keeps those that the Win32
 * GetDriveType call reports as removable or CD-ROM, then looks for marker files in each root to
 * classify the media. The first drive with any marker supplies both the media types and the drive
 * letter, and later drives are not examined.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Velneto.PM.AppObjects
{

    public class InstallMediaTypeHelper
    {
        /// <summary>
        /// Only the two drive kinds of interest are named; any other value returned by GetDriveType
        /// fails both comparisons.
        /// </summary>
        public enum DriveType : uint
        {
            DRIVE_REMOVABLE = 2,
            DRIVE_CDROM = 5
        }

        [DllImport("KERNEL32.DLL", EntryPoint = "GetDriveType")]
        public static extern DriveType GetDriveType(string lpRootPathName);

        public static List<string> IntsallMediaDriveLetters
        {
            get
            {
                List<string> mediaDriveLetters = new List<string>();

                // Each entry is a drive root string, used both as the GetDriveType argument and as
                // the returned entry.
                string[] sReturn = Directory.GetLogicalDrives();
                for (int i = 0; i < sReturn.Length; i++)
                {
                    DirectoryInfo root = new DirectoryInfo(sReturn[i]);
                    DriveType root_type = GetDriveType(root.ToString());

                    if ((DriveType.DRIVE_REMOVABLE == root_type) || (DriveType.DRIVE_CDROM == root_type))
                    {
                        mediaDriveLetters.Add(sReturn[i]);
                    }
                }
                return mediaDriveLetters;
            }
        }

        /// <summary>
        /// One drive can produce several types, added in the order SOFTWARE, BORDER, MODULE.
        /// SOFTWARE needs all three of its files, while MODULE needs any one of its four. With no
        /// matching drive, the list is empty and driveLetter stays null.
        /// </summary>
        public static List<InstallMediaType> InstallMediaTypesAndDriveLetter(out string driveLetter)
        {
            List<InstallMediaType> mediaTypes = new List<InstallMediaType>();
            bool foundMediaType = false;
            driveLetter = null;
            List<string> possibleDriveLetters = IntsallMediaDriveLetters;
            foreach (string possibleDriveLetter in possibleDriveLetters)
            {
                // Stops at the top of the next iteration once a drive has matched, so driveLetter
                // names the first matching drive.
                if (foundMediaType == true) break;

                if (File.Exists(Path.Combine(possibleDriveLetter, "setup.exe")) && File.Exists(Path.Combine(possibleDriveLetter, "install.txt")) && File.Exists(Path.Combine(possibleDriveLetter, "platformver.txt")))
                {
                    mediaTypes.Add(InstallMediaType.SOFTWARE);
                    foundMediaType = true;
                }

                if (File.Exists(Path.Combine(possibleDriveLetter, "borders.txt")))
                {
                    mediaTypes.Add(InstallMediaType.BORDER);
                    foundMediaType = true;
                }

                if (File.Exists(Path.Combine(possibleDriveLetter, "ValidateMedia.exe"))
                    || File.Exists(Path.Combine(possibleDriveLetter, "DVDMusic.xml"))
                    || File.Exists(Path.Combine(possibleDriveLetter, "Catalog.xml"))
                    || File.Exists(Path.Combine(possibleDriveLetter, "G4Promotion.xml")))
                {
                    mediaTypes.Add(InstallMediaType.MODULE);
                    foundMediaType = true;
                }

                if (foundMediaType == true) driveLetter = possibleDriveLetter;
            }
            return mediaTypes;
        }

        /// <summary>
        /// This form discards the drive letter.
        /// </summary>
        public static List<InstallMediaType> InstallMediaTypes
        {
            get
            {
                string driveLetter;
                return InstallMediaTypesAndDriveLetter(out driveLetter);
            }
        }
    }
}
