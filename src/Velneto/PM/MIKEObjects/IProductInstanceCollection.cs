/*
 * Declares an indexed collection of product instances, reached by position or
 * ProductInstanceIdentifier. It has add, remove, find and insert operations, and queries that
 * return arrays filtered by product and workflow, by input sources, or by selection.
 */
namespace Velneto.PM.MIKEObjects {
	public interface IProductInstanceCollection {
		void			AddInstance( IProductInstance instance );
		void			RemoveInstance( IProductInstance instance );
		int				FindInstance( IProductInstance instanceToFind );
		void			InsertInstance( IProductInstance newInstance, int index );
		void			InsertInstance( IProductInstance existingProduct, IProductInstance newProduct, bool insertAfter);
		IProductInstance[] GetInstances( string productID, string workflowName );
		IProductInstance[] GetInstancesUsingInputSources( IInputSourceCollection inputSourceCollection, bool allInputsFromCollection );
		IProductInstance[] GetSelectedInstances();
		int				NumberOfInstances { get; }
		IProductInstance this[int index] { get; }
		IProductInstance this[ProductInstanceIdentifier instanceID] { get; }
	}
}
