namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A licensed song from the kiosk's content library, used in a generated movie (implemented by LicensedAudio).
    /// </summary>
    public interface ILicensedAudio
    {
    }
}
