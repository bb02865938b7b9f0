namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Derive from this class for the common Optiva transform type that do not
    /// require an EPXPersister instance.
    /// </summary>
    public class SimpleTransformFactory : TransformFactory
    {
        /// <summary>
        /// Create an instance of this class
        /// </summary>
        public SimpleTransformFactory()
            : base()
        {
        }

        /// <summary>
        /// By default this simple transform factory does not require an EPX persister,
        /// so do not do anything.
        /// </summary>
        /// <param name="xform"></param>
        /// <returns></returns>
        protected override bool PersistTransform(object xform)
        {
            return true;
        }
    }
}
