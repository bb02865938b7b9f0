namespace Velneto.RetailPlatform.Media
{
    using System;

    public partial class AudioHelper
    {
        partial class ActiveAudio
        {
            /// <summary>
            /// An audio slot over a media player (a new one when none is given), numbered for the log.
            /// </summary>
            public ActiveAudio(WMPLib.WindowsMediaPlayer player)
            {
                _id = ++_idCounter;
                _player = player ?? new WMPLib.WindowsMediaPlayer();
                _player.PlayStateChange += _audio_PlayStateChange;
                _player.MediaError += _audio_MediaError;
            }

            public void Dispose()
            {
                if (_player == null)
                    return;
                AudioHelper._log.LogDebug("ActiveAudio {0} disposed.", _id);
                _player.PlayStateChange -= _audio_PlayStateChange;
                _player.MediaError -= _audio_MediaError;
                _player.close();
                _player = null;
            }
        }
    }
}
