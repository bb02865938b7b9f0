namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source that carries "tramp" attributes: values the screens hang on a source while the
    /// customer works with it (e.g. "selected"), which go nowhere else.
    /// </summary>
    public interface ISource2 : ISource
    {
        /// <summary>The tramp attribute <paramref name="name"/>; null when it was never set.</summary>
        object GetTrampAttribute(string name);

        /// <summary>Sets the tramp attribute <paramref name="name"/>.</summary>
        void SetTrampAttribute(string name, object val);
    }
}
