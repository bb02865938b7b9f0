/*
 * A collection of operator login rows, with a Cleanup that takes a record retention period in
 * days.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface IOperatorLoginCollection : IRowCollectionWithMandatoryFields
	{
		void Cleanup(int recordRetentionDays);
	}
}
