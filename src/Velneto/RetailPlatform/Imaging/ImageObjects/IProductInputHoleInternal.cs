using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Internal Definitions associated with the ProductInputHole
	/// </summary>
	public interface IProductInputHoleInternal : IProductInputHole
	{
        /// <summary/>
        new IProductCompoundInput Input { get; set; }
		/// <summary>
		/// Dont allow changing this
		/// </summary>
		new bool IsFixedAspectRatio { get; set; }

        /// <summary>
        /// should only be called by the serializer.  Gives the hole a chance to save
        /// non-serializable objects.
        /// </summary>
        /// <param name="store">Persistent object store in which the available object is stored</param>
        void OnSaving(IObjectStore store);

        /// <summary>
        /// Called once the serialzation of the hole is complete
        /// </summary>
        void OnSaved();

        /// <summary>
        /// should only be called by the serializer. restores non-serializable objects that may
        /// have been saved during the save currently in effect.
        /// </summary>
        /// <param name="store">Persistent object store in which the available object is stored</param>
        void OnLoaded(IObjectStore store);
	}
}
