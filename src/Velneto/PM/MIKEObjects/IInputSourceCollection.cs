using Velneto.RetailPlatform.Device;
using Velneto.PM.Common.Session;


namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Interface IInputSourceCollection
    /// </summary>
    public interface IInputSourceCollection
    {
		/// <summary>
		/// Get the collection name.
		/// </summary>
		string CollectionName { get; }
		/// <summary>
		/// Get the purge flag.
		/// </summary>
		bool AllowPurge { get; }
		/// <summary>
		/// Get the reuse flag.
		/// </summary>
		bool AllowReuse { get; }
		/// <summary>
		/// Get the capture device, may return null.
		/// </summary>
		IDevice CaptureDevice { get;}
		/// <summary>
		/// Get the name of the capture device, may return null.
		/// </summary>
		string CaptureDeviceName { get; }
		/// <summary>
		/// Get or set SourceFilter type
		/// </summary>
		InputSourceFilter SourceTypeFilter { get;set;}
		/// <summary>
		/// Add an IInputSource to the collection.
		/// </summary>
		/// <param name="source"></param>
		void AddInputSource(IInputSource source);
		/// <summary>
		/// Remove an IInputSource from the collection.
		/// </summary>
		/// <param name="source"></param>
		void RemoveInputSource(IInputSource source);
		/// <summary>
		/// Remove ALL IInputSource objects from the collection.
		/// </summary>
		void PurgeInputSources();
		/// <summary>
		/// Get the number of IInputSource objects in the collection.
		/// </summary>
		int NumberOfInputSources { get; }

		/// <summary>
		/// Gets the IInputSource at a specific index.
		/// </summary>
		IInputSource this[int index] { get; }

        /// <summary>
        /// Retrieves the IInputSource for a specific ID.
        /// </summary>
        IInputSource this[InputSourceIdentifier InputSourceID] { get; }

		/// <summary>
		/// Returns an array of IInputSource objects in the input source collection.
		/// </summary>
		/// <returns></returns>
		IInputSource[] GetInputSources();
    }
}
