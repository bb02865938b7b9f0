using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// A radio button that plays its click sound (RpAudioTag of RpAudioCategory, the kiosk's general button sound
    /// unless set) when it is clicked, as the kiosk's image buttons do; silent in SoundMode.Silent.
    /// </summary>
    public class RpAudioRadioButton : RadioButton, IRpAudio
    {
        public RpAudioRadioButton()
        {
            RpAudioTag = "AUDIO_GENERALBUTTON";
            RpAudioCategory = AudioCategory.gui;
            RpClickSoundMode = SoundMode.Async;
        }

        public string RpAudioTag { get; set; }

        public AudioCategory RpAudioCategory { get; set; }

        public SoundMode RpClickSoundMode { get; set; }

        protected override void OnClick()
        {
            if (!string.IsNullOrEmpty(RpAudioTag) && RpClickSoundMode != SoundMode.Silent)
            {
                MediaSupport.Instance.PlayAudio(RpAudioTag, RpAudioCategory);
            }
            base.OnClick();
        }
    }
}
