// Stand-in for the maker's licence media library (Velneto.RetailPlatform.Licensing): no signed licence media is accepted here.
// Its module licence broker (a client of the maker's licence server) always refuses, and no licence key is valid here.
namespace Velneto.RetailPlatform.Licensing
{
    public class USBThumbDriveLicenseMedia
    {
        private readonly string _drive;

        public USBThumbDriveLicenseMedia(string drive)
        {
            _drive = drive;
        }

        // The licence on the drive cannot be verified without the maker's keys: always refused.
        public bool IsMediaValid()
        {
            return false;
        }
    }

    public enum LicenseType
    {
        Production,
        Install,
        Trial
    }

    public enum LicenseExceptionReason
    {
        UNDEFINED,
        NO_LICENSE_SERVER,
        EXPIRED,
        INSTALL_QUOTA_EXCEEDED
    }

    public class LicenseException : System.Exception
    {
        // Key in Data under which the reason is kept.
        public const string LICENSE_EX_REASON = "LicenseExceptionReason";

        public LicenseException(string message, LicenseExceptionReason reason)
            : base(message)
        {
            Data[LICENSE_EX_REASON] = reason;
        }
    }

    public interface ILicense
    {
        string Key { get; }
        bool IsValid { get; }
        LicenseType Type { get; }
        System.DateTime ExpiresOn { get; }
        bool ValidateEntityID(string entityID);
    }

    // A licence key: the maker's key signature can't be checked here, so no key is valid.
    public class License : ILicense
    {
        public License(string key)
        {
            Key = key;
            Type = LicenseType.Trial;
            ExpiresOn = System.DateTime.MinValue;
        }

        public string Key { get; private set; }
        public bool IsValid { get { return false; } }
        public LicenseType Type { get; private set; }
        public System.DateTime ExpiresOn { get; private set; }

        public bool ValidateEntityID(string entityID)
        {
            return false;
        }
    }

    public interface ILicenseBroker
    {
        ILicense AcquireLicense(string licenseFolder, string entityID);
        void ReleaseLicense(string licenseFolder, string entityID, string licenseKey);
    }

    // The client of the maker's licence server: there is no licence server here, so every request is refused.
    public class LicenseBroker : ILicenseBroker
    {
        public ILicense AcquireLicense(string licenseFolder, string entityID)
        {
            throw new LicenseException("No licence server: no licence for " + entityID, LicenseExceptionReason.NO_LICENSE_SERVER);
        }

        public void ReleaseLicense(string licenseFolder, string entityID, string licenseKey)
        {
        }
    }
}
