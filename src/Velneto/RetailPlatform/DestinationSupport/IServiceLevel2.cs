using System.Collections;


namespace Velneto.RetailPlatform.DestinationSupport
{
	/// <summary>
	/// Implements all of IServiceLevel methods, and some important new methods, primarily to 
	/// support Lab/CD/DVD services and their serialized service levels.
	/// </summary>
	public interface IServiceLevel2 : IServiceLevel
	{
		#region Modification

		void UpdateServiceLevel(uint slot, eMediaType mediaType, Hashtable fieldsToUpdate);
		void UpdateServiceLevel(int[] serviceLevelIds, eMediaType mediaType, Hashtable fieldsToUpdate);

		#endregion
	}
}
