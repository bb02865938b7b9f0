using System.Windows;
using System.Windows.Media;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Container button click event handler
    /// </summary>
    public delegate void ContainerButtonClickHandler();
    /// <summary>
    /// Defines what we support with regards to sound supporting
    /// elements. This is on the control level.
    /// </summary>
    public interface IRpAudio
    {
        /// <summary>
        /// Element name dictating which sound to play
        /// </summary>
        string RpAudioTag { get; set; }
        /// <summary>
        /// Category of the sound to be played
        /// </summary>
        AudioCategory RpAudioCategory { get; set; }
        /// <summary>
        /// Sound mode to play sound on click
        /// </summary>
        SoundMode RpClickSoundMode { get; set; }
    }
    /// <summary>
    /// Sound modes to use on click of a button
    /// </summary>
    public enum SoundMode { Silent, Sync, Async };
    /// <summary>
    /// Defines the properties a rounded button which uses a graphic and a stretch property to draw its
    /// icon.
    /// </summary>
    public interface IRpButtonGraphics3
    {
        /// <summary>
        /// Get/Set The stretch property of the icon which the button will draw.
        /// </summary>
        Stretch RpGraphicStretch { get; set; }
    }
    /// <summary>
    /// Delegate for Time out window
    /// </summary>
    public delegate void TimeOutWindowHandler();
    /// <summary>
    /// Allowed windows types
    /// </summary>
    public enum MessageWindowType
    {
        INFO, ALERT, NONE,
        // the spellings of the XL composition and selection controllers: the type picks the icon, OkText/CancelText the buttons
        Ok = INFO, OK = INFO, OkCancel = INFO, YesNo = INFO, None = NONE
    };
}
