/*
 * A collection of archive item rows with a Cleanup that takes separate day counts for resources
 * and for records.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface IArchiveItemCollection : IRowCollectionWithMandatoryFields
	{
		void Cleanup(int resourceRetentionDays, int recordRetentionDays);
	}
}
