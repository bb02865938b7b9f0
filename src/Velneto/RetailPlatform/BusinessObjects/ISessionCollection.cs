/*
 * A collection of session rows, with a Cleanup that takes a record retention period in days.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface ISessionCollection : IRowCollectionWithMandatoryFields
	{
		void Cleanup(int recordRetentionDays);
	}
}
