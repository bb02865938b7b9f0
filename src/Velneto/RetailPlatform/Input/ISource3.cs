namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source of the current input model (implemented by Source).
    /// </summary>
    public interface ISource3 : ISource2
    {
    }
}
