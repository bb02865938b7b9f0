namespace Velneto.RetailPlatform.CommonDefs
{
    /// <summary>
    /// A cache of objects of one data type (e.g. "PriceableItem"), kept by id; the implementing class is named in the
    /// settings and made with the data type as its one constructor argument.
    /// </summary>
    public interface IObjectCache
    {
        /// <summary>The object kept under <paramref name="id"/>, or null.</summary>
        object Get(string id);

        /// <summary>Keeps <paramref name="obj"/> under <paramref name="id"/>.</summary>
        void Save(string id, object obj);
    }
}
