// Stand-in for the helper of the SoftThinks drive-encryption agent (outside software): no agent here, so no drive is
// encrypted or has its protection suspended, and protection can be neither suspended nor resumed.
namespace Velneto.PM.AppObjects
{
    public class SoftThinksHelper
    {
        public bool isDriveEncrypted(string drive)
        {
            return false;
        }

        public bool isDriveSuspended(string drive)
        {
            return false;
        }

        public bool IsEncryptedOrSuspended()
        {
            return false;
        }

        public bool SuspendEncryptionOnDrive(string drive, bool suspend)
        {
            return false;
        }

        public bool ResumeEncryptionOnDrive(string drive, bool reboot)
        {
            return false;
        }
    }
}
