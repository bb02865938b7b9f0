using System.Collections;

namespace Velneto.RetailPlatform.DestinationSupport
{
	/// <summary>
	/// Head order engine level operations to handle things which are specific to destinations.
	/// </summary>
	public interface IServiceLevel
	{
		#region Retrieval

        /// <summary>
        /// Returns the specified property/field of the particular service level.  Certain properties
        /// require knowledge of which destination are being dealt with.
        /// </summary>
        object GetServiceLevelField(int serviceLevel, string destination, string fieldName);

		#endregion

		#region Modification

		/// <summary>
		/// Updates all service levels based upon the slot and destination.
		/// </summary>
		/// <param name="slot"></param>
		/// <param name="destination"></param>
		/// <param name="fieldsToUpdate"></param>
        void UpdateServiceLevel(uint slot, string destination, Hashtable fieldsToUpdate);

		/// <summary>
		/// Updates all service levels which pertain to the destination and slot.  
		/// </summary>
		/// <param name="serviceLevelIds"></param>
		/// <param name="fieldsToUpdate"></param>
		void UpdateServiceLevel(int[] serviceLevelIds, string destination, Hashtable fieldsToUpdate);

		#endregion

		#region Queries

		bool AnyServiceLevelExists(uint slot, string destination);
		int[] GetServiceLevelsForDestination(string destination);

		#endregion
	}
}
