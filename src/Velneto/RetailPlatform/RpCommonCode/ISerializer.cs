namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Turns an object graph into bytes and back (implemented by Serializer).
    /// </summary>
    public interface ISerializer
    {
        /// <summary>The bytes of <paramref name="obj"/>; null when it cannot be serialized.</summary>
        byte[] Serialize(object obj);

        /// <summary>The object <paramref name="bytes"/> hold; null when they hold none.</summary>
        object Deserialize(byte[] bytes);
    }
}
