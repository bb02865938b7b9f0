namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// The factory of advanced red-eye removal transforms (implemented by AREATransformFactory); the red-eye helper
    /// asks it for unmanaged transforms (ITransformFactoryUnmanaged).
    /// </summary>
    public interface IAREATransformFactory : ITransformFactory
    {
    }
}
