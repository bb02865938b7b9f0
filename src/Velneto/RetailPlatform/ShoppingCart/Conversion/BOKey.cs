namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// The key under which a loaded object is kept in <see cref="LoadedData"/>: its business object's name and id.
    /// </summary>
    public static class BOKey
    {
        /// <summary>
        /// "name:id", e.g. "Frame:12".
        /// </summary>
        public static string Key(int id, string name)
        {
            return name + ":" + id.ToString();
        }
    }
}
