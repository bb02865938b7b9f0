namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A music or sound file input (implemented by AudioSource).
    /// </summary>
    public interface IAudioSource : ISource
    {
    }
}
