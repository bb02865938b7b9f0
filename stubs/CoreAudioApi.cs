// Stand-in for CoreAudioApi (managed wrapper of the Windows Core Audio endpoint API): one default endpoint whose master volume keeps what it is given.
namespace CoreAudioApi
{
    public enum EDataFlow { eRender, eCapture, eAll }

    public enum ERole { eConsole, eMultimedia, eCommunications }

    public class MMDeviceEnumerator
    {
        private static readonly MMDevice DefaultDevice = new MMDevice();

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            return DefaultDevice;
        }
    }

    public class MMDevice
    {
        private readonly AudioEndpointVolume _volume = new AudioEndpointVolume();

        public AudioEndpointVolume AudioEndpointVolume
        {
            get { return _volume; }
        }
    }

    public class AudioEndpointVolume
    {
        private float _scalar = 0.5f;

        public float MasterVolumeLevelScalar
        {
            get { return _scalar; }
            set { _scalar = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public bool Mute { get; set; }
    }
}
