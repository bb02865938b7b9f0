namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// an enumeration of the types of photo products
    /// </summary>
    public enum ProdType
    {
        PASSPORT,
        ID_PHOTO
    }
}
