namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A movie the kiosk makes from the customer's pictures, with a theme and titles (implemented by GeneratedMovie).
    /// </summary>
    public interface IGeneratedMovie : IArtifact
    {
    }
}
