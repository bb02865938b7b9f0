namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source as the selection screens and groupers see it (implemented by Source).
    /// </summary>
    public interface ISource2 : ISource
    {
    }
}
