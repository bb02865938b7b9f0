/*
 * Extends Task with a settable, overridable name and a typed response value.
 */
namespace Velneto.RetailPlatform.IprIpc
{
	public class IprTask<T> : Task
	{
		public IprTask()
		{
		}

		public virtual string Name { get; set; }
		public T Response { get; set; }
	}
}
