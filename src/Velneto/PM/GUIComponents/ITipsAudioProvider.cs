namespace Velneto.PM.GUIComponents
{
    public interface ITipsAudioProvider
    {
        /// <summary>
        /// Key to database transition audio
        /// </summary>
        string TipsAudioKey { get; set; }
    }
}
