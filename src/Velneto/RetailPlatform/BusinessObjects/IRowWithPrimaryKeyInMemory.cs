namespace Velneto.RetailPlatform.BusinessObjects
{
	/*
	 * This interface was created so that the Assure database cache interface
	 * could determine the primary key field name (which can then be used to
	 * determine BO uniqueness).
	 */
	public interface IRow2 : IRow
	{
		string PrimaryKeyFieldName { get; }
	}
}
