using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The composition controllers' access to the task's MIKE (its products, items and input sources).
    /// </summary>
    public partial class CompositionControllerBase
    {
        protected MIKE _mike;

        /// <summary>Takes the task session's MIKE.</summary>
        protected void InitializeMIKE()
        {
            _mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
        }

        /// <summary>True when the source is in a product of this task's application; useCount tells how often.</summary>
        public virtual bool ImageUsedInProduct(IInputSource source, out int useCount)
        {
            useCount = 0;
            if (source == null || _mike == null)
                return false;

            foreach (IProductInstance product in _mike.GetProductsForSource(source.Identifier, ApplicationName))
            {
                foreach (IProductItem item in product.GetProductItems())
                {
                    if (item.InputSourceID != null && item.InputSourceID.SourceID == source.Identifier.SourceID)
                        useCount++;
                }
            }
            return useCount > 0;
        }
    }
}
