namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// Provides the details of two manifest entries (IManifestEntry instances) that share a title between
    /// manifests but do not match exactly, and whether the first entry is the newer one.
    /// </summary>
    public interface IManifestEntryDifference
    {
        IManifestEntry EntryA { get; }
        IManifestEntry EntryB { get; }
        bool EntryAIsNewer { get; }
    }
}
