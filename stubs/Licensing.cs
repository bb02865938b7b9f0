// Stand-in for the maker's licence media library (Velneto.RetailPlatform.Licensing): no signed licence media is accepted here.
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
}
