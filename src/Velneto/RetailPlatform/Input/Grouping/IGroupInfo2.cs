namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// A group the selection screens work with (implemented by GenericGroup).
    /// </summary>
    public interface IGroupInfo2 : IGroupInfo
    {
    }
}
