namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// How TruncateFileName shortens a name: cut it, or cut it and end it with a "~n" sequence number.
    /// </summary>
    public enum TruncateFormat
    {
        TRUNCATE_ONLY,
        TILDE_SEQUENCE
    }
}
