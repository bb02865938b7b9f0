// Stand-in for the Windows Media Player control library (WMPLib): a player that keeps its URL and settings, reports its play state and plays no sound.
namespace WMPLib
{
    public enum WMPOpenState { wmposUndefined = 0, wmposMediaOpen = 13 }

    public enum WMPPlayState { wmppsUndefined = 0, wmppsStopped = 1, wmppsPaused = 2, wmppsPlaying = 3, wmppsMediaEnded = 8, wmppsTransitioning = 9, wmppsReady = 10 }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int NewState);

    public delegate void _WMPOCXEvents_MediaErrorEventHandler(object pMediaObject);

    public class IWMPMedia
    {
        public double duration { get; set; }
    }

    public class IWMPSettings
    {
        public int volume { get; set; } = 50;
    }

    public class IWMPControls
    {
        private readonly WindowsMediaPlayer player;

        internal IWMPControls(WindowsMediaPlayer player)
        {
            this.player = player;
        }

        public IWMPMedia currentItem { get; } = new IWMPMedia();

        public void play()
        {
            player.SetPlayState(WMPPlayState.wmppsPlaying);
        }

        public void stop()
        {
            player.SetPlayState(WMPPlayState.wmppsStopped);
        }
    }

    public class WindowsMediaPlayer
    {
        private string url;

        public WindowsMediaPlayer()
        {
            controls = new IWMPControls(this);
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_MediaErrorEventHandler MediaError;

        public IWMPControls controls { get; }
        public IWMPSettings settings { get; } = new IWMPSettings();
        public WMPPlayState playState { get; private set; }
        public WMPOpenState openState { get; private set; }

        public string URL
        {
            get { return url; }
            // In this stub, setting the URL only marks the media as open and raises no event.
            // Windows Media Player, whose autoStart is on by default, opens the media, starts
            // playing and raises PlayStateChange as it does.
            set { url = value; openState = WMPOpenState.wmposMediaOpen; }
        }

        public void close()
        {
            openState = WMPOpenState.wmposUndefined;
            playState = WMPPlayState.wmppsUndefined;
        }

        internal void SetPlayState(WMPPlayState state)
        {
            playState = state;
            PlayStateChange?.Invoke((int)state);
        }
    }
}
