namespace Velneto.RetailPlatform.CustomerProject
{
    /// <summary>A customer's saved project that a device found on the customer's media (IFindCustomerProjects).</summary>
    public interface ICustomerProject
    {
    }
}
