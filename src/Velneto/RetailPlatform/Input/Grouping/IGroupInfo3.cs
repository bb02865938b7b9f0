namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// A group that stands for an album of an IPR capture device (implemented by AlbumGroup).
    /// </summary>
    public interface IGroupInfo3 : IGroupInfo2
    {
    }
}
