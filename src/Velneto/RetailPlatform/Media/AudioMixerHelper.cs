using CoreAudioApi;

namespace Velneto.RetailPlatform.Media
{
    /// <summary>
    /// The machine's master volume (the default playback endpoint), on the mixer's scale of 0 to 65535
    /// that AudioHelper saves and restores as "System Volume".
    /// </summary>
    public static class AudioMixerHelper
    {
        private const int MinimumVolume = 0;
        private const int MaximumVolume = 65535;

        private static AudioEndpointVolume Endpoint
        {
            get { return new MMDeviceEnumerator().GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia).AudioEndpointVolume; }
        }

        public static void GetVolumeLimits(ref int minVol, ref int maxVol)
        {
            minVol = MinimumVolume;
            maxVol = MaximumVolume;
        }

        public static int GetVolume()
        {
            return (int)(Endpoint.MasterVolumeLevelScalar * MaximumVolume + 0.5f);
        }

        public static void SetVolume(int volume)
        {
            Endpoint.MasterVolumeLevelScalar = (float)volume / MaximumVolume;
        }
    }
}
