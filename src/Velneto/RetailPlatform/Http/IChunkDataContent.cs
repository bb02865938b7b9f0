namespace Velneto.RetailPlatform.Http
{
    public interface IChunkDataContent
    {
        /// <summary>
        /// Gets or sets the index of the chunk start.
        /// </summary>
        /// <value>The index of the chunk start.</value>
        long ChunkStartIndex { set; }

        /// <summary>
        /// Gets or sets the size of the chunk in bytes.
        /// </summary>
        /// <value>The size of the chunk.</value>
        int MaximumChunkSizeBytes { set; }
    }
}
